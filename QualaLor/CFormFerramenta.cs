using System.Drawing;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Base of the tool windows whose controls are built in code (filters, cuts, conversions,
	/// segmentation): the designer's components, and the pieces those windows build alike.
	/// </summary>
	public class CFormFerramenta : CForm
	{
		protected System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Ends InitializeComponent: a window of client size tamanho that is not resized (Fixed3D,
		/// no maximize box; a minimize box only with bMinimizar), holding controles, titled strTexto
		/// and named after its class. botaoAceitar is pressed by Enter (null: none).
		/// </summary>
		protected void MontaJanela(string strTexto, Size tamanho, IButtonControl botaoAceitar, bool bMinimizar, params Control[] controles)
		{
			this.SuspendLayout();
			AcceptButton = botaoAceitar;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			ClientSize = tamanho;
			this.Controls.AddRange(controles);
			FormBorderStyle = FormBorderStyle.Fixed3D;
			MaximizeBox = false;
			MinimizeBox = bMinimizar;
			this.Name = GetType().Name;
			this.Text = strTexto;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// A label 20 pixels high, its text aligned to the right (beside the box it names).
		/// </summary>
		protected static Label CriaRotulo(int x, int y, int largura, string strTexto)
		{
			return new Label() { Location = new Point(x, y), Size = new Size(largura, 20), Text = strTexto, TextAlign = ContentAlignment.MiddleRight };
		}

		/// <summary>
		/// A text box 20 pixels high, its text centred.
		/// </summary>
		protected static TextBox CriaCaixaTexto(int x, int y, int largura, int tabIndex, string strTexto)
		{
			return new TextBox() { Location = new Point(x, y), Size = new Size(largura, 20), TabIndex = tabIndex, Text = strTexto, TextAlign = HorizontalAlignment.Center };
		}

		/// <summary>
		/// A scrolling panel of size tamanho at (12, 12) holding pictureBox, which takes the size of
		/// the image shown.
		/// </summary>
		protected static Panel CriaPainelImagem(Size tamanho, out PictureBox pictureBox)
		{
			pictureBox = new PictureBox() { Location = new Point(0, 0), Size = new Size(1, 1), SizeMode = PictureBoxSizeMode.Normal };
			Panel panel = new Panel() { Location = new Point(12, 12), Size = tamanho, AutoScroll = true, BorderStyle = BorderStyle.Fixed3D };
			panel.Controls.Add(pictureBox);
			return panel;
		}
	}
}
