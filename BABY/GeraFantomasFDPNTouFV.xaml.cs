/*
 * Builds a window that generates synthetic binary voxel volumes (phantoms), saves each as an SGI
 * image and records its measured properties in an Info text file. The constructor counts clusters
 * of value 255 in a loaded volume along columns, slices and lines, and keeps those three
 * distributions for every later generation. It then fills the form, either from the caller's list
 * or from a block read out of an earlier Info file, and a dialog sets the NT or FV mode.
 * button_Click reads the form, draws or fixes the parameters and calls GeraFantoma in a loop until
 * contaFantomasGerados reaches NFantomasAGerar. GeraFantoma seeds, grows (through
 * AdicionaCluster), polishes and trims each volume, and rewrites the whole Info file after each
 * volume it accepts.
 */
using QualaLor;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;
using System;
using System.IO;
using BABY;


namespace BABY
{
    public partial class GeraFantomasFDPNTouFV : Window
    {
        /// <summary>
        /// Character that splits a "label: value" line of the Info file into label and value; it is
        /// used both when reading a block back and in the split done for the graph.
        /// </summary>
        private char cSeparadorFrase;
        /// <summary>
        /// True when the dialog in the constructor returned bFDPParametrico; it chooses the NT
        /// header (11 fields, with the Gama/Delta field) or the FV header (10 fields), and the _NT
        /// or _FV suffix in every file name.
        /// </summary>
        private bool bUsandoNT;
        /// <summary>
        /// contaFantomasGerados ends the generation loops in button_Click: GeraFantoma raises it
        /// once for each accepted volume, and SalvaFantoma_255_0 sets it to 1 in stage-saving mode.
        /// The surface-voxel bounds are set in button_Click from the nominal count plus or minus a
        /// percentage.
        /// </summary>
        private int NFantomasAGerar, NVoxelsSupOsseaMin, NVoxelsSupOsseaMax, flagNFantomasGerados, contaFantomasGerados = 0;
        /// <summary>
        /// strChaveSementes and strChaveBSC are header labels, picked by position from
        /// listStrSalvar, that the graph uses to find the seed-percentage and surface-count values
        /// in the accumulated Info lines.
        /// </summary>
        private string strLegendaJanela, strNomeCompletoArquivoTXT, strChaveSementes, strChaveBSC, strSeparadorDecimais;
        /// <summary>
        /// Lower (X) and upper (Y) bounds for the local cycle count, taken from the form by the
        /// first button path; GeraFantoma writes them with the value actually used as min;used;max.
        /// </summary>
        private Point ptr2dNCiclosLocaisMinMax;
        /// <summary>
        /// Cluster-size distributions of the loaded volume along columns, lines and slices,
        /// computed once in the constructor and passed unchanged to every AdicionaCluster call.
        /// </summary>
        private PointCollection colecaoPtr2dXYorAcumColunas, colecaoPtr2dXYorAcumLinhas, colecaoPtr2dXYorAcumFatias;
        /// <summary>
        /// All Info text lines so far: a title line, the header, a blank line, then one block per
        /// saved volume. GeraFantoma rewrites the file from this whole list after each save, so the
        /// file always holds every accepted block.
        /// </summary>
        private List<string> listaStringInfoFantomas;
        /// <summary>
        /// Header labels split at the semicolons; the index of a label is the position of its line
        /// inside each Info block, both when a block is written and when one is read back.
        /// </summary>
        private string[] listStrSalvar;
        /// <summary>
        /// Stream and writer are created again for every rewrite of the Info file and closed right
        /// after it.
        /// </summary>
        private FileStream fs;
        private StreamWriter sw;

        /// <summary>
        /// Sets up the window and its inputs. When flagNFantomasGerados is above zero, the caller's
        /// list is forced to yield a single volume and the count fields are locked. When the user
        /// cancels the key dialog, the constructor returns before the final focus call; when the
        /// user cancels the Info file picker, the windows are closed.
        /// </summary>
        public GeraFantomasFDPNTouFV(List<string> listaStringDadosOssoTrabecular, System.Windows.Forms.OpenFileDialog dlg, int flagNFantomasGerados, string strSeparadorDecimais, char cSeparadorFrase)
        {
            this.InitializeComponent();
            // Takes 95% of the virtual screen width, and each of the three buttons takes 31% of
            // that width.
            this.Width = (int)(0.95 * SystemParameters.VirtualScreenWidth);
            this.strSeparadorDecimais = strSeparadorDecimais;
            this.cSeparadorFrase = cSeparadorFrase;
            double wTodasVariaveis = 0.31 * this.Width;
            buttonTodasVariaveis.Width = wTodasVariaveis;
            buttonSementes.Width = wTodasVariaveis; 
            buttonFechar.Width = wTodasVariaveis;
            this.flagNFantomasGerados = flagNFantomasGerados;
            // Any non-zero flag means single-volume mode; the value 2 also makes GeraFantoma save
            // one image per stage.
            if (this.flagNFantomasGerados > 0)
            {
                // The last entry of the list is the last text box that gets filled, so only that
                // box shows "1".
                listaStringDadosOssoTrabecular[listaStringDadosOssoTrabecular.Count - 1] = "1";  // nº de fantomas é sempre 1
                textBoxNFantomasAGerar.IsReadOnly = true;
                textBoxNVoxelsSupOssea.IsReadOnly = true;

            }

            // Fills the form in visual order. h steps through the list, each TextBox inside each
            // Grid child takes the next entry, children that are not Grids are skipped, and the
            // scan stops once every entry has been used.
            int h = 0;
            for (int i = 0; i < stackPanelPrincipal.Children.Count; ++i)
            {
                // The h bound keeps an indexing past the list from happening when a Grid has more
                // TextBoxes than there are entries left.
                if (h < listaStringDadosOssoTrabecular.Count && stackPanelPrincipal.Children[i] is System.Windows.Controls.Grid)
                {
                    var grd = (stackPanelPrincipal.Children[i] as System.Windows.Controls.Grid);
                    for (int j = 0; j < grd.Children.Count; ++j)
                    {
                        if (grd.Children[j] is System.Windows.Controls.TextBox)
                            (grd.Children[j] as System.Windows.Controls.TextBox).Text = listaStringDadosOssoTrabecular[h++];
                    }
                }
                else if (!(h < listaStringDadosOssoTrabecular.Count))
                    break;
            }

            // Loads the reference volume chosen by the caller and counts clusters of value 255
            // along columns. Swapping columns with slices and then with lines lets the same
            // counting routine measure the other two axes.
            CFantoma fan = new CFantoma(dlg.FileName);
            colecaoPtr2dXYorAcumColunas = CFantoma.ColecaoPtr2dXYAcumuladoNormalizado(CFantoma.ContaClusters(fan, 255));
            CFantoma ffan = CFantoma.TrocarColunasPorFatias(fan);
            colecaoPtr2dXYorAcumFatias = CFantoma.ColecaoPtr2dXYAcumuladoNormalizado(CFantoma.ContaClusters(ffan, 255));
            CFantoma lfan = CFantoma.TrocarColunasPorLinhas(fan);
            colecaoPtr2dXYorAcumLinhas = CFantoma.ColecaoPtr2dXYAcumuladoNormalizado(CFantoma.ContaClusters(lfan, 255));

            // The dialog must close before the header is built, because bUsandoNT decides which
            // header layout and field indices are used.
            BU_OU_FV buFV = new BU_OU_FV();
            buFV.ShowDialog();
            bUsandoNT = buFV.bFDPParametrico;

            // NT header with 11 fields: file name, two neighbour minimums, sample %, seed %,
            // min/max sizes, probabilities, Gama/Delta, cycles, surface voxels, dimensions.
            string strCabecalhoInfo = "Nome do Arquivo" + CString.cPontoEVirgula + "NMinimoVizinhosCluster" + CString.cPontoEVirgula + "NMinimoVizinhosVoxels" + CString.cPontoEVirgula + "percAmostraVoxelsResultante" + CString.cPontoEVirgula + "percSementesVoxels" + CString.cPontoEVirgula
                        + "colecaoPtr2dCLFMinMax" + CString.cPontoEVirgula + "ptr3dProbCLF" + CString.cPontoEVirgula + "colecaoPtr2dCLFGamaDelta" + CString.cPontoEVirgula + "ptr3dMinSorteadoMaxCiclosLocais" + CString.cPontoEVirgula + "Nº de Voxels de Superfície" + CString.cPontoEVirgula + "Dimensões do Fantoma";
            
            // FV mode greys out the Gama/Delta/probability grid and uses a 10-field header without
            // colecaoPtr2dCLFGamaDelta. Every later field therefore moves back one index: cycles
            // at 7, surface count at 8, dimensions at 9.
            if (!bUsandoNT)
            {
                gridAlfaBetaKapa.IsEnabled = false;
                gridAlfaBetaKapa.Opacity = 0.5;
                Title = this.flagNFantomasGerados == 0 ? "Gera N Fantomas com Base nas Frequências de Tamanhos de Clusters de Voxels" : "Gera 1 Fantoma com Base nas Frequências de Tamanhos de Clusters de Voxels";
                strCabecalhoInfo = "Nome do Arquivo" + CString.cPontoEVirgula + "NMinimoVizinhosCluster" + CString.cPontoEVirgula + "NMinimoVizinhosVoxels" + CString.cPontoEVirgula + "percAmostraVoxelsResultante" + CString.cPontoEVirgula + "percSementesVoxels" + CString.cPontoEVirgula
                           + "colecaoPtr2dCLFMinMax" + CString.cPontoEVirgula + "ptr3dProbCLF" + CString.cPontoEVirgula + "ptr3dMinSorteadoMaxCiclosLocais" + CString.cPontoEVirgula + "Nº de Voxels de Superfície" + CString.cPontoEVirgula + "Dimensões do Fantoma";
                textBoxDimensaoMinC.Focus();
            }
            // Saves the mode title so it can be restored after GeraFantoma has overwritten Title
            // with its stage messages.
            strLegendaJanela = Title;
            listaStringInfoFantomas = new List<string>();
            if (this.flagNFantomasGerados == 0)
                listaStringInfoFantomas.Add("DADOS SOBRE A COLEÇÃO DE FANTOMAS SINTÉTICOS");
            else
                listaStringInfoFantomas.Add("DADOS SOBRE O FANTOMA SINTÉTICO");
            listaStringInfoFantomas.Add(strCabecalhoInfo);
            // The blank line separates the header from the first block of values.
            listaStringInfoFantomas.Add("");    // para dar 1 enter

            listStrSalvar = CString.StrComApenasUmEspaco(strCabecalhoInfo).Split(CString.cPontoEVirgula);
            // Index 4 is the seed-percentage label in both layouts.
            strChaveSementes = listStrSalvar[4];
            // The surface-count label sits at index 9 in NT mode and at index 8 in FV mode.
            strChaveBSC = bUsandoNT ? listStrSalvar[9] : listStrSalvar[8];

            MessageBoxResult msgResultLoadInfoTxt = MessageBox.Show("Deseja carregar dados de um arquivo Info...txt?", "Atualização de Dados Iniciais!", MessageBoxButton.YesNo);
            if (msgResultLoadInfoTxt == MessageBoxResult.Yes)
            {
                System.Windows.Forms.OpenFileDialog dlgCarregaInfo = CIO.CriaOpenFileDialogTexto(EnumTextFormat.Texto_UTF_8, "Abrir Arquivo Info...TXT com Dados Iniciais");
                if (dlgCarregaInfo.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Each line of the chosen file becomes a string in the list, read with the
                    // given decimal separator.
                    var listStrBlocoInfoTxt = CString.ToListString(dlgCarregaInfo.FileName, strSeparadorDecimais);    // as linhas de cada bloco Info(0x8), inclui :
                    dlgCarregaInfo = null;                
                    string strChaveInfoTxt = "";
                    string[] listStrTemp = null;
                    // Suggests a search key from the first line that mentions "sgi": its value
                    // part (after cSeparadorFrase), cut at the first character of
                    // strSeparadorDecimais, so a file name loses its extension when that character
                    // is a dot.
                    for (h=0; h<listStrBlocoInfoTxt.Count; ++h)
                        if (listStrBlocoInfoTxt[h].Contains("sgi"))   // "Bloco de Informações"                            
                        {
                            listStrTemp = listStrBlocoInfoTxt[h].Split(cSeparadorFrase);
                            strChaveInfoTxt = CString.StrComApenasUmEspaco(listStrTemp[1]).Split(strSeparadorDecimais.ToCharArray()[0])[0];

                            break;
                        }

                    // The user can edit the suggested key in this dialog; the accepted text is
                    // then read from the static SizeColunaLinhaFatiaWPF.listaObject3D.
                    SizeColunaLinhaFatiaWPF chaveInfoTxt = new SizeColunaLinhaFatiaWPF(Icon, "Chave do Bloco de Informações", new string[] { strChaveInfoTxt }, new string[] { "Texto-Chave para Procura no Arquivo:" }, false);
                    chaveInfoTxt.ShowDialog();
                    if (chaveInfoTxt.bCalcular)
                    {
                        strChaveInfoTxt = SizeColunaLinhaFatiaWPF.listaObject3D[0] as string;
                        // Each line that contains the key starts a block, and the lines after it
                        // are read with ++h in the order GeraFantoma writes them. A line fills its
                        // boxes only when it contains the expected label. The break on the
                        // dimensions line ends the search, so the first full block found is the
                        // one that wins.
                        for (h = 0; h < listStrBlocoInfoTxt.Count; ++h)
                            if (listStrBlocoInfoTxt[h].Contains(strChaveInfoTxt)){
                                if (listStrBlocoInfoTxt[++h].Contains(listStrSalvar[1]))    // 'NMinimoVizinhosCluster' é um inteiro simples
                                    textBoxNVizinhosClusters.Text = CString.StrComApenasUmEspaco(listStrBlocoInfoTxt[h]).Split(cSeparadorFrase)[1];
                                if (listStrBlocoInfoTxt[++h].Contains(listStrSalvar[2]))    // 'NMinimoVizinhosVoxels' é um inteiro simples
                                    textBoxNVizinhosVoxels.Text = CString.StrComApenasUmEspaco(listStrBlocoInfoTxt[h]).Split(cSeparadorFrase)[1];
                                // Dots are replaced by strSeparadorDecimais, so a value written
                                // with a dot can be read by the text boxes in the separator the
                                // program is using.
                                if (listStrBlocoInfoTxt[++h].Contains(listStrSalvar[3]))    // 'percAmostraVoxelsResultante' é um double simples
                                    textBoxPercAmostra.Text = CString.StrComApenasUmEspaco(listStrBlocoInfoTxt[h]).Split(cSeparadorFrase)[1].Replace(".",strSeparadorDecimais);
                                if (listStrBlocoInfoTxt[++h].Contains(listStrSalvar[4]))    // 'percSementesVoxels' é um double simples
                                    textBoxPercSementes.Text = CString.StrComApenasUmEspaco(listStrBlocoInfoTxt[h]).Split(cSeparadorFrase)[1].Replace(".", strSeparadorDecimais);
                                if (listStrBlocoInfoTxt[++h].Contains(listStrSalvar[5])) // 'colecaoPtr2dCLFMinMax' são três Point2d
                                {
                                    string[] listaGrupos = CString.StrComApenasUmEspaco(CString.StrComApenasUmEspaco(listStrBlocoInfoTxt[h]).Split(cSeparadorFrase)[1]).Split(CString.cEspacoBranco);
                                    // 1º Ponto é o X(Coluna) do Point3D
                                    string[] listaPts = listaGrupos[0].Split(CString.cPontoEVirgula, CString.cVirgula);
                                    textBoxDimensaoMinC.Text = listaPts[0];
                                    textBoxDimensaoMaxC.Text = listaPts[1];
                                    // 2º Ponto é o Y(Linha) do Point3D
                                    listaPts = listaGrupos[1].Split(CString.cPontoEVirgula,CString.cVirgula);
                                    textBoxDimensaoMinL.Text = listaPts[0];
                                    textBoxDimensaoMaxL.Text = listaPts[1];
                                    // 3º Ponto é o Z(Fatia) do Point3D
                                    listaPts = listaGrupos[2].Split(CString.cPontoEVirgula, CString.cVirgula);
                                    textBoxDimensaoMinF.Text = listaPts[0];
                                    textBoxDimensaoMaxF.Text = listaPts[1];
                                }
                                if (listStrBlocoInfoTxt[++h].Contains(listStrSalvar[6]))     // 'ptr3dProbCLF' é um Point3D
                                {
                                    // Three probabilities split at semicolons, parsed and shown
                                    // again with CString.strF2.
                                    string[] listaPts = CString.StrComApenasUmEspaco(listStrBlocoInfoTxt[h]).Split(cSeparadorFrase)[1].Split(CString.cPontoEVirgula);
                                    textBoxProbX.Text = double.Parse(listaPts[0].Replace(".", strSeparadorDecimais)).ToString(CString.strF2);
                                    textBoxProbY.Text = double.Parse(listaPts[1].Replace(".", strSeparadorDecimais)).ToString(CString.strF2);
                                    textBoxProbZ.Text = double.Parse(listaPts[2].Replace(".", strSeparadorDecimais)).ToString(CString.strF2);
                                }
                                // Index 7 is Gama/Delta in NT mode and the cycle triple in FV
                                // mode, so the same line is parsed in two ways.
                                if (listStrBlocoInfoTxt[++h].Contains(listStrSalvar[7]))    // 'colecaoPtr2dCLFGamaDelta'
                                {
                                    if (bUsandoNT)  // são três Point2d (Gama e Delta por dimensão)
                                    {
                                        // Three space-separated Gama;Delta pairs in column, line,
                                        // slice order, each shown with three decimals.
                                        string[] listaGrupos = CString.StrComApenasUmEspaco(CString.StrComApenasUmEspaco(listStrBlocoInfoTxt[h]).Split(cSeparadorFrase)[1]).Split(CString.cEspacoBranco);
                                        string[] listaPts = CString.StrComApenasUmEspaco(listaGrupos[0]).Split(CString.cPontoEVirgula);
                                        textBoxGamaC.Text = double.Parse(listaPts[0].Replace(".", strSeparadorDecimais)).ToString("F3");
                                        textBoxDeltaC.Text = double.Parse(listaPts[1].Replace(".", strSeparadorDecimais)).ToString("F3");
                                        listaPts = listaGrupos[1].Split(CString.cPontoEVirgula);
                                        textBoxGamaL.Text = double.Parse(listaPts[0].Replace(".", strSeparadorDecimais)).ToString("F3");
                                        textBoxDeltaL.Text = double.Parse(listaPts[1].Replace(".", strSeparadorDecimais)).ToString("F3");
                                        listaPts = listaGrupos[2].Split(CString.cPontoEVirgula);
                                        textBoxGamaF.Text = double.Parse(listaPts[0].Replace(".", strSeparadorDecimais)).ToString("F3");
                                        textBoxDeltaF.Text = double.Parse(listaPts[1].Replace(".", strSeparadorDecimais)).ToString("F3");
                                    }
                                    else // ptr3dMinSorteadoMaxCiclosLocais
                                    {
                                        // The triple is min;drawn;max, the same order as
                                        // ptr3dMinSorteadoMaxCiclosLocaisInfoTXT in GeraFantoma,
                                        // so the middle (drawn) value is skipped.
                                        string[] listaPts = CString.StrComApenasUmEspaco(listStrBlocoInfoTxt[h]).Split(cSeparadorFrase)[1].Split(CString.cPontoEVirgula);
                                        textBoxNCiclosLocaisMin.Text = listaPts[0].ToString();
                                        textBoxNCiclosLocaisMax.Text = listaPts[2].ToString();   
                                    }
                                }
                                // Index 8 is the cycle triple in NT mode and the surface count in
                                // FV mode.
                                if (listStrBlocoInfoTxt[++h].Contains(listStrSalvar[8]))    // 'NVoxelsSuperfície' é um inteiro simples
                                {
                                    if (bUsandoNT) // ptr3dMinSorteadoMaxCiclosLocais
                                    {
                                        string[] listaPts = CString.StrComApenasUmEspaco(listStrBlocoInfoTxt[h]).Split(cSeparadorFrase)[1].Split(CString.cPontoEVirgula);
                                        textBoxNCiclosLocaisMin.Text = listaPts[0].ToString();
                                        textBoxNCiclosLocaisMax.Text = listaPts[2].ToString();
                                    }
                                    else // NVoxelsSuperfície
                                        textBoxNVoxelsSupOssea.Text = CString.StrComApenasUmEspaco(listStrBlocoInfoTxt[h]).Split(cSeparadorFrase)[1];
                                }
                                // Index 9 is the surface count in NT mode and the dimensions in FV
                                // mode; in FV mode this is the last field, so the search ends
                                // here.
                                if (listStrBlocoInfoTxt[++h].Contains(listStrSalvar[9]))
                                {
                                    if (bUsandoNT) // NVoxelsSuperfície
                                        textBoxNVoxelsSupOssea.Text = CString.StrComApenasUmEspaco(listStrBlocoInfoTxt[h]).Split(cSeparadorFrase)[1];
                                    else
                                    {   
                                        // Dimensions are columns;lines;slices, which button_Click
                                        // reads back into ptr3dCLF.
                                        string[] listaPts = CString.StrComApenasUmEspaco(listStrBlocoInfoTxt[h]).Split(cSeparadorFrase)[1].Split(CString.cPontoEVirgula);
                                        textBoxNColunas.Text = listaPts[0].ToString();
                                        textBoxNLinhas.Text = listaPts[1].ToString();
                                        textBoxNFatias.Text = listaPts[2].ToString();
                                        // os textBox com as dimensões/XYZ dos fantomas são atualizados após selecionar o arquivo
                                        break;
                                    }
                                }
                                // Only NT blocks have an eleventh field; in FV mode the condition
                                // stops before ++h, so h does not move.
                                if (bUsandoNT && listStrBlocoInfoTxt[++h].Contains(listStrSalvar[10]))
                                {
                                    string[] listaPts = CString.StrComApenasUmEspaco(listStrBlocoInfoTxt[h]).Split(cSeparadorFrase)[1].Split(CString.cPontoEVirgula);
                                    textBoxNColunas.Text = listaPts[0].ToString();
                                    textBoxNLinhas.Text = listaPts[1].ToString();
                                    textBoxNFatias.Text = listaPts[2].ToString();
                                    // os textBox com as dimensões/XYZ dos fantomas são atualizados após selecionar o arquivo
                                    break;
                                }
                            }
                    }
                    else
                        return;             
                }
                else
                    CControles.FechaJanelasSecundariaEPrincipalWPF(this);
            }
            // The final focus runs after the caller's values or the Info file values are in place,
            // and is skipped when the key dialog was cancelled.
            textBoxGamaC.Focus();
        }

        /// <summary>
        /// Tag 0 draws every generation parameter at random around the form values for each volume.
        /// Tag 1 keeps the form values fixed, draws only the seed percentage, and can then show the
        /// surface-voxel versus seed-percentage graph. Any other tag closes the windows.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            Button bt = sender as Button;
            int buttonClicado = Convert.ToInt32(bt.Tag);
            if (buttonClicado == 0)// Salvar as Pilhas de Imagens SGI
            {
                // The chosen name serves as a base: the SGI outputs and the Info file name are all
                // built from it.
                var dlg = CIO.CriaSaveFileDialogSGI("Salvar as Pilhas de Imagens SGI MC (Digite apenas nome-base)");
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.Cursor = System.Windows.Input.Cursors.Wait; // Antes de sair mude o cursor para Arrow
                    Stopwatch sw = new Stopwatch();
                    sw.Start();

                    string strExtensao = System.IO.Path.GetExtension(dlg.FileName);
                    string strArqTXTSemExt = CString.StrSubtracao(dlg.FileName, strExtensao);
                    // For example, a base "amostra.sgi" in NT mode gives the Info file
                    // "amostra_Info_NT.txt".
                    string strArqTxt = bUsandoNT ? strArqTXTSemExt + "_Info" + "_NT.txt" : strArqTXTSemExt + "_Info" + "_FV.txt";
                    try
                    {
                        // Opens and truncates the Info TXT early so a locked file is reported
                        // before the long generation run; argument and I/O errors are caught.
                        StreamWriter swTemp = new StreamWriter(new FileStream(strArqTxt, FileMode.Create, FileAccess.Write));  // teste de abertura para escrita
                        swTemp.Close();
                    }
                    catch (System.SystemException ex) when (ex is System.ArgumentException || ex is System.IO.IOException)
                    {
                        // Answering Yes goes on with generation using the same Info path; any
                        // other answer closes the windows.
                        MessageBoxResult errorSavingConvertidosImagens = MessageBox.Show(ex.Message + "\nFeche o arquivo " + strArqTxt + "\ne Clique SIM para Continuar a Execução.", "Arquivo Aberto!", MessageBoxButton.YesNo);
                        if (errorSavingConvertidosImagens != MessageBoxResult.Yes)
                            CControles.FechaJanelasSecundariaEPrincipalWPF(this);                        
                    }
                    // Later writes of the Info file inside GeraFantoma go to this path.
                    strNomeCompletoArquivoTXT = strArqTxt;
                    strArqTxt = null;
                    PointCollection ptrCLFMinMax = new PointCollection();
                    ptrCLFMinMax.Add(new Point(Convert.ToDouble(textBoxDimensaoMinC.Text), Convert.ToDouble(textBoxDimensaoMaxC.Text)));
                    ptrCLFMinMax.Add(new Point(Convert.ToDouble(textBoxDimensaoMinL.Text), Convert.ToDouble(textBoxDimensaoMaxL.Text)));
                    ptrCLFMinMax.Add(new Point(Convert.ToDouble(textBoxDimensaoMinF.Text), Convert.ToDouble(textBoxDimensaoMaxF.Text)));
                    Point3D ptr3dCLF = new Point3D(Convert.ToDouble(textBoxNColunas.Text), Convert.ToDouble(textBoxNLinhas.Text), Convert.ToDouble(textBoxNFatias.Text));
                    int parede = Convert.ToInt32(textBoxParede.Text);   // O fantoma tem 2 paredes (dentro do BIN.ids = 1)
                    // The volume is generated with a wall of parede voxels on each face, which
                    // GeraFantoma cuts off later. For example, 100×100×100 with parede 3 is
                    // generated as 106×106×106.
                    Point3D ptr3dParedeCLF = new Point3D(ptr3dCLF.X + 2 * parede, ptr3dCLF.Y + 2 * parede, ptr3dCLF.Z + 2 * parede);  // Dimensões + Duas paredes (3*3*3)
                    // Despite its name, this holds the target sample percentage from
                    // textBoxPercAmostra; it is passed to GeraFantoma as percAmostraVoxels.
                    double percSemenetesVoxels = Convert.ToDouble(textBoxPercAmostra.Text);
                    double percAmostraVoxelsPolimentosIniciais = double.Parse(textBoxPercAmostraPolimentosIniciais.Text);
                    double percDesvios = Convert.ToDouble(textBoxPercDesviosGerais.Text);
                    NFantomasAGerar = Convert.ToInt32(textBoxNFantomasAGerar.Text);
                    int NSupOsseaNominal = Convert.ToInt32(textBoxNVoxelsSupOssea.Text);
                    double percDesviosBSC = Convert.ToDouble(textBoxPercDesviosBSC.Text);
                    // Surface-count acceptance window, truncated to an integer. For example,
                    // nominal 50000 with 10% gives desvios 5000 and accepts 45000 to 55000.
                    int desvios = (int)(percDesviosBSC * NSupOsseaNominal / 100);
                    NVoxelsSupOsseaMin = NSupOsseaNominal - desvios;
                    NVoxelsSupOsseaMax = NSupOsseaNominal + desvios;
                    byte id255 = 255;
                    byte id0 = 0;
                    PointCollection colecaoPtr2dCLFGamaDelta = new PointCollection();
                    colecaoPtr2dCLFGamaDelta.Add(new Point(Convert.ToDouble(textBoxGamaC.Text), Convert.ToDouble(textBoxDeltaC.Text)));
                    colecaoPtr2dCLFGamaDelta.Add(new Point(Convert.ToDouble(textBoxGamaL.Text), Convert.ToDouble(textBoxDeltaL.Text)));
                    colecaoPtr2dCLFGamaDelta.Add(new Point(Convert.ToDouble(textBoxGamaF.Text), Convert.ToDouble(textBoxDeltaF.Text)));
                    double probX = Convert.ToDouble(textBoxProbX.Text); double probY = Convert.ToDouble(textBoxProbY.Text); double probZ = Convert.ToDouble(textBoxProbZ.Text);
                    double percSementesVoxels = Convert.ToDouble(textBoxPercSementes.Text);
                    int NVizinhosMinCLUST = Convert.ToInt32(textBoxNVizinhosClusters.Text);
                    int NVizinhosMinVOXEL = Convert.ToInt32(textBoxNVizinhosVoxels.Text);
                    ptr2dNCiclosLocaisMinMax = new Point(Convert.ToDouble(textBoxNCiclosLocaisMin.Text), Convert.ToDouble(textBoxNCiclosLocaisMax.Text));

                    double percDesvios100 = percDesvios / 100;
                    int i = 0;
                    string strNomeBase = dlg.FileName;
                    dlg = null;    

                    // freqüência para cada variável; respectivamente px, py, pz, gama
                    PointCollection colecaoPtr2dVariaveisMinMax = new PointCollection();
                    double e1 = 1 - percDesvios100;
                    double e2 = 1 + percDesvios100;
                    colecaoPtr2dVariaveisMinMax.Add(new Point(e1 * colecaoPtr2dCLFGamaDelta[0].X, e2 * colecaoPtr2dCLFGamaDelta[0].X));
                    // Each Delta lower bound is held at 0.0001 or above. Only the lower end is
                    // clamped here and in the blocks below; the upper end is always e2 times the
                    // value.
                    double max = 0.0001;
                    double eMax = Math.Max(max, e1 * colecaoPtr2dCLFGamaDelta[0].Y);
                    colecaoPtr2dVariaveisMinMax.Add(new Point(eMax, e2 * colecaoPtr2dCLFGamaDelta[0].Y));

                    colecaoPtr2dVariaveisMinMax.Add(new Point(e1 * colecaoPtr2dCLFGamaDelta[1].X, e2 * colecaoPtr2dCLFGamaDelta[1].X));
                    eMax = Math.Max(max, e1 * colecaoPtr2dCLFGamaDelta[1].Y);
                    colecaoPtr2dVariaveisMinMax.Add(new Point(eMax, e2 * colecaoPtr2dCLFGamaDelta[1].Y));

                    colecaoPtr2dVariaveisMinMax.Add(new Point(e1 * colecaoPtr2dCLFGamaDelta[2].X, e2 * colecaoPtr2dCLFGamaDelta[2].X));
                    eMax = Math.Max(max, e1 * colecaoPtr2dCLFGamaDelta[2].Y);
                    colecaoPtr2dVariaveisMinMax.Add(new Point(eMax, e2 * colecaoPtr2dCLFGamaDelta[2].Y));

                    // Probability lower bounds are held at 0 or above.
                    max = 0;
                    eMax = Math.Max(max, e1 * probX);
                    colecaoPtr2dVariaveisMinMax.Add(new Point(eMax, e2 * probX));
                    eMax = Math.Max(max, e1 * probY);
                    colecaoPtr2dVariaveisMinMax.Add(new Point(eMax, e2 * probY));
                    eMax = Math.Max(max, e1 * probZ);
                    colecaoPtr2dVariaveisMinMax.Add(new Point(eMax, e2 * probZ));

                    // Seed-percentage and neighbour-minimum lower bounds are held at 1 or above.
                    // For example, a 10% spread on NVizinhosMinCLUST 1 gives the range [1, 1.1].
                    max = 1;
                    eMax = Math.Max(max, e1 * percSementesVoxels);
                    colecaoPtr2dVariaveisMinMax.Add(new Point(eMax, e2 * percSementesVoxels));
                    eMax = Math.Max(max, e1 * NVizinhosMinCLUST);
                    colecaoPtr2dVariaveisMinMax.Add(new Point(eMax, e2 * NVizinhosMinCLUST));
                    eMax = Math.Max(max, e1 * NVizinhosMinVOXEL);
                    colecaoPtr2dVariaveisMinMax.Add(new Point(eMax, e2 * NVizinhosMinVOXEL));

                    // Zero-padding width equal to the number of digits in the count; for example,
                    // 25 volumes gives "D2" and the suffixes 01 to 25.
                    string strFormatoNumerico = "D" + NFantomasAGerar.ToString().Length.ToString();
                    contaFantomasGerados = 0;
                    // The loop only ends when contaFantomasGerados reaches the target. Volumes
                    // that GeraFantoma rejects for their surface count do not raise it, so it
                    // keeps drawing new parameters and retrying.
                    while (contaFantomasGerados < NFantomasAGerar)
                    {
                        // Each Point pairs the drawn Gama and Delta of one axis: ptrGama is for
                        // columns (ranges 0, 1), ptrDelta for lines (2, 3) and ptrKapa for slices
                        // (4, 5).
                        Point ptrGama = new Point(CGNA.raninterpolado(CGNA.ranu(), colecaoPtr2dVariaveisMinMax[0]), CGNA.raninterpolado(CGNA.ranu(), colecaoPtr2dVariaveisMinMax[1]));
                        Point ptrDelta = new Point(CGNA.raninterpolado(CGNA.ranu(), colecaoPtr2dVariaveisMinMax[2]), CGNA.raninterpolado(CGNA.ranu(), colecaoPtr2dVariaveisMinMax[3]));
                        Point ptrKapa = new Point(CGNA.raninterpolado(CGNA.ranu(), colecaoPtr2dVariaveisMinMax[4]), CGNA.raninterpolado(CGNA.ranu(), colecaoPtr2dVariaveisMinMax[5]));
                        PointCollection colecaoPtr2dGamaDelta = new PointCollection();
                        colecaoPtr2dGamaDelta.Add(ptrGama); colecaoPtr2dGamaDelta.Add(ptrDelta); colecaoPtr2dGamaDelta.Add(ptrKapa);
                        double alfa = CGNA.raninterpolado(CGNA.ranu(), colecaoPtr2dVariaveisMinMax[6]);     // porosidade
                        double beta = CGNA.raninterpolado(CGNA.ranu(), colecaoPtr2dVariaveisMinMax[7]);
                        double kapa = CGNA.raninterpolado(CGNA.ranu(), colecaoPtr2dVariaveisMinMax[8]);
                        double soma = alfa + beta + kapa;
                        // The three weights are turned into cumulative fractions, so they need not
                        // sum to 1. For example, alfa 0.2, beta 0.3 and kapa 0.5 give (0.2, 0.5,
                        // 1).
                        Point3D ptr3dProbAcumuladaCLF = new Point3D(alfa/soma, (alfa+beta)/soma, 1);
                        double percSementesVoxelsSorteado = CGNA.raninterpolado(CGNA.ranu(),colecaoPtr2dVariaveisMinMax[9]);
                        // The cast truncates, so a draw of 3.9 becomes 3 neighbours.
                        int NVizinhosMinCLUSTSorteado = (int)CGNA.raninterpolado(CGNA.ranu(), colecaoPtr2dVariaveisMinMax[10]);
                        int NVizinhosMinVOXELSorteado = (int)CGNA.raninterpolado(CGNA.ranu(), colecaoPtr2dVariaveisMinMax[11]);
                        // Random.Next excludes its upper bound, so the +1 makes the maximum
                        // possible. For example, a range of 2–5 calls Next(2, 6) and yields 2 to
                        // 5.
                        int NCiclosLocaisMinMax = CGNA.randNativo.Next((int)ptr2dNCiclosLocaisMinMax.X, (int)(ptr2dNCiclosLocaisMinMax.Y + 1));
                        GeraFantoma(bUsandoNT, id255, id0, NVizinhosMinCLUSTSorteado, NVizinhosMinVOXELSorteado, NCiclosLocaisMinMax, parede, 
                            percSementesVoxelsSorteado, percSemenetesVoxels, percAmostraVoxelsPolimentosIniciais, ptr3dParedeCLF, ptr3dProbAcumuladaCLF, 
                            ptrCLFMinMax, colecaoPtr2dGamaDelta, colecaoPtr2dXYorAcumColunas, colecaoPtr2dXYorAcumLinhas, colecaoPtr2dXYorAcumFatias, strFormatoNumerico, strNomeBase);
                        i++;
                    }
                    sw.Stop();
                    // Elapsed milliseconds converted to minutes, with three decimals.
                    string strTempoTotal = (sw.ElapsedMilliseconds / 60000.0).ToString("F3");
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                    // Puts back the mode title that the stage messages in GeraFantoma replaced.
                    Title = strLegendaJanela;
                    MessageBoxResult resultado = 
                        MessageBox.Show(String.Format("{0} fantomas foram gerados em {1} minutos.\nDeseja Fechar o Aplicativo?", (flagNFantomasGerados > 1) ? 4 : contaFantomasGerados,  strTempoTotal), CControles.strMensagemBoxFim, MessageBoxButton.YesNo);
                    if (resultado == MessageBoxResult.Yes)
                        CControles.FechaJanelasSecundariaEPrincipalWPF(this);                        
                }
            }
            else if (buttonClicado == 1)// Visualizar o Gráfico do Nº de voxels BSC x % de sementes
            {
                var dlg = CIO.CriaSaveFileDialogSGI("Salvar as Pilhas de Imagens SGI MC (Digite apenas nome-base)");
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.Cursor = System.Windows.Input.Cursors.Wait; // Antes de sair mude o cursor para Arrow
                    Stopwatch sw = new Stopwatch();
                    sw.Start();

                    #region Validade arquivo TXT
                    string strExtensao = System.IO.Path.GetExtension(dlg.FileName);
                    string strArqTXTSemExt = CString.StrSubtracao(dlg.FileName, strExtensao);
                    string strArqTxt = bUsandoNT ? strArqTXTSemExt + "_Info" + "_NT.txt" : strArqTXTSemExt + "_Info" + "_FV.txt";
                    try
                    {
                        StreamWriter swTemp = new StreamWriter(new FileStream(strArqTxt, FileMode.Create, FileAccess.Write));  // teste de abertura para escrita
                        swTemp.Close();
                    }
                    catch (System.SystemException ex) when (ex is System.ArgumentException || ex is System.IO.IOException)
                    {
                        MessageBoxResult errorSavingConvertidosImagens = MessageBox.Show(ex.Message + "\nFeche o arquivo " + strArqTxt + "\ne Clique SIM para Continuar a Execução.", "Arquivo Aberto!", MessageBoxButton.YesNo);
                        if (errorSavingConvertidosImagens != MessageBoxResult.Yes)
                            CControles.FechaJanelasSecundariaEPrincipalWPF(this);
                    }
                    strNomeCompletoArquivoTXT = strArqTxt;
                    strArqTxt = null;
                    #endregion

                    // Same inputs as the other path, read through the CConverte helpers; here the
                    // Gama/Delta pairs, probabilities, neighbour minimums and cycle count stay
                    // fixed for every volume.
                    PointCollection ptrCLFMinMax = new PointCollection();
                    ptrCLFMinMax.Add(CConverte.ToPointWPF(textBoxDimensaoMinC, textBoxDimensaoMaxC));
                    ptrCLFMinMax.Add(CConverte.ToPointWPF(textBoxDimensaoMinL, textBoxDimensaoMaxL));
                    ptrCLFMinMax.Add(CConverte.ToPointWPF(textBoxDimensaoMinF, textBoxDimensaoMaxF));
                    Point3D ptr3dCLF = CConverte.ToPoint3D(textBoxNColunas, textBoxNLinhas, textBoxNFatias);
                    int parede = CConverte.ToInt(textBoxParede);   // O fantoma tem 2 paredes (dentro do BIN.ids = 1)
                    Point3D ptr3dParedeCLF = new Point3D(ptr3dCLF.X + 2 * parede, ptr3dCLF.Y + 2 * parede, ptr3dCLF.Z + 2 * parede);  // Dimensões + Duas paredes (3*3*3)
                    NFantomasAGerar = CConverte.ToInt(textBoxNFantomasAGerar);
                    int NSupOsseaNominal = CConverte.ToInt(textBoxNVoxelsSupOssea);
                    double percDesviosBSC = CConverte.ToDouble(textBoxPercDesviosBSC);
                    int desvios = (int)(percDesviosBSC * NSupOsseaNominal / 100);
                    NVoxelsSupOsseaMin = NSupOsseaNominal - desvios;
                    NVoxelsSupOsseaMax = NSupOsseaNominal + desvios;
                    double percSemenetesVoxels = double.Parse(textBoxPercAmostra.Text);
                    double percAmostraVoxelsPolimentosIniciais = double.Parse(textBoxPercAmostraPolimentosIniciais.Text);
                    double percSementesVoxels = CConverte.ToDouble(textBoxPercSementes);
                    double percDesvios = CConverte.ToDouble(textBoxPercDesviosGerais);
                    double percDesvios100 = percDesvios / 100;
                    double e1 = 1 - percDesvios100;
                    double e2 = 1 + percDesvios100;
                    // Seed-percentage range clamped to [1, 99]. For example, 5% with a 20% spread
                    // gives [4, 6].
                    double EMin = Math.Max(e1 * percSementesVoxels, 1);
                    double EMax = Math.Min(99, e2 * percSementesVoxels);
                    int NVizinhosMinCLUST = CConverte.ToInt(textBoxNVizinhosClusters);
                    int NVizinhosMinVOXEL = CConverte.ToInt(textBoxNVizinhosVoxels);
                    // Uses the integer midpoint of the cycle range; for example, 2 and 5 give 3.
                    int NCiclosLocaisMinMax = (CConverte.ToInt(textBoxNCiclosLocaisMin) + CConverte.ToInt(textBoxNCiclosLocaisMax)) / 2;
                    Point ptrGama = CConverte.ToPointWPF(textBoxGamaC, textBoxDeltaC); Point ptrDelta = CConverte.ToPointWPF(textBoxGamaL, textBoxDeltaL); Point ptrKapa = CConverte.ToPointWPF(textBoxGamaF, textBoxDeltaF);
                    PointCollection colecaoPtr2dGamaDelta = new PointCollection();
                    colecaoPtr2dGamaDelta.Add(ptrGama); colecaoPtr2dGamaDelta.Add(ptrDelta); colecaoPtr2dGamaDelta.Add(ptrKapa);
                    double alfa = CConverte.ToDouble(textBoxProbX);     // porosidade
                    double beta = CConverte.ToDouble(textBoxProbY);
                    double kapa = CConverte.ToDouble(textBoxProbZ);
                    double soma = alfa + beta + kapa;
                    // Cumulative fractions, built as in the other path, but from the form values
                    // directly.
                    Point3D ptr3dProbAcumuladaCLF = new Point3D(alfa / soma, (alfa + beta) / soma, 1);
                    string strFormatoNumerico = "D" + NFantomasAGerar.ToString().Length.ToString();
                    int i = 0;
                    string strNomeBase = dlg.FileName;
                    dlg = null;
                    byte id255 = 255;
                    byte id0 = 0;

                    contaFantomasGerados = 0;
                    while (contaFantomasGerados < NFantomasAGerar)
                    {
                        // Maps CGNA.ranu() linearly onto EMin..EMax; with the range [4, 6], a draw
                        // of 0.5 gives 5. This is the only value that changes from one volume to
                        // the next.
                        percSementesVoxels = (EMax - EMin) * CGNA.ranu() + EMin;
                        GeraFantoma(bUsandoNT, id255, id0, NVizinhosMinCLUST, NVizinhosMinVOXEL, NCiclosLocaisMinMax, parede,
                            percSementesVoxels, percSemenetesVoxels, percAmostraVoxelsPolimentosIniciais, ptr3dParedeCLF, ptr3dProbAcumuladaCLF,
                            ptrCLFMinMax, colecaoPtr2dGamaDelta, colecaoPtr2dXYorAcumColunas, colecaoPtr2dXYorAcumLinhas, colecaoPtr2dXYorAcumFatias, strFormatoNumerico, strNomeBase);
                        i++;
                    }
                    sw.Stop();
                    string strTempoTotal = (sw.ElapsedMilliseconds / 60000.0).ToString("F3");
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                    Title = strLegendaJanela;
                    MessageBoxResult resultado =
                        MessageBox.Show(String.Format("{0} fantomas foram gerados em {1} minutos.\nDeseja visualizar o gráfico do Nº de voxels BSC x % de sementes?", (flagNFantomasGerados > 1) ? 5 : contaFantomasGerados, strTempoTotal), CControles.strMensagemBoxFim, MessageBoxButton.YesNo);
                    if (resultado == MessageBoxResult.Yes)
                    {
                        // Reads the seed-percentage and surface-count values back out of the
                        // accumulated Info lines by their labels and plots them.
                        PointCollection colecaoBSCPercSementes = MainWindow.ObterColecaoPtr2dBSCPercSementes(strChaveSementes, strChaveBSC, listaStringInfoFantomas, strSeparadorDecimais, cSeparadorFrase);
                        GraficoBSC_PercSementes gbsc = new GraficoBSC_PercSementes(colecaoBSCPercSementes);
                        gbsc.Show();
                    }
                    else
                    { Close(); Application.Current.Shutdown(); }
                }
            }
            else
                CControles.FechaJanelasSecundariaEPrincipalWPF(this);
        }
                
        /// <summary>
        /// Builds one volume in four stages: seeds, cluster growth, hole polishing, then final
        /// adjustment with the walls cut off. With flagNFantomasGerados 2, it saves an image after
        /// each stage and records the last one. Otherwise the volume is checked against the surface
        /// window, and only an accepted volume is saved and added to the Info file.
        /// </summary>
        private void GeraFantoma(bool bFDPNT, byte id255, byte id0, int NMinimoVizinhosCluster, int NMinimoVizinhosVoxels, int NCiclosLocais, int parede,
            double percSementesVoxels, double percAmostraVoxels, double percAmostraVoxelsPolimentosIniciais, Point3D ptr3dCLF_DimensoesFantomaComParede,
            Point3D ptr3dProbAcumuladaCLF, PointCollection colecaoPtr2dCLFMinMax, PointCollection colecaoPtr2dCLFGamaDelta,
            PointCollection colecaoPtr2dXYorColunas, PointCollection colecaoPtr2dXYorLinhas, PointCollection colecaoPtr2dXYorFatias, string strFormatoNumerico, string strNomeCompletoArquivoEntrada)
        {
            Title = "1ª Etapa: Cria o fantoma e adiciona as sementes...";
            bool bUseVerdadeTRUE = true;
            bool bComplementaFALSE = false;
            // A target sample percentage below the initial-polishing percentage uses plain seeds;
            // otherwise seeds in 3-wide cross blocks are used.
            CFantomaBin fanbit = percAmostraVoxels < percAmostraVoxelsPolimentosIniciais ?
                CFantomaBin.FantomaSinteticoBinario_Sementes(bUseVerdadeTRUE, percAmostraVoxels, percSementesVoxels, ptr3dCLF_DimensoesFantomaComParede)
                :
                CFantomaBin.FantomaSinteticoBinario_SementesBlocosEmCruz3(bUseVerdadeTRUE, percAmostraVoxels, percSementesVoxels, ptr3dCLF_DimensoesFantomaComParede);
            Point3D ptr3dparede = new Point3D(parede, parede, parede);
            // Stage images are saved after the walls are cut off; fanbit itself keeps its walls
            // until stage 4.
            if (flagNFantomasGerados == 2)
                SalvaFantoma_255_0(bFDPNT, id255, id0, 1, strFormatoNumerico, strNomeCompletoArquivoEntrada, CFantomaBin.CortaFantomaBit(fanbit, ptr3dparede));
            Title = "2ª Etapa: Adicionando Clusters";
            // Stop threshold for cluster growth, set at 1% of all voxels including the walls. For
            // example, 106³ = 1,191,016 voxels gives 11,910.
            int NVoxelsParaCorte = (int)(0.01 * fanbit.NVoxels);    
            AdicionaCluster(bFDPNT, bUseVerdadeTRUE, NMinimoVizinhosCluster, NVoxelsParaCorte, percAmostraVoxels, ptr3dProbAcumuladaCLF, colecaoPtr2dCLFMinMax, colecaoPtr2dCLFGamaDelta, colecaoPtr2dXYorAcumColunas, colecaoPtr2dXYorAcumLinhas, colecaoPtr2dXYorAcumFatias, fanbit);                                                          
            if (flagNFantomasGerados == 2)
                SalvaFantoma_255_0(bFDPNT, id255, id0, 2, strFormatoNumerico, strNomeCompletoArquivoEntrada, CFantomaBin.CortaFantomaBit(fanbit, ptr3dparede));
            Title = "3ª Etapa: Polimento inicial: apagando os BURACOS DE OSSO que não foram conectadas aos clusters...";
            // The inverse relation to NMinimoVizinhosVoxels makes a higher minimum for filling
            // lead to a lower threshold for erasing bone holes. For example, NMinimoVizinhosVoxels
            // 10 gives min(13, 16) = 13, with a maximum of 15.
            int NMaximoVizinhosVoxels = 26;
            int NMinVizinhosComZeroVizinhosOrtogonais = 15;
            int NVizinhosMaximo = NMinVizinhosComZeroVizinhosOrtogonais;
            int NVizinhosMinimo = Math.Min(NVizinhosMaximo - 2, NMaximoVizinhosVoxels - NMinimoVizinhosVoxels);
            double percVERDADE = CEstatistica.Percentual(bComplementaFALSE, fanbit);
            // The target is at least 10 points above the current percentage for the false state,
            // and at least 100 minus the polishing percentage.
            double percNovo = Math.Max(percVERDADE + 10, 100 - percAmostraVoxelsPolimentosIniciais);
            fanbit = CFantomaBin.ApagaBitDesigualdade_Det(bUseVerdadeTRUE, NVizinhosMaximo, NVizinhosMinimo, percNovo, fanbit);

            Title = "3ª Etapa: Polimento inicial: apagando BURACOS DE MEDULA...";
            // The marrow-hole pass uses the neighbour minimum directly; for example, 10 gives
            // min(13, 10) = 10.
            NVizinhosMinimo = Math.Min(NVizinhosMaximo - 2, NMinimoVizinhosVoxels);
            percVERDADE = CEstatistica.Percentual(bUseVerdadeTRUE, fanbit);
            // This target is at most 10 points above the current true percentage, and never above
            // the polishing percentage.
            percNovo = Math.Min(percVERDADE + 10, percAmostraVoxelsPolimentosIniciais);
            fanbit = CFantomaBin.ApagaBitDesigualdade_Det(bComplementaFALSE, NVizinhosMaximo, NVizinhosMinimo, percNovo, fanbit);
            if (flagNFantomasGerados == 2)
                SalvaFantoma_255_0(bFDPNT, id255, id0, 3, strFormatoNumerico, strNomeCompletoArquivoEntrada, CFantomaBin.CortaFantomaBit(fanbit, ptr3dparede));

            Title = "4ª Etapa: Polimento final com paredes e ajuste...";
            // Adjusts toward the target, erases with a 6% margin over the complement of the
            // target, then adjusts again. For example, a target of 30% gives percNovo 70 and an
            // erase target of 74.2.
            fanbit = CFantomaBin.AjusteFinalBit_Det_MC(bUseVerdadeTRUE, percAmostraVoxels, fanbit);
            NVizinhosMaximo = NMinVizinhosComZeroVizinhosOrtogonais;
            NVizinhosMinimo = Math.Min(NVizinhosMaximo - 2, NMaximoVizinhosVoxels - NMinimoVizinhosVoxels);
            percNovo = 100 - percAmostraVoxels;
            double percComDelta = 1.06 * percNovo;
            fanbit = CFantomaBin.ApagaBitDesigualdade_Det(bUseVerdadeTRUE, NVizinhosMaximo, NVizinhosMinimo, percComDelta, fanbit);
            fanbit = CFantomaBin.AjusteFinalBit_Det_MC(bUseVerdadeTRUE, percAmostraVoxels, fanbit);

            Title = "4ª Etapa: Corte das paredes, polimento final e ajuste...";
            // The walls are cut off here, so all later steps, the surface count and the recorded
            // dimensions apply to the inner volume only; the margin then shrinks to 3%, which
            // gives 72.1 in the example above.
            fanbit = CFantomaBin.CortaFantomaBit(fanbit, ptr3dparede);
            fanbit = CFantomaBin.AjusteFinalBit_Det_MC(bUseVerdadeTRUE, percAmostraVoxels, fanbit);
            percComDelta = 1.03 * percNovo;
            fanbit = CFantomaBin.ApagaBitDesigualdade_Det(bUseVerdadeTRUE, NVizinhosMaximo, NVizinhosMinimo, percComDelta, fanbit);
            fanbit = CFantomaBin.AjusteFinalBit_Det_MC(bUseVerdadeTRUE, percAmostraVoxels, fanbit);

            if (flagNFantomasGerados == 2)
                SalvaFantoma_255_0(bFDPNT, id255, id0, 4, strFormatoNumerico, strNomeCompletoArquivoEntrada, fanbit);

            string strTemp = "{0}: {1}";
            
            if (flagNFantomasGerados < 2)
            { 
                uint NSuperficie = CFantomaBin.ContaVoxelsBSC(bUseVerdadeTRUE, bComplementaFALSE, fanbit);
                // && binds tighter than ||, so a volume is accepted if (its count is in range and
                // the flag is 0) or the flag is 1; single-volume mode skips the range check.
                if (NSuperficie >= NVoxelsSupOsseaMin && NSuperficie <= NVoxelsSupOsseaMax && flagNFantomasGerados == 0 || flagNFantomasGerados == 1)
                {
                    double percVERDADEBinario = CEstatistica.Percentual(bUseVerdadeTRUE, fanbit);
                    Point3D ptr3dOrdenadas = CEstatistica.ProbalilidadeCLF(bUseVerdadeTRUE, fanbit);
                    PointCollection colecaoPtr2dCLFMinMaxResultante = CFantomaBin.TamanhosClustersMinMaxCLF(fanbit, bUseVerdadeTRUE);
                    Point3D ptr3dMinSorteadoMaxCiclosLocaisInfoTXT = new Point3D(ptr2dNCiclosLocaisMinMax.X, NCiclosLocais, ptr2dNCiclosLocaisMinMax.Y);
                    // The counter is raised before naming, so the first accepted volume gets
                    // suffix 1 (for example "_NT_01.sgi" with "D2").
                    contaFantomasGerados++;
                    string strSemExtensao = System.IO.Path.ChangeExtension(strNomeCompletoArquivoEntrada, null);
                    fanbit.Nome = bUsandoNT ? strSemExtensao + string.Format("_NT_{0}.sgi", contaFantomasGerados.ToString(strFormatoNumerico)) : strSemExtensao + string.Format("_FV_{0}.sgi", contaFantomasGerados.ToString(strFormatoNumerico));
                    // The true/false voxels are mapped to the bytes 255 and 0 before writing.
                    CIO.WriteSGI(CFantoma.ToCFantoma(id255, id0, fanbit)); // aqui o fantoma passa a ter o ID255 e o id0
                    // Takes the text after the last CString.cBarraInclinadaEsquerda as the file
                    // name stored in the Info block.
                    string[] dados = fanbit.Nome.Split(CString.cBarraInclinadaEsquerda);
                    string nomeArqSGISalvo = dados[dados.Length - 1];

                    #region Salva informações no TXT
                    // Lines are added in header order, so the constructor can read a block back
                    // line by line. Index 7 and index 8 switch content with the mode, and the
                    // dimensions land at index 10 in NT mode and at index 9 in FV mode.
                    listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[0], nomeArqSGISalvo));
                    listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[1], NMinimoVizinhosCluster)); 
                    listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[2], NMinimoVizinhosVoxels));
                    listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[3], percVERDADEBinario.ToString(CString.strF2)));
                    listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[4], percSementesVoxels.ToString(CString.strF2)));
                    listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[5], CString.ToString(colecaoPtr2dCLFMinMaxResultante, CString.cEspacoBranco, CString.cPontoEVirgula)));
                    listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[6], CString.ToString(ptr3dOrdenadas, CString.cPontoEVirgula)));
                    listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[7], bFDPNT ? CString.ToString(colecaoPtr2dCLFGamaDelta, CString.cEspacoBranco, CString.cPontoEVirgula) :
                                                                                                             CString.ToString(ptr3dMinSorteadoMaxCiclosLocaisInfoTXT, CString.cPontoEVirgula)));
                    listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[8], bFDPNT ? CString.ToString(ptr3dMinSorteadoMaxCiclosLocaisInfoTXT, CString.cPontoEVirgula) : NSuperficie.ToString()));
                    if (bFDPNT)
                        listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[9], NSuperficie.ToString()));
                    listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[bFDPNT ? 10 : 9], Szi3D.ToString(fanbit.Size, CString.cPontoEVirgula)));
                    listaStringInfoFantomas.Add("");
                    #endregion

                    #region Salva dicionário txt
                    // FileMode.Create truncates the file, and the whole list is written again, so
                    // each rewrite holds the header and every block so far.
                    fs = new FileStream(strNomeCompletoArquivoTXT, FileMode.Create, FileAccess.Write);
                    sw = new StreamWriter(fs);
                    for (int k = 0; k < listaStringInfoFantomas.Count; ++k)
                        sw.WriteLine(listaStringInfoFantomas[k]);
                    sw.Flush();
                    sw.Close();
                    fs.Close();
                    #endregion
                }
            }
            else
            {
                #region Salva informações sobre 1 fantoma no TXT
                // Stage-saving mode records the final stage without a range check. Its probability
                // count uses the overload that takes the number of column distribution points.
                uint NSuperficie = CFantomaBin.ContaVoxelsBSC(bUseVerdadeTRUE, bComplementaFALSE, fanbit);
                double percVERDADEBinario = CEstatistica.Percentual(bUseVerdadeTRUE, fanbit);
                Point3D ptr3dOrdenadas = CEstatistica.ProbalilidadeCLF(bUseVerdadeTRUE, colecaoPtr2dXYorColunas.Count, fanbit);
                PointCollection colecaoPtr2dCLFMinMaxResultante = CFantomaBin.TamanhosClustersMinMaxCLF(fanbit, bUseVerdadeTRUE);
                Point3D ptr3dMinSorteadoMaxCiclosLocaisInfoTXT = new Point3D(ptr2dNCiclosLocaisMinMax.X, NCiclosLocais, ptr2dNCiclosLocaisMinMax.Y);

                string strSemExtensao = System.IO.Path.ChangeExtension(strNomeCompletoArquivoEntrada, null); // tirar a extensão antiga
                // The recorded name has no numeric suffix.
                fanbit.Nome = bUsandoNT ? strSemExtensao + "_NT.sgi" : strSemExtensao + "_FV.sgi";
                string[] listTemp = fanbit.Nome.Split(CString.cBarraInclinadaEsquerda);
                string nomeArqSGISalvo = listTemp[listTemp.Length - 1];
                listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[0], nomeArqSGISalvo));
                listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[1], NMinimoVizinhosCluster));
                listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[2], NMinimoVizinhosVoxels));
                listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[3], percVERDADEBinario.ToString(CString.strF2)));
                listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[4], percSementesVoxels.ToString(CString.strF2)));
                listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[5], CString.ToString(colecaoPtr2dCLFMinMaxResultante, CString.cEspacoBranco, CString.cPontoEVirgula)));
                listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[6], CString.ToString(ptr3dOrdenadas, CString.cPontoEVirgula)));
                listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[7], bFDPNT ? CString.ToString(colecaoPtr2dCLFGamaDelta, CString.cEspacoBranco, CString.cPontoEVirgula) :
                                                                                                         CString.ToString(ptr3dMinSorteadoMaxCiclosLocaisInfoTXT,CString.cPontoEVirgula)));
                listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[8], bFDPNT ? CString.ToString(ptr3dMinSorteadoMaxCiclosLocaisInfoTXT, CString.cPontoEVirgula): NSuperficie.ToString()));
                if (bFDPNT)
                    listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[9], NSuperficie.ToString()));
                listaStringInfoFantomas.Add(String.Format(strTemp, listStrSalvar[bFDPNT ? 10 : 9], Szi3D.ToString(fanbit.Size, CString.cPontoEVirgula)));
                listaStringInfoFantomas.Add("");    // apenas um "ENTER" ao final do Info
                #endregion

                #region Salva dicionário txt
                // Same full rewrite of the Info file as in the accepted-volume path.
                fs = new FileStream(strNomeCompletoArquivoTXT, FileMode.Create, FileAccess.Write);
                sw = new StreamWriter(fs);
                for (int k = 0; k < listaStringInfoFantomas.Count; ++k)
                    sw.WriteLine(listaStringInfoFantomas[k]);
                sw.Flush();
                sw.Close();
                fs.Close();
                #endregion
            }
        }

        /// <summary>
        /// Writes one intermediate stage image with the true and false voxels mapped to
        /// idVerdadeiro and idFalso. Setting contaFantomasGerados to 1 fixes the suffix and ends
        /// the single-volume loop in button_Click. For example, base "amostra", FV mode, "D1" and
        /// stage 2 give "amostra_FV_1_Etapa02.sgi".
        /// </summary>
        private void SalvaFantoma_255_0(bool bFDPNT, byte idVerdadeiro, byte idFalso, int nEtapaAtual, string strFormatoNumerico, string strNomeCompletoArquivoEntrada, CFantomaBin fanbit)
        {
            contaFantomasGerados = 1;
            CFantoma fan = CFantoma.ToCFantoma(idVerdadeiro, idFalso, fanbit);
            string strBase = System.IO.Path.ChangeExtension(strNomeCompletoArquivoEntrada, null);
            string strSemExtensao = bFDPNT ? strBase + string.Format("_NT_{0}", contaFantomasGerados.ToString(strFormatoNumerico)) : strBase + string.Format("_FV_{0}", contaFantomasGerados.ToString(strFormatoNumerico));
            fan.Nome = strSemExtensao + "_Etapa0" + nEtapaAtual + ".sgi";
            CIO.WriteSGI(fan);
        }

        /// <summary>
        /// Grows clusters in fanbit in place toward the target percentage. Each pass asks for the
        /// current shortfall, desired minus actual voxel count. The loop stops when the shortfall
        /// is zero or when a pass changes it by no more than NVoxelsParaCorte. For example, with a
        /// cut of 11910, shortfalls of 50000 then 20000 (change 30000) go on, and 15000 (change
        /// 5000) stops.
        /// </summary>
        private void AdicionaCluster(bool bFDPNT, bool b255, int NMinimoVizinhosCluster, int NVoxelsParaCorte, double percAmostraVoxels, Point3D ptr3dProbAcumuladaCLF,
            PointCollection colecaoPtr2dCLFMinMax, PointCollection colecaoPtr2dCLFGamaDelta,
            PointCollection colecaoPtr2dXYorColunas, PointCollection colecaoPtr2dXYorLinhas, PointCollection colecaoPtr2dXYorFatias, CFantomaBin fanbit)
        {
            
            int desigualdade = CFantomaBin.DiferencaNVoxels_Desejado_Menos_Atual(b255, percAmostraVoxels, fanbit);
            int desigualdadeAnterior;
            do
            {
                desigualdadeAnterior = desigualdade;
                CFantomaBin.FantomaSinteticoBinario_AdicionaClusters(bFDPNT, (uint)desigualdade, NMinimoVizinhosCluster, ptr3dProbAcumuladaCLF, colecaoPtr2dCLFMinMax, colecaoPtr2dCLFGamaDelta, 
                    colecaoPtr2dXYorColunas, colecaoPtr2dXYorLinhas, colecaoPtr2dXYorFatias, fanbit);
                desigualdade = CFantomaBin.DiferencaNVoxels_Desejado_Menos_Atual(b255, percAmostraVoxels, fanbit);
            }
            while (desigualdade != 0 && Math.Abs(desigualdade - desigualdadeAnterior) > NVoxelsParaCorte);
        }
    }
}
