using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

#region using System.Drawing...

using System.Drawing;
using System.Drawing.Imaging;

#endregion

#region using System.Windows...

using PresentationFoundation = System.Windows;
using PresentationCore = System.Windows.Media;
using PresentationUI_ = System.Windows.Controls; // referente ao controle PresentationUI (WPF)
using PresentationUI = System.Windows.Controls;
using PresentationImaging = System.Windows.Media.Imaging;
using PresentationDrawing = System.Windows.Media.Media3D;
using PresentationPrinting = System.Windows.Controls.PrintDialog;

#endregion

#region using System.Windows.Forms...

using WindowsDrawing_ = System.Windows.Forms;
using WindowsDrawing = System.Windows.Forms.DataVisualization.Charting;
using WindowsForms = System.Windows.Forms.DataVisualization.Charting;
using ListView_ = System.Windows.Forms.ListView;

#endregion



namespace QualaLor
{
    public partial class CIO
    {
        #region Métodos para salvar imagens geradas em arquivos

        /// <summary>
        /// Salva a imagem jpeg de C1.WPF.C1Chart.C1Chart se possível 
        /// e retorna true
        /// </summary>
        /// <param name="xyChart">C1.WPF.C1Chart.C1Chart</param>
        /// <returns>true se tenta salvar um imagem true ou false se nao o faz</returns>
        public static bool SalvaImagemDeXycharJPG(
            C1.WPF.C1Chart.C1Chart xyChart)
        {
            // cria um caixa de dialogo de salvar arquivos
            SaveFileDialog saveFileImage = CriaSaveFileDialogBMP("Salvar Imagem PNG Como...");

            // A true result only means a file name was chosen in the dialog. It does not confirm
            // that the save itself succeeded.
            if (saveFileImage.ShowDialog() == DialogResult.OK)
                // salva a imagem XY
                SalvaImagemDeXyChartJPG(xyChart, saveFileImage.FileName);
            else // retorna falso se nao salva na imagem
                return false;

            // retorna verdadeiro se salva na imagem
            return true;
        }


        /// <summary>
        /// Salva a imagem png de C1.WPF.C1Chart.C1Chart se possível 
        /// e retorna true
        /// </summary>
        /// <param name="xyChart">C1.WPF.C1Chart.C1Chart</param>
        /// <returns>true se tenta salvar um imagem true ou false se nao o faz</returns>
        public static bool SalvaImagemDeXyChartPNG(
            C1.WPF.C1Chart.C1Chart xyChart)
        {
            // cria um caixa de dialogo de salvar arquivos
            SaveFileDialog saveFileImage = CriaSaveFileDialogBMP(EnumImageFormat.png, "Salvar Imagem PNG Como...");

            // A true result only means a file name was chosen in the dialog. It does not confirm
            // that the save itself succeeded.
            if (saveFileImage.ShowDialog() == DialogResult.OK)
                // salva imagem PNG
                SalvaImagemDeC1ChartPNG(xyChart, saveFileImage.FileName);
            else // retorna falso se nao salva na imagem
                return false;

            // retorna verdadeiro se salva na imagem
            return true;
        }
        #endregion

        /// <summary>
        /// Salva a imagem da forma ou a fecha, de acordo com o que for selecionado no item de menu ...
        /// </summary>
        /// <param name="forma">Forma a salvar + fechar</param>
        /// <param name="ptiLocalizacaoNaTela">Localizao na tela</param>
        /// <param name="senderItemMenuSelecionado">Item de Menu selecionado</param>
        public static void SalvarImagemJanelaOuFechar(
            Form forma, Point ptiLocalizacaoNaTela, object senderItemMenuSelecionado)
        {
            // instancia a opção como vazio (SalvarImagemGrafico)...
            EnumItemMenuTAG_Pt eItemMenuSelecionado = CIO.ObtemEnumItemSelecionado(senderItemMenuSelecionado);


            // FecharPrograma closes this form first and then exits the application. FecharJanela
            // closes only the form.
            if (eItemMenuSelecionado == EnumItemMenuTAG_Pt.FecharJanela || eItemMenuSelecionado == EnumItemMenuTAG_Pt.FecharPrograma)
            {
                forma.Close(); //...fecha a forma

                if (eItemMenuSelecionado == EnumItemMenuTAG_Pt.FecharPrograma) // ...se FecharPrograma fecha tb o programa...
                    Application.Exit(); // fecha o a aplicação
            }
            else
                if (eItemMenuSelecionado == EnumItemMenuTAG_Pt.SalvarComoJanela)
                    CIO.SalvaVisualizaImagemTrueColor(forma.Icon,
                                                CapturaForma(forma),
                                                ptiLocalizacaoNaTela);
                else
                    if (eItemMenuSelecionado == EnumItemMenuTAG_Pt.SalvarComoConteudoJanela)
                        CIO.SalvaVisualizaImagemTrueColor(forma.Icon,
                                                    CapturaNaAreaClienteForma(forma),
                                                    ptiLocalizacaoNaTela);
        }


        /// <summary>
        /// Salva a imagem da forma ou a fecha, de acordo com o que for selecionado no item de menu ...
        /// </summary>
        /// <param name="forma">Forma a salvar + fechar</param>
        /// <param name="posicaoInicialDaJanela">Localizao na tela</param>
        /// <param name="senderItemMenuSelecionado">Item de Menu selecionado</param>
        public static void SalvarImagemJanelaOuFechar(
            Form forma, FormStartPosition posicaoInicialDaJanela, object senderItemMenuSelecionado)
        {
            // instancia a opção como vazio (SalvarImagemGrafico)...
            EnumItemMenuTAG_Pt eItemMenuSelecionado = CIO.ObtemEnumItemSelecionado(senderItemMenuSelecionado);


            // FecharPrograma closes this form first and then exits the application. FecharJanela
            // closes only the form.
            if (eItemMenuSelecionado == EnumItemMenuTAG_Pt.FecharJanela || eItemMenuSelecionado == EnumItemMenuTAG_Pt.FecharPrograma)
            {
                forma.Close(); //...fecha a forma

                if (eItemMenuSelecionado == EnumItemMenuTAG_Pt.FecharPrograma) // ...se FecharPrograma fecha tb o programa...
                    Application.Exit(); // fecha o a aplicação
            }
            else
                if (eItemMenuSelecionado == EnumItemMenuTAG_Pt.SalvarComoJanela)
                    CIO.SalvaVisualizaImagemTrueColor(forma.Icon,
                                                CapturaForma(forma),
                                                posicaoInicialDaJanela);
                else
                    if (eItemMenuSelecionado == EnumItemMenuTAG_Pt.SalvarComoConteudoJanela)
                        CIO.SalvaVisualizaImagemTrueColor(forma.Icon,
                                                    CapturaNaAreaClienteForma(forma),
                                                    posicaoInicialDaJanela);
        }

        /// <summary>
        /// Salva a imagem do chart ou a fecha, de acordo com o que for selecionado no item de menu (ToolStripMenuItem)...
        /// </summary>
        /// <param name="forma">Forma a salvar + fechar</param>
        /// <param name="chartImagem">Chart</param>
        /// <param name="enumFormatoImagem">Formato que salva a imagem (EnumImageFormat)</param>
        /// <param name="posicaoInicialDaJanela">Localizao inicial da janela na tela</param>
        /// <param name="senderItemMenuSelecionado">ToolStripMenuItem a ser selecionado</param>
        public static void SalvarImagemJanelaOuFechar(
            Form forma, WindowsForms.Chart chartImagem, EnumImageFormat enumFormatoImagem,
            FormStartPosition posicaoInicialDaJanela, object senderItemMenuSelecionado)
        {
            #region obtém o item selecionado
            // instancia a opção como vazio (SalvarImagemGrafico)...
            EnumItemMenuTAG_Pt eItemMenuSelecionado = CIO.ObtemEnumItemSelecionado(senderItemMenuSelecionado);
            #endregion

            #region SalvarImagemGrafico... (CIO.SalvaImagemDeChartPNG)
            // Only SalvarImagemGrafico saves the chart. Every other item, including close, goes
            // through the FormStartPosition overload.
            if (eItemMenuSelecionado == EnumItemMenuTAG_Pt.SalvarImagemGrafico)
                CIO.SalvaImagem(chartImagem, enumFormatoImagem);
            #endregion
            else
                CIO.SalvarImagemJanelaOuFechar(forma, posicaoInicialDaJanela, senderItemMenuSelecionado);
        }

        /// <summary>
        /// Salva a imagem dos charts se chart[0]!=null ou a fecha, de acordo com o que for selecionado no item de menu (ToolStripMenuItem)...
        /// </summary>
        /// <param name="forma">Forma a salvar + fechar</param>
        /// <param name="vtChartImagem">Chart</param>
        /// <param name="enumFormatoImagem">Formato que salva a imagem (EnumImageFormat)</param>
        /// <param name="posicaoInicialDaJanela">Localizao inicial da janela na tela</param>
        /// <param name="strsSufixosContendoExt">Array de string de nomes de arquivos</param>
        /// <param name="senderItemMenuSelecionado">ToolStripMenuItem a ser selecionado</param>
        public static void SalvarImagemJanelaOuFechar(
            Form forma, WindowsForms.Chart[] vtChartImagem, EnumImageFormat enumFormatoImagem,
            FormStartPosition posicaoInicialDaJanela, string[]strsSufixosContendoExt,
            object senderItemMenuSelecionado)
        {
            #region obtém o item selecionado
            // instancia a opção como vazio (SalvarImagemGrafico)...
            EnumItemMenuTAG_Pt eItemMenuSelecionado = CIO.ObtemEnumItemSelecionado(senderItemMenuSelecionado);
            #endregion

            #region SalvarImagemGrafico... (CIO.SalvaImagemDeChartPNG)
            // Only SalvarImagemGrafico saves the charts, one file per entry of
            // strsSufixosContendoExt. Every other item is delegated to the FormStartPosition
            // overload.
            if (eItemMenuSelecionado == EnumItemMenuTAG_Pt.SalvarImagemGrafico)
                CIO.SalvaImagens(vtChartImagem, strsSufixosContendoExt, enumFormatoImagem);
            #endregion
            else
                CIO.SalvarImagemJanelaOuFechar(forma, posicaoInicialDaJanela, senderItemMenuSelecionado);
        }

        /// <summary>
        /// Salva a imagem do chart ou a fecha, de acordo com o que for selecionado no item de menu (ToolStripMenuItem)...
        /// </summary>
        /// <param name="forma">Forma a salvar + fechar</param>
        /// <param name="chartImagem">Chart</param>
        /// <param name="chartImagem2">Chart2</param>
        /// <param name="enumFormatoImagem">Formato que salva a imagem (EnumImageFormat)</param>
        /// <param name="posicaoInicialDaJanela">FormStartPosition</param>
        /// <param name="senderItemMenuSelecionado">ToolStripMenuItem a ser selecionado</param>
        public static void SalvarImagemJanelaOuFechar(
            Form forma, WindowsForms.Chart chartImagem, WindowsForms.Chart chartImagem2,
            EnumImageFormat enumFormatoImagem, FormStartPosition posicaoInicialDaJanela,
            object senderItemMenuSelecionado)
        {
            #region obtém o item selecionado
            // instancia a opção como vazio (SalvarImagemGrafico)...
            EnumItemMenuTAG_Pt eItemMenuSelecionado = CIO.ObtemEnumItemSelecionado(senderItemMenuSelecionado);
            #endregion

            #region SalvarImagemGrafico...(CIO.SalvaImagemDeChartPNG) ou SalvarImagemGrafico2...
            // SalvarImagemGrafico selects the first chart and SalvarImagemGrafico2 selects the
            // second. Everything else is delegated.
            if (eItemMenuSelecionado == EnumItemMenuTAG_Pt.SalvarImagemGrafico || // imagem do gráfico...
                eItemMenuSelecionado == EnumItemMenuTAG_Pt.SalvarImagemGrafico2)
                CIO.SalvaImagem(eItemMenuSelecionado == EnumItemMenuTAG_Pt.SalvarImagemGrafico ?
                               chartImagem : chartImagem2, enumFormatoImagem);
            #endregion
            else
                CIO.SalvarImagemJanelaOuFechar(forma, posicaoInicialDaJanela, senderItemMenuSelecionado);
        }

        /// <summary>
        /// Salva a imagem do bmpEntrada ou a fecha, de acordo com o que for selecionado no item de menu ToolStripMenuItem...
        /// </summary>
        /// <param name="forma">Forma a salvar + fechar</param>
        /// <param name="bmpEntrada">Imagem de entrada</param>
        /// <param name="bmpEntrada2">Imagem de entrada 2</param>
        /// <param name="posicaoInicialDaJanela">FormStartPosition (startPosition)</param>
        /// <param name="senderItemMenuSelecionado">Item de Menu selecionado</param>
        public static void SalvarImagemJanelaOuFechar(
            Form forma, Bitmap bmpEntrada, Bitmap bmpEntrada2,
            FormStartPosition posicaoInicialDaJanela, object senderItemMenuSelecionado)
        {
            #region obtém o item selecionado
            // instancia a opção como vazio (SalvarImagemGrafico)...
            EnumItemMenuTAG_Pt eItemMenuSelecionado = CIO.ObtemEnumItemSelecionado(senderItemMenuSelecionado);
            #endregion

            Image img = bmpEntrada; // imagem 1 de entrada...
            Image img2 = bmpEntrada2; // imagem 2 de entrada...

            #region else if (!img.RawFormat.Equals(img2.RawFormat))...
            // If the two images differ in RawFormat, only the message is shown and no menu action
            // runs, not even close.
            if (!img.RawFormat.Equals(img2.RawFormat))
                // mensagem de erro
                MessageBox.Show("As imagens de entrada devem ter o mesmo formato!!!");
            #endregion

            #region if (eItemMenuSelecionado == EnumItemMenuTAG_Pt.FecharJanela || eItemMenuSelecionado == EnumItemMenuTAG_Pt.FecharPrograma)...
            else
                if (eItemMenuSelecionado == EnumItemMenuTAG_Pt.FecharJanela || eItemMenuSelecionado == EnumItemMenuTAG_Pt.FecharPrograma)
                {
                    forma.Close(); //...fecha a forma

                    if (eItemMenuSelecionado == EnumItemMenuTAG_Pt.FecharPrograma) // ...se FecharPrograma fecha tb o programa...
                        Application.Exit(); // fecha o a aplicação
                }
            #endregion

            #region SalvarImagemGrafico2...
            else // SalvarImagemGrafico2...
                if (eItemMenuSelecionado == EnumItemMenuTAG_Pt.SalvarImagemGrafico ||
                    eItemMenuSelecionado == EnumItemMenuTAG_Pt.SalvarImagemGrafico2)
                {
                    // A new Bitmap copy of the chosen input is passed, so the caller's bitmaps are
                    // not handed over directly.
                    CIO.SalvaVisualizaImagemTrueColor(forma.Icon, eItemMenuSelecionado == EnumItemMenuTAG_Pt.SalvarImagemGrafico ?
                                        new Bitmap(img) : new Bitmap(img2), posicaoInicialDaJanela);
                }
            #endregion


            #region SalvarComoJanela...
            else
                if (eItemMenuSelecionado == EnumItemMenuTAG_Pt.SalvarComoJanela)
                    CIO.SalvaVisualizaImagemTrueColor(forma.Icon, CapturaForma(forma),
                                        posicaoInicialDaJanela);
            #endregion

            #region SalvarComoConteudoJanela...
                else
                    if (eItemMenuSelecionado == EnumItemMenuTAG_Pt.SalvarComoConteudoJanela)
                        CIO.SalvaVisualizaImagemTrueColor(forma.Icon, CapturaNaAreaClienteForma(forma),
                                    posicaoInicialDaJanela);
            #endregion

            #region else {}
                    else
                    { }
            #endregion
        }

        /// <summary>
        /// Retorna o enum de CIO que se refere ao item selecionado...
        /// </summary>
        /// <param name="senderItemMenuSelecionado">item de menu selecionado...</param>
        /// <returns>item do enumerado referente ao item de menu selecionado</returns>
        public static EnumItemMenuTAG_Pt ObtemEnumItemSelecionado(
            object senderItemMenuSelecionado)
        {
            // instancia a opção como vazio (SalvarImagemGrafico)...
            EnumItemMenuTAG_Pt eItemMenuSelecionado = EnumItemMenuTAG_Pt.SalvarImagemGrafico;

            // se for o padrão System.Windows.Forms...
            if(senderItemMenuSelecionado is MenuItem)
            {
                // cast...
                MenuItem itemMenu = senderItemMenuSelecionado as MenuItem;

                // se nao é o menu ...
                if (!itemMenu.Text.Equals(CString.strSinalMenos))
                    // converte o tag do item de menu selecionado em um item do enumerado...
                    eItemMenuSelecionado = (EnumItemMenuTAG_Pt)Enum.Parse(typeof(EnumItemMenuTAG_Pt), itemMenu.Tag.ToString());
            }
            else
            // se for o padrão System.Windows.Forms.ToolStripMenuItem...
            if (senderItemMenuSelecionado is ToolStripMenuItem)
            {
                // cast...
                ToolStripMenuItem itemMenu = senderItemMenuSelecionado as ToolStripMenuItem;

                // se nao é o menu ...
                if (!itemMenu.Text.Equals(CString.strSinalMenos))
                    // converte o tag do item de menu selecionado em um item do enumerado...
                    eItemMenuSelecionado = (EnumItemMenuTAG_Pt)Enum.Parse(typeof(EnumItemMenuTAG_Pt), itemMenu.Tag.ToString());
            }


            // This stays SalvarImagemGrafico when the sender is neither a MenuItem nor a
            // ToolStripMenuItem, or when its text equals strSinalMenos. Enum.Parse throws if the
            // Tag text is not a member name of EnumItemMenuTAG_Pt.
            return eItemMenuSelecionado;
        }

        /// <summary>
        /// Salva a imagem do chart ou a fecha, de acordo com o que for selecionado no item de menu (ToolStripMenuItem)...
        /// </summary>
        /// <param name="forma">Forma a salvar + fechar</param>
        /// <param name="sizeImagemGrafico">Tamanho da imagem a ser salva</param>
        /// <param name="kitgr">Kit</param>
        /// <param name="enumFormatoImagem">Formato que salva a imagem (EnumImageFormat)</param>
        /// <param name="posicaoInicialDaJanela">Localizao inicial da janela na tela</param>
        /// <param name="senderItemMenuSelecionado">ToolStripMenuItem a ser selecionado</param>
        public static void SalvarImagemJanelaOuFechar(
            Form forma, Size sizeImagemGrafico, kitGraficos kitgr, EnumImageFormat enumFormatoImagem,
            FormStartPosition posicaoInicialDaJanela, object senderItemMenuSelecionado)
        {
            #region obtém o item selecionado
            // instancia a opção como vazio (SalvarImagemGrafico)...
            EnumItemMenuTAG_Pt eItemMenuSelecionado = CIO.ObtemEnumItemSelecionado(senderItemMenuSelecionado);
            #endregion

            #region SalvarImagemGrafico... (CIO.SalvaImagemDeChartPNG)
            // Only SalvarImagemGrafico draws and saves the kitGraficos image at sizeImagemGrafico.
            // Other items are delegated.
            if (eItemMenuSelecionado == EnumItemMenuTAG_Pt.SalvarImagemGrafico)
                CIO.SalvaImagem(sizeImagemGrafico, kitgr, enumFormatoImagem, // desenha os papéis
                                                                CGraficos.DesenhaPapeis);
            #endregion
            else
                CIO.SalvarImagemJanelaOuFechar(forma, posicaoInicialDaJanela, senderItemMenuSelecionado);
        }




        /// <summary>
        /// Método estático que recebe o caminho + nome de um arquivo Fantoma,
        /// lê, converte e salva o mesmo em outro formato utilizado pelo EGSnrc !!!
        /// </summary>
        /// <param name="strNomeFanEntrada">nome do arquivo de entrada</param>
        public static void ConverteSalvaArquivoEGSnrc(
            string strNomeFanEntrada)
        {
            #region Declaração de variáveis
            // obtém o Fantoma de entrada...
            CFantoma fanEntrada = new CFantoma(strNomeFanEntrada);

            #region Verificações de erro!!!
            // se o fantoma tem 10000 ou mais fatias ...
            if (!(fanEntrada.Fatias < 10000))
                // mensagem de erro
                throw new Exception("O fantoma tem 10000 ou mais fatias!");

            // se o fantoma tem 1000 ou mais linhas ...
            if (!(fanEntrada.Linhas < 1000))
                // mensagem de erro
                throw new Exception("O fantoma tem 1000 ou mais linhas!");

            // se o fantoma tem 1000 ou mais colunas ...
            if (!(fanEntrada.Colunas < 1000))
                // mensagem de erro
                throw new Exception("O fantoma tem 1000 ou mais colunas!");
            #endregion


            #region Variaveis auxiliares... (string e List)
            // extensão do arquivo (lógico e físico)
            string strExtensao = Path.GetExtension(strNomeFanEntrada);
            // nome do arquivo de saida...
            string strNomeArquivo = CString.StrSubtracao(strNomeFanEntrada, strExtensao) +
                                                                                ".data";
            // formato do cabeçalho do arquivo (fatias < 1000, ou não)...
            string strCabecalho = fanEntrada.Fatias < 1000 ?
                          "SLICE NUMBER:{0,3}  FIRST ROW:{1,3}  LAST ROW:{2,3}\n" :
                          "SLICE NUMBER:{0,4}  FIRST ROW:{1,3}  LAST ROW:{2,3}\n";
            // cabeçalho do arquivo (1a. parte)...
            string strParte1CabecalhoArqSaida =
                "ROW NR:{0,3}  FIRST PIXEL:{1,3}  NUMBER OF AREAS:{2,3}\n";
            // cabeçalho do arquivo (2a. parte)...
            string strParte2CabecalhoArqSaida = "{0,5}{1,4}";
            // obtém os Ids presentes no Fantoma...
            List<byte> vtIdsEncontrados = CFantoma.ObtemIds(true, fanEntrada);
            // array dos ids ...
            Point[] vtPtId = new Point[vtIdsEncontrados.Count];
            // In each Point, X holds the id and Y holds the length of the run currently being
            // counted for that id.
            for (int ind = 0; ind < vtPtId.Length; ind++)
                vtPtId[ind] = new Point(vtIdsEncontrados[ind], 0);
            #endregion

            bool bOriginal = true;
            int ind_Fat, ind_Lin, ind_Col, linhaMin, linhaMax;
            List<int[]> valIdLinhaAreas;

            #region FileStream fs = new FileStream(...); StreamWriter sw...
            // The output keeps the input path but replaces its extension with ".data".
            // FileMode.Create overwrites any existing file.
            FileStream fs = new FileStream(strNomeArquivo, FileMode.Create, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs);
            #endregion
            #endregion

            #region Laço de operação de leitura, converção e escrita...
            // The earlier limit checks ensure slice numbers fit the 4-digit field and row numbers
            // fit the 3-digit fields. Slices below 1000 use the 3-digit slice header.
            for (ind_Fat = 0; ind_Fat < fanEntrada.Fatias; ind_Fat++)
            {
                #region obtém os limites de Altura em pixels(linhas) de cada Id presente na imagem
                // The minimum starts at Linhas and the maximum at 0, so any nonzero voxel narrows
                // them. For example, nonzero voxels in rows 5 to 40 give linhaMin 5 and linhaMax
                // 40.
                linhaMin = (int)fanEntrada.Linhas;
                linhaMax = 0;
                for (ind_Lin = 0; ind_Lin < fanEntrada.Linhas; ind_Lin++)
                    for (ind_Col = 0; ind_Col < fanEntrada.Colunas; ind_Col++)
                        if (fanEntrada[ind_Fat, ind_Lin, ind_Col] != 0)
                        {
                            if (linhaMin > ind_Lin)
                                linhaMin = ind_Lin;
                            if (linhaMax < ind_Lin)
                                linhaMax = ind_Lin;
                        }
                // A slice with no nonzero voxel keeps the sentinel value, so its range becomes the
                // full height.
                if (linhaMin == fanEntrada.Linhas)
                    linhaMin = 0; // os primeiros dois casos se referem a somente um id, onde a altura irá
                // A maximum still at 0, whether the slice is empty or its only nonzero row is row
                // 0, is widened to the last row.
                if (linhaMax == 0)
                    linhaMax = (int)fanEntrada.Linhas - 1; // ser sempre o total da altura
                #endregion

                #region inicialização do vetor de identificadores/altura e do vetor de identificadores ...
                // Run lengths are reset for each slice. The ids in X stay fixed for the whole
                // conversion.
                for (ind_Col = 0; ind_Col < vtIdsEncontrados.Count; ind_Col++)
                    vtPtId[ind_Col].Y = 0; // inicializa somente a altura dos ids...
                valIdLinhaAreas = new List<int[]>();
                #endregion


                #region Laço de operação (dados de linha + [dados de coluna])...
                // Each row is run-length encoded from left to right. Every voxel value must be one
                // of vtIdsEncontrados; otherwise no id matches, ind_Col never advances and the
                // while loop does not end.
                for (ind_Lin = 0; ind_Lin < fanEntrada.Linhas; ind_Lin++)
                {
                    ind_Col = 0;
                    while (ind_Col < fanEntrada.Colunas)
                    { // obtem as areas e id por linha, salvando as aux...
                        // The ids are tried in list order. Each one consumes the consecutive
                        // voxels equal to it, and the cycle repeats until the row is consumed.
                        for (int ind = 0; ind < vtPtId.Length; ind++)
                        {
                            // enquanto houver elementos do id na linha...
                            while (ind_Col < fanEntrada.Colunas &&
                                fanEntrada[ind_Fat, ind_Lin, ind_Col] == vtPtId[ind].X)
                            {
                                vtPtId[ind].Y += 1;
                                ind_Col++;
                            }
                            #region if (vtPtId[ind].Y != 0)...
                            // A run ends when the next voxel has a different id. It is stored as
                            // {one-based row, run length, id}.
                            if (vtPtId[ind].Y != 0)
                            {
                                // vtPtId[0].X never changes, so bOriginal takes the same value for
                                // every run of the conversion. When that first id is 0, only runs
                                // inside linhaMin..linhaMax are kept.
                                if (vtPtId[0].X == 0)
                                {
                                    bOriginal = true;
                                    // se atender aos limites de início e fim das linhas...
                                    if (ind_Lin >= linhaMin && ind_Lin <= linhaMax)
                                        valIdLinhaAreas.Add(new int[] { ind_Lin + 1, vtPtId[ind].Y, vtPtId[ind].X });
                                }
                                else // tem fantomas (exceto aqueles com Id 0)...
                                {
                                    // When the first id is not 0, every run is kept, regardless of
                                    // the row limits.
                                    bOriginal = false;
                                    valIdLinhaAreas.Add(new int[] { ind_Lin + 1, vtPtId[ind].Y, vtPtId[ind].X });
                                }

                                // inicializa o vetor x para outra área com o mesmo id...
                                vtPtId[ind].Y = 0;
                            }
                            #endregion
                            // sai se tiver lido toda a coluna...
                            if (!(ind_Col < fanEntrada.Colunas))
                                break;
                        }
                    }
                }
                #endregion

                #region escreve no arquivo o cabeçalho e os dados da imagem
                // escreve o cabeçalho (1a. parte)...
                sw.Write(String.Format(strCabecalho, ind_Fat + 1,
                    valIdLinhaAreas[0][0], valIdLinhaAreas[valIdLinhaAreas.Count - 1][0]));

                #region escreve os dados...
                // Runs were added row by row, so all runs of one row are contiguous in
                // valIdLinhaAreas. The slice header reads the first and last entries, so each
                // slice needs at least one run.
                for (int index = 0; index < valIdLinhaAreas.Count; index++)
                {
                    // This counts every entry with the same row number, which equals the run count
                    // of that row. For example, runs 0(10), 5(20), 0(30) in row 3 give 3.
                    int vtIndId = 1; // número de áreas com o mesmo número de linha que valIdLinhaAreas[index]
                    for (int ind = 0; ind < valIdLinhaAreas.Count; ind++)
                        if (ind != index)
                            if (valIdLinhaAreas[index][0] == valIdLinhaAreas[ind][0])
                                vtIndId++;


                    #region escreve a 1a. parte do cabeçalho (ROW NR:{0,3}  FIRST PIXEL:{1,3}  NUMBER OF AREAS:{2,3}...
                    // A row made of a single run is written with FIRST PIXEL 1 and one area.
                    if (vtIndId == 1)
                        sw.Write(String.Format(strParte1CabecalhoArqSaida, valIdLinhaAreas[index][0], 1, vtIndId));
                    else
                    {
                        // In original mode a first or last run of the row with id 0 is dropped.
                        // FIRST PIXEL is then the first run length + 1, and the area count
                        // excludes those runs. For the runs 0(10), 5(20), 0(30) this gives 11 and 1.
                        if (bOriginal)
                        {
                            int nFundoInicio = valIdLinhaAreas[index][2] == 0 ? 1 : 0;
                            int nFundoFim = valIdLinhaAreas[index + vtIndId - 1][2] == 0 ? 1 : 0;
                            sw.Write(String.Format(strParte1CabecalhoArqSaida, valIdLinhaAreas[index][0],
                                nFundoInicio == 1 ? valIdLinhaAreas[index][1] + 1 : 1, vtIndId - nFundoInicio - nFundoFim));
                        }
                        else // senao é false...
                            sw.Write(String.Format(strParte1CabecalhoArqSaida, valIdLinhaAreas[index][0], 1, vtIndId));
                    }
                    #endregion


                    #region escreve o laço de escrita da 2a. parte do cabeçalho (Colunas e Ids presentes na linha...
                    // This writes one "{length,5}{id,4}" pair per area. index + ind_Col stays
                    // inside the row's contiguous block.
                    for (ind_Col = 0; ind_Col < vtIndId; ind_Col++)
                    {
                        // A single-run row takes the else branch below and writes the full width
                        // Colunas as its length.
                        if (vtIndId != 1)
                        {
                            #region original...
                            // In original mode leading and trailing runs of id 0 are skipped,
                            // matching the area count in the row header.
                            if (bOriginal)
                                if ((ind_Col != 0 && ind_Col != vtIndId - 1) || valIdLinhaAreas[index + ind_Col][2] != 0)
                                    sw.Write(String.Format(strParte2CabecalhoArqSaida,
                                                           valIdLinhaAreas[index + ind_Col][1],
                                                           valIdLinhaAreas[index + ind_Col][2]));
                                else
                                    { // faz nada
                                    }
                            #endregion

                            #region nao original...
                            else
                                sw.Write(String.Format(strParte2CabecalhoArqSaida,
                                                        valIdLinhaAreas[index + ind_Col][1],
                                                        valIdLinhaAreas[index + ind_Col][2]));
                            #endregion
                        }
                        else
                            #region escreve colunas e ids se vtIndId==1...
                            if (!bOriginal)
                                sw.Write(String.Format(strParte2CabecalhoArqSaida, fanEntrada.Colunas,
                                                       valIdLinhaAreas[index + ind_Col][2]));
                            else
                                sw.Write(String.Format(strParte2CabecalhoArqSaida, fanEntrada.Colunas,
                                                       valIdLinhaAreas[index + ind_Col][2]));
                        #endregion
                    }
                    #endregion

                    // Every row record ends with "\n", independent of the platform newline.
                    sw.Write("\n"); // salta linha!!!

                    // This skips the remaining runs of this row; the loop's index++ covers the
                    // last one.
                    index += vtIndId - 1; // salta para o próximo !!!
                }

                #endregion
                #endregion
            }
            #endregion

            #region refresh(), close()
            // The writer is flushed and closed before the underlying FileStream is closed.
            sw.Flush();
            sw.Close();
            fs.Close();
            #endregion
        }


        public static void Radioiodoterapia(
            Form forma, CFantoma fanEntrada, CFantoma fanAP, CFantoma fanPA, CFantoma fanAPFON)
        {
            // vtIdsFontes and vtRPoints are indexed together by source number. vtACTFontes is
            // indexed by the same source number when the list is written.
            int numFontesInternas = 6;
            int[] vtIdsFontes = new int[] { 72, 60, 90, 12, 63, 40 };
            int[] vtACTFontes = new int[] { 202, 10, 9, 16 };

            Point[] vtRPoints = new Point[numFontesInternas];


            #region CFantoma fanInvAPFON= new CFantoma(fanAP.Size); ...
            // cria um novo fantoma ...
            CFantoma fanInvAPFON = new CFantoma(fanAP.Size);

            // copia somente os voxels dos ids de interesse
            uint indInd;
            // Only voxels whose value equals one of the source ids are copied into fanInvAPFON.
            // The loop stops at the first matching id.
            for (indInd = 0; indInd < fanAP.NVoxels; indInd++)
                for (uint indVt = 0; indVt < numFontesInternas; indVt++)
                    if (fanAPFON[indInd] == vtIdsFontes[indVt])
                    {
                        fanInvAPFON[indInd] = fanAPFON[indInd];
                        break;
                    }
            // Substring(0, Length - 4) removes a four-character extension, so Nome must have at
            // least 4 characters.
            fanInvAPFON.Nome = fanAPFON.Nome.Substring(0, fanAPFON.Nome.Length - 4) + "_Zeros.sgi";
            WriteRAWSGI(fanInvAPFON);
            #endregion


            #region Obetm os valores máximos e mínimos para os ids de interesse em AP...
            forma.Text = "Obtendo as coordenadas y das fontes...";
            // For each source, X gets the one-based first row, which is the location Y + 1, and Y
            // gets the row extent Linhas + 1.
            paralelepipedo paralelID = CEstatistica.ptMinMaxID(fanEntrada, vtIdsFontes[0]);

            // I2a4
            vtRPoints[0].X = (int)(paralelID.PTR3DLocalizacao.Y + 1); // linha de início das fontes
            // For each source, X gets the one-based first row, which is the location Y + 1, and Y
            // gets the row extent Linhas + 1.
            vtRPoints[0].Y = (int)paralelID.SIZEI3D.Linhas + 1;

            // The first source is widened to also cover ids 87 and 92, keeping the smallest start
            // and the largest extent of the three.
            paralelID = CEstatistica.ptMinMaxID(fanEntrada, 87); // I2a6
            if (vtRPoints[0].X > paralelID.PTR3DLocalizacao.Y + 1)
                vtRPoints[0].X = (int)(paralelID.PTR3DLocalizacao.Y + 1);
            if (vtRPoints[0].Y < paralelID.SIZEI3D.Linhas + 1)
                vtRPoints[0].Y = (int)paralelID.SIZEI3D.Linhas + 1;

            // The first source is widened to also cover ids 87 and 92, keeping the smallest start
            // and the largest extent of the three.
            paralelID = CEstatistica.ptMinMaxID(fanEntrada, 92); // Pd-103
            if (vtRPoints[0].X > paralelID.PTR3DLocalizacao.Y + 1)
                vtRPoints[0].X = (int)(paralelID.PTR3DLocalizacao.Y + 1);
            if (vtRPoints[0].Y < paralelID.SIZEI3D.Linhas + 1)
                vtRPoints[0].Y = (int)paralelID.SIZEI3D.Linhas + 1;

            paralelID = CEstatistica.ptMinMaxID(fanEntrada, vtIdsFontes[1]);
            vtRPoints[1].X = (int)(paralelID.PTR3DLocalizacao.Y + 1);
            vtRPoints[1].Y = (int)paralelID.SIZEI3D.Linhas + 1;
            paralelID = CEstatistica.ptMinMaxID(fanEntrada, vtIdsFontes[2]);
            vtRPoints[2].X = (int)(paralelID.PTR3DLocalizacao.Y + 1);
            vtRPoints[2].Y = (int)paralelID.SIZEI3D.Linhas + 1;
            paralelID = CEstatistica.ptMinMaxID(fanEntrada, vtIdsFontes[3]);
            vtRPoints[3].X = (int)(paralelID.PTR3DLocalizacao.Y + 1);
            vtRPoints[3].Y = (int)paralelID.SIZEI3D.Linhas + 1;
            paralelID = CEstatistica.ptMinMaxID(fanEntrada, vtIdsFontes[4]);
            vtRPoints[4].X = (int)(paralelID.PTR3DLocalizacao.Y + 1);
            vtRPoints[4].Y = (int)paralelID.SIZEI3D.Linhas + 1;
            paralelID = CEstatistica.ptMinMaxID(fanEntrada, vtIdsFontes[5]);
            vtRPoints[5].X = (int)(paralelID.PTR3DLocalizacao.Y + 1);
            vtRPoints[5].Y = (int)paralelID.SIZEI3D.Linhas + 1;
            #endregion


            #region inverte a imagem posterior...
            forma.Text = "Invertendo a imagem posterior...";

            // cria um novo fantoma ...
            CFantoma fanInvertidoPA = new CFantoma(fanPA.Size);

            // This mirrors the columns, so column c takes its value from column Colunas - 1 - c.
            // With 256 columns, column 0 reads from column 255.
            for(int ind_Fat=0;ind_Fat< fanPA.Fatias; ind_Fat++)
                for (int ind_Lin = 0; ind_Lin < fanPA.Linhas; ind_Lin++)
                    for (int ind_Col = 0; ind_Col < fanPA.Colunas; ind_Col++)
                    {
                        uint ind = fanPA.VoxelAtual(ind_Fat, (int)ind_Lin, (int)ind_Col);
                        uint ind2 = fanPA.VoxelAtual(ind_Fat, (int)ind_Lin, (int)fanPA.Colunas - 1 - (int)ind_Col);
                        fanInvertidoPA[ind] = fanPA[ind2];
                    }
            #endregion


            #region Obtem a imagem com a média de cada voxel em AP e PA, com o intuído de definir o contorno...
            forma.Text = "Calculando a imagem média e definindo o contorno...";
            // cria um novo fantoma ...
            CFantoma fanMedio = new CFantoma(fanAP.Size);

            for(int ind_Fat=0;ind_Fat< fanMedio.Fatias; ind_Fat++)
                for (int ind_Lin = 0; ind_Lin < fanMedio.Linhas; ind_Lin++)
                    for (int ind_Col = 0; ind_Col < fanMedio.Colunas; ind_Col++)
                    {
                        uint ind = fanAP.VoxelAtual(ind_Fat, (int)ind_Lin, (int)ind_Col);
                        // The sum is taken in int before halving, so two bytes cannot overflow.
                        // For example, 200 and 100 give 150.
                        fanMedio[ind] =(byte) (((int)fanAP[ind] + (int)fanInvertidoPA[ind]) / 2);
                    }

            
            // cria a imagem com o plot frontal...
            Bitmap bmpFrontal = new Bitmap((int)fanEntrada.Colunas, (int)fanEntrada.Fatias);
            
            // For each slice and column, the search runs along the rows and marks the first
            // nonzero voxel. The break stops at that first hit, so at most one pixel per (column,
            // slice) is set.
            for(int ind_Fat=0;ind_Fat< fanEntrada.Fatias;ind_Fat++)
                for (int ind_Col = 0; ind_Col < fanEntrada.Colunas; ind_Col++)
                    for (int ind_Lin = 0; ind_Lin < fanEntrada.Linhas; ind_Lin++)
                    {
                        uint ind = fanEntrada.VoxelAtual(ind_Fat, (int)ind_Lin, (int)ind_Col);
                        if (fanEntrada[ind] != 0)
                        {
                            // A nonzero color marks the body outline. Pixels that are never set
                            // keep intensity 0.
                            bmpFrontal.SetPixel((int)ind_Col, (int)ind_Fat, Color.FromArgb(1,1,1));
                            break; // sai do le da linha...
                        }
                    }

            // The extension is replaced with "Frontal.jpg". Bitmap.Save without a format argument
            // is used here.
            string strNomeFrontalBMP= fanEntrada.Nome.Substring(0, fanEntrada.Nome.Length - 4) + "Frontal.jpg";
            bmpFrontal.Save(strNomeFrontalBMP);

            // ZERA OS VOXELS NAO DE ID + O BMP INVERTIDO SE ZERO!!!
            for(int ind_Fat=0;ind_Fat< fanAPFON.Fatias;ind_Fat++)
                for (int ind_Lin = 0; ind_Lin < fanAPFON.Linhas; ind_Lin++)
                    for (int ind_Col = 0; ind_Col < fanAPFON.Colunas; ind_Col++)
                    {
                        uint ind1 = fanInvAPFON.VoxelAtual(ind_Fat, ind_Lin, ind_Col);
                        int intensidade= CConverte.ToByte(bmpFrontal.GetPixel(ind_Col, ind_Fat));
                        // A mean voxel is zeroed only when the frontal pixel is 0, the voxel is
                        // not a source voxel, and its mean is not already 0.
                        if (intensidade == 0 && fanInvAPFON[ind1] == 0 && fanMedio[ind1] != 0)
                            fanMedio[ind1] = 0;
                    }

            // salva o fantoma médio
            fanMedio.Nome = fanAP.Nome.Substring(0, fanAP.Nome.Length - 4) + "_Medio.sgi";
            // This is written after the zeroing pass, so the saved mean model already excludes
            // those voxels.
            WriteRAWSGI(fanMedio);

            #endregion


            #region Obtém a tonalidade total de cada "fatia"...
            forma.Text = "Obtendo a tonalidade total por imagem...";

            // This is the total mean-image tone of each slice and serves as the denominator of the
            // source fractions.
            int[] vtTonFatias= new int[fanInvAPFON.Fatias];
            for(int ind_Fat=0;ind_Fat< fanInvAPFON.Fatias;ind_Fat++)
                for (int ind_Lin = 0; ind_Lin < fanInvAPFON.Linhas; ind_Lin++)
                    for (int ind_Col = 0; ind_Col < fanInvAPFON.Colunas; ind_Col++)
                    {
                        uint ind = fanInvAPFON.VoxelAtual(ind_Fat, (int)ind_Lin, (int)ind_Col);
                        vtTonFatias[ind_Fat]+=fanMedio[ind];
                    }
            #endregion


            #region Imprime o arquivo de Resultados FantomaList.dat...
            forma.Text = "Imprimindo o arquivo FantomaList.dat...";

            // nome do arquivo de saida...
            strNomeFrontalBMP = fanEntrada.Nome.Substring(0, fanEntrada.Nome.Length - 4) + "List.dat";
            FileStream fsListDat = new FileStream(strNomeFrontalBMP, FileMode.Create, FileAccess.Write);
            StreamWriter swListDat = new StreamWriter(fsListDat);
            swListDat.WriteLine("Fontes Internas para Iodoterapia - DIP007");
            swListDat.WriteLine("ID + Fração de Atv. + Coordenadas dos pontos: ID, FAtiv, xi, yi, zi, xf, yf, zf");
            swListDat.WriteLine();

            Bitmap bmpMono= new Bitmap((int)fanInvAPFON.Colunas, (int)fanInvAPFON.Linhas);

            string strPontoVirgulaToPonto;
            double[] tonFonteDiFatia;
            int[] vIdsPresentesDiFatia, vIdsPresentesDiFatiaTrue;


            #region for (iter = 0; iter < fanInvAPFON.Fatias; iter++)...
            for (int iter = 0; iter < fanInvAPFON.Fatias; iter++)
            {
                vIdsPresentesDiFatia = new int[numFontesInternas];

                swListDat.Write(String.Format("Imagem:{0}", (iter + 1).ToString()));


                #region bmpMono = CPID.ToBitmap(EnumVisualBMP.Monochromatic, iter, fanInvAPFON); ...
                // obtem o Id (ou contagem por linha do mesmo) para cada imagem...
                bmpMono = CPID.ToBitmap(EnumVisualBMP.Monochromatic, iter, fanInvAPFON);

                // obtem os ids basicos presentes na imagem bmpMono...
                vIdsPresentesDiFatia = CFantoma.IdsPresentes(bmpMono);
                #endregion

                // conta o número de ids realmente presentes...
                int N = 0;
                // N counts the slots with a nonzero id, that is, the sources actually present in
                // the slice.
                for (int ind = 0; ind < numFontesInternas; ind++)
                    if (vIdsPresentesDiFatia[ind] != 0)
                        N++;
                vIdsPresentesDiFatiaTrue = new int[N];
                int[] vtactFontesPresentes = new int[N];
                Point[] vtRPointsPresentes = new Point[N];

                #region obtém o Id de cada fonte presente na fatia e sua respectiva atividade...
                // The outer loop follows vtIdsFontes order, so ids and activities are stored
                // aligned and in that fixed order.
                for (int ind = 0, inds = 0; ind < numFontesInternas; ind++)
                    for (int inds2 = 0; inds2 < numFontesInternas; inds2++)
                        if (vIdsPresentesDiFatia[inds2] != 0 && vtIdsFontes[ind] == vIdsPresentesDiFatia[inds2])
                        {
                            vtactFontesPresentes[inds] = vtACTFontes[ind];
                            vIdsPresentesDiFatiaTrue[inds] = vtIdsFontes[ind];
                            vtRPointsPresentes[inds] = vtRPoints[ind];
                            inds++;
                            break;
                        }
                #endregion

                swListDat.WriteLine(String.Format("      No. de Fontes:{0,2}", N.ToString()));

                tonFonteDiFatia = new double[N];

                for (int ind_Lin = 0; ind_Lin < fanInvAPFON.Linhas; ind_Lin++)
                    for (int ind_Col = 0; ind_Col < fanInvAPFON.Colunas; ind_Col++)
                    {
                        // The monochromatic bitmap's pixel intensity is compared directly with the
                        // source ids.
                        int intensidade = CConverte.ToByte(bmpMono.GetPixel((int)ind_Col, (int)ind_Lin));

                        if (intensidade != 0)
                            for (int ind = 0; ind < N; ind++)
                            {
                                // A voxel's mean tone is added to the first present source whose
                                // id equals the pixel intensity.
                                uint ind1 = fanMedio.VoxelAtual(iter, (int)ind_Lin, (int)ind_Col);
                                if (intensidade == vIdsPresentesDiFatiaTrue[ind])
                                {
                                    tonFonteDiFatia[ind] += fanMedio[ind1];
                                    break;
                                }
                            }
                    }

                // calcula os fatores de intensidade (1 parcela)...
                for (int ind = 0; ind < N; ind++)
                    tonFonteDiFatia[ind] /= vtTonFatias[iter];

                // e (2 parcela...)...
                for (int ind = 1; ind < N; ind++)
                    tonFonteDiFatia[ind] += tonFonteDiFatia[ind - 1];

                #region calcula/escreve o output
                // Fractions are divided by the slice total and then accumulated. For example, 0.2,
                // 0.3, 0.5 become 0.2, 0.5, 1.0. They are then rounded to 6 decimals. A slice
                // total of 0 gives NaN or Infinity in double arithmetic, not an exception.
                int ptPosicaoPontoVirgula; // indice em que se localiza a virgula

                for (int ind = 0; ind < N; ind++)
                    tonFonteDiFatia[ind] = Math.Round(tonFonteDiFatia[ind], 6);

                for (int ind = 0; ind < N; ind++)
                {
                    // posicao dos pixels da fonte id[ind]
                    Rectangle recRPoints = CEstatistica.ptMinMaxID(bmpMono, vIdsPresentesDiFatiaTrue[ind]);

                    // This uses fixed-width columns: activity 4, cumulative fraction 10, and first
                    // column + 1 as 4.
                    strNomeFrontalBMP = String.Format("{0,4}{1,10}{2,4}", vtactFontesPresentes[ind].ToString(),
                                         tonFonteDiFatia[ind].ToString(), (recRPoints.X + 1).ToString());


                    // cordenadas da fonte (x1 (x), y1(y,z inicial), x2(z final), y2(y final))...
                    strPontoVirgulaToPonto = String.Format("{0,4}{1,4}{2,4}", vtRPointsPresentes[ind].X.ToString(),
                                                           (recRPoints.Y + 1).ToString(), (recRPoints.Width + 1).ToString());
                    // The remaining fields are the source's start row, the rectangle's Y + 1 and
                    // Width + 1, the row extent, and Height + 1, each in a 4-character field.
                    strNomeFrontalBMP = strNomeFrontalBMP + strPontoVirgulaToPonto + String.Format("{0,4}{1,4}", vtRPointsPresentes[ind].Y.ToString(),
                                                                        (recRPoints.Height + 1).ToString());


                    #region substitui a "," por "."...
                    // reinicializa o ptPosicaoPontoVirgula
                    ptPosicaoPontoVirgula = 0;
                    // obtém o indice que se localiza...
                    for (int indChar = 0; indChar < strNomeFrontalBMP.Length; indChar++)
                    {
                        // iiff achou...
                        if (strNomeFrontalBMP[indChar] == ',')
                            // sai do for...
                            break;
                        // iiff nao achou...
                        else // incremente a posição atual
                            ptPosicaoPontoVirgula++;
                    }

                    // guarda o novo texto sem vírgula (se houver vírgula)...
                    if (ptPosicaoPontoVirgula < strNomeFrontalBMP.Length)
                        strNomeFrontalBMP =
                          strNomeFrontalBMP.Substring(0, ptPosicaoPontoVirgula) + CString.strPonto +
                          strNomeFrontalBMP.Substring(ptPosicaoPontoVirgula + 1, strNomeFrontalBMP.Length - ptPosicaoPontoVirgula - 1);
                    #endregion


                    // Only the first comma is replaced with strPonto, which covers a culture that
                    // prints the fraction with a decimal comma.
                    swListDat.WriteLine(strNomeFrontalBMP);
                }
                #endregion


                #region imprime as linhas vazias até a próxima Fatia...
                swListDat.WriteLine();

                // An extra blank line follows the last slice.
                if (iter == fanInvAPFON.Fatias - 1)
                {
                    swListDat.WriteLine();
                }
                #endregion

                // Flushing after each slice keeps the finished slices on disk if a later slice
                // fails.
                swListDat.Flush(); // salva o arquivo até esse ponto!!! (melhor do que nada ;)
            }
            #endregion


            // The writer is closed before its FileStream.
            swListDat.Close();
            fsListDat.Close();
            #endregion

            PresentationFoundation.MessageBox.Show("Fim de Execução");
        }
    }
}
