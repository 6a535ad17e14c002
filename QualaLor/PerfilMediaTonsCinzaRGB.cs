/*
 * Loads a colour image picked by the user, splits it into R, G and B component images, and plots,
 * for each component, a step-line chart of the mean grey level per row or per column.
 * ButtonAbrir_Click loads the file, keeps a resized copy for the preview and the three component
 * bitmaps in vtCBitmapRGB, and ButtonCalcular_Click turns these into the three charts. The
 * bDesenhar flag is shared state: the Paint handler draws the preview only once it is set, and a
 * radio button change recalculates only then. ButtonCalcular starts disabled, so it cannot run
 * before vtCBitmapRGB exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace QualaLor
{
    public partial class PerfilMediaTonsCinzaRGB : CForm
    {
        // Construtor
        public PerfilMediaTonsCinzaRGB(Icon icone) : base()
        {
            // InitializeComponent must come first, since the next lines use menuStrip1 and
            // pictureBoxImagem.
            this.InitializeComponent();

            Icon = icone;

            // The menu is built hidden and is shown only after the first image is loaded.
            AdicionaMenuPrincipal(false);

            this.cbmpExibeEntrada = new CBitmap(this.pictureBoxImagem.Size);
        }
        // Fim do construtor

        // Eventos
        // Botões de Menu principal
        private void MenuPrincipalToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // SalvarImagemJanelaOuFechar(3 chart, salva no formato png, posição central na tela, extensões de arquivo dessas janelas)
            SalvarImagemJanelaOuFechar(new Chart[] { this.chartPerfilR, this.chartPerfilG, this.chartPerfilB },
                                       CConverteWF.ToEnumImageFormat(System.Drawing.Imaging.ImageFormat.Png),
                                       FormStartPosition.CenterScreen,
                                       new string[] { "_R.png", "_G.png", "_B.png" },
                                       sender);
        }
        //

        // buttonAbrir
        private void ButtonAbrir_Click(Object sender, EventArgs e)
        {
            // A null or empty name means the dialog was cancelled, and then nothing changes.
            String strNomeCompletoArquivoEntrada = CBitmap.ObtemNomeCompletoArquivoBMP_Open();

            // Próximo passo é exibir, se for o caso, a figura escolhida pelo usuário
            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoEntrada)) // o usuário clicou OK?
            {
                // Update repaints the form at once, before the image is loaded.
                this.Update();
                CBitmap cbmpEntrada = new CBitmap(strNomeCompletoArquivoEntrada);
                // pictureBoxImagem itself stays hidden, and the Paint handler draws this resized
                // copy at its location.
                this.cbmpExibeEntrada = new CBitmap(cbmpEntrada, this.cbmpExibeEntrada.Size);
                // Indices 0, 1 and 2 are read as R, G and B in ButtonCalcular_Click.
                this.vtCBitmapRGB = cbmpEntrada.CriaImagensComponentesRGB();

                if (!this.bDesenhar)
                    bDesenhar = true;
                if (!this.menuStrip1.Visible)
                    this.menuStrip1.Visible = true;
                // On the first load the button is only enabled, so the user must press it. On
                // later loads the charts already shown are redrawn at once for the new image.
                if (!this.buttonCalcular.Enabled)
                    buttonCalcular.Enabled = true;
                else
                    this.buttonCalcular.PerformClick();
                // Invalidate(true) also repaints child controls, so the new preview and charts
                // appear together.
                this.Invalidate(true);
            }
        }
        //

        // buttonCalcular
        private void ButtonCalcular_Click(Object sender, EventArgs e)
        {
            // True scans rows and false scans columns. The same choice sets the X axis title and
            // the legends.
            Boolean bLinha = this.radioButtonLinha.Checked;
            CPointCollection vtPontosR = vtCBitmapRGB[0].ObtemColecaoPtr2DTonsCinzaMedios(bLinha);
            CPointCollection vtPontosG = vtCBitmapRGB[1].ObtemColecaoPtr2DTonsCinzaMedios(bLinha);
            CPointCollection vtPontosB = vtCBitmapRGB[2].ObtemColecaoPtr2DTonsCinzaMedios(bLinha);

            String strTituloClasseGrandezaVariavelX = String.Format("Nº da {0}", bLinha ? "Linha" : "Coluna");
            String strTituloClasseGrandezaVariavelY = "Tom de Cinza Médio";
            EnumTipoGrafico tipoGrafico = EnumTipoGrafico.Linear;
            ChartAxisTitles cSzs2D = new ChartAxisTitles(CStringMistas.StrFn(0), CStringMistas.StrFn(0));

            // Packs the four label intervals from the text boxes (main Δx, Δy and secondary δx,
            // δy, 200, 128, 20 and 16 by default) into one value shared by all three charts.
            System.Windows.Media.Media3D.Point4D ptLimites = CListPoint4D.ToPoint4D(this.textBoxDX, this.textBoxDY, this.textBoxDXMenor, this.textBoxDYMenor);
            //

            AxisLabels3D szGrafico = new AxisLabels3D(LegendaR(), strTituloClasseGrandezaVariavelX, strTituloClasseGrandezaVariavelY);
            // The three calls differ only in legend, colour, points and target chart.
            graficosWF.IDesenhaGraficos_LMD(tipoGrafico, szGrafico, cSzs2D, ptLimites, new int[] { 3 }, new SeriesChartType[]{ SeriesChartType.StepLine }, new Color[] { Color.Red }, vtPontosR, this.chartPerfilR, new fdToVoid_ChartWF(CChartWF.DesenhaCurvas));

            szGrafico = new AxisLabels3D(LegendaG(), strTituloClasseGrandezaVariavelX, strTituloClasseGrandezaVariavelY);
            graficosWF.IDesenhaGraficos_LMD(tipoGrafico, szGrafico, cSzs2D, ptLimites, new int[] { 3 }, new SeriesChartType[] { SeriesChartType.StepLine }, new Color[] { Color.Green }, vtPontosG, this.chartPerfilG, new fdToVoid_ChartWF(CChartWF.DesenhaCurvas));

            szGrafico = new AxisLabels3D(LegendaB(), strTituloClasseGrandezaVariavelX, strTituloClasseGrandezaVariavelY);
            graficosWF.IDesenhaGraficos_LMD(tipoGrafico, szGrafico, cSzs2D, ptLimites, new int[] { 3 }, new SeriesChartType[] { SeriesChartType.StepLine }, new Color[] { Color.Blue }, vtPontosB, this.chartPerfilB, new fdToVoid_ChartWF(CChartWF.DesenhaCurvas));

            // The label-interval box is shown only after the first calculation.
            if (!this.groupBoxXY0.Visible)
                groupBoxXY0.Visible = true;
            if (!this.bDesenhar)
                bDesenhar = true;
            if (!this.buttonCalcular.Enabled)
                this.buttonCalcular.Enabled = true;
            this.Invalidate(true);
        }
        //

        private void PerfilTonsCinzaRGB_Paint(Object sender, PaintEventArgs e)
        {
            // Until an image is loaded, the blank preview bitmap is not drawn.
            if (this.bDesenhar)
            {
                e.Graphics.DrawImage(this.cbmpExibeEntrada.Bmp, this.pictureBoxImagem.Location);
            }
        }

        // RadioButton
        private void RadioButton_CheckedChanged(Object sender, EventArgs e)
        {
            // Both radio buttons share this handler. A switch raises CheckedChanged on both, and
            // the Checked test makes it recalculate only once.
            RadioButton rb = sender as RadioButton;
            if (rb.Checked)
            {
                // Before an image is loaded, a switch only records the choice.
                if (this.bDesenhar)
                {
                    this.buttonCalcular.PerformClick();
                    this.Invalidate(true);
                }
            }
        }
        //
        // Fim dos Eventos

        // Funções não relacionadas a Eventos
        private void AdicionaMenuPrincipal(Boolean bVisivel)
        { // controle inicia desabilitado
            // Clearing first lets the menu be rebuilt without duplicate items.
            this.menuStrip1.Items.Clear();

            // ********************************
            // Arquivo
            #region idArquivo
            ToolStripMenuItem menuArquivo = CControlesWF.AdicionaMenuPrincipal(
                new Boolean[] { true,
                                false,
                                true,
                                true,
                                true,
                                true },
                "Arquivo");
            this.menuStrip1.Items.Add(menuArquivo);
            // Every item of the Arquivo menu goes to one handler, which receives the clicked item
            // as sender.
            for (Int32 i = 0; i < menuArquivo.DropDownItems.Count; i++)
                menuArquivo.DropDownItems[i].Click += this.MenuPrincipalToolStripMenuItem_Click;
            // The first item is relabelled for saving the three chart images.
            menuArquivo.DropDownItems[0].Text = "Salvar Imagens dos Perfis Como...";
            #endregion
            // Fim de Arquivo
            // ********************************
            this.menuStrip1.Visible = bVisivel;
        }

        /// <summary>
        /// The legend takes the text of the checked radio button, so it reads "Linha" when rows are
        /// scanned.
        /// </summary>
        private String LegendaR() => String.Format("Perfil dos Tons de Cinza Médios por {0} da Componente R da Imagem", this.radioButtonLinha.Checked ? this.radioButtonLinha.Text : this.radioButtonColuna.Text);

        private String LegendaG() => String.Format("Perfil dos Tons de Cinza Médios por {0} da Componente G da Imagem", this.radioButtonLinha.Checked ? this.radioButtonLinha.Text : this.radioButtonColuna.Text);

        private String LegendaB() => String.Format("Perfil dos Tons de Cinza Médios por {0} da Componente B da Imagem", this.radioButtonLinha.Checked ? this.radioButtonLinha.Text : this.radioButtonColuna.Text);
        // Fim das funções não relacionadas a Eventos
    }
}
