using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// The window shared by CortarVolumeSGI, CortarVolumeBIN, CortarVolumeRGB and CortarVolumeCSGI: it cuts
	/// a block (location and dimensions) out of a stack, or splits the stack into NPartes blocks of slices.
	/// Each kind of stack says how its files are chosen and opened and which CForm.CortaVolume* cuts it.
	/// </summary>
	public abstract class CortarVolumeBase : CFormFerramenta
	{
		/// <summary>
		/// Set by the constructor when a stack was chosen, so the window has something to cut.
		/// </summary>
		public bool bRealizarCorte;

		private readonly string strTipoPilha;
		protected string strNomeCompletoArquivoEntrada = string.Empty;

		private Label labelArquivo;
		private GroupBox groupBoxVolume;
		private Label labelLocalizacao, labelDimensoes, labelNPartes;
		private TextBox textBoxX, textBoxY, textBoxZ;
		private TextBox textBoxColunas, textBoxLinhas, textBoxFatias;
		protected TextBox textBoxNPartes;
		/// <summary>
		/// Only for the stacks whose cut can count the voxels by organ (bContar); null otherwise.
		/// </summary>
		protected CheckBox checkBoxContar;
		private Button buttonAbrir, buttonCortar;

		#region Construtores

		/// <summary>
		/// strTipoPilha (SGI, BIN, RGB, CSGI) names the stack in the title and messages.
		/// </summary>
		protected CortarVolumeBase(Icon icone, string strTipoPilha, bool bContar)
		{
			this.strTipoPilha = strTipoPilha;
			InitializeComponent(bContar);
			Icon = icone;
			strPadrao = Text;
			bRealizarCorte = AbreArquivo();
		}

		#endregion

		#region O que cada tipo de pilha faz

		/// <summary>
		/// Asks for the stack to cut; an empty string when none was chosen.
		/// </summary>
		protected abstract string ObtemNomeArquivoEntrada(string strTitulo);
		/// <summary>
		/// Opens the stack, to read its dimensions.
		/// </summary>
		protected abstract CFantomaBASE AbreFantoma(string strNome);
		/// <summary>
		/// Asks for the name the parts are numbered after; an empty string when none was chosen.
		/// </summary>
		protected abstract string ObtemNomeArquivoSaida(string strTitulo);
		/// <summary>
		/// Cuts the stack through the CForm.CortaVolume* of its kind.
		/// </summary>
		protected abstract void CortaPilha(int nPartes, VolumeOfInterest voi, string strMensagemFinal, string strNomeCompletoArquivoEntrada, string strNomeBaseCompletoSaida);

		/// <summary>
		/// Shows the file dialog and disposes of it; its file name, or an empty string when cancelled.
		/// </summary>
		protected static string NomeEscolhido(FileDialog dialogo)
		{
			using (dialogo)
				return (dialogo.ShowDialog() == DialogResult.OK) ? dialogo.FileName : string.Empty;
		}

		#endregion

		#region Eventos

		private void ButtonAbrir_Click(object sender, EventArgs e)
		{
			bRealizarCorte = AbreArquivo();
		}

		private void ButtonCortar_Click(object sender, EventArgs e)
		{
			if (!bRealizarCorte && !(bRealizarCorte = AbreArquivo()))
				return;
			try
			{
				int nPartes = CConverteMistas.ToInt(textBoxNPartes.Text);
				if (nPartes < 1)
					throw new Exception("O nº de partes deve ser maior que zero!");
				VolumeOfInterest voi = new VolumeOfInterest(CConverteMistas.ToInt(textBoxX.Text), CConverteMistas.ToInt(textBoxY.Text), CConverteMistas.ToInt(textBoxZ.Text),
															CConverteMistas.ToInt(textBoxColunas.Text), CConverteMistas.ToInt(textBoxLinhas.Text), CConverteMistas.ToInt(textBoxFatias.Text));
				// A single block is saved through the stack's own save dialog; several parts are
				// numbered after one base name.
				string strNomeBaseCompletoSaida = string.Empty;
				if (nPartes > 1)
				{
					string strNomeCompletoSaida = ObtemNomeArquivoSaida("Salvar as partes da pilha " + strTipoPilha + " como...");
					if (!CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoSaida))
						return;
					strNomeBaseCompletoSaida = Path.Combine(Path.GetDirectoryName(strNomeCompletoSaida), Path.GetFileNameWithoutExtension(strNomeCompletoSaida));
				}
				AtualizaJanelaEFixaCursorEspera("Cortando a pilha " + strTipoPilha + "...");
				CortaPilha(nPartes, voi, "O corte da pilha " + strTipoPilha + " foi concluído.\nDeseja fechar a janela?", strNomeCompletoArquivoEntrada, strNomeBaseCompletoSaida);
			}
			catch (Exception excp)
			{
				MessageBox.Show(excp.Message);
			}
			finally
			{
				if (!IsDisposed)
					RestabeleceLegendaCursorPadroes(strPadrao);
			}
		}

		#endregion

		/// <summary>
		/// Asks for the stack and fills the block with the whole stack.
		/// </summary>
		private bool AbreArquivo()
		{
			string strNome = ObtemNomeArquivoEntrada("Abrir a pilha " + strTipoPilha + " para o corte...");
			if (!CStringMistas.EStringNaoNulaENaoVazia(strNome))
				return false;
			CFantomaBASE fan = AbreFantoma(strNome);
			PreencheVolume(strNome, fan.Colunas, fan.Linhas, fan.Fatias);
			LiberaEAnula(fan);
			return true;
		}

		private void PreencheVolume(string strNome, int colunas, int linhas, int fatias)
		{
			strNomeCompletoArquivoEntrada = strNome;
			labelArquivo.Text = string.Format("{0} ({1} x {2} x {3})", Path.GetFileName(strNome), colunas, linhas, fatias);
			textBoxX.Text = textBoxY.Text = textBoxZ.Text = "0";
			textBoxColunas.Text = colunas.ToString();
			textBoxLinhas.Text = linhas.ToString();
			textBoxFatias.Text = fatias.ToString();
		}

		#region Designer

		/// <summary>
		/// With bContar the check box for counting the voxels stands above the buttons.
		/// </summary>
		private void InitializeComponent(bool bContar)
		{
			int yBotoes = bContar ? 190 : 162;
			labelArquivo = new Label() { Location = new Point(12, 9), Size = new Size(380, 20), Text = "Nenhuma pilha aberta", TextAlign = ContentAlignment.MiddleLeft };
			groupBoxVolume = new GroupBox() { Location = new Point(12, 32), Size = new Size(380, 120), Text = "Bloco (colunas, linhas, fatias)", TabIndex = 0 };
			labelLocalizacao = CriaRotulo(10, 22, 130, "Localização (X, Y, Z):");
			labelDimensoes = CriaRotulo(10, 52, 130, "Dimensões (C, L, F):");
			labelNPartes = CriaRotulo(10, 82, 130, "Nº de partes:");
			textBoxX = CriaCaixaTexto(150, 22, 55, 0, "0");
			textBoxY = CriaCaixaTexto(215, 22, 55, 1, "0");
			textBoxZ = CriaCaixaTexto(280, 22, 55, 2, "0");
			textBoxColunas = CriaCaixaTexto(150, 52, 55, 3, "0");
			textBoxLinhas = CriaCaixaTexto(215, 52, 55, 4, "0");
			textBoxFatias = CriaCaixaTexto(280, 52, 55, 5, "0");
			textBoxNPartes = CriaCaixaTexto(150, 82, 55, 6, "1");
			groupBoxVolume.Controls.AddRange(new Control[] { labelLocalizacao, labelDimensoes, labelNPartes, textBoxX, textBoxY, textBoxZ,
															 textBoxColunas, textBoxLinhas, textBoxFatias, textBoxNPartes });
			if (bContar)
				checkBoxContar = new CheckBox() { Location = new Point(12, 160), Size = new Size(380, 20), Text = "Contar os voxels por órgão ao salvar", TabIndex = 1 };
			buttonAbrir = new Button() { Location = new Point(12, yBotoes), Size = new Size(180, 30), Text = "&Abrir Pilha...", TabIndex = 2 };
			buttonAbrir.Click += new EventHandler(ButtonAbrir_Click);
			buttonCortar = new Button() { Location = new Point(212, yBotoes), Size = new Size(180, 30), Text = "&Cortar e Salvar", TabIndex = 3 };
			buttonCortar.Click += new EventHandler(ButtonCortar_Click);
			MontaJanela("Cortar Volume de uma Pilha " + strTipoPilha, new Size(404, yBotoes + 42), buttonCortar, false,
				bContar ? new Control[] { labelArquivo, groupBoxVolume, checkBoxContar, buttonAbrir, buttonCortar }
						: new Control[] { labelArquivo, groupBoxVolume, buttonAbrir, buttonCortar });
		}

		#endregion
	}
}
