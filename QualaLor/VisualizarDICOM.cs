using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace QualaLor
{
    /// <summary>
    /// Window that opens a DICOM file and shows its image (read by CBitmap.ReadDicomFileAndCreateBmp)
    /// beside the list of its header elements (read by DicomFile). Built empty; the button opens the
    /// file dialog.
    /// </summary>
    public class VisualizarDICOM : CForm
    {
        private readonly Button buttonAbrir;
        private readonly Panel panelImagem;
        private readonly PictureBox pictureBoxImagem;
        private readonly ListBox listBoxTags;

        public VisualizarDICOM()
        {
            Text = "Visualizar DICOM";
            ClientSize = new Size(1000, 640);

            pictureBoxImagem = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize, Location = new Point(0, 0) };
            panelImagem = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.Black };
            panelImagem.Controls.Add(pictureBoxImagem);
            listBoxTags = new ListBox { Dock = DockStyle.Right, Width = 420, HorizontalScrollbar = true, IntegralHeight = false };
            buttonAbrir = new Button { Dock = DockStyle.Top, Height = 28, Text = "Abrir Arquivo DICOM..." };
            buttonAbrir.Click += ButtonAbrir_Click;

            // The fill panel is added first so that it takes what the docked list and button leave.
            Controls.Add(panelImagem);
            Controls.Add(listBoxTags);
            Controls.Add(buttonAbrir);
        }

        private void ButtonAbrir_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgOpenDICOM = CIO.CriaOpenFileDialogDICOM();
            string strNomeArquivo = dlgOpenDICOM.ShowDialog() == DialogResult.OK ? dlgOpenDICOM.FileName : string.Empty;
            CForm.LiberaEAnula(dlgOpenDICOM);
            if (strNomeArquivo.Length > 0) Exibe(strNomeArquivo);
        }

        private void Exibe(string strNomeArquivo)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                listBoxTags.BeginUpdate();
                listBoxTags.Items.Clear();
                XDocument xdoc = new DicomFile(strNomeArquivo).XDocument;
                AdicionaElementos(xdoc.Root, string.Empty);
                listBoxTags.EndUpdate();

                Bitmap bmp = CBitmap.ReadDicomFileAndCreateBmp(strNomeArquivo);
                Image imagemAnterior = pictureBoxImagem.Image;
                pictureBoxImagem.Image = bmp;
                imagemAnterior?.Dispose();
                Text = "Visualizar DICOM - " + Path.GetFileName(strNomeArquivo);
                if (bmp == null)
                    MessageBox.Show("O arquivo não contém uma imagem DICOM que possa ser lida.", "Cuidado", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// One line per element: tag, name, VR and value (or length for binary data); the elements of
        /// sequence items are indented under them.
        /// </summary>
        private void AdicionaElementos(XElement pai, string strRecuo)
        {
            foreach (XElement el in pai.Elements("DataElement"))
            {
                string strValor = (string)el.Attribute("Valor") ?? ((string)el.Attribute("VR") == "SQ" ? string.Empty : "[" + (string)el.Attribute("VL") + " bytes]");
                listBoxTags.Items.Add(string.Format("{0}{1} {2} {3}: {4}", strRecuo, (string)el.Attribute("Tag"),
                    (string)el.Attribute("TagName"), (string)el.Attribute("VR"), strValor));
                foreach (XElement item in el.Elements("Item"))
                {
                    listBoxTags.Items.Add(strRecuo + "    > Item");
                    AdicionaElementos(item, strRecuo + "        ");
                }
            }
        }
    }
}
