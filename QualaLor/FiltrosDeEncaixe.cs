/*
 * Takes one number, nct, from the form and uses it to filter a user-chosen image in the frequency
 * domain. The button reads nct, closes the form, then asks for an input bitmap and an output PNG
 * name. The image is framed into a square bitmap whose side comes from DimensaoMaximaPotencia2. It
 * then passes through FFT2DReal, FiltroDeEncaixe(nct) and IFFT2D, is rescaled by TransLinear, cut
 * back to its first size, saved and shown.
 */
using System.Drawing;
using System.Windows.Forms;

using ArquivosDeDados;


namespace QualaLor
{
	public class FiltrosDeEncaixe : CForm
	{
		private Button buttonAbrirFiltrar;
		private GroupBox groupBoxDadosEntrada;
		private TextBox textBoxNCTMedio;
		private Label label1;
		private System.ComponentModel.IContainer components = null;


		#region Construtores

		public FiltrosDeEncaixe(Icon icone)
		{
			InitializeComponent();
			Icon = icone;
			// The starting title is kept so LiberaRestabelecePadrao can put it back after
			// processing.
			strPadrao = this.Text;
			this.ContextMenuStrip = CControlesWF.AdicionaMenuDeContexto_Pt(new bool[] { false, false, true, false, true, true },
																		   new fdToVoid_ObjEventArgs(MenuContextoToolStripMenuItem_Click));
		}


		private void MenuContextoToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			SalvarImagemJanelaOuFechar(FormStartPosition.CenterScreen, sender);
		}

		#endregion


		#region Eventos Click
		private void ButtonAbrirFiltrar_Click(object sender, System.EventArgs e)
		{
			// nct is read before Close, while the form's text box is still in use.
			ObtemDadosControlesTextBox(groupBoxDadosEntrada.Controls, textBoxNCTMedio, out double nct);
			Close();
			string strFN = CBitmap.ObtemNomeCompletoArquivoBMP_Open("Abrir Imagem para Filtragem de Encaixe...");
			if (strFN != string.Empty)
			{
				string strFS = CBitmap.ObtemNomeCompletoArquivoBMP_Save(EnumImageFormat.png, "Salvar Imagem Filtrada Como...");
				if (CStringMistas.EStringNaoNulaENaoVazia(strFS))
				{
					CBitmap bmp1 = AtualizaJanelaFixaCursorEsperaECriaCBMP(strFN, strExecucao);
					// This is taken before padding so Corte can trim the result back; a 300x200
					// image comes out 300x200 again.
					System.Drawing.Size sizeOriginal = bmp1.Size;
					int size = bmp1.DimensaoMaximaPotencia2();
					var bmp2 = CBitmap.CriaEInicia(new System.Windows.Media.Media3D.Point3D(size, size, 0), System.Drawing.Imaging.PixelFormat.Format24bppRgb);
					bmp1.AdicaoMoldura(bmp2);
					MatrixR matImagOrig = bmp2.ToMatrixR();
					var matrizFFT2D = CFourier.FFT2DReal(matImagOrig);
					var matrizFFT2DFiltrada = matrizFFT2D.FiltroDeEncaixe(nct);

					var matrizFiltrada = CFourier.IFFT2D(matrizFFT2DFiltrada);
					bmp2 = CBitmap.TransLinear(matrizFiltrada);
					CBitmap bmpFinal = bmp2.Corte(sizeOriginal);
					LiberaRestabelecePadrao(strPadrao, new System.Collections.Generic.List<object>() { bmp1, bmp2 });
					bmpFinal.SalvaVisualizaImagem(Icon, EnumVisualBMP.Monochromatic, strFS);
				}
			}
		}
		#endregion


		#region Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		private void InitializeComponent()
		{
			buttonAbrirFiltrar = new Button();
			groupBoxDadosEntrada = new GroupBox();
			textBoxNCTMedio = new TextBox();
			label1 = new Label();
			groupBoxDadosEntrada.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonAbrirFiltrar
			// 
			buttonAbrirFiltrar.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
			buttonAbrirFiltrar.Location = new Point(29, 86);
			buttonAbrirFiltrar.Name = "buttonAbrirFiltrar";
			buttonAbrirFiltrar.Size = new Size(276, 35);
			buttonAbrirFiltrar.TabIndex = 1;
			buttonAbrirFiltrar.Text = "Abrir &Arquivo e Filtrar";
			buttonAbrirFiltrar.Click += new System.EventHandler(ButtonAbrirFiltrar_Click);
			// 
			// groupBoxDadosEntrada
			// 
			groupBoxDadosEntrada.Controls.Add(textBoxNCTMedio);
			groupBoxDadosEntrada.Controls.Add(label1);
			groupBoxDadosEntrada.Location = new Point(29, 18);
			groupBoxDadosEntrada.Name = "groupBoxDadosEntrada";
			groupBoxDadosEntrada.Size = new Size(276, 49);
			groupBoxDadosEntrada.TabIndex = 0;
			groupBoxDadosEntrada.TabStop = false;
			groupBoxDadosEntrada.Text = "Parâmetro do Filtro";
			// 
			// textBoxNCTMedio
			// 
			textBoxNCTMedio.Location = new Point(213, 19);
			textBoxNCTMedio.Name = "textBoxNCTMedio";
			textBoxNCTMedio.Size = new Size(45, 20);
			textBoxNCTMedio.TabIndex = 0;
			textBoxNCTMedio.Text = "0";
			textBoxNCTMedio.TextAlign = HorizontalAlignment.Center;
			// 
			// label1
			// 
			label1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
			label1.Location = new Point(18, 15);
			label1.Name = "label1";
			label1.Size = new Size(196, 23);
			label1.TabIndex = 1;
			label1.Text = "nct (0  ≤ nct ≤ 255) para F(0, 0): ";
			label1.TextAlign = ContentAlignment.MiddleRight;
			// 
			// FiltrosDeEncaixe
			// 
			AcceptButton = buttonAbrirFiltrar;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(334, 138);
			this.Controls.Add(buttonAbrirFiltrar);
			this.Controls.Add(groupBoxDadosEntrada);
			FormBorderStyle = FormBorderStyle.Fixed3D;
			MaximizeBox = false;
			MinimizeBox = false;
			this.Name = "FiltrosDeEncaixe";
			this.Text = "Filtro de Encaixe";
			groupBoxDadosEntrada.ResumeLayout(false);
			groupBoxDadosEntrada.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
