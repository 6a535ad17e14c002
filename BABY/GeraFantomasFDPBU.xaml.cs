/*
 * Builds synthetic phantoms from cluster-size curves measured in a loaded volume, saves each one
 * as an .sgi file and logs its parameters in an Info text file. The constructor fills the text
 * boxes from a list of values or from a block of an earlier Info file, builds three per-axis
 * cumulative curves and asks whether BU or FV mode is used; that choice fixes the Info header
 * layout and the file suffixes. button_Click reads the inputs and calls GeraFantoma in a loop,
 * either drawing every parameter from a range around the inputs or varying only the seed
 * percentage for a BSC chart. GeraFantoma runs seeding, cluster growth through AdicionaCluster and
 * several polishing passes, then saves the phantom and rewrites the Info file. The loop ends
 * through the shared counter contaFantomasGerados, which GeraFantoma and SalvaFantoma_255_0
 * update.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Diagnostics;
using System.IO;

using QualaLor;

namespace BABY
{
    public partial class GeraFantomasFDPBU : Window
    {
        #region ATRIBUTOS AUXILIARES DE IMPRESSÃO NO CONSOLE

        /// <summary>
        /// Separator between key and value in Info lines; the reader in the constructor splits on
        /// it and takes element 1, so it must match the char written by the "{0}: {1}" format in
        /// GeraFantoma for a reload to work.
        /// </summary>
        private char cSeparadorFrase;

        #endregion

        #region ATRIBUTOS DA JANELA
        /// <summary>
        /// Set from the BU_OU_FV dialog; true selects the 11-key Info layout, the "_BU" suffixes
        /// and the enabled alfa/beta/kapa grid, false the 10-key layout and "_FV".
        /// </summary>
        private bool bUsandoBU;
        private int NFantomasAGerar; // UTILIZADA NO Button_Click
        /// <summary>
        /// Bounds on the BSC count, set by button_Click from the target count plus or minus a
        /// percentage; GeraFantoma keeps a phantom in mode 0 only when its count falls in this
        /// closed range.
        /// </summary>
        private int NVoxelsSupOsseaMin;
        private int NVoxelsSupOsseaMax;
        /// <summary>
        /// Shared loop counter: button_Click resets it to 0 and loops until it reaches
        /// NFantomasAGerar, GeraFantoma increments it for each saved phantom, and
        /// SalvaFantoma_255_0 forces it to 1.
        /// </summary>
        private int contaFantomasGerados = 0;
        /// <summary>
        /// Mode from the caller: 0 keeps only phantoms inside the BSC range, 1 keeps every phantom,
        /// 3 also saves a snapshot after each stage; any value above 1 locks two inputs.
        /// </summary>
        private int flagNFantomasGerados;
        /// <summary>
        /// Copy of the window title, because GeraFantoma overwrites Title with stage messages and
        /// the title is restored from this after a run.
        /// </summary>
        private string strLegendaJanela;
        /// <summary>
        /// Info file path chosen in button_Click; GeraFantoma rewrites this whole file after each
        /// saved phantom.
        /// </summary>
        private string strNomeCompletoArquivoTXT;
        /// <summary>
        /// Header keys for the seed percentage and the BSC count, handed to the chart builder so it
        /// can find those values in the Info lines.
        /// </summary>
        private string strChaveSementes;
        private string strChaveBSC;
        private string strSeparadorDecimais;
        /// <summary>
        /// Minimum (X) and maximum (Y) of local cycles, read from the text boxes in button_Click
        /// and echoed into each Info block as (min, drawn, max).
        /// </summary>
        private Point ptr2dNCiclosLocaisMinMax;
        /// <summary>
        /// Cumulative, normalized cluster-size curves for columns, rows and slices, built once in
        /// the constructor and reused for every phantom.
        /// </summary>
        private System.Windows.Media.PointCollection colecaoPtr2dXYorAcumColunas;
        private System.Windows.Media.PointCollection colecaoPtr2dXYorAcumLinhas;
        private System.Windows.Media.PointCollection colecaoPtr2dXYorAcumFatias;
        #endregion

        /// <summary>
        /// Info lines in output order: a title line, the semicolon-joined header, a blank line,
        /// then one block per saved phantom, each ending with a blank line.
        /// </summary>
        private List<string> listaStringInfoFantomas;

        //VARIÁVEIS UTILIZADAS NO Button_Click
        string[] listStrSalvar;
        /// <summary>
        /// Reused per save; each Info write opens a new stream over strNomeCompletoArquivoTXT and
        /// closes it.
        /// </summary>
        FileStream fs;
        StreamWriter sw;

        /// <summary>
        /// Receives the initial field values in text-box order, the dialog whose FileName names the
        /// reference volume, the mode flag and the two separators used to parse Info files.
        /// </summary>
        public GeraFantomasFDPBU(List<string> listaStringDadosOssoTrabecular, System.Windows.Forms.OpenFileDialog dlg, int flagNFantomasGerados, 
            string strSeparadorDecimais, char cSeparadorFrase)
        {
            InitializeComponent();

            // The window takes 95% of the virtual screen width, and each of the three buttons
            // below gets 31% of that width.
            Width = (int)(0.95 * System.Windows.SystemParameters.VirtualScreenWidth);

            this.strSeparadorDecimais = strSeparadorDecimais;
            this.cSeparadorFrase = cSeparadorFrase;

            double dblWidthAux = 0.31 * Width;
            this.buttonTodasVariaveis.Width = dblWidthAux;
            this.buttonSementes.Width = dblWidthAux;
            this.buttonFechar.Width = dblWidthAux;


            this.flagNFantomasGerados = flagNFantomasGerados;
            // For modes above 1 the last list entry, which the fill loop below consumes last, is
            // forced to "1" before it reaches its text box.
            if (this.flagNFantomasGerados > 1)
            {
                //Modifica os atributos para poder gerar o número correto de fantomas
                listaStringDadosOssoTrabecular[listaStringDadosOssoTrabecular.Count - 1] = "1";

                //Não deixa alterar os dados
                textBoxNFantomasAGerar.IsReadOnly = true;
                // The phantom count and BSC target stay fixed in these modes, so they cannot be
                // edited.
                textBoxNVoxelsSupOssea.IsReadOnly = true;
            }


            //Atualiza a interface
            int i = 0;
            // Copies list values into the text boxes in visual order: each Grid child of the stack
            // panel gives its TextBoxes the next values in sequence, so the list order must match
            // the TextBox order across the Grids.
            for (int t = 0; t < stackPanelPrincipal.Children.Count; t++)
            {
                // The "as Grid ... is Grid" test is a type check; non-Grid children are skipped
                // while values remain.
                if (i < listaStringDadosOssoTrabecular.Count && (stackPanelPrincipal.Children[t] as Grid) is Grid)
                {
                    Grid aux = (stackPanelPrincipal.Children[t] as Grid);
                    for (int t2 = 0; t2 < aux.Children.Count; t2++)
                    {
                        if ((aux.Children[t2] as TextBox) is TextBox) (aux.Children[t2] as TextBox).Text = listaStringDadosOssoTrabecular[i++];
                    }
                }
                else
                {
                    // Once every value is used, the first non-Grid child (or the next Grid, which
                    // fails the test above) ends the scan.
                    if (i >= listaStringDadosOssoTrabecular.Count) break;
                }
            }

            //Cria as distribuições do tamanho dos clusters
            CFantoma cfanX = new CFantoma(dlg.FileName);
            // The loaded volume gives the column curve; its clusters are counted at value 255 and
            // the counts are turned into a normalized cumulative point collection.
            colecaoPtr2dXYorAcumColunas = CFantoma.ColecaoPtr2dXYAcumuladoNormalizado(CFantoma.ContaClusters(cfanX, 255));

            // The same chain runs on a copy with columns swapped for slices, and below with
            // columns swapped for rows, giving one curve per axis from a single loaded volume.
            CFantoma cfanF = CFantoma.TrocarColunasPorFatias(cfanX);
            colecaoPtr2dXYorAcumFatias = CFantoma.ColecaoPtr2dXYAcumuladoNormalizado(CFantoma.ContaClusters(cfanF, 255));

            CFantoma cfanL = CFantoma.TrocarColunasPorLinhas(cfanX);
            colecaoPtr2dXYorAcumLinhas = CFantoma.ColecaoPtr2dXYAcumuladoNormalizado(CFantoma.ContaClusters(cfanL, 255));

            //==== VERIFICA SE O USUÁRIO QUER USAR BU ou FV ====
            BU_OU_FV bu_ou_fv = new BU_OU_FV(); bu_ou_fv.ShowDialog();
            // The dialog answer decides the mode for the rest of the window's life: the header
            // layout, the Info and .sgi suffixes and which fields the loader fills.
            bUsandoBU = bu_ou_fv.bFDPParametrico;

            //ORGANIZANDO A IMPRESSÃO DO ARQUIVO INFO ************************************************************
            string strLinhaInfo = "Nome do Arquivo" + CString.cPontoEVirgula +
                                 "NMinimoVizinhosCluster" + CString.cPontoEVirgula +
                                 "NMinimoVizinhosVoxels" + CString.cPontoEVirgula +
                                 "percAmostraVoxelsResultante" + CString.cPontoEVirgula +
                                 "percSementesVoxels" + CString.cPontoEVirgula +
                                 "colecaoPtr2dCLFMinMax" + CString.cPontoEVirgula +
                                 "ptr3dProbCLF" + CString.cPontoEVirgula +
                                 "colecaoPtr3dCLFAlfaBetaKapa" + CString.cPontoEVirgula +
                                 "ptr3dMinSorteadoMaxCiclosLocais" + CString.cPontoEVirgula +
                                 "Nº de Voxels de Superfície" + CString.cPontoEVirgula +
                                 "Dimensões do Fantoma";

            // FV mode drops the alfa/beta/kapa key, so every later key shifts down one index; for
            // example the surface-voxel key moves from 9 to 8 and the dimensions key from 10 to 9.
            if (!bUsandoBU)
            {
                // Alfa/beta/kapa inputs do not apply in FV mode, so their grid is disabled and
                // dimmed.
                this.gridAlfaBetaKapa.IsEnabled = false; this.gridAlfaBetaKapa.Opacity = 0.5;

                // The title depends on whether a collection (mode 0) or a single phantom is being
                // generated.
                this.Title = (this.flagNFantomasGerados == 0) ? "Gera N Fantomas com Base nas Frequências de Tamanhos de Clusters de Voxels" :
                    "Gera 1 Fantoma com Base nas Frequências de Tamanhos de Clusters de Voxels";

                strLinhaInfo = "Nome do Arquivo" + CString.cPontoEVirgula +
                               "NMinimoVizinhosCluster" + CString.cPontoEVirgula +
                               "NMinimoVizinhosVoxels" + CString.cPontoEVirgula +
                               "percAmostraVoxelsResultante" + CString.cPontoEVirgula +
                               "percSementesVoxels" + CString.cPontoEVirgula +
                               "colecaoPtr2dCLFMinMax" + CString.cPontoEVirgula +
                               "ptr3dProbCLF" + CString.cPontoEVirgula +
                                 "ptr3dMinSorteadoMaxCiclosLocais" + CString.cPontoEVirgula +
                               "Nº de Voxels de Superfície" + CString.cPontoEVirgula +
                               "Dimensões do Fantoma";

                this.textBoxDimensaoMinC.Focus();
            }
            //ORGANIZANDO A IMPRESSÃO DO ARQUIVO INFO ---- feito -------------------------------------------------

            //GUARDANDO O TÍTULO (Para não intervir na codificação)-----------------------------
            this.strLegendaJanela = this.Title;

            //PREENCHENDO A LISTA DE STRING DO INFO PARA SALVAR (Para não intervir na codificação)-----------------------------
            listaStringInfoFantomas = new List<string>();
            // First Info line: a collection title for mode 0, a single-phantom title otherwise.
            if(this.flagNFantomasGerados==0) listaStringInfoFantomas.Add("DADOS SOBRE A COLEÇÃO DE FANTOMAS SINTÉTICOS");
            else listaStringInfoFantomas.Add("DADOS SOBRE O FANTOMA SINTÉTICO");
            // The header line joined with CString.cPontoEVirgula; splitting it later turns it back
            // into the key array.
            listaStringInfoFantomas.Add(strLinhaInfo);
            listaStringInfoFantomas.Add("");
            //PREENCHENDO A LISTA DE STRING DO INFO PARA SALVAR ---- feito -------------------------------------------------

            listStrSalvar = CString.StrComApenasUmEspaco(listaStringInfoFantomas[1]).Split(CString.cPontoEVirgula);
            // Index 4 is "percSementesVoxels" in both layouts.
            strChaveSementes = listStrSalvar[4];
            // The surface-voxel key sits at index 9 in the BU layout and at index 8 in the FV
            // layout.
            strChaveBSC = (bUsandoBU) ? listStrSalvar[9] : listStrSalvar[8];

            // Optionally prefills the inputs from a block of a previously written Info file.
            MessageBoxResult mbr = MessageBox.Show("Deseja carregar dados de um arquivo Info...txt?", "Atualização de Dados Iniciais!", MessageBoxButton.YesNo);
            if (mbr == MessageBoxResult.Yes)
            {
                System.Windows.Forms.OpenFileDialog odlg = CIO.CriaOpenFileDialogTexto(EnumTextFormat.txt, "Abrir Arquivo Info...TXT com Dados Iniciais");
                if (odlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The chosen file is loaded into listaAux as lines through
                    // CString.ToListString.
                    List<string> listaAux = CString.ToListString(odlg.FileName, strSeparadorDecimais);
                    odlg = null;

                    string strChaveBlocoInformacoes = "";
                    string[] strAux = null;

                    // The first line containing "sgi" is taken as a file-name line and used to
                    // propose a search key.
                    for (i = 0; i < listaAux.Count; i++) if (listaAux[i].Contains("sgi"))
                        {
                            strAux = listaAux[i].Split(cSeparadorFrase);
                            // The key is the text after the first separator, cut at the first char
                            // of strSeparadorDecimais; with "." as that separator, a name like
                            // Amostra_BU_01.sgi proposes Amostra_BU_01.
                            strChaveBlocoInformacoes = CString.StrComApenasUmEspaco(strAux[1]).Split(strSeparadorDecimais.ToCharArray()[0])[0];
                            break;
                        }


                    // Lets the user confirm or edit the proposed key before the search.
                    SizeColunaLinhaFatiaWPF w = new SizeColunaLinhaFatiaWPF(this.Icon, "Chave do Bloco de Informações", new string[] { strChaveBlocoInformacoes }, new string[] { "Texto-Chave para Procura no Arquivo:" }, false);
                    w.ShowDialog();
                    if (w.bCalcular)
                    {

                        // The edited key comes back through the dialog's static listaObject3D, not
                        // through an instance member.
                        strChaveBlocoInformacoes = (SizeColunaLinhaFatiaWPF.listaObject3D[0] as string);

                        i = 0;
                        // Finds the first line containing the key, then reads the following lines
                        // one by one in the order GeraFantoma writes them; each line is used only
                        // when it contains the key at the same index of listStrSalvar.
                        while (i < listaAux.Count)
                        {
                            if (listaAux[i].Contains(strChaveBlocoInformacoes))
                            {
                                i++;
                                // Neighbor counts are copied as text, with no parsing.
                                if (listaAux[i].Contains(listStrSalvar[1])) textBoxNVizinhosClusters.Text = CString.StrComApenasUmEspaco(listaAux[i]).Split(cSeparadorFrase)[1];

                                i++;
                                if (listaAux[i].Contains(listStrSalvar[2])) textBoxNVizinhosVoxels.Text = CString.StrComApenasUmEspaco(listaAux[i]).Split(cSeparadorFrase)[1];

                                i++;
                                // A "." in the stored number is swapped for strSeparadorDecimais
                                // so the text box shows the local separator.
                                if (listaAux[i].Contains(listStrSalvar[3])) textBoxPercAmostra.Text = CString.StrComApenasUmEspaco(listaAux[i]).Split(cSeparadorFrase)[1].Replace(".", strSeparadorDecimais);

                                i++;
                                if (listaAux[i].Contains(listStrSalvar[4])) textBoxPercSementes.Text = CString.StrComApenasUmEspaco(listaAux[i]).Split(cSeparadorFrase)[1].Replace(".", strSeparadorDecimais);

                                i++;
                                if (listaAux[i].Contains(listStrSalvar[5]))
                                {
                                    // This line holds three space-separated "min;max" pairs for
                                    // columns, rows and slices, as written from
                                    // colecaoPtr2dAuxTamanhosClusters; either ';' or ',' splits
                                    // each pair.
                                    strAux = CString.StrComApenasUmEspaco(CString.StrComApenasUmEspaco(listaAux[i]).Split(cSeparadorFrase)[1]).Split(CString.cEspacoBranco)[0].Split(CString.cPontoEVirgula, CString.cVirgula);
                                    textBoxDimensaoMinC.Text = strAux[0];
                                    textBoxDimensaoMaxC.Text = strAux[1];

                                    strAux = CString.StrComApenasUmEspaco(CString.StrComApenasUmEspaco(listaAux[i]).Split(cSeparadorFrase)[1]).Split(CString.cEspacoBranco)[1].Split(CString.cPontoEVirgula, CString.cVirgula);
                                    textBoxDimensaoMinL.Text = strAux[0];
                                    textBoxDimensaoMaxL.Text = strAux[1];

                                    strAux = CString.StrComApenasUmEspaco(CString.StrComApenasUmEspaco(listaAux[i]).Split(cSeparadorFrase)[1]).Split(CString.cEspacoBranco)[2].Split(CString.cPontoEVirgula, CString.cVirgula);
                                    textBoxDimensaoMinF.Text = strAux[0];
                                    textBoxDimensaoMaxF.Text = strAux[1];
                                }

                                i++;
                                if (listaAux[i].Contains(listStrSalvar[6]))
                                {
                                    // Three ';'-separated values in column, row, slice order; each
                                    // is parsed after the decimal swap and shown with
                                    // CString.strF2.
                                    strAux = CString.StrComApenasUmEspaco(listaAux[i]).Split(cSeparadorFrase)[1].Split(CString.cPontoEVirgula);
                                    textBoxProbX.Text = double.Parse(strAux[0].Replace(".", strSeparadorDecimais)).ToString(CString.strF2);
                                    textBoxProbY.Text = double.Parse(strAux[1].Replace(".", strSeparadorDecimais)).ToString(CString.strF2);
                                    textBoxProbZ.Text = double.Parse(strAux[2].Replace(".", strSeparadorDecimais)).ToString(CString.strF2);
                                }

                                i++;
                                // Index 7 is the alfa/beta/kapa key in BU and the local-cycles key
                                // in FV, so the branch follows the layout.
                                if (listaAux[i].Contains(listStrSalvar[7]))
                                {
                                    if (bUsandoBU)
                                    {
                                        // BU: three space-separated "alfa;beta;kapa" groups, one
                                        // per axis; only alfa and beta are loaded, and the kapa
                                        // boxes keep their values.
                                        strAux = CString.StrComApenasUmEspaco(CString.StrComApenasUmEspaco(listaAux[i]).Split(cSeparadorFrase)[1]).Split(CString.cEspacoBranco);
                                        string[] strAux2 = CString.StrComApenasUmEspaco(strAux[0]).Split(CString.cPontoEVirgula);
                                        textBoxAlfaC.Text = double.Parse(strAux2[0].Replace(".", strSeparadorDecimais)).ToString("F3");
                                        textBoxBetaC.Text = double.Parse(strAux2[1].Replace(".", strSeparadorDecimais)).ToString("F3");

                                        strAux2 = strAux[1].Split(CString.cPontoEVirgula);
                                        textBoxAlfaL.Text = double.Parse(strAux2[0].Replace(".", strSeparadorDecimais)).ToString("F3");
                                        textBoxBetaL.Text = double.Parse(strAux2[1].Replace(".", strSeparadorDecimais)).ToString("F3");

                                        strAux2 = strAux[2].Split(CString.cPontoEVirgula);
                                        textBoxAlfaF.Text = double.Parse(strAux2[0].Replace(".", strSeparadorDecimais)).ToString("F3");
                                        textBoxBetaF.Text = double.Parse(strAux2[1].Replace(".", strSeparadorDecimais)).ToString("F3");
                                    }
                                    else
                                    {
                                        // FV cycles line, written as "min;drawn;max": elements 0
                                        // and 2 go to the min and max boxes, and the drawn middle
                                        // value is ignored.
                                        strAux = CString.StrComApenasUmEspaco(listaAux[i]).Split(cSeparadorFrase);
                                        string[] strAux2 = strAux[1].Split(CString.cPontoEVirgula);
                                        textBoxNCiclosLocaisMin.Text = strAux2[0].ToString();
                                        textBoxNCiclosLocaisMax.Text = strAux2[2].ToString();
                                    }
                                }

                                i++;
                                // Index 8 is the cycles key in BU and the surface-voxel key in FV.
                                if (listaAux[i].Contains(listStrSalvar[8]))
                                {
                                    if (bUsandoBU)
                                    {
                                        strAux = CString.StrComApenasUmEspaco(listaAux[i]).Split(cSeparadorFrase);
                                        string[] strAux2 = strAux[1].Split(CString.cPontoEVirgula);
                                        textBoxNCiclosLocaisMin.Text = strAux2[0].ToString();
                                        textBoxNCiclosLocaisMax.Text = strAux2[2].ToString();
                                    }
                                    else
                                    {
                                        strAux = CString.StrComApenasUmEspaco(listaAux[i]).Split(cSeparadorFrase);
                                        textBoxNVoxelsSupOssea.Text = strAux[1];
                                    }
                                }

                                i++;
                                // Index 9 is the surface-voxel key in BU and the dimensions key in
                                // FV.
                                if (listaAux[i].Contains(listStrSalvar[9]))
                                {
                                    if (bUsandoBU)
                                    {
                                        strAux = CString.StrComApenasUmEspaco(listaAux[i]).Split(cSeparadorFrase);
                                        textBoxNVoxelsSupOssea.Text = strAux[1];
                                    }
                                    else
                                    {
                                        strAux = CString.StrComApenasUmEspaco(listaAux[i]).Split(cSeparadorFrase);
                                        strAux = strAux[1].Split(CString.cPontoEVirgula);
                                        textBoxNColunas.Text = strAux[0].ToString();
                                        textBoxNLinhas.Text = strAux[1].ToString();
                                        textBoxNFatias.Text = strAux[2].ToString();
                                        // In FV the dimensions line closes the block, so the scan
                                        // stops after loading the first matching block.
                                        break;
                                    }
                                }

                                i++;
                                // BU only: dimensions are the eleventh key, after which the scan
                                // stops.
                                if (listaAux[i].Contains(listStrSalvar[10]))
                                {
                                    strAux = CString.StrComApenasUmEspaco(listaAux[i]).Split(cSeparadorFrase);
                                    strAux = strAux[1].Split(CString.cPontoEVirgula);
                                    textBoxNColunas.Text = strAux[0].ToString();
                                    textBoxNLinhas.Text = strAux[1].ToString();
                                    textBoxNFatias.Text = strAux[2].ToString();
                                    break;
                                }
                            }

                            // Moves the outer scan on; when a block does not reach its dimensions
                            // line, the search continues for a later match of the key.
                            i++;
                        }
                    }
                    else return;
                }
                else CControles.FechaJanelasSecundariaEPrincipalWPF(this);
            }

            //Foca na textbox para o usuário editar imediatamente sem precisar clica
            this.textBoxAlfaC.Focus();
        }

        /// <summary>
        /// Dispatches on the button Tag: 0 generates phantoms with every parameter drawn around the
        /// inputs, 1 varies only the seed percentage and can plot BSC count against it, and any
        /// other value closes the windows.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            Button b = (sender as Button);
            int i = Convert.ToInt32(b.Tag);

            if (i == 0)
            {
                //CALCULA OS FANTOMAS FORTOMAS ======================================
                System.Windows.Forms.SaveFileDialog sfd = CIO.CriaSaveFileDialogSGI("Salvar as Pilhas de Imagens SGI MC (Digite apenas nome-base)");
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Cursor = System.Windows.Input.Cursors.Wait;
                    Stopwatch tempo = new Stopwatch();
                    tempo.Start();

                    //Cria um arquivo info vazio (válido caso a execução seja interrompida pelo o usuário)
                    string strMyDocuments = CString.StrSubtracao(sfd.FileName, Path.GetExtension(sfd.FileName));
                    string arqInfo = (bUsandoBU) ? strMyDocuments + "_Info" + "_BU.txt" : strMyDocuments + "_Info" + "_FV.txt";
                    // FileMode.Create truncates or creates the Info file up front, so a locked
                    // file is reported before any long computation starts.
                    try
                    {
                        StreamWriter aux = new StreamWriter(new FileStream(arqInfo, FileMode.Create, FileAccess.Write));
                        aux.Close();
                    }
                    catch (Exception exe) when (exe is ArgumentException || exe is IOException)
                    {
                        MessageBoxResult mbr = MessageBox.Show(exe.Message + "\nFeche o arquivo " + arqInfo + "\ne Clique SIM para Continuar a Execução.", "Arquivo Aberto!", MessageBoxButton.YesNo);
                        // Answering anything but Yes closes the windows; Yes continues and the
                        // file is opened again at the first save.
                        if (mbr != MessageBoxResult.Yes) CControles.FechaJanelasSecundariaEPrincipalWPF(this);
                    }
                    // The path is kept in the field because GeraFantoma rewrites the Info file
                    // after every saved phantom.
                    strNomeCompletoArquivoTXT = arqInfo; arqInfo = null;

                    System.Windows.Media.PointCollection ptr2dXMinMax = new System.Windows.Media.PointCollection();
                    ptr2dXMinMax.Add(new Point(Convert.ToDouble(this.textBoxDimensaoMinC.Text), Convert.ToDouble(this.textBoxDimensaoMaxC.Text)));
                    ptr2dXMinMax.Add(new Point(Convert.ToDouble(this.textBoxDimensaoMinL.Text), Convert.ToDouble(this.textBoxDimensaoMaxL.Text)));
                    ptr2dXMinMax.Add(new Point(Convert.ToDouble(this.textBoxDimensaoMinF.Text), Convert.ToDouble(this.textBoxDimensaoMaxF.Text)));

                    Point3D ptr3dXWalls_DimensoesFantomaComParede = new Point3D(Convert.ToDouble(this.textBoxNColunas.Text), Convert.ToDouble(this.textBoxNLinhas.Text), Convert.ToDouble(this.textBoxNFatias.Text));
                    int auxStridethickness = Convert.ToInt32(textBoxParede.Text);
                    // The wall is added on both sides of each axis: 100×100×100 with a wall of 5
                    // gives 110×110×110; GeraFantoma later cuts it off with CortaFantomaBit.
                    Point3D ptr3dDimAreaX = new Point3D(ptr3dXWalls_DimensoesFantomaComParede.X + 2 * auxStridethickness, ptr3dXWalls_DimensoesFantomaComParede.Y + 2 * auxStridethickness, ptr3dXWalls_DimensoesFantomaComParede.Z + 2 * auxStridethickness);

                    double porcVoxSementes = Convert.ToDouble(this.textBoxPercAmostra.Text);
                    double porcVoxSementesPolimentosIniciais = double.Parse(this.textBoxPercAmostraPolimentosIniciais.Text);
                    double percSementesVox = Convert.ToDouble(this.textBoxPercDesviosGerais.Text);
                    
                    // The target count for the loop; the counter starts at 0 for each run.
                    NFantomasAGerar = Convert.ToInt32(this.textBoxNFantomasAGerar.Text);
                    contaFantomasGerados = 0;

                    int NVoxelsSupOssea = Convert.ToInt32(this.textBoxNVoxelsSupOssea.Text);
                    double percDesviosBSC = Convert.ToDouble(this.textBoxPercDesviosBSC.Text);
                    
                    
                    //Calcula o desvio máximo em valor
                    int desvioBSC = (int)(percDesviosBSC * NVoxelsSupOssea / 100.0);
                    NVoxelsSupOsseaMin = NVoxelsSupOssea - desvioBSC;
                    NVoxelsSupOsseaMax = NVoxelsSupOssea + desvioBSC;

                    byte id255 = 255, id0 = 0;

                    // Each Point3D holds alfa, beta and kapa for one axis, filled from the column
                    // (C), row (L) and slice (F) boxes.
                    Point3D ptr3dAcumCLF_Alfa = new Point3D(Convert.ToDouble(this.textBoxAlfaC.Text), Convert.ToDouble(this.textBoxBetaC.Text), Convert.ToDouble(this.textBoxKapaC.Text));
                    Point3D ptr3dAcumCLF_Beta = new Point3D(Convert.ToDouble(this.textBoxAlfaL.Text), Convert.ToDouble(this.textBoxBetaL.Text), Convert.ToDouble(this.textBoxKapaL.Text));
                    Point3D ptr3dAcumCLF_Kapa = new Point3D(Convert.ToDouble(this.textBoxAlfaF.Text), Convert.ToDouble(this.textBoxBetaF.Text), Convert.ToDouble(this.textBoxKapaF.Text));

                    Point3DCollection colecaoPtr3dCLFAlfaBetaKapa = new Point3DCollection();
                    colecaoPtr3dCLFAlfaBetaKapa.Add(ptr3dAcumCLF_Alfa);
                    colecaoPtr3dCLFAlfaBetaKapa.Add(ptr3dAcumCLF_Beta);
                    colecaoPtr3dCLFAlfaBetaKapa.Add(ptr3dAcumCLF_Kapa);

                    double dblAux_X = Convert.ToDouble(this.textBoxProbX.Text);
                    double dblAux_Y = Convert.ToDouble(this.textBoxProbY.Text);
                    double dblAux_Z = Convert.ToDouble(this.textBoxProbZ.Text);
                    double percSementesClusters = Convert.ToDouble(this.textBoxPercSementes.Text);
                    int NMinimoVizinhosCluster = Convert.ToInt32(this.textBoxNVizinhosClusters.Text);
                    int NMinimoVizinhosVoxels = Convert.ToInt32(textBoxNVizinhosVoxels.Text);
                    ptr2dNCiclosLocaisMinMax = new Point(Convert.ToDouble(this.textBoxNCiclosLocaisMin.Text), Convert.ToDouble(this.textBoxNCiclosLocaisMax.Text));


                    //Define o desvio dos dados
                    double percDesviosDados = percSementesVox / 100.0;

                    string strNomeCompletoArquivoEntrada = sfd.FileName;
                    sfd = null;

                    // Fifteen (min, max) ranges in fixed order: indices 0–8 are alfa, beta, kapa
                    // per axis with a floor of 0.0001; 9–11 are the axis probabilities with a
                    // floor of 0; 12 is the seed percentage and 13–14 the neighbor counts, each
                    // with a floor of 1.
                    PointCollection ptr2dXYZMinMaxWalls_Flutuante = new PointCollection();
                    double dblMinima= 0.0001, dblMinimaAux = (double)1.0 - percDesviosDados, dblMaximaAux = (double)1.0 + percDesviosDados;

                    // Example: alfa 2.0 with 10% deviation gives the range (1.8, 2.2); the 0.0001
                    // floor matters only when the lower bound would fall to or below it.
                    ptr2dXYZMinMaxWalls_Flutuante.Add(new Point(Math.Max(dblMinima, dblMinimaAux * colecaoPtr3dCLFAlfaBetaKapa[0].X), dblMaximaAux * colecaoPtr3dCLFAlfaBetaKapa[0].X));
                    ptr2dXYZMinMaxWalls_Flutuante.Add(new Point(Math.Max(dblMinima, dblMinimaAux * colecaoPtr3dCLFAlfaBetaKapa[0].Y), dblMaximaAux * colecaoPtr3dCLFAlfaBetaKapa[0].Y));
                    ptr2dXYZMinMaxWalls_Flutuante.Add(new Point(Math.Max(dblMinima, dblMinimaAux * colecaoPtr3dCLFAlfaBetaKapa[0].Z), dblMaximaAux * colecaoPtr3dCLFAlfaBetaKapa[0].Z));

                    ptr2dXYZMinMaxWalls_Flutuante.Add(new Point(Math.Max(dblMinima, dblMinimaAux * colecaoPtr3dCLFAlfaBetaKapa[1].X), dblMaximaAux * colecaoPtr3dCLFAlfaBetaKapa[1].X));
                    ptr2dXYZMinMaxWalls_Flutuante.Add(new Point(Math.Max(dblMinima, dblMinimaAux * colecaoPtr3dCLFAlfaBetaKapa[1].Y), dblMaximaAux * colecaoPtr3dCLFAlfaBetaKapa[1].Y));
                    ptr2dXYZMinMaxWalls_Flutuante.Add(new Point(Math.Max(dblMinima, dblMinimaAux * colecaoPtr3dCLFAlfaBetaKapa[1].Z), dblMaximaAux * colecaoPtr3dCLFAlfaBetaKapa[1].Z));

                    ptr2dXYZMinMaxWalls_Flutuante.Add(new Point(Math.Max(dblMinima, dblMinimaAux * colecaoPtr3dCLFAlfaBetaKapa[2].X), dblMaximaAux * colecaoPtr3dCLFAlfaBetaKapa[2].X));
                    ptr2dXYZMinMaxWalls_Flutuante.Add(new Point(Math.Max(dblMinima, dblMinimaAux * colecaoPtr3dCLFAlfaBetaKapa[2].Y), dblMaximaAux * colecaoPtr3dCLFAlfaBetaKapa[2].Y));
                    ptr2dXYZMinMaxWalls_Flutuante.Add(new Point(Math.Max(dblMinima, dblMinimaAux * colecaoPtr3dCLFAlfaBetaKapa[2].Z), dblMaximaAux * colecaoPtr3dCLFAlfaBetaKapa[2].Z));


                    ptr2dXYZMinMaxWalls_Flutuante.Add(new Point(Math.Max(0.0, dblMinimaAux * dblAux_X), dblMaximaAux * dblAux_X));
                    ptr2dXYZMinMaxWalls_Flutuante.Add(new Point(Math.Max(0.0, dblMinimaAux * dblAux_Y), dblMaximaAux * dblAux_Y));
                    ptr2dXYZMinMaxWalls_Flutuante.Add(new Point(Math.Max(0.0, dblMinimaAux * dblAux_Z), dblMaximaAux * dblAux_Z));
                    // The floor raises only the minimum, so an input below 1 can give a range
                    // whose min exceeds its max.
                    ptr2dXYZMinMaxWalls_Flutuante.Add(new Point(Math.Max(1.0, dblMinimaAux * percSementesClusters), dblMaximaAux * percSementesClusters));
                    ptr2dXYZMinMaxWalls_Flutuante.Add(new Point(Math.Max(1.0, dblMinimaAux * NMinimoVizinhosCluster), dblMaximaAux * NMinimoVizinhosCluster));
                    ptr2dXYZMinMaxWalls_Flutuante.Add(new Point(Math.Max(1.0, dblMinimaAux * NMinimoVizinhosVoxels), dblMaximaAux * NMinimoVizinhosVoxels));

                    int indiceFantoma = 0;
                    // Zero-padding width equals the digit count of the target: 25 phantoms give
                    // "D2", so names run 01..25.
                    string strFormatoNumerico = "D" + (NFantomasAGerar.ToString()).Length.ToString();
                    
                    // Runs until the counter reaches the target; in mode 0 a phantom outside the
                    // BSC range is discarded without incrementing, so the loop retries with fresh
                    // draws.
                    while (contaFantomasGerados < NFantomasAGerar)
                    {
                        // Every parameter is drawn again for each attempt with CGNA.raninterpolado
                        // applied to a CGNA.ranu value and one of the ranges above.
                        Point3D ptr3dPosicaoMinSorteadaMinX = new Point3D(CGNA.raninterpolado(CGNA.ranu(), ptr2dXYZMinMaxWalls_Flutuante[0]),
                                                                         CGNA.raninterpolado(CGNA.ranu(), ptr2dXYZMinMaxWalls_Flutuante[1]),
                                                                         CGNA.raninterpolado(CGNA.ranu(), ptr2dXYZMinMaxWalls_Flutuante[2]));

                        Point3D ptr3dPosicaoMinSorteadaMinY = new Point3D(CGNA.raninterpolado(CGNA.ranu(), ptr2dXYZMinMaxWalls_Flutuante[3]),
                                                                         CGNA.raninterpolado(CGNA.ranu(), ptr2dXYZMinMaxWalls_Flutuante[4]),
                                                                         CGNA.raninterpolado(CGNA.ranu(), ptr2dXYZMinMaxWalls_Flutuante[5]));

                        Point3D ptr3dPosicaoMinSorteadaMinZ = new Point3D(CGNA.raninterpolado(CGNA.ranu(), ptr2dXYZMinMaxWalls_Flutuante[6]),
                                                                         CGNA.raninterpolado(CGNA.ranu(), ptr2dXYZMinMaxWalls_Flutuante[7]),
                                                                         CGNA.raninterpolado(CGNA.ranu(), ptr2dXYZMinMaxWalls_Flutuante[8]));

                        Point3DCollection colecaoPtr3dXWallMinSorteada = new Point3DCollection();
                        colecaoPtr3dXWallMinSorteada.Add(ptr3dPosicaoMinSorteadaMinX);
                        colecaoPtr3dXWallMinSorteada.Add(ptr3dPosicaoMinSorteadaMinY);
                        colecaoPtr3dXWallMinSorteada.Add(ptr3dPosicaoMinSorteadaMinZ);

                        double dblProbSorteadaX = CGNA.raninterpolado(CGNA.ranu(), ptr2dXYZMinMaxWalls_Flutuante[9]);
                        double dblProbSorteadaY = CGNA.raninterpolado(CGNA.ranu(), ptr2dXYZMinMaxWalls_Flutuante[10]);
                        double dblProbSorteadaZ = CGNA.raninterpolado(CGNA.ranu(), ptr2dXYZMinMaxWalls_Flutuante[11]);
                        // The three drawn probabilities need not sum to 1, so they are normalized
                        // by their sum.
                        double dblSomaProb = dblProbSorteadaX + dblProbSorteadaY + dblProbSorteadaZ;

                        // Cumulative, normalized probabilities: draws 0.5, 0.3 and 0.2 give (0.5,
                        // 0.8, 1.0); the last entry is always 1.
                        Point3D ptr3dAux = new Point3D(dblProbSorteadaX / dblSomaProb, (dblProbSorteadaX + dblProbSorteadaY) / dblSomaProb, 1.0);

                        double percSementesSorteado = CGNA.raninterpolado(CGNA.ranu(), ptr2dXYZMinMaxWalls_Flutuante[12]);
                        // The cast truncates, so a draw of 5.9 becomes 5 neighbors.
                        int NMinimoVizinhosClusterSorteado = (int)CGNA.raninterpolado(CGNA.ranu(), ptr2dXYZMinMaxWalls_Flutuante[13]);
                        int NMinimoVizinhosVoxelsSorteado = (int)CGNA.raninterpolado(CGNA.ranu(), ptr2dXYZMinMaxWalls_Flutuante[14]);
                        // The upper bound is passed as max + 1, so under the usual exclusive upper
                        // bound of Next the maximum typed in can be drawn.
                        int NCiclosLocais = CGNA.randNativo.Next((int)ptr2dNCiclosLocaisMinMax.X, (int)(ptr2dNCiclosLocaisMinMax.Y + 1));

                        // The drawn alfa/beta/kapa values take the place of the typed ones, and
                        // the three axis curves built in the constructor are passed unchanged.
                        GeraFantoma(bUsandoBU, id255, id0, NMinimoVizinhosClusterSorteado, NMinimoVizinhosVoxelsSorteado, NCiclosLocais, auxStridethickness,
                                                        percSementesSorteado, porcVoxSementes, porcVoxSementesPolimentosIniciais, ptr3dDimAreaX, ptr3dAux, ptr2dXMinMax, colecaoPtr3dXWallMinSorteada,
                                                        colecaoPtr2dXYorAcumColunas, colecaoPtr2dXYorAcumLinhas, colecaoPtr2dXYorAcumFatias, strFormatoNumerico, strNomeCompletoArquivoEntrada);
                        indiceFantoma++;
                    }

                    tempo.Stop();
                    // Elapsed milliseconds become minutes: 90000 ms shows "1.500".
                    string strAux2 = (tempo.ElapsedMilliseconds / (double)60000.0).ToString("F3");
                    Cursor = System.Windows.Input.Cursors.Arrow;
                    this.Title = this.strLegendaJanela;
                    MessageBoxResult mbrFim = MessageBox.Show((flagNFantomasGerados>1) ? (4).ToString() + " fantomas foram gerados em " + strAux2 + " minutos.\nDeseja Fechar o Aplicativo?" : (contaFantomasGerados).ToString() + " fantomas foram gerados em " + strAux2 + " minutos.\nDeseja Fechar o Aplicativo?", CControles.strMensagemBoxFim, MessageBoxButton.YesNo);
                    // Yes closes the secondary and main windows; No leaves the window open for
                    // another run.
                    if (mbrFim == MessageBoxResult.Yes) CControles.FechaJanelasSecundariaEPrincipalWPF(this);
                }

                //CALCULA OS FANTOMAS FORTOMAS ---- feito ----------------------------------
            }
            else if(i==1)
            {
                //CRIA UM GRÁFICO BSC x PERCENTUAL DE SEMENTES ===========================
                System.Windows.Forms.SaveFileDialog sfd = CIO.CriaSaveFileDialogSGI("Salvar as Pilhas de Imagens SGI MC (Digite apenas nome-base)");
                if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Cursor = System.Windows.Input.Cursors.Wait;
                    Stopwatch tempo = new Stopwatch();
                    tempo.Start();

                    //Cria um arquivo info vazio (válido caso a execução seja interrompida pelo o usuário)
                    string strMyDocuments = CString.StrSubtracao(sfd.FileName, Path.GetExtension(sfd.FileName));
                    string arqInfo = (bUsandoBU) ? strMyDocuments + "_Info" + "_BU.txt" : strMyDocuments + "_Info" + "_FV.txt";
                    try
                    {
                        StreamWriter aux = new StreamWriter(new FileStream(arqInfo, FileMode.Create, FileAccess.Write));
                        aux.Close();
                    }
                    catch (Exception exe) when (exe is ArgumentException || exe is IOException)
                    {
                        MessageBoxResult mbr = MessageBox.Show(exe.Message + "\nFeche o arquivo " + arqInfo + "\ne Clique SIM para Continuar a Execução.", "Arquivo Aberto!", MessageBoxButton.YesNo);
                        if (mbr != MessageBoxResult.Yes) CControles.FechaJanelasSecundariaEPrincipalWPF(this);
                    }
                    strNomeCompletoArquivoTXT = arqInfo; arqInfo = null;

                    // Same setup as branch 0, but the values are read through the CConverte
                    // helpers and most parameters stay fixed for the whole run.
                    PointCollection ptr2dXMinMax = new PointCollection();
                    ptr2dXMinMax.Add(CConverte.ToPointWPF(textBoxDimensaoMinC, textBoxDimensaoMaxC));
                    ptr2dXMinMax.Add(CConverte.ToPointWPF(textBoxDimensaoMinL, textBoxDimensaoMaxL));
                    ptr2dXMinMax.Add(CConverte.ToPointWPF(textBoxDimensaoMinF, textBoxDimensaoMaxF));

                    Point3D ptr3dXWalls_DimensoesFantomaComParede = CConverte.ToPoint3D(textBoxNColunas, textBoxNLinhas, textBoxNFatias);
                    int auxStridethickness = CConverte.ToInt(textBoxParede);
                    Point3D ptr3dDimAreaX = new Point3D(ptr3dXWalls_DimensoesFantomaComParede.X + 2 * auxStridethickness, ptr3dXWalls_DimensoesFantomaComParede.Y + 2 * auxStridethickness, ptr3dXWalls_DimensoesFantomaComParede.Z + 2 * auxStridethickness);

                    NFantomasAGerar = QualaLor.CConverte.ToInt(textBoxNFantomasAGerar);
                    contaFantomasGerados = 0;

                    int NVoxelsSupOssea = CConverte.ToInt(textBoxNVoxelsSupOssea);
                    double percDesviosBSC = CConverte.ToDouble(textBoxPercDesviosBSC);
                    
                    //Calcula o desvio máximo em valor
                    int desvioBSC = (int)(percDesviosBSC * NVoxelsSupOssea / 100.0);
                    NVoxelsSupOsseaMin = NVoxelsSupOssea - desvioBSC;
                    NVoxelsSupOsseaMax = NVoxelsSupOssea + desvioBSC;

                    double porcVoxSementes = double.Parse(this.textBoxPercAmostra.Text);
                    double porcVoxSementesPolimentosIniciais = double.Parse(this.textBoxPercAmostraPolimentosIniciais.Text);
                    double percSementesClusters = CConverte.ToDouble(textBoxPercSementes);

                    double percDesviosDados = (double)CConverte.ToDouble(textBoxPercDesviosGerais)/100.0;
                    double dblMinimaAux = (double)1.0 - percDesviosDados, dblMaximaAux = (double)1.0 + percDesviosDados;

                    // The seed-percentage range is clamped to [1, 99]: 30% with 10% deviation
                    // gives [27, 33].
                    double[] dblPercSementesClustersMinMax = new double[] { Math.Max(dblMinimaAux * percSementesClusters, (double)1.0), Math.Min((double)99.0, dblMaximaAux * percSementesClusters) };
                    int NMinimoVizinhosCluster = CConverte.ToInt(textBoxNVizinhosClusters);
                    int NMinimoVizinhosVoxels = CConverte.ToInt(textBoxNVizinhosVoxels);
                    // Integer midpoint of the cycle bounds: 3 and 8 give 5, used for every
                    // phantom.
                    int NCiclosLocais = (CConverte.ToInt(textBoxNCiclosLocaisMin) + CConverte.ToInt(textBoxNCiclosLocaisMax)) / 2;

                    Point3D ptr3dAcumCLF_Alfa = CConverte.ToPoint3D(textBoxAlfaC, textBoxBetaC, textBoxKapaC);
                    Point3D ptr3dAcumCLF_Beta = CConverte.ToPoint3D(textBoxAlfaL, textBoxBetaL, textBoxKapaL);
                    Point3D ptr3dAcumCLF_Kapa = CConverte.ToPoint3D(textBoxAlfaF, textBoxBetaF, textBoxKapaF);

                    Point3DCollection colecaoPtr3dCLFAlfaBetaKapa = new Point3DCollection();
                    colecaoPtr3dCLFAlfaBetaKapa.Add(ptr3dAcumCLF_Alfa);
                    colecaoPtr3dCLFAlfaBetaKapa.Add(ptr3dAcumCLF_Beta);
                    colecaoPtr3dCLFAlfaBetaKapa.Add(ptr3dAcumCLF_Kapa);

                    double dblAux_X = CConverte.ToDouble(textBoxProbX);
                    double dblAux_Y = CConverte.ToDouble(textBoxProbY);
                    double dblAux_Z = CConverte.ToDouble(textBoxProbZ);

                    // The fixed probabilities are turned into cumulative fractions once: 2, 1 and
                    // 1 give (0.5, 0.75, 1.0).
                    Point3D ptr3dAux = new Point3D(dblAux_X / (dblAux_X + dblAux_Y + dblAux_Z),
                                                                  (dblAux_X + dblAux_Y) / (dblAux_X + dblAux_Y + dblAux_Z),
                                                                  1.0);

                    string strFormatoNumerico = "D" + (NFantomasAGerar.ToString()).Length.ToString();

                    byte id255 = 255, id0 = 0;

                    int indiceFantoma = 0;

                    string strNomeCompletoArquivoEntrada = sfd.FileName; sfd = null;
                    while (contaFantomasGerados < NFantomasAGerar)
                    {
                        // Only this value changes between phantoms: the CGNA.ranu value scales the
                        // span, offset by the minimum, so the chart relates BSC count to seed
                        // percentage alone.
                        double dblEscolher_Porc_Sementes_dos_Clusters = (dblPercSementesClustersMinMax[1] - dblPercSementesClustersMinMax[0]) * CGNA.ranu() + dblPercSementesClustersMinMax[0];

                        GeraFantoma(bUsandoBU, id255, id0, NMinimoVizinhosCluster, NMinimoVizinhosVoxels, NCiclosLocais, parede: auxStridethickness,
                                                      dblEscolher_Porc_Sementes_dos_Clusters, porcVoxSementes, porcVoxSementesPolimentosIniciais, ptr3dDimAreaX, ptr3dAux, ptr2dXMinMax, colecaoPtr3dCLFAlfaBetaKapa,
                                                      colecaoPtr2dXYorAcumColunas, colecaoPtr2dXYorAcumLinhas, colecaoPtr2dXYorAcumFatias, strFormatoNumerico, strNomeCompletoArquivoEntrada);


                        indiceFantoma++;
                    }

                    tempo.Stop();
                    string strAux2 = (tempo.ElapsedMilliseconds / (double)60000.0).ToString("F3");
                    Cursor = System.Windows.Input.Cursors.Arrow;
                    this.Title = this.strLegendaJanela;
                    MessageBoxResult mbrFim = MessageBox.Show((flagNFantomasGerados > 1) ? (5).ToString() + " fantomas foram gerados em " + strAux2 + " minutos.\nDeseja visualizar o gráfico do Nº de voxels BSC x % de sementes?" :
                        (contaFantomasGerados).ToString() + " fantomas foram gerados em " + strAux2 + " minutos.\nDeseja visualizar o gráfico do Nº de voxels BSC x % de sementes?",
                        CControles.strMensagemBoxFim, MessageBoxButton.YesNo);

                    if (mbrFim == MessageBoxResult.Yes)
                    {
                        // The chart points come from the Info lines gathered in this window,
                        // located through the seed and BSC key strings.
                        PointCollection ptr2dColecaoBSC_PercSementes = MainWindow.ObterColecaoPtr2dBSCPercSementes(strChaveSementes, strChaveBSC, listaStringInfoFantomas, strSeparadorDecimais, cSeparadorFrase);

                        GraficoBSC_PercSementes w = new GraficoBSC_PercSementes(ptr2dColecaoBSC_PercSementes);
                        w.Show();
                    }
                    else
                    {
                        // Declining the chart closes the window and shuts the whole application
                        // down.
                        this.Close();
                        Application.Current.Shutdown();
                    }
                }
                //CRIA UM GRÁFICO BSC x PERCENTUAL DE SEMENTES === FIM = FEITO ==========================
            }
            else CControles.FechaJanelasSecundariaEPrincipalWPF(this);

        }

        /// <summary>
        /// Builds one phantom in stages: seeding, cluster growth, two hole-removal passes, then
        /// final passes with and without the wall; it ends by saving and logging the phantom, or
        /// only logging it in mode 3.
        /// </summary>
        private void GeraFantoma(bool bFDPNT, byte id255, byte id0, int NMinimoVizinhosCluster, int NMinimoVizinhosVoxels, int NCiclosLocais, int parede, double percSementesVoxels, double percAmostraVoxels,
            double percAmostraVoxelsPolimentosIniciais, Point3D ptr3dCLF_DimensoesFantomaComParede, Point3D ptr3dProbAcumuladaCLF,
            System.Windows.Media.PointCollection colecaoPtr2dCLFMinMax, Point3DCollection colecaoPtr3dCLFAlfaBetaKapa,
            System.Windows.Media.PointCollection colecaoPtr2dXYorColunas, System.Windows.Media.PointCollection colecaoPtr2dXYorLinhas, System.Windows.Media.PointCollection colecaoPtr2dXYorFatias, string strFormatoNumerico, string strNomeCompletoArquivoEntrada)
        {
            Title = "1ª Etapa: Cria o fantoma e adiciona as sementes...";

            bool b255 = true;
            bool bBU = false;

            // When the requested percentage is below the initial-polish percentage, plain seeding
            // is used; otherwise the FantomaSinteticoBinario_SementesBlocosEmCruz3 variant builds
            // the start.
            CFantomaBin fanbit = (percAmostraVoxels < percAmostraVoxelsPolimentosIniciais) ? CFantomaBin.FantomaSinteticoBinario_Sementes(b255, percAmostraVoxels, percSementesVoxels, ptr3dCLF_DimensoesFantomaComParede) :
                CFantomaBin.FantomaSinteticoBinario_SementesBlocosEmCruz3(b255, percAmostraVoxels, percSementesVoxels, ptr3dCLF_DimensoesFantomaComParede);

            Point3D ptr3dParede = new Point3D(parede, parede, parede);
            // Mode 3 saves a wall-trimmed snapshot after each of four stages, numbered 1 to 4 in
            // the file name.
            if (flagNFantomasGerados == 3) SalvaFantoma_255_0(bFDPNT, id255, id0, 1, strFormatoNumerico, strNomeCompletoArquivoEntrada, CFantomaBin.CortaFantomaBit(fanbit, ptr3dParede));

            Title = "2ª Etapa: Adicionando Clusters";

            // One percent of fanbit.NVoxels, truncated; for a 110³ volume of 1,331,000 voxels that
            // is 13,310, the smallest change that keeps AdicionaCluster looping.
            int NVoxelsParaCorte = (int)((double)0.01 * fanbit.NVoxels);
            AdicionaCluster(b255, NMinimoVizinhosCluster, NVoxelsParaCorte, percAmostraVoxels,
                                            ptr3dProbAcumuladaCLF, colecaoPtr2dCLFMinMax, colecaoPtr3dCLFAlfaBetaKapa,
                                            colecaoPtr2dXYorAcumColunas, colecaoPtr2dXYorAcumLinhas, colecaoPtr2dXYorAcumFatias, fanbit);

            if (flagNFantomasGerados == 3) SalvaFantoma_255_0(bFDPNT, id255, id0, 2, strFormatoNumerico, strNomeCompletoArquivoEntrada, CFantomaBin.CortaFantomaBit(fanbit, ptr3dParede));
            
            
            Title = "3ª Etapa: Polimento inicial: apagando os BURACOS DE OSSO que não foram conectadas aos clusters...";
            // Fixed settings for the polishing passes: NVol is 15 and Comp is 13.
            int Nvolta, TamNvolta;
            Nvolta = 26;
            TamNvolta = 15;
            int NVol = TamNvolta;
            int Comp = NVol - 2;

            // The threshold is capped at Comp: with NMinimoVizinhosVoxels 18 it is min(13, 26 −
            // 18) = 8; with 10 it is min(13, 16) = 13.
            int valormin = (int)Math.Min(Comp,  Nvolta - NMinimoVizinhosVoxels);
            double totalVoxelsBurracoCrista = CEstatistica.Percentual(bBU, fanbit);
            // The limit is the current percentage plus 10, capped at the initial-polish
            // percentage: 25% now and 40% initial give 35.
            double mx = Math.Min(totalVoxelsBurracoCrista + 10, percAmostraVoxelsPolimentosIniciais);
            fanbit = CFantomaBin.ApagaBitDesigualdade_Det(bBU, NVol, valormin, mx, fanbit);


            Title = "3ª Etapa: Polimento inicial: apagando BURACOS DE MEDULA...";
            // The second pass uses the neighbor count directly, capped at 13, and flips the first
            // argument to true.
            valormin = (int) Math.Min(Comp, NMinimoVizinhosVoxels);
            totalVoxelsBurracoCrista = CEstatistica.Percentual(true, fanbit);
            // The limit is the current percentage, but at most the target plus 1: 32% now with a
            // 30% target gives 31.
            mx = Math.Min(totalVoxelsBurracoCrista, percAmostraVoxels + 1);
            fanbit = CFantomaBin.ApagaBitDesigualdade_Det(true, NVol, valormin, mx, fanbit);

            if (flagNFantomasGerados == 3) SalvaFantoma_255_0(bFDPNT, id255, id0, 3, strFormatoNumerico, strNomeCompletoArquivoEntrada, CFantomaBin.CortaFantomaBit(fanbit, ptr3dParede));



            Title = "4ª Etapa: Polimento final com paredes e ajuste...";
            // Adjustment toward the target percentage runs before and after the wall-included
            // polish, so that pass starts and ends near the target.
            fanbit = CFantomaBin.AjusteFinalBit_Det_MC(true, percAmostraVoxels, fanbit);
            NVol = TamNvolta; Comp = NVol - 2;

            valormin = (int)Math.Min(Comp, Nvolta - NMinimoVizinhosVoxels);
            // With a 30% target, the upper limit here is 1.06 × 33 = 34.98; after the wall is cut
            // it tightens to 1.03 × 33 = 33.99.
            double TotalVoxelTelhado = 1.1 * percAmostraVoxels;
            mx= 1.06* TotalVoxelTelhado;
            fanbit = CFantomaBin.ApagaBitDesigualdade_Det(true, NVol, valormin, mx, fanbit);
            fanbit = CFantomaBin.AjusteFinalBit_Det_MC(true, percAmostraVoxels, fanbit);

            Title = "4ª Etapa: Corte das paredes, polimento final e ajuste...";
            // The wall is cut before the last passes, so their adjustments act on the final
            // dimensions.
            fanbit = CFantomaBin.CortaFantomaBit(fanbit, ptr3dParede);
            fanbit = CFantomaBin.AjusteFinalBit_Det_MC(true, percAmostraVoxels, fanbit);
            mx = 1.03 * TotalVoxelTelhado;
            fanbit = CFantomaBin.ApagaBitDesigualdade_Det(true, NVol, valormin, mx, fanbit);
            fanbit = CFantomaBin.AjusteFinalBit_Det_MC(true, percAmostraVoxels, fanbit);



            // This snapshot is saved without another cut because the wall has already been
            // removed.
            if (flagNFantomasGerados == 3) SalvaFantoma_255_0(bFDPNT, id255, id0, 4, strFormatoNumerico, strNomeCompletoArquivoEntrada, fanbit);



            #region IMPRIME OS DADOS FANTOMAS sgi e info ==============================================
            //IMPRIME OS DADOS FANTOMAS
            string strAuxChaveUtilizada = "{0}: {1}";

            if (flagNFantomasGerados < 3)
            {
                uint NVoxelsBSC = CFantomaBin.ContaVoxelsBSC(true, false, fanbit);

                // && binds tighter than ||, so mode 1 saves every phantom while mode 0 saves only
                // those whose BSC count lies within [NVoxelsSupOsseaMin, NVoxelsSupOsseaMax].
                if (NVoxelsBSC >= NVoxelsSupOsseaMin && NVoxelsBSC <= NVoxelsSupOsseaMax && flagNFantomasGerados == 0 || flagNFantomasGerados == 1)
                {
                    double percReal = CEstatistica.Percentual(true, fanbit);
                    Point3D ptr3dProbAcumuladaReal = CEstatistica.ProbalilidadeCLF(true, fanbit);
                    PointCollection colecaoPtr2dAuxTamanhosClusters = CFantomaBin.TamanhosClustersMinMaxCLF(fanbit, true);
                    // Local cycles logged as (min, drawn, max); the loader reads back only
                    // elements 0 and 2.
                    Point3D ptr3dAux = new Point3D(ptr2dNCiclosLocaisMinMax.X, NCiclosLocais, ptr2dNCiclosLocaisMinMax.Y);

                    // Incremented before naming, so the first saved file gets number 1, for
                    // example _BU_01.sgi with "D2".
                    contaFantomasGerados++;
                    // The folder plus everything before the first '.' in the file name becomes the base name.
                    string[] nomeDoArquivoCompleto = new string[] { Path.Combine(Path.GetDirectoryName(strNomeCompletoArquivoEntrada), Path.GetFileName(strNomeCompletoArquivoEntrada).Split(CString.cPonto)[0]) };
                    // With base "amostra", counter 3 and "D2" the name is amostra_BU_03.sgi, or
                    // amostra_FV_03.sgi in FV mode.
                    fanbit.Nome = (bUsandoBU) ? nomeDoArquivoCompleto[0] + string.Format("_BU_{0}.sgi", contaFantomasGerados.ToString(strFormatoNumerico)) : nomeDoArquivoCompleto[0] + string.Format("_FV_{0}.sgi", contaFantomasGerados.ToString(strFormatoNumerico));

                    //SALVA O ARQUIVO
                    CIO.WriteSGI(CFantoma.ToCFantoma(id255, id0, fanbit));

                    // Only the last piece after splitting on CString.cBarraInclinadaEsquerda goes
                    // into the Info file.
                    string[] split = fanbit.Nome.Split(CString.cBarraInclinadaEsquerda);
                    string strFileName = split[split.Length - 1];

                    //SALVA O ARQUIVO INFO
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[0], strFileName));
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[1], NMinimoVizinhosCluster));
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[2], NMinimoVizinhosVoxels));
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[3], percReal.ToString(CString.strF2)));
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[4], percSementesVoxels.ToString(CString.strF2)));
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[5], CString.ToString(colecaoPtr2dAuxTamanhosClusters, CString.cEspacoBranco, CString.cPontoEVirgula)));
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[6], CString.ToString(ptr3dProbAcumuladaReal, CString.cPontoEVirgula)));
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[7], (bUsandoBU) ? CString.ToString(colecaoPtr3dCLFAlfaBetaKapa, CString.cEspacoBranco, CString.cPontoEVirgula) : CString.ToString(ptr3dAux, CString.cPontoEVirgula)));
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[8], (bUsandoBU) ? CString.ToString(ptr3dAux, CString.cPontoEVirgula) : NVoxelsBSC.ToString()));
                    if (bUsandoBU) listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[9], NVoxelsBSC.ToString()));
                    // The dimensions key is the last one: index 10 in the BU layout, 9 in the FV
                    // layout.
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[(bUsandoBU) ? 10 : 9], QualaLor.Szi3D.ToString(fanbit.Size, CString.cPontoEVirgula)));
                    listaStringInfoFantomas.Add("");

                    // The whole list is rewritten from the start each time, so after every save
                    // the file holds the header and every block saved so far.
                    fs = new FileStream(strNomeCompletoArquivoTXT, FileMode.Create, FileAccess.Write);
                    sw = new StreamWriter(fs);

                    for (int indAux = 0; indAux < listaStringInfoFantomas.Count; indAux++) sw.WriteLine(listaStringInfoFantomas[indAux]);
                    sw.Flush();
                    sw.Close();
                    fs.Close();
                }
            }
            else
            {
                // Mode 3 logs the same block, but the final phantom was already saved as stage 4,
                // and this branch does not touch the counter.
                uint NVoxelsBSC = CFantomaBin.ContaVoxelsBSC(true, false, fanbit);
                double percReal = CEstatistica.Percentual(true, fanbit);
                // This probability call also receives the point count of the column curve.
                Point3D ptr3dProbAcumuladaReal = CEstatistica.ProbalilidadeCLF(true, colecaoPtr2dXYorColunas.Count, fanbit);
                PointCollection colecaoPtr2dAuxTamanhosClusters = CFantomaBin.TamanhosClustersMinMaxCLF(fanbit, true);
                Point3D ptr3dAux = new Point3D(ptr2dNCiclosLocaisMinMax.X, NCiclosLocais, ptr2dNCiclosLocaisMinMax.Y);
           

                string[] nomeDoArquivoCompleto = new string[] { Path.Combine(Path.GetDirectoryName(strNomeCompletoArquivoEntrada), Path.GetFileName(strNomeCompletoArquivoEntrada).Split(CString.cPonto)[0]) };
                    // No counter goes into this name because a mode-3 run logs a single phantom.
                    fanbit.Nome = (bUsandoBU) ? nomeDoArquivoCompleto[0] + "_BU.sgi" : nomeDoArquivoCompleto[0] + "_FV.sgi";

                    string[] split = fanbit.Nome.Split(CString.cBarraInclinadaEsquerda);
                    string strFileName = split[split.Length - 1];

                    //SALVA O ARQUIVO INFO
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[0], strFileName));
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[1], NMinimoVizinhosCluster));
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[2], NMinimoVizinhosVoxels));
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[3], percReal.ToString(CString.strF2)));
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[4], percSementesVoxels.ToString(CString.strF2)));
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[5], CString.ToString(colecaoPtr2dAuxTamanhosClusters, CString.cEspacoBranco, CString.cPontoEVirgula)));
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[6], CString.ToString(ptr3dProbAcumuladaReal, CString.cPontoEVirgula)));
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[7], (bUsandoBU) ? CString.ToString(colecaoPtr3dCLFAlfaBetaKapa, CString.cEspacoBranco, CString.cPontoEVirgula) : CString.ToString(ptr3dAux, CString.cPontoEVirgula)));
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[8], (bUsandoBU) ? CString.ToString(ptr3dAux, CString.cPontoEVirgula) : NVoxelsBSC.ToString()));
                    if (bUsandoBU) listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[9], NVoxelsBSC.ToString()));
                    listaStringInfoFantomas.Add(string.Format(strAuxChaveUtilizada, listStrSalvar[(bUsandoBU) ? 10 : 9], QualaLor.Szi3D.ToString(fanbit.Size, CString.cPontoEVirgula)));
                    listaStringInfoFantomas.Add("");

                fs = new FileStream(strNomeCompletoArquivoTXT, FileMode.Create, FileAccess.Write);
                sw = new StreamWriter(fs);

                for (int indAux = 0; indAux < listaStringInfoFantomas.Count; indAux++) sw.WriteLine(listaStringInfoFantomas[indAux]);
                sw.Flush();
                sw.Close();
                fs.Close();
            }
            #endregion ==============================================
        }

        /// <summary>
        /// Writes a stage snapshot as a CFantoma, with idVerdadeiro and idFalso as the voxel
        /// values; fixing the counter at 1 also ends button_Click's loop when one phantom is
        /// requested.
        /// </summary>
        private void SalvaFantoma_255_0(bool bFDPNT, byte idVerdadeiro, byte idFalso, int nEtapaAtual, string strFormatoNumerico, string strNomeCompletoArquivoEntrada, CFantomaBin fanbit)
        {
            contaFantomasGerados = 1;

            CFantoma cfan = CFantoma.ToCFantoma(idVerdadeiro, idFalso, fanbit);
            string[] nomeDoArquivoCompleto = new string[] { Path.Combine(Path.GetDirectoryName(strNomeCompletoArquivoEntrada), Path.GetFileName(strNomeCompletoArquivoEntrada).Split(CString.cPonto)[0]) };
            // The counter is always 1 here, so with "D1" a stage-2 snapshot is named like
            // amostra_BU_1_Etapa02.sgi.
            string strNomeArquivoParaSalvar = (bFDPNT) ? nomeDoArquivoCompleto[0] + string.Format("_BU_{0}", contaFantomasGerados.ToString(strFormatoNumerico)) : nomeDoArquivoCompleto[0] + string.Format("_FV_{0}", contaFantomasGerados.ToString(strFormatoNumerico));
            cfan.Nome = strNomeArquivoParaSalvar + "_Etapa0" + nEtapaAtual.ToString() + ".sgi";
            CIO.WriteSGI(cfan);
        }

        /// <summary>
        /// Grows clusters toward the target percentage in repeated passes: each pass requests the
        /// current voxel shortfall, and the loop stops once the shortfall is zero or changes by no
        /// more than NVoxelsParaCorte between passes.
        /// </summary>
        private void AdicionaCluster(bool b255, int NMinimoVizinhosCluster, int NVoxelsParaCorte, 
            double percAmostraVoxels, Point3D ptr3dProbAcumuladaCLF,
            System.Windows.Media.PointCollection colecaoPtr2dCLFMinMax, Point3DCollection colecaoPtr3dCLFAlfaBetaKapa, 
            System.Windows.Media.PointCollection colecaoPtr2dXYorColunas, System.Windows.Media.PointCollection colecaoPtr2dXYorLinhas, 
            System.Windows.Media.PointCollection colecaoPtr2dXYorFatias, 
            CFantomaBin fanbit)
        {
            // The shortfall is the desired voxel count minus the current count, computed from
            // percAmostraVoxels.
            int NVoxelsDesejado = CFantomaBin.DiferencaNVoxels_Desejado_Menos_Atual(b255, percAmostraVoxels, fanbit);
            bool bMenorQueLimite = false;
            do
            {
                // Kept to measure how much the pass below changed the shortfall.
                int valorAntesDepois = NVoxelsDesejado;
                // The int shortfall is cast to uint for the request.
                CFantomaBin.FantomaSinteticoBinario_AdicionaClusters_BU((uint)NVoxelsDesejado, NMinimoVizinhosCluster,
                     ptr3dProbAcumuladaCLF, colecaoPtr2dCLFMinMax, colecaoPtr3dCLFAlfaBetaKapa,
                    colecaoPtr2dXYorColunas, colecaoPtr2dXYorLinhas, colecaoPtr2dXYorFatias,
                    fanbit);
                NVoxelsDesejado = CFantomaBin.DiferencaNVoxels_Desejado_Menos_Atual(b255, percAmostraVoxels, fanbit);
                // Example: with a cut of 13,310, a shortfall going from 100,000 to 40,000 changes
                // by 60,000, so the loop repeats; from 40,000 to 35,000 it changes by 5,000, so it
                // stops.
                bMenorQueLimite = (NVoxelsDesejado != 0 && Math.Abs(NVoxelsDesejado - valorAntesDepois) > NVoxelsParaCorte);
            } while (bMenorQueLimite);
        }
    }
}
