/*
 * A Windows Forms window that asks for a PDF as soon as it is built, turns a typed page list such
 * as "1-3;31;35" into zero-based page indexes, and copies those pages in typed order into a new
 * PDF saved beside the input as ArquivoGerado.pdf. It then sends that new file to a printer chosen
 * in a print dialog, through an Adobe executable found on disk. The constructor stores the chosen
 * path, and buttonImprimir_Click does the rest, calling ProcessaPaginasParaImpressao for the
 * indexes. Problems surface as thrown exceptions, not as message boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.IO;
using AForge.Imaging;
using System.Management;
using System.Printing;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System.Collections.Generic;
using PdfSharp.Pdf.Printing;

namespace QualaLor
{
    /* TODAS AS FUNÇÕES QUE PODEM DAR ERRO DEVEM SER COLOCADAS DENTRO DE UM BLOCO
     * TRY CATCH */

    public class ImprimirPaginasPDF : Form
    {
        /* Campos */
        private string strNomeArquivoEntrada;
        private Label label1;

        /* Aletrados pelo programador */
        private OpenFileDialog openFileDialogPDF;
        private IContainer components = null;
        private TextBox textBoxPaginasAImprimir;
        private Button buttonImprimir;
        private PrintDialog dialogPrintPDF;
        private Button buttonFecharPrograma;

        /// <summary>
        /// If the open dialog is cancelled, strNomeArquivoEntrada stays null and the later print
        /// click throws at its first check.
        /// </summary>
        public ImprimirPaginasPDF(Icon icone, String strLegendaJanela)
        {
            InitializeComponent();
            if (icone != null)
                Icon = icone;
            Text = strLegendaJanela;
            if (openFileDialogPDF.ShowDialog() == DialogResult.OK)
            {
                strNomeArquivoEntrada = openFileDialogPDF.FileName;
                textBoxPaginasAImprimir.Focus();
            }


        } // ImprimirPaginasPDF

        
        private void buttonFecharPrograma_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.Exit();
        } // buttonFecharPrograma_Click

        private void buttonImprimir_Click(object sender, EventArgs e)
        {
            // The check is on the PDF path picked in the constructor, not on the page text.
            if (String.IsNullOrEmpty(strNomeArquivoEntrada))
                throw new ArgumentException("Digite as páginas a serem impressas no PDF!");

            // Abra o documento PDF original como um documento de entrada.
            PdfDocument inputDocument = PdfReader.Open(strNomeArquivoEntrada, PdfDocumentOpenMode.Import);

            // Crie um documento de saída.
            PdfDocument outputDocument = new PdfDocument();
            outputDocument.PageLayout = PdfPageLayout.TwoColumnLeft;

            //Definiçoes de fonte
            XFont boldFont = new XFont("Arial", 11, XFontStyleEx.Regular);
            XStringFormat format = new XStringFormat();
            format.Alignment = XStringAlignment.Center;
            format.LineAlignment = XLineAlignment.Far;

            // Entries keep their typed order and duplicates, so "3;1" adds page 3 before page 1; a
            // typed 0 becomes index -1, which the Pages indexer cannot accept.
            List<int> lstPaginasAImpirmir = ProcessaPaginasParaImpressao(textBoxPaginasAImprimir.Text);

            // Percorcer cada pagina do documento original
            foreach (int numeroPagina in lstPaginasAImpirmir)
            {
                //Adicione cada pagina especificada no documento a ser impresso
                PdfPage page = inputDocument.Pages[numeroPagina];

                // The input was opened in Import mode, which is what lets its pages be added to a
                // different PdfDocument.
                outputDocument.AddPage(page);
            }

            // Salva o documento de saída
            //NomeArquivo
            String[] aux = strNomeArquivoEntrada.Split('\\');
            // Replace swaps the text of the last path segment, so C:\docs\a.pdf becomes
            // C:\docs\ArquivoGerado.pdf; Save overwrites a file of that name.
            String novoArquivo = strNomeArquivoEntrada.Replace((aux[aux.Length - 1]), "ArquivoGerado.pdf");
            outputDocument.Save(novoArquivo);
            outputDocument.Close();

            //Achar o caminho para o Acrobat Reader
            string[] diretorios = Directory.GetDirectories(@"C:\");
            //Achar o caminho do arquivo exe do Acrobat Reader
            string PF = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

            // Takes the first top-level folder of C:\ whose path contains "Program Files (x86)";
            // otherwise the ProgramFiles special folder set above is kept.
            for (int i = 0; i < diretorios.Length; i++)
                if (diretorios[i].Contains("Program Files (x86)"))
                {
                    PF = diretorios[i];
                    break;
                }

            // Searches the Adobe subfolder recursively for Acrobat.exe, then AcroRd32.exe, then
            // any Acro*.exe; Directory.GetFiles throws if that Adobe folder does not exist.
            string[] strCaminhoCompletoAcroRd32 = Directory.GetFiles(PF + @"\Adobe", @"Acrobat.exe", SearchOption.AllDirectories);

            if (strCaminhoCompletoAcroRd32.Length == 0)
            {
                strCaminhoCompletoAcroRd32 = Directory.GetFiles(PF + @"\Adobe", @"AcroRd32.exe", SearchOption.AllDirectories);

                if (strCaminhoCompletoAcroRd32.Length == 0)
                {
                    strCaminhoCompletoAcroRd32 = Directory.GetFiles(PF + @"\Adobe", @"Acro*.exe", SearchOption.AllDirectories);

                    if (strCaminhoCompletoAcroRd32.Length == 0)
                    {
                        throw new ArgumentException("Não foi encontrado o Acrobat Reader e nem o Adobe Reader");
                    } // endif
                } // endif
            } // endif
            //pegar o primeiro Acrobat Reader encontrado
            string strCaminhoCompletoAcro = strCaminhoCompletoAcroRd32[0];


            //Imprimir o arquivo novo PDF com as paginas a desejadas para imprimir
            if (dialogPrintPDF.ShowDialog() == DialogResult.OK)
            {

                // AdobeReaderPath is static on PdfFilePrinter, so it must be set before the
                // printer object prints.
                PdfFilePrinter.AdobeReaderPath = strCaminhoCompletoAcro;
                PdfFilePrinter printer = new PdfFilePrinter(novoArquivo, dialogPrintPDF.PrinterSettings.PrinterName);

                try
                {
                    // Print runs once per copy requested in the dialog; any failure is replaced by
                    // a generic Exception carrying no inner exception.
                    for (int i = 0; i < dialogPrintPDF.PrinterSettings.Copies; i++)
                        printer.Print();
                }
                catch (Exception)
                {
                    throw new Exception("Erro ao tentar imprimir o PDF.");
                }
            } // endif
        } // buttonImprimir_Click

        /// <summary>
        /// Splits on ';', trims each piece and turns 1-based numbers into 0-based indexes: "1-3;
        /// 31" gives [0, 1, 2, 30]. Empty text or a trailing ';' leaves an empty piece, which fails
        /// TryParse and throws "Número Inválido".
        /// </summary>
        private List<int> ProcessaPaginasParaImpressao(string strPaginasAImprimir)
        {
            List<int> lstPaginasAImprimir = new List<int>();

            string[] strIntervalos = strPaginasAImprimir.Split(';');
            int numero = 0;

            foreach (string strIntervalo in strIntervalos)
            {
                string strNumero = strIntervalo.Trim();

                //Verificar se é um intervalo ou um numero
                if (strNumero.IndexOf('-') >= 0)
                {
                    //É um intervalo
                    string[] strNum = strNumero.Split('-');
                    // "1-2-3" splits into three parts and is rejected here, outside the try block.
                    if (strNum.Length != 2)
                        throw new ArgumentException("Intervalo de impressão não é válido: " + strNumero);
                    // Any failure inside, such as "5-3" or "-3" (whose empty first part makes
                    // int.Parse fail), is rethrown as a plain Exception with the "Invervalo
                    // inválido" message.
                    try
                    {
                        //verificar se é um intervalo válido
                        int numInicio = int.Parse(strNum[0]);
                        int numFim = int.Parse(strNum[1]);

                        if (numFim < numInicio)
                        {
                            throw new Exception("Invervalo inválido: " + strIntervalo);
                        } // endif

                        //Colocar o intervalo na list, e varrendo do inicio até o fim inclusive
                        for (int i = numInicio; i <= numFim; i++)
                            lstPaginasAImprimir.Add(i - 1);
                    } // end_try
                    catch (Exception)
                    {
                        throw new Exception("Invervalo inválido: " + strIntervalo);
                    } // end_catch

                } // endif
                else
                {
                    //É um número simples
                    if (int.TryParse(strIntervalo, out numero))
                        lstPaginasAImprimir.Add(numero - 1);
                    else
                        throw new ArgumentException("Número Inválido: " + strIntervalo);
                } // endif

            } // end_foreach

            return lstPaginasAImprimir;
        } // ProcessaPaginasParaImpressao

        /// <summary>
        /// Disposes the designer container before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; AcceptButton makes Enter in the text box run the print handler, and the
        /// open dialog filter allows only *.pdf.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.openFileDialogPDF = new System.Windows.Forms.OpenFileDialog();
            this.textBoxPaginasAImprimir = new System.Windows.Forms.TextBox();
            this.buttonImprimir = new System.Windows.Forms.Button();
            this.dialogPrintPDF = new System.Windows.Forms.PrintDialog();
            this.buttonFecharPrograma = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(122, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(266, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Informe as páginas que deseja imprimir (Ex.: 1-3;31;35):";
            // 
            // openFileDialogPDF
            // 
            this.openFileDialogPDF.DefaultExt = "pdf";
            this.openFileDialogPDF.Filter = "PDF Files|*.pdf";
            this.openFileDialogPDF.Title = "Abrir Arquivo PDF...";
            // 
            // textBoxPaginasAImprimir
            // 
            this.textBoxPaginasAImprimir.Location = new System.Drawing.Point(43, 33);
            this.textBoxPaginasAImprimir.Name = "textBoxPaginasAImprimir";
            this.textBoxPaginasAImprimir.Size = new System.Drawing.Size(393, 20);
            this.textBoxPaginasAImprimir.TabIndex = 0;
            // 
            // buttonImprimir
            // 
            this.buttonImprimir.Location = new System.Drawing.Point(43, 64);
            this.buttonImprimir.Name = "buttonImprimir";
            this.buttonImprimir.Size = new System.Drawing.Size(393, 33);
            this.buttonImprimir.TabIndex = 1;
            this.buttonImprimir.Text = "Imprimir...";
            this.buttonImprimir.UseVisualStyleBackColor = true;
            this.buttonImprimir.Click += new System.EventHandler(this.buttonImprimir_Click);
            // 
            // dialogPrintPDF
            // 
            this.dialogPrintPDF.UseEXDialog = true;
            // 
            // buttonFecharPrograma
            // 
            this.buttonFecharPrograma.Location = new System.Drawing.Point(43, 108);
            this.buttonFecharPrograma.Name = "buttonFecharPrograma";
            this.buttonFecharPrograma.Size = new System.Drawing.Size(393, 33);
            this.buttonFecharPrograma.TabIndex = 2;
            this.buttonFecharPrograma.Text = "Fechar o Programa";
            this.buttonFecharPrograma.UseVisualStyleBackColor = true;
            this.buttonFecharPrograma.Click += new System.EventHandler(this.buttonFecharPrograma_Click);
            // 
            // ImprimirPaginasPDF
            // 
            this.AcceptButton = this.buttonImprimir;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(478, 150);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxPaginasAImprimir);
            this.Controls.Add(this.buttonImprimir);
            this.Controls.Add(this.buttonFecharPrograma);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImprimirPaginasPDF";
            this.Text = "ImprimirPaginasPDF";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    } // end_class ImprimirPaginasPDF
} // end_namespace
