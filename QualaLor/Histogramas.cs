using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace QualaLor
{
	/// <summary>
	/// Histogram of the grey levels of an image (CBitmap.ContaPixels, bBMP) or of the ids of an
	/// SGI stack (CFantomaSGI.ObtemColecaoPtr2dIdsContagens); without bComFundo tone/id 0 is left
	/// out. With Histogramas_FD the counts are divided by their sum (relative frequencies). The
	/// constructor asks for the file and shows the window itself; when none is chosen nothing is shown.
	/// </summary>
	public class Histogramas : CFormFerramenta
	{
		private readonly bool bBMP, bComFundo, bFrequenciaRelativa;

		private Chart chartHistograma;
		private Button buttonAbrir, buttonSalvarGrafico;

		public Histogramas(Icon icone, bool bBMP, bool bComFundo, EnumMinhasJanelasWF enumMinhaJanelaWF)
		{
			InitializeComponent();
			Icon = icone;
			this.bBMP = bBMP;
			this.bComFundo = bComFundo;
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
		/// Tone (X) and count (Y) of each grey level, tone 0 left out without bComFundo; with
		/// bFrequenciaRelativa, Y is the count divided by the sum of the counts.
		/// </summary>
		public static CPointCollection ObtemHistograma(CBitmap cbmp, bool bComFundo, bool bFrequenciaRelativa) =>
			ObtemHistograma(bComFundo ? cbmp.ContaPixels(true, false) : CFantomaSGI.ContaVoxels(true, false, 0, cbmp), bFrequenciaRelativa);

		/// <summary>
		/// Id (X) and number of voxels (Y) of each id in the stack, id 0 left out without bComFundo.
		/// </summary>
		public static CPointCollection ObtemHistograma(CFantomaSGI fan, bool bComFundo, bool bFrequenciaRelativa) =>
			ObtemHistograma(fan.ObtemColecaoPtr2dIdsContagens(bComFundo), bFrequenciaRelativa);

		private static CPointCollection ObtemHistograma(CPointCollection colecao, bool bFrequenciaRelativa)
		{
			if (!bFrequenciaRelativa)
				return colecao;
			double nTotal = colecao.ToDouble(false, CMatematica.Soma);
			CPointCollection colecaoRelativa = new CPointCollection();
			for (int i = 0; i < colecao.Count; i++)
				colecaoRelativa.Add(new System.Windows.Point(colecao[i].X, colecao[i].Y / nTotal));
			return colecaoRelativa;
		}

		private bool AbreECalcula()
		{
			string strNome = bBMP ? CBitmap.ObtemNomeCompletoArquivoBMP_Open("Abrir a imagem para o histograma...")
				: CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open("Abrir a pilha SGI para o histograma...");
			if (!CStringMistas.EStringNaoNulaENaoVazia(strNome))
				return false;
			try
			{
				CPointCollection colecao;
				if (bBMP)
				{
					CBitmap cbmp = new CBitmap(strNome);
					colecao = ObtemHistograma(cbmp, bComFundo, bFrequenciaRelativa);
					LiberaEAnula(cbmp);
				}
				else
					colecao = ObtemHistograma(new CFantomaSGI(strNome), bComFundo, bFrequenciaRelativa);
				Series serie = new Series("Histograma") { ChartType = SeriesChartType.Column, Color = Color.Black };
				for (int i = 0; i < colecao.Count; i++)
					serie.Points.AddXY(colecao[i].X, colecao[i].Y);
				chartHistograma.Series.Clear();
				chartHistograma.Series.Add(serie);
				chartHistograma.Titles.Clear();
				chartHistograma.Titles.Add(string.Format("Histograma de {0}", Path.GetFileName(strNome)));
				chartHistograma.ChartAreas[0].AxisX.Title = bBMP ? "Tom de Cinza" : "Id";
				chartHistograma.ChartAreas[0].AxisY.Title = bFrequenciaRelativa ? "Frequência Relativa" : bBMP ? "Nº de Pixels" : "Nº de Voxels";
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
