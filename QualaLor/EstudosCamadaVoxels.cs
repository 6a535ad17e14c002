/*
 * The form works on one SGI stack held in fanAtual: Abrir loads it and only then enables Contar,
 * Ajustar and Salvar, which all act on it. Ajustar compares the desired total with the current
 * count of the layer id, calls the add or subtract method with the difference, and puts the result
 * in place of fanAtual. Contar and Ajustar both end in MostraContagem, which also copies the count
 * into the target box.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Studies the voxel layer (contour) of an organ in an SGI stack: counts the voxels of the
	/// layer id and brings that count to a target by moving voxels between the layer and the
	/// interior id (CFantomaSGI.AdicionaVoxelsContorno_Det_MC and SubtraiVoxelsContorno_Det_MC).
	/// The adjusted stack replaces the open one, so several adjustments can follow before saving.
	/// </summary>
	public class EstudosCamadaVoxels : CFormFerramenta
	{
		/// <summary>
		/// The open stack, passed to LiberaEAnula before each replacement and on Dispose.
		/// </summary>
		private CFantomaSGI fanAtual;

		private Label labelArquivo, labelContagem;
		private GroupBox groupBoxCamada;
		private Label labelIdCamada, labelIdInterior, labelTotal;
		private TextBox textBoxIdCamada, textBoxIdInterior, textBoxTotal;
		private Button buttonAbrir, buttonContar, buttonAjustar, buttonSalvar;

		public EstudosCamadaVoxels(Icon icone)
		{
			InitializeComponent();
			Icon = icone;
			// The title is kept here and restored by RestabeleceLegendaCursorPadroes after each
			// wait.
			strPadrao = Text;
		}

		#region Eventos

		private void ButtonAbrir_Click(object sender, EventArgs e)
		{
			string strNome = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open("Abrir a pilha SGI para o estudo da camada de voxels...");
			if (!CStringMistas.EStringNaoNulaENaoVazia(strNome))
				return;
			AtualizaJanelaEFixaCursorEspera("Abrindo a pilha SGI...");
			LiberaEAnula(fanAtual);
			fanAtual = new CFantomaSGI(strNome);
			labelArquivo.Text = string.Format("{0} ({1} x {2} x {3})", Path.GetFileName(strNome), fanAtual.Colunas, fanAtual.Linhas, fanAtual.Fatias);
			labelContagem.Text = string.Empty;
			buttonContar.Enabled = buttonAjustar.Enabled = buttonSalvar.Enabled = true;
			RestabeleceLegendaCursorPadroes(strPadrao);
		}

		private void ButtonContar_Click(object sender, EventArgs e)
		{
			try
			{
				MostraContagem(CConverteMistas.ToByte(textBoxIdCamada.Text));
			}
			catch (Exception excp)
			{
				MessageBox.Show(excp.Message);
			}
		}

		private void ButtonAjustar_Click(object sender, EventArgs e)
		{
			try
			{
				byte idCamada = CConverteMistas.ToByte(textBoxIdCamada.Text);
				byte idInterior = CConverteMistas.ToByte(textBoxIdInterior.Text);
				int totalVoxels = CConverteMistas.ToInt(textBoxTotal.Text);
				AtualizaJanelaEFixaCursorEspera("Ajustando a camada de voxels...");
				// With a target of 1200 and 1000 layer voxels the difference is 200, so 200 voxels
				// are added; a target of 900 gives -100, so 100 are subtracted; zero leaves the
				// stack as it is.
				int diferenca = totalVoxels - fanAtual.ContaVoxels_EmRegiao(idCamada);
				if (diferenca != 0)
				{
					VolumeOfInterest voiCamada = new VolumeOfInterest(fanAtual, idCamada, false);
					// The layer id goes first and the interior id second.
					byte[] vtbIdCamadaIdInterior = new byte[] { idCamada, idInterior };
					CFantomaSGI fanAjustado = diferenca > 0 ? fanAtual.AdicionaVoxelsContorno_Det_MC(diferenca, vtbIdCamadaIdInterior, voiCamada)
															: fanAtual.SubtraiVoxelsContorno_Det_MC(-diferenca, vtbIdCamadaIdInterior, voiCamada);
					// The old stack is released only after the adjusted one exists.
					LiberaEAnula(fanAtual);
					fanAtual = fanAjustado;
				}
				RestabeleceLegendaCursorPadroes(strPadrao);
				MostraContagem(idCamada);
			}
			catch (Exception excp)
			{
				// Title and cursor are restored even when parsing or adjusting fails.
				RestabeleceLegendaCursorPadroes(strPadrao);
				MessageBox.Show(excp.Message);
			}
		}

		private void ButtonSalvar_Click(object sender, EventArgs e)
		{
			string strNome = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save("Salvar a pilha SGI ajustada como...");
			if (CStringMistas.EStringNaoNulaENaoVazia(strNome))
				fanAtual.SalvaSGI(strNome);
		}

		#endregion

		private void MostraContagem(byte idCamada)
		{
			int contagem = fanAtual.ContaVoxels_EmRegiao(idCamada);
			labelContagem.Text = string.Format("Voxels com id {0}: {1}", idCamada, contagem);
			// Because the count fills the target box, a repeated Ajustar gives a difference of
			// zero unless the box is edited.
			textBoxTotal.Text = contagem.ToString();
		}

		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				LiberaEAnula(fanAtual);
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			labelArquivo = new Label() { Location = new Point(12, 9), Size = new Size(380, 20), Text = "Nenhuma pilha aberta", TextAlign = ContentAlignment.MiddleLeft };
			groupBoxCamada = new GroupBox() { Location = new Point(12, 32), Size = new Size(380, 115), Text = "Camada de Voxels", TabIndex = 0 };
			labelIdCamada = CriaRotulo(10, 22, 220, "Id da camada (contorno):");
			labelIdInterior = CriaRotulo(10, 52, 220, "Id do interior:");
			labelTotal = CriaRotulo(10, 82, 220, "Nº de voxels desejado na camada:");
			textBoxIdCamada = CriaCaixaTexto(240, 22, 120, 0, "255");
			textBoxIdInterior = CriaCaixaTexto(240, 52, 120, 1, "0");
			textBoxTotal = CriaCaixaTexto(240, 82, 120, 2, "0");
			groupBoxCamada.Controls.AddRange(new Control[] { labelIdCamada, labelIdInterior, labelTotal, textBoxIdCamada, textBoxIdInterior, textBoxTotal });
			labelContagem = new Label() { Location = new Point(12, 152), Size = new Size(380, 20), TextAlign = ContentAlignment.MiddleLeft };
			buttonAbrir = new Button() { Location = new Point(12, 180), Size = new Size(90, 30), Text = "&Abrir...", TabIndex = 1 };
			buttonAbrir.Click += new EventHandler(ButtonAbrir_Click);
			buttonContar = new Button() { Location = new Point(108, 180), Size = new Size(90, 30), Text = "C&ontar", TabIndex = 2, Enabled = false };
			buttonContar.Click += new EventHandler(ButtonContar_Click);
			buttonAjustar = new Button() { Location = new Point(204, 180), Size = new Size(90, 30), Text = "A&justar", TabIndex = 3, Enabled = false };
			buttonAjustar.Click += new EventHandler(ButtonAjustar_Click);
			buttonSalvar = new Button() { Location = new Point(300, 180), Size = new Size(92, 30), Text = "&Salvar...", TabIndex = 4, Enabled = false };
			buttonSalvar.Click += new EventHandler(ButtonSalvar_Click);
			MontaJanela("Estudos da Camada de Voxels de uma Pilha SGI", new Size(404, 222), null, false,
				labelArquivo, groupBoxCamada, labelContagem, buttonAbrir, buttonContar, buttonAjustar, buttonSalvar);
		}

		#endregion
	}
}
