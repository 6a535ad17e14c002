using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace QualaLor
{
	/// <summary>
	/// Histogram of the grey levels of an image (CBitmap.ContaPixels). With Histogramas_FD the
	/// counts are divided by the number of pixels (relative frequencies). The constructor asks
	/// for the image and shows the window itself; when no image is chosen nothing is shown.
	/// </summary>
	public class Histogramas : CFormFerramenta
	{
		private readonly bool bRetornarContagemNula, bUsarTabelaCoresSistema, bFrequenciaRelativa;

		private Chart chartHistograma;
		private Button buttonAbrir, buttonSalvarGrafico;

		public Histogramas(Icon icone, bool bRetornarContagemNula, bool bUsarTabelaCoresSistema, EnumMinhasJanelasWF enumMinhaJanelaWF)
		{
			InitializeComponent();
			Icon = icone;
			this.bRetornarContagemNula = bRetornarContagemNula;
			this.bUsarTabelaCoresSistema = bUsarTabelaCoresSistema;
			bFrequenciaRelativa = enumMinhaJanelaWF == EnumMinhasJanelasWF.Histogramas_FD;
			if (bFrequenciaRelativa)
				Text = "Histograma (Frequências Relativas)";
			strPadrao = Text;
			if (AbreECalcula())
				Show();
			else
				Dispose();
		}

		/// <summary>
		/// Tone (X) and count (Y) of each grey level; with bFrequenciaRelativa, Y is the count
		/// divided by the number of pixels.
		/// </summary>
		public static CPointCollection ObtemHistograma(CBitmap cbmp, bool bRetornarContagemNula, bool bUsarTabelaCoresSistema, bool bFrequenciaRelativa)
		{
			CPointCollection colecao = cbmp.ContaPixels(bRetornarContagemNula, bUsarTabelaCoresSistema);
			if (!bFrequenciaRelativa)
				return colecao;
			double nPixels = (double)cbmp.Width * cbmp.Height;
			CPointCollection colecaoRelativa = new CPointCollection();
			for (int i = 0; i < colecao.Count; i++)
				colecaoRelativa.Add(new System.Windows.Point(colecao[i].X, colecao[i].Y / nPixels));
			return colecaoRelativa;
		}

		private bool AbreECalcula()
		{
			string strNome = CBitmap.ObtemNomeCompletoArquivoBMP_Open("Abrir a imagem para o histograma...");
			if (!CStringMistas.EStringNaoNulaENaoVazia(strNome))
				return false;
			try
			{
				CBitmap cbmp = new CBitmap(strNome);
				CPointCollection colecao = ObtemHistograma(cbmp, bRetornarContagemNula, bUsarTabelaCoresSistema, bFrequenciaRelativa);
				LiberaEAnula(cbmp);
				Series serie = new Series("Histograma") { ChartType = SeriesChartType.Column, Color = Color.Black };
				for (int i = 0; i < colecao.Count; i++)
					serie.Points.AddXY(colecao[i].X, colecao[i].Y);
				chartHistograma.Series.Clear();
				chartHistograma.Series.Add(serie);
				chartHistograma.Titles.Clear();
				chartHistograma.Titles.Add(string.Format("Histograma de {0}", Path.GetFileName(strNome)));
				chartHistograma.ChartAreas[0].AxisX.Title = "Tom de Cinza";
				chartHistograma.ChartAreas[0].AxisY.Title = bFrequenciaRelativa ? "Frequência Relativa" : "Nº de Pixels";
				chartHistograma.ChartAreas[0].AxisX.Minimum = 0;
				chartHistograma.ChartAreas[0].AxisX.Maximum = 255;
				return true;
			}
			catch (Exception excp)
			{
				MessageBox.Show(excp.Message);
				return false;
			}
		}

		private void ButtonAbrir_Click(object sender, EventArgs e)
		{
			AbreECalcula();
		}

		private void ButtonSalvarGrafico_Click(object sender, EventArgs e)
		{
			string strNome = CBitmap.ObtemNomeCompletoArquivoBMP_Save(EnumImageFormat.png, "Salvar o gráfico do histograma como...");
			if (CStringMistas.EStringNaoNulaENaoVazia(strNome))
				chartHistograma.SaveImage(strNome, ChartImageFormat.Png);
		}

		#region Designer

		private void InitializeComponent()
		{
			chartHistograma = new Chart() { Location = new Point(12, 12), Size = new Size(600, 400) };
			chartHistograma.ChartAreas.Add(new ChartArea("Histograma"));
			buttonAbrir = new Button() { Location = new Point(142, 422), Size = new Size(160, 32), Text = "&Abrir Outra Imagem...", TabIndex = 0 };
			buttonAbrir.Click += new EventHandler(ButtonAbrir_Click);
			buttonSalvarGrafico = new Button() { Location = new Point(322, 422), Size = new Size(160, 32), Text = "&Salvar Gráfico...", TabIndex = 1 };
			buttonSalvarGrafico.Click += new EventHandler(ButtonSalvarGrafico_Click);
			MontaJanela("Histograma", new Size(624, 466), null, true, chartHistograma, buttonAbrir, buttonSalvarGrafico);
		}

		#endregion
	}
}
