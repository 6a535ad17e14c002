using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Cuts a block (location and dimensions) out of a BIN stack, or splits the stack into NPartes
	/// blocks of slices, through CForm.CortaVolumeBIN.
	/// </summary>
	public class CortarVolumeBIN : CForm
	{
		/// <summary>
		/// Set when a stack was chosen, so the window has something to cut.
		/// </summary>
		private bool bRealizarCorte;

		private string strNomeCompletoArquivoEntrada = string.Empty;

		private Label labelArquivo;
		private GroupBox groupBoxVolume;
		private Label labelLocalizacao, labelDimensoes, labelNPartes;
		private TextBox textBoxX, textBoxY, textBoxZ;
		private TextBox textBoxColunas, textBoxLinhas, textBoxFatias;
		private TextBox textBoxNPartes;
		private CheckBox checkBoxContar;
		private Button buttonAbrir, buttonCortar;
		private System.ComponentModel.IContainer components = null;

		#region Construtores

		public CortarVolumeBIN(Icon icone)
		{
			InitializeComponent();
			Icon = icone;
			strPadrao = Text;
			bRealizarCorte = AbreArquivo();
		}
		/// <summary>
		/// The dialog's first value is the number of parts.
		/// </summary>
		public CortarVolumeBIN(Icon icone, FormaCLF fclfNPartes) : this(icone)
		{
			textBoxNPartes.Text = fclfNPartes.ToInt().ToString();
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
					string strNomeCompletoSaida = string.Empty;
					using (SaveFileDialog sfd = CIO.CriaSaveFileDialogBIN())
						if (sfd.ShowDialog() == DialogResult.OK)
							strNomeCompletoSaida = sfd.FileName;
					if (!CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoSaida))
						return;
					strNomeBaseCompletoSaida = Path.Combine(Path.GetDirectoryName(strNomeCompletoSaida), Path.GetFileNameWithoutExtension(strNomeCompletoSaida));
				}
				AtualizaJanelaEFixaCursorEspera("Cortando a pilha BIN...");
				CortaVolumeBIN(checkBoxContar.Checked, nPartes, voi,
					"O corte da pilha BIN foi concluído.\nDeseja fechar a janela?", strNomeCompletoArquivoEntrada, strNomeBaseCompletoSaida);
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
			string strNome = string.Empty;
			using (OpenFileDialog ofd = CIO.CriaOpenFileDialogBIN("Abrir a pilha BIN para o corte...", false))
				if (ofd.ShowDialog() == DialogResult.OK)
					strNome = ofd.FileName;
			if (!CStringMistas.EStringNaoNulaENaoVazia(strNome))
				return false;
			CFantomaBIN fan = new CFantomaBIN(strNome);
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

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private static TextBox CriaTextBox(int x, int y, int tabIndex)
		{
			return new TextBox() { Location = new Point(x, y), Size = new Size(55, 20), TabIndex = tabIndex, TextAlign = HorizontalAlignment.Center, Text = "0" };
		}

		private void InitializeComponent()
		{
			labelArquivo = new Label() { Location = new Point(12, 9), Size = new Size(380, 20), Text = "Nenhuma pilha aberta", TextAlign = ContentAlignment.MiddleLeft };
			groupBoxVolume = new GroupBox() { Location = new Point(12, 32), Size = new Size(380, 120), Text = "Bloco (colunas, linhas, fatias)", TabIndex = 0 };
			labelLocalizacao = new Label() { Location = new Point(10, 22), Size = new Size(130, 20), Text = "Localização (X, Y, Z):", TextAlign = ContentAlignment.MiddleRight };
			labelDimensoes = new Label() { Location = new Point(10, 52), Size = new Size(130, 20), Text = "Dimensões (C, L, F):", TextAlign = ContentAlignment.MiddleRight };
			labelNPartes = new Label() { Location = new Point(10, 82), Size = new Size(130, 20), Text = "Nº de partes:", TextAlign = ContentAlignment.MiddleRight };
			textBoxX = CriaTextBox(150, 22, 0);
			textBoxY = CriaTextBox(215, 22, 1);
			textBoxZ = CriaTextBox(280, 22, 2);
			textBoxColunas = CriaTextBox(150, 52, 3);
			textBoxLinhas = CriaTextBox(215, 52, 4);
			textBoxFatias = CriaTextBox(280, 52, 5);
			textBoxNPartes = CriaTextBox(150, 82, 6);
			textBoxNPartes.Text = "1";
			groupBoxVolume.Controls.AddRange(new Control[] { labelLocalizacao, labelDimensoes, labelNPartes, textBoxX, textBoxY, textBoxZ,
															 textBoxColunas, textBoxLinhas, textBoxFatias, textBoxNPartes });
			checkBoxContar = new CheckBox() { Location = new Point(12, 160), Size = new Size(380, 20), Text = "Contar os voxels por órgão ao salvar", TabIndex = 1 };
			buttonAbrir = new Button() { Location = new Point(12, 190), Size = new Size(180, 30), Text = "&Abrir Pilha...", TabIndex = 2 };
			buttonAbrir.Click += new EventHandler(ButtonAbrir_Click);
			buttonCortar = new Button() { Location = new Point(212, 190), Size = new Size(180, 30), Text = "&Cortar e Salvar", TabIndex = 3 };
			buttonCortar.Click += new EventHandler(ButtonCortar_Click);
			this.SuspendLayout();
			AcceptButton = buttonCortar;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(404, 232);
			this.Controls.AddRange(new Control[] { labelArquivo, groupBoxVolume, checkBoxContar, buttonAbrir, buttonCortar });
			FormBorderStyle = FormBorderStyle.Fixed3D;
			MaximizeBox = false;
			MinimizeBox = false;
			this.Name = "CortarVolumeBIN";
			this.Text = "Cortar Volume de uma Pilha BIN";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
