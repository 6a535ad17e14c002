/*
 * Builds one or many synthetic binary bone phantoms by Monte Carlo sampling of cluster-size
 * statistics, and writes each one as BIN and SGI images plus a shared Info text file. The
 * constructor fills the input boxes from the caller's data. It measures the accumulated
 * cluster-size frequencies of the input phantom along columns, lines and slices, and asks whether
 * the NT or FV method is used. It can also reload parameters from an earlier Info file.
 * ButtonCalcular_Click turns the boxes into means and deviations and loops, drawing new parameters
 * each pass and calling GeraFantoma. GeraFantoma runs three stages (seeds, clusters, final
 * adjust), names and saves files through SalvaFantomaBin and SalvaFantoma_255_0, and appends
 * results to the Info list.
 */
using QualaLor;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Media3D;

namespace MonteCarlo
{
    public partial class GeraFantomasFDPNTouFV : System.Windows.Window
    {
        #region Campos
        /// <summary>
        /// Number of accepted phantoms so far. The generation loop stops when it reaches
        /// NFantomasAGerar, and the save methods put it into file names.
        /// </summary>
        private int contaFantomasGerados = 0;
        /// <summary>
        /// Separator between a label and its value on each Info line. Loading splits on it and
        /// takes element [1].
        /// </summary>
        private readonly char cSeparadorFrase;
        /// <summary>
        /// True when the NT method was chosen in the NT_OU_FV dialog. It decides which boxes are
        /// active and which columns the Info header has.
        /// </summary>
        private readonly bool bUsandoNT;
        /// <summary>
        /// The BSC voxel and face targets come from the boxes at Calcular time. Min/Max form the
        /// acceptance window used by GeraFantoma when generating N phantoms.
        /// </summary>
        private int NFantomasAGerar, NFacesBSC0, NVoxelsBSC0, NVoxelsBSCMin, NVoxelsBSCMax;
        /// <summary>
        /// Mode: 0 generates N phantoms, 1 generates a single phantom, and 2 saves stage snapshots
        /// of one phantom (the final message names three phantoms for this case).
        /// </summary>
        private readonly int flagNFantomasGerados;
        /// <summary>
        /// Seed percentage mean typed by the user, written into the Info title line once the first
        /// phantom is saved.
        /// </summary>
        private double percSementesVoxels0;
        /// <summary>
        /// Placeholders in the Info title line, replaced by the real seed percentage, BSC voxel
        /// count and BSC face count when the file is first written.
        /// </summary>
        private readonly string strVelhaPercSementes = "xxxx", strVelhaVoxelsBSC = "yyyy", strVelhaFacesVoxelsBSC = "zzzz", strLegendaJanela;
        /// <summary>
        /// Path of the Info text file, and the total run time in hours formatted for the final
        /// message.
        /// </summary>
        private string strNomeCompletoArquivoTXT, strTempoHoras;
        /// <summary>
        /// Accumulated cluster-size frequencies of the input phantom along each axis. They are
        /// computed once in the constructor and handed to every cluster stage.
        /// </summary>
        private readonly CPointCollection colecaoPtr2dXYorAcumColunas, colecaoPtr2dXYorAcumLinhas, colecaoPtr2dXYorAcumFatias;
        public EnumIdOssoTrabecular enumIdOssoTrabecular;
        /// <summary>
        /// Started when generation begins, and stopped when the last phantom is saved or in the
        /// snapshot branch.
        /// </summary>
        Stopwatch relogio = new Stopwatch();
        /// <summary>
        /// Whole Info file content. Index 0 is the title, 1 is the header, 2 is a blank line, and
        /// each saved phantom appends one block.
        /// </summary>
        private readonly CListString listaStringInfoFantomas;
        /// <summary>
        /// Field labels from the header line, in file order. They are used both to find values when
        /// loading and to prefix values when saving.
        /// </summary>
        private readonly string[] listStrSalvar;
        /// <summary>
        /// Writer recreated for each save of the Info file and closed right after writing.
        /// </summary>
        private StreamWriter sw;
        #endregion Campos

        /// <summary>
        /// Receives the box values in display order, the input phantom counted along columns, the
        /// mode flag, the bone type, and the separators used when reading an Info file.
        /// </summary>
        public GeraFantomasFDPNTouFV(CListString listaStringDadosOssoTrabecular, CFantomaBIN fanbinColunas, int flagNFantomasGerados, EnumIdOssoTrabecular enumIdOssoTrabecular, string strSeparadorDecimais, char cSeparadorFrase)
        {
            InitializeComponent();
            // The window takes 80% of the virtual screen width, and each button takes 30% of that
            // width.
            this.Width = (int)(0.8 * SystemParameters.VirtualScreenWidth);
            this.cSeparadorFrase = cSeparadorFrase;
            this.enumIdOssoTrabecular = enumIdOssoTrabecular;

            double d = 0.3 * this.Width;
            buttonCalcular.Width = d;
            buttonFechar.Width = d;

            this.flagNFantomasGerados = flagNFantomasGerados;
            // Single-phantom and snapshot modes overwrite the last incoming value with "1" and
            // lock the count and BSC boxes, so those values cannot be edited.
            if (this.flagNFantomasGerados > 0)
            {
                listaStringDadosOssoTrabecular[listaStringDadosOssoTrabecular.Count - 1] = "1";

                textBoxNFantomasAGerar.IsReadOnly = true;
                textBoxNVoxelsBSC.IsReadOnly = true;
                textBoxNFacesBSC.IsReadOnly = true;
            }

            // Lê os dados recebidos e atribui nas caixas.
            int n = 0;
            // Walks the Grid children of the main panel in order and gives each TextBox the next
            // string. It stops once the data list runs out, so extra boxes keep their XAML
            // defaults.
            for (int i = 0; i < stackPanelPrincipal.Children.Count; i++)
            {
                if (n < listaStringDadosOssoTrabecular.Count && stackPanelPrincipal.Children[i] is Grid)
                {
                    Grid grid = stackPanelPrincipal.Children[i] as Grid;
                    for (int j = 0; j < grid.Children.Count; j++)
                    {
                        TextBox textBox = grid.Children[j] as TextBox;
                        if (textBox != null) textBox.Text = listaStringDadosOssoTrabecular[n++];
                    }
                }
                else if (n >= listaStringDadosOssoTrabecular.Count) break;
            }

            // Counts clusters along columns on the original phantom. The copies with columns
            // swapped for slices and for lines give the same statistics along the other two axes.
            colecaoPtr2dXYorAcumColunas = fanbinColunas.ContaClusters(true).ColecaoPtr2d_Id_AcumFrequenciaVoxels();                 // Numerar Clusters
            CFantomaBIN fanbinFatias = fanbinColunas.TrocarColunasPorFatias();
            colecaoPtr2dXYorAcumFatias = fanbinFatias.ContaClusters(true).ColecaoPtr2d_Id_AcumFrequenciaVoxels();

            CFantomaBIN fanbinLinhas = fanbinColunas.TrocarColunasPorLinhas();
            colecaoPtr2dXYorAcumLinhas = fanbinLinhas.ContaClusters(true).ColecaoPtr2d_Id_AcumFrequenciaVoxels();

            // Modal choice between the NT and FV methods. It must come before the header is built,
            // because the header layout depends on it.
            NT_OU_FV win = new NT_OU_FV();
            win.ShowDialog();
            bUsandoNT = win.bFDPNT;

            // Semicolon-separated header in NT form, with nine labels including the gamma/delta
            // column.
            string strInfoFantomas0 = "Nome do Arquivo" + CStringMistas.cPontoEVirgula +
                "percAmostraVoxelsResultante" + CStringMistas.cPontoEVirgula +
                "percSementesVoxels" + CStringMistas.cPontoEVirgula +
                "colecaoPtr2dCLFMinMax" + CStringMistas.cPontoEVirgula +
                "ptr3dProbCLF" + CStringMistas.cPontoEVirgula +
                "colecaoPtr2dCLFGamaDelta" + CStringMistas.cPontoEVirgula +
                "Nº de Voxels BSC" + CStringMistas.cPontoEVirgula +
                "Nº de Faces BSC" + CStringMistas.cPontoEVirgula +
                "Dimensões do Fantoma";

            // FV mode greys out the gamma/delta and CLF controls. It uses an eight-label header
            // without the gamma/delta column, so every later label index shifts down by one.
            if (!bUsandoNT)
            {
                gridGamaDelta.IsEnabled = false; gridGamaDelta.Opacity = 0.5;
                textBlockFDPs.IsEnabled = false; textBlockFDPs.Opacity = 0.5;
                gridCLF.IsEnabled = false; gridCLF.Opacity = 0.5;

                Title = this.flagNFantomasGerados == 0 ? "Gera N Fantomas com Base nas Frequências de Tamanhos de Clusters de Voxels" :
                    "Gera 1 Fantoma com Base nas Frequências de Tamanhos de Clusters de Voxels";

                strInfoFantomas0 = "Nome do Arquivo" + CStringMistas.cPontoEVirgula +
                "percAmostraVoxelsResultante" + CStringMistas.cPontoEVirgula +
                "percSementesVoxels" + CStringMistas.cPontoEVirgula +
                "colecaoPtr2dCLFMinMax" + CStringMistas.cPontoEVirgula +
                "ptr3dProbCLF" + CStringMistas.cPontoEVirgula +
                "Nº de Voxels BSC" + CStringMistas.cPontoEVirgula +
                "Nº de Faces BSC" + CStringMistas.cPontoEVirgula +
                "Dimensões do Fantoma";

                textBoxDimensaoMaxC.Focus();
            }
            // Kept so the title can be restored after generation overwrites it with stage
            // progress.
            strLegendaJanela = Title;

            listaStringInfoFantomas = new CListString();
            // The title line carries the placeholders so they can be filled with real numbers
            // later. Its wording depends on whether many phantoms or one are made.
            if (this.flagNFantomasGerados == 0) listaStringInfoFantomas.Add(string.Format("DADOS SOBRE A COLEÇÃO DE FANTOMAS SINTÉTICOS " +
                "COM {0}% DE SEMENTES, {1} VOXELS BSC COM {2} FACES TRABÉCULA/MEDULA NA AMOSTRA DE ENTRADA",
                strVelhaPercSementes, strVelhaVoxelsBSC, strVelhaFacesVoxelsBSC));
            else listaStringInfoFantomas.Add(string.Format("DADOS SOBRE O FANTOMA SINTÉTICO " +
                "COM {0}% DE SEMENTES, {1} VOXELS BSC COM {2} FACES TRABÉCULA/MEDULA NA AMOSTRA DE ENTRADA",
                strVelhaPercSementes, strVelhaVoxelsBSC, strVelhaFacesVoxelsBSC));
            listaStringInfoFantomas.Add(strInfoFantomas0);
            listaStringInfoFantomas.Add(CStringMistas.strVazio); // espaço entre os dados gerados e a primeira linha.
            // Splits the header into the labels used for lookup and output. For example, in NT
            // mode listStrSalvar[5] is "colecaoPtr2dCLFGamaDelta" and in FV mode it is "Nº de
            // Voxels BSC".
            listStrSalvar = CStringMistas.StrComApenasUmEspaco(listaStringInfoFantomas[1]).Split(CStringMistas.cPontoEVirgula);

            // Lê os parâmetros e atribui nas caixas,
            MessageBoxResult result = MessageBox.Show("Deseja carregar dados de um arquivo Info...txt?", "Atualização de Dados Iniciais!", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
            if (result == MessageBoxResult.Yes)
            {
                // Loads a previously written Info text file as a list of lines.
                string strFullNameTXT = CStringWF.ObtemNomeCompletoArquivoTexto_Open((EnumTextFormat)0, "Abrir Arquivo Info...TXT com Dados Iniciais");
                CListString listaDado = CStringWF.ToListString(strFullNameTXT, strSeparadorDecimais, new System.Drawing.Point(4, listStrSalvar.Length + 4));
                string strTroca = CStringMistas.strVazio;
                // Finds the first line naming an output phantom with the BIN extension. Its last
                // space-separated token, with that extension removed, becomes the suggested search
                // key.
                for (n = 0; n < listaDado.Count; n++) if (listaDado[n].Contains(CStringWF.StrExtensaoComPontoFormatoRENVOTRA((EnumImageFormatRENVOTRA)1))) // fantoma de voxels de saída
                    {
                        string[] vetAux4 = CStringMistas.StrComApenasUmEspaco(listaDado[n]).Split(CStringMistas.cEspacoBranco);
                        strTroca = CStringWF.StrSubtracao(vetAux4[vetAux4.Length - 1], CStringWF.StrExtensaoComPontoFormatoRENVOTRA((EnumImageFormatRENVOTRA)1));
                        break;
                    }
                // Lets the user confirm or edit the key text that marks the phantom block to load
                // values from.
                SizeColunaLinhaFatiaWPF win2 = new SizeColunaLinhaFatiaWPF(Icon, "Chave do Bloco de Informações", new string[] { strTroca },
                    new string[] { "Texto-Chave para Procura no Arquivo:" }, false);
                win2.ShowDialog();

                if (win2.bCalcular)
                {
                    // The edited key is read back from the dialog's static result list.
                    strTroca = (SizeColunaLinhaFatiaWPF.listaObject3D[0] as string);
                    n = 0;
                    int c = 1;
                    // Scans for the key line, then reads the following lines in header order. Each
                    // value is used only if the line holds the expected label. Counter c starts at
                    // 1 because label 0 is the file name on the key line itself.
                    while (n < listaDado.Count)
                    {
                        if (listaDado[n].Contains(strTroca))
                        {
                            n++;
                            if (listaDado[n].Contains(listStrSalvar[c++]))
                            {
                                string[] vetAux = CStringMistas.StrComApenasUmEspaco(listaDado[n]).Split(cSeparadorFrase);
                                // Dots in the stored number are replaced by the local decimal
                                // separator before the text goes into the box.
                                textBoxPercAmostraICRP.Text = vetAux[1].Replace(CStringMistas.strPonto, strSeparadorDecimais);
                            }
                            n++;
                            if (listaDado[n].Contains(listStrSalvar[c++]))
                            {
                                string[] vetAux = CStringMistas.StrComApenasUmEspaco(listaDado[n]).Split(cSeparadorFrase);
                                textBoxPercSementes.Text = vetAux[1].Replace(CStringMistas.strPonto, strSeparadorDecimais);
                            }
                            n++;
                            if (listaDado[n].Contains(listStrSalvar[c++]))
                            {
                                string[] vetAux = CStringMistas.StrComApenasUmEspaco(listaDado[n]).Split(cSeparadorFrase);
                                vetAux = CStringMistas.StrComApenasUmEspaco(vetAux[1]).Split(CStringMistas.cEspacoBranco);
                                // The min/max line holds three space-separated pairs (columns,
                                // lines, slices). Element [1] of each pair, the second number,
                                // becomes the maximum dimension box for that axis.
                                string[] vetAux2 = vetAux[0].Split(CStringMistas.cPontoEVirgula, CStringMistas.cVirgula); textBoxDimensaoMaxC.Text = vetAux2[1];
                                vetAux2 = vetAux[1].Split(CStringMistas.cPontoEVirgula, CStringMistas.cVirgula); textBoxDimensaoMaxL.Text = vetAux2[1];
                                vetAux2 = vetAux[2].Split(CStringMistas.cPontoEVirgula, CStringMistas.cVirgula); textBoxDimensaoMaxF.Text = vetAux2[1];
                            }
                            n++;
                            if (listaDado[n].Contains(listStrSalvar[c++]))
                            {
                                string[] vetAux = CStringMistas.StrComApenasUmEspaco(listaDado[n]).Split(cSeparadorFrase);
                                vetAux = vetAux[1].Split(CStringMistas.cPontoEVirgula);
                                // The three CLF probabilities are parsed and shown with two
                                // decimals.
                                textBoxProbX.Text = (double.Parse(vetAux[0].Replace(CStringMistas.strPonto, strSeparadorDecimais))).ToString(CStringMistas.StrFn(2));
                                textBoxProbY.Text = (double.Parse(vetAux[1].Replace(CStringMistas.strPonto, strSeparadorDecimais))).ToString(CStringMistas.StrFn(2));
                                textBoxProbZ.Text = (double.Parse(vetAux[2].Replace(CStringMistas.strPonto, strSeparadorDecimais))).ToString(CStringMistas.StrFn(2));
                            }
                            n++;
                            if (listaDado[n].Contains(listStrSalvar[c++]))
                            {
                                // In NT mode this label is the gamma/delta line: three pairs, each
                                // split into gamma and delta with three decimals. In FV mode it is
                                // the BSC voxel count.
                                if (bUsandoNT)
                                {
                                    string[] vetAux = CStringMistas.StrComApenasUmEspaco(listaDado[n]).Split(cSeparadorFrase);
                                    vetAux = CStringMistas.StrComApenasUmEspaco(vetAux[1]).Split(CStringMistas.cEspacoBranco);
                                    string[] vetAux2 = CStringMistas.StrComApenasUmEspaco(vetAux[0]).Split(CStringMistas.cPontoEVirgula);
                                    textBoxGamaC.Text = (double.Parse(vetAux2[0].Replace(CStringMistas.strPonto, strSeparadorDecimais))).ToString(CStringMistas.StrFn(3));
                                    textBoxDeltaC.Text = (double.Parse(vetAux2[1].Replace(CStringMistas.strPonto, strSeparadorDecimais))).ToString(CStringMistas.StrFn(3));

                                    vetAux2 = vetAux[1].Split(CStringMistas.cPontoEVirgula);
                                    textBoxGamaL.Text = (double.Parse(vetAux2[0].Replace(CStringMistas.strPonto, strSeparadorDecimais))).ToString(CStringMistas.StrFn(3));
                                    textBoxDeltaL.Text = (double.Parse(vetAux2[1].Replace(CStringMistas.strPonto, strSeparadorDecimais))).ToString(CStringMistas.StrFn(3));

                                    vetAux2 = vetAux[2].Split(CStringMistas.cPontoEVirgula);
                                    textBoxGamaF.Text = (double.Parse(vetAux2[0].Replace(CStringMistas.strPonto, strSeparadorDecimais))).ToString(CStringMistas.StrFn(3));
                                    textBoxDeltaF.Text = (double.Parse(vetAux2[1].Replace(CStringMistas.strPonto, strSeparadorDecimais))).ToString(CStringMistas.StrFn(3));
                                }
                                else
                                {
                                    string[] vetAux = CStringMistas.StrComApenasUmEspaco(listaDado[n]).Split(cSeparadorFrase);
                                    textBoxNVoxelsBSC.Text = vetAux[1];
                                }
                            }
                            n++;
                            if (listaDado[n].Contains(listStrSalvar[c++]))
                            {
                                // The label sets are offset by one between modes, so this line is
                                // the voxel count in NT and the face count in FV.
                                if (bUsandoNT)
                                {
                                    string[] vetAux = CStringMistas.StrComApenasUmEspaco(listaDado[n]).Split(cSeparadorFrase);
                                    textBoxNVoxelsBSC.Text = vetAux[1];
                                }
                                else
                                {
                                    string[] vetAux = CStringMistas.StrComApenasUmEspaco(listaDado[n]).Split(cSeparadorFrase);
                                    textBoxNFacesBSC.Text = vetAux[1];
                                }
                            }
                            n++;
                            // In FV mode this is the last field, the phantom dimensions as
                            // columns;lines;slices. The break then leaves the scan after the first
                            // matching block.
                            if (listaDado[n].Contains(listStrSalvar[c++]))
                            {
                                if (bUsandoNT)
                                {
                                    string[] vetAux = CStringMistas.StrComApenasUmEspaco(listaDado[n]).Split(cSeparadorFrase);
                                    textBoxNFacesBSC.Text = vetAux[1];
                                }
                                else
                                {
                                    string[] vetAux = CStringMistas.StrComApenasUmEspaco(listaDado[n]).Split(cSeparadorFrase);
                                    vetAux = vetAux[1].Split(CStringMistas.cPontoEVirgula);
                                    textBoxNColunas.Text = vetAux[0].ToString();
                                    textBoxNLinhas.Text = vetAux[1].ToString();
                                    textBoxNFatias.Text = vetAux[2].ToString();
                                    break;
                                }
                            }
                            n++;
                            // NT's last field is the dimensions. Breaking here stops at the first
                            // complete block.
                            if (listaDado[n].Contains(listStrSalvar[c++]))
                            {
                                string[] vetAux = CStringMistas.StrComApenasUmEspaco(listaDado[n]).Split(cSeparadorFrase);
                                vetAux = vetAux[1].Split(CStringMistas.cPontoEVirgula);
                                textBoxNColunas.Text = vetAux[0].ToString();
                                textBoxNLinhas.Text = vetAux[1].ToString();
                                textBoxNFatias.Text = vetAux[2].ToString();
                                break;
                            }
                        }
                        n++;
                    }
                }
                else return;
            }

            // Focus goes to the first editable box of the active method.
            if (bUsandoNT) textBoxGamaC.Focus(); else textBoxDimensaoMaxC.Focus();
        }

        private void ButtonCalcular_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            // The button Tag picks the action: 0 starts generation, and any other value closes the
            // windows.
            int nButton = Convert.ToInt32(button.Tag);
            double delayValue = 0.0001;
            NFantomasAGerar = textBoxNFantomasAGerar.ToInt();
            // Final message chosen by mode, with {0} later filled with the elapsed hours.
            string strMsg = flagNFantomasGerados == 0 ? NFantomasAGerar.ToString() + " fantomas foram gerados em {0} horas.\nDeseja fechar o aplicativo?" :
                flagNFantomasGerados == 1 ? "1 fantoma foi gerado em {0} horas.\nDeseja fechar o aplicativo?" :
                "3 fantomas foram gerados em {0} horas\npara ilustrar as etapas de desenvolvimento.\nDeseja fechar o aplicativo?";

            if (nButton == 0)
            {
                textBoxPercDesviosGerais.Visibility = Visibility.Visible;
                textBlockPercDesviosGerais.Visibility = Visibility.Visible;

                System.Windows.Forms.SaveFileDialog saveFileDialog = CFantomaBIN.CriaSaveFileDialogBIN("Salvar as Pilhas de Imagens BIN MC (Digite apenas o nome-base)");
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Cursor = Cursors.Wait;

                    // The Info file name is the chosen name minus its extension, plus "_Info" and
                    // the method suffix. For example, "dados\osso.bin" gives "dados\osso_Info_NT"
                    // plus the text extension.
                    string name = CStringWF.StrSubtracao(saveFileDialog.FileName, Path.GetExtension(saveFileDialog.FileName)) + "_Info";
                    string strNomeCompletoArquivoTXT = name + (bUsandoNT ? "_NT" : "_FV") + CStringWF.StrExtensaoComPontoTexto((EnumTextFormat)0);

                    // Tentar abrir o arquivo.
                    try
                    {
                        // Creating and closing the file at once checks that it can be written, and
                        // empties it. If this fails, the user can close the file and continue, or
                        // answer No to close the windows.
                        StreamWriter sw = new StreamWriter(new FileStream(strNomeCompletoArquivoTXT, FileMode.Create, FileAccess.Write));
                        sw.Close();
                    }
                    catch (Exception exception) when (exception is ArgumentException || exception is IOException)
                    {
                        MessageBoxResult result = MessageBox.Show(string.Format("{0}\n" +
                            "Feche o arquivo {1}\n" +
                            "e Clique SIM para Continuar a Execução.", exception.Message, strNomeCompletoArquivoTXT),
                            "Arquivo Aberto!", MessageBoxButton.YesNo);
                        if (result != MessageBoxResult.Yes) CControlesWPF.FechaJanelasSecundariaEPrincipalWPF((Window)this);
                    }

                    // Stores the path in the field so each later save in GeraFantoma writes to the
                    // same file.
                    this.strNomeCompletoArquivoTXT = strNomeCompletoArquivoTXT;

                    relogio.Start();

                    // A coleção com as dimensões para corte para o fantoma final tem que incluir a PAREDE.
                    CPointCollection colecaoDimensoesFinaisDoFantoma = new CPointCollection();
                    // One entry per axis pairs 1.0 with that axis' maximum dimension box.
                    // GeraFantoma receives this as its min/max collection.
                    colecaoDimensoesFinaisDoFantoma.Add(CPointCollection.ToPointWPF(1.0, textBoxDimensaoMaxC));
                    colecaoDimensoesFinaisDoFantoma.Add(CPointCollection.ToPointWPF(1.0, textBoxDimensaoMaxL));
                    colecaoDimensoesFinaisDoFantoma.Add(CPointCollection.ToPointWPF(1.0, textBoxDimensaoMaxF));

                    Point3D ptr3dCLF_DimensoesFantoma = CPoint3DCollection.ToPoint3D(textBoxNColunas, textBoxNLinhas, textBoxNFatias);
                    int parede = textBoxParede.ToInt();
                    // The wall is added on both sides of every axis. For example, 100 columns with
                    // a wall of 5 gives 110, and the final stage crops it back.
                    Point3D ptr3dCLF_DimensoesFantomaComParede = new Point3D(ptr3dCLF_DimensoesFantoma.X + 2 * parede, ptr3dCLF_DimensoesFantoma.Y + 2 * parede, ptr3dCLF_DimensoesFantoma.Z + 2 * parede);

                    // Parsed with the current culture's number format.
                    double percTrue_ICRP = System.Convert.ToDouble(textBoxPercAmostraICRP.Text);
                    // The general deviation is typed as a percentage and turned into a fraction,
                    // so 10 becomes 0.1.
                    double desvio0 = textBoxPercDesviosGerais.ToDouble(), desvio = desvio0 / 100.0;

                    NVoxelsBSC0 = textBoxNVoxelsBSC.ToInt(); NFacesBSC0 = textBoxNFacesBSC.ToInt();
                    double percDesviosBSCVoxels0 = textBoxPercDesviosBSC.ToDouble();
                    // Rounded half-up tolerance. For example, 10% of 1234 voxels gives 123.4 +
                    // 0.5, truncated to 123, so accepted counts run from 1111 to 1357.
                    int diferencaNVoxelBSC = (int)((percDesviosBSCVoxels0 * NVoxelsBSC0) / 100.0 + 0.5);
                    NVoxelsBSCMin = NVoxelsBSC0 - diferencaNVoxelBSC; NVoxelsBSCMax = NVoxelsBSC0 + diferencaNVoxelBSC;

                    // Matrizes de Gama e Delta (Node) dos Tamanhos dos Clusters...
                    CPointCollection colecaoPtr2dCLFGamaDelta = new CPointCollection();
                    colecaoPtr2dCLFGamaDelta.Add(CPointCollection.ToPointWPF(textBoxGamaC, textBoxDeltaC));
                    colecaoPtr2dCLFGamaDelta.Add(CPointCollection.ToPointWPF(textBoxGamaL, textBoxDeltaL));
                    colecaoPtr2dCLFGamaDelta.Add(CPointCollection.ToPointWPF(textBoxGamaF, textBoxDeltaF));

                    // Matriz de frequências de Probabilidades de Tamanhos dos Clusters...
                    double freqX = textBoxProbX.ToDouble(), freqY = textBoxProbY.ToDouble(), freqZ = textBoxProbZ.ToDouble();
                    percSementesVoxels0 = textBoxPercSementes.ToDouble();

                    string strArquivoEntrada = saveFileDialog.FileName;
                    // Number format for phantom counters in file names, derived from the requested
                    // total.
                    string strFormatoNumerico = CStringMistas.StrDnMax(NFantomasAGerar);

                    // Matriz de frequências de Tamanhos dos Clusters, desvios máximos de Gama e Delta de ordens X, Y, Z e desvio de Percentual de Sementes com Média e Desvio Padrão
                    CPointCollection colecaoFrequencias = new CPointCollection();
                    // Layout of colecaoFrequencias: entries 0–5 are gamma/delta for columns, lines
                    // and slices, 6–8 are the X/Y/Z probabilities, and 9 is the seed percentage.
                    // Each entry is (mean, desvio × mean), so gamma 2.0 at 10% becomes (2.0, 0.2).
                    for (int i = 0; i < colecaoPtr2dCLFGamaDelta.Count; i++)
                    {
                        double anterior = colecaoPtr2dCLFGamaDelta[i].X; colecaoFrequencias.Add(new Point(anterior, desvio * anterior)); // Gama
                        anterior = colecaoPtr2dCLFGamaDelta[i].Y; colecaoFrequencias.Add(new Point(anterior, desvio * anterior)); // Delta
                    }
                    colecaoFrequencias.Add(new Point(freqX, desvio * freqX));
                    colecaoFrequencias.Add(new Point(freqY, desvio * freqY));
                    colecaoFrequencias.Add(new Point(freqZ, desvio * freqZ));
                    colecaoFrequencias.Add(new Point(percSementesVoxels0, desvio * percSementesVoxels0));

                    // The counter rises only when GeraFantoma accepts a phantom, so rejected draws
                    // are simply redrawn with new parameters.
                    while (this.contaFantomasGerados < NFantomasAGerar)
                    {
                        // Cria a nova coleção com pares aleatórios em torno de uma média e de um desvio padrão.
                        CPointCollection colecaoNova = new CPointCollection();
                        for (int i = 0; i < colecaoPtr2dCLFGamaDelta.Count; i++)
                        {
                            // Gama.
                            double novoGama = CGNA.Rann(colecaoFrequencias[2 * i]);

                            // Delta.
                            double novoDelta = CGNA.Rann(colecaoFrequencias[2 * i + 1]);
                            // Delta is floored at 0.0001, so a draw at or below zero is never
                            // passed on.
                            if (novoDelta < delayValue) novoDelta = delayValue;

                            colecaoNova.Add(new Point(novoGama, novoDelta));
                        }
                        // Negative probability draws are clamped to zero. The three values are
                        // then turned into cumulative fractions: 0.2, 0.3 and 0.5 give (0.2, 0.5,
                        // 1).
                        double novaFreqX = System.Math.Max(0.0, CGNA.Rann(colecaoFrequencias[6])), novaFreqY = System.Math.Max(0.0, CGNA.Rann(colecaoFrequencias[7])), novaFreqZ = System.Math.Max(0.0, CGNA.Rann(colecaoFrequencias[8]));
                        double soma = novaFreqX + novaFreqY + novaFreqZ;
                        Point3D ptr3dProbAcumuladaCLF = new Point3D(novaFreqX / soma, (novaFreqX + novaFreqY) / soma, 1);

                        // The seed percentage is drawn from entry 9 and kept within 0.1–99.9 by
                        // PercSementeGauss.
                        double uPercTrueSementesNovo = PercSementeGauss(colecaoFrequencias[9].X, colecaoFrequencias[9].Y);
                        GeraFantoma(bUsandoNT, parede, this.enumIdOssoTrabecular, uPercTrueSementesNovo, percTrue_ICRP, ptr3dCLF_DimensoesFantomaComParede, ptr3dProbAcumuladaCLF, colecaoDimensoesFinaisDoFantoma, colecaoNova, this.colecaoPtr2dXYorAcumColunas, strFormatoNumerico, strArquivoEntrada);
                    }
                    // Reached only after the loop ends, so the cursor and title stay in their busy
                    // state for the whole run.
                    Cursor = Cursors.Arrow;
                    Title = strLegendaJanela;

                    MessageBoxResult fim = MessageBox.Show(string.Format(strMsg, strTempoHoras), CControlesWPF.strMensagemBoxFim, MessageBoxButton.YesNo);
                    if (fim == MessageBoxResult.Yes) CControlesWPF.FechaJanelasSecundariaEPrincipalWPF((Window)this);
                }
            }
            else CControlesWPF.FechaJanelasSecundariaEPrincipalWPF((Window)this);
        }

        /// <summary>
        /// Runs the three generation stages on one drawn parameter set, then records the result in
        /// the Info list. In the N-phantom mode it records the result only if the BSC voxel count
        /// falls inside the accepted window.
        /// </summary>
        private void GeraFantoma(bool bFDPNT, int parede, EnumIdOssoTrabecular enumIdOssoTrabecular, double percTrue_Sementes, double percTrue_ICRP, Point3D ptr3dCLF_DimensoesFantomaComParede, Point3D ptr3dProbAcumuladaCLF, CPointCollection colecaoPtr2dCLFMinMax,
            CPointCollection colecaoPtr2dCLFGamaDelta, CPointCollection colecaoPtr2dXYorColunas, string strFormatoNumerico, string strNomeCompletoArquivoSaida)
        {
            Title = string.Format("1ª Etapa, {0}º fantoma: Cria o fantoma com as sementes...", this.contaFantomasGerados + 1);
            // Wall thickness to remove on each axis when a phantom is cropped.
            Point3D crop = new Point3D(parede, parede, parede);
            int nEtapaAtual = 1;
            byte verdadeiro = 255, falso = 0;
            // Stage 1 places seeds in a phantom sized with its walls, using the target true
            // percentage and the drawn seed percentage.
            CFantomaBIN fanbin = CFantomaBIN.FantomaSinteticoBinario_Sementes(percTrue_ICRP, percTrue_Sementes, ptr3dCLF_DimensoesFantomaComParede);
            CFantomaBIN fanbin2;

            // Snapshot mode sets the counter to 1 and saves the cropped stage-1 phantom in both
            // BIN and 255/0 SGI form.
            if (this.flagNFantomasGerados == 2)
            {
                contaFantomasGerados = 1;
                fanbin2 = fanbin.CortaFantomaBin(crop);
                SalvaFantomaBin(bFDPNT, nEtapaAtual, strFormatoNumerico, strNomeCompletoArquivoSaida, fanbin2);
                SalvaFantoma_255_0(bFDPNT, verdadeiro, falso, nEtapaAtual, strFormatoNumerico, strNomeCompletoArquivoSaida, fanbin2);
            }

            Title = string.Format("2ª Etapa, {0}º fantoma: Adiciona os clusters...", this.contaFantomasGerados + 1);

            bool bTirarNaturaisBase, bTirarLacunaBase;
            // Picks which base elements the cluster stage removes for each bone type. Any other
            // type returns before clusters are added, so nothing is saved or counted.
            if (enumIdOssoTrabecular == EnumIdOssoTrabecular.SintetAmostra) { bTirarNaturaisBase = false; bTirarLacunaBase = false; }
            else if (enumIdOssoTrabecular == EnumIdOssoTrabecular.SintetSubstituto) { bTirarNaturaisBase = false; bTirarLacunaBase = false; }     // Mesmo.
            else if (enumIdOssoTrabecular == EnumIdOssoTrabecular.SintetNMarrow) { bTirarNaturaisBase = false; bTirarLacunaBase = true; }
            else if (enumIdOssoTrabecular == EnumIdOssoTrabecular.SintetSRemodelado) { bTirarNaturaisBase = false; bTirarLacunaBase = true; }
            else if (enumIdOssoTrabecular == EnumIdOssoTrabecular.SintetAngCalcanhar) { bTirarNaturaisBase = false; bTirarLacunaBase = false; }
            else return;

            // Stage 2 grows clusters from the drawn cumulative probabilities, dimensions and
            // gamma/delta values, plus the per-axis accumulated frequencies measured in the
            // constructor.
            fanbin = fanbin.FantomaSinteticoBinario_AdicionaClusters(bFDPNT, bTirarNaturaisBase, bTirarLacunaBase,
                ptr3dProbAcumuladaCLF, colecaoPtr2dCLFMinMax, colecaoPtr2dCLFGamaDelta, colecaoPtr2dXYorColunas,
                this.colecaoPtr2dXYorAcumLinhas, this.colecaoPtr2dXYorAcumFatias);

            nEtapaAtual = 2;
            if (this.flagNFantomasGerados == 2)
            {
                fanbin2 = fanbin.CortaFantomaBin(crop);
                SalvaFantomaBin(bFDPNT, nEtapaAtual, strFormatoNumerico, strNomeCompletoArquivoSaida, fanbin2);
                SalvaFantoma_255_0(bFDPNT, verdadeiro, falso, nEtapaAtual, strFormatoNumerico, strNomeCompletoArquivoSaida, fanbin2);
            }

            Title = string.Format("3ª Etapa, {0}º fantoma: Corte das paredes, polimentos e ajustes finais...", this.contaFantomasGerados + 1);

            // Stage 3 crops the walls with crop and applies the final adjustments. It returns a
            // new phantom, so fanbin still holds the uncropped stage-2 result.
            fanbin2 = fanbin.FantomaSinteticoBinario_AjusteFinal(enumIdOssoTrabecular, this.flagNFantomasGerados, percTrue_ICRP, crop, strNomeCompletoArquivoSaida);

            nEtapaAtual = 3;
            if (this.flagNFantomasGerados == 2)
            {
                SalvaFantomaBin(bFDPNT, nEtapaAtual, strFormatoNumerico, strNomeCompletoArquivoSaida, fanbin2);
                SalvaFantoma_255_0(bFDPNT, verdadeiro, falso, nEtapaAtual, strFormatoNumerico, strNomeCompletoArquivoSaida, fanbin2);
            }

            string strModelo = "{0}: {1}";
            // Modes 0 and 1 save under a counter or plain name. Snapshot mode goes to the else
            // branch, which only names the result and logs it.
            if (this.flagNFantomasGerados < 2)
            {
                int nVoxelsBSC = fanbin2.ContaTrueBSC();
                int nFacestBSC = fanbin2.ContaFacesTrueBSC();

                // The N-phantom mode accepts only phantoms whose BSC voxel count falls in
                // [NVoxelsBSCMin, NVoxelsBSCMax]. The single-phantom mode accepts any result.
                if ((nVoxelsBSC >= NVoxelsBSCMin && nVoxelsBSC <= NVoxelsBSCMax && this.flagNFantomasGerados == 0) || this.flagNFantomasGerados == 1)
                {
                    double percTrue_ICRPNovo = fanbin2.Percentual(true);
                    Point3D CLFProb = fanbin2.ProbalilidadeCLF(true);
                    CPointCollection colecaoPtr2dCLFMinMaxTratada = fanbin2.TamanhosClustersMinMaxCLF(true);

                    // Incremented before saving, so the first accepted phantom's file names use
                    // counter 1.
                    this.contaFantomasGerados++;
                    nEtapaAtual = 0;
                    SalvaFantomaBin(bFDPNT, nEtapaAtual, strFormatoNumerico, strNomeCompletoArquivoSaida, fanbin2);
                    SalvaFantoma_255_0(bFDPNT, verdadeiro, falso, nEtapaAtual, strFormatoNumerico, strNomeCompletoArquivoSaida, fanbin2);

                    string[] vetAux = fanbin2.Nome.Split(Path.DirectorySeparatorChar);
                    // Only the file name part of the saved phantom's Nome goes into the Info list.
                    string strArquivoSaida = vetAux[vetAux.Length - 1];

                    // Cria listas para os "ToString" dos objetos que vão para o arquivo Info...txt.
                    this.listaStringInfoFantomas.Add(string.Format(strModelo, this.listStrSalvar[0], strArquivoSaida));
                    this.listaStringInfoFantomas.Add(string.Format(strModelo, this.listStrSalvar[1], percTrue_ICRPNovo.ToString(CStringMistas.StrFn(2))));
                    this.listaStringInfoFantomas.Add(string.Format(strModelo, this.listStrSalvar[2], percTrue_Sementes.ToString(CStringMistas.StrFn(2))));
                    this.listaStringInfoFantomas.Add(string.Format(strModelo, this.listStrSalvar[3], colecaoPtr2dCLFMinMaxTratada.ToString(CStringMistas.cEspacoBranco, CStringMistas.cPontoEVirgula)));
                    this.listaStringInfoFantomas.Add(string.Format(strModelo, this.listStrSalvar[4], CStringWPF.ToString(CLFProb, CStringMistas.cPontoEVirgula)));
                    // Values follow the header shifted by mode: NT writes gamma/delta, voxels,
                    // faces and size. FV writes voxels, faces and size.
                    this.listaStringInfoFantomas.Add(string.Format(strModelo, this.listStrSalvar[5], bUsandoNT ? colecaoPtr2dCLFGamaDelta.ToString(CStringMistas.cEspacoBranco, CStringMistas.cPontoEVirgula) : nVoxelsBSC.ToString()));
                    this.listaStringInfoFantomas.Add(string.Format(strModelo, this.listStrSalvar[6], bUsandoNT ? nVoxelsBSC.ToString() : nFacestBSC.ToString()));
                    this.listaStringInfoFantomas.Add(string.Format(strModelo, this.listStrSalvar[7], bUsandoNT ? nFacestBSC.ToString() : Szi3D.ToString(fanbin2.Size, CStringMistas.cPontoEVirgula)));
                    if (bUsandoNT) this.listaStringInfoFantomas.Add(string.Format(strModelo, this.listStrSalvar[8], Szi3D.ToString(fanbin2.Size, CStringMistas.cPontoEVirgula)));
                    this.listaStringInfoFantomas.Add(CStringMistas.strVazio); // espaço entre os dados gerados e a primeira linha.
                    // The whole accumulated list is written again through a new writer each time,
                    // so the file always holds every block saved so far.
                    this.sw = CListString.CriaEscritorArquivoTexto(this.strNomeCompletoArquivoTXT);
                    // The placeholders are filled only on the first save. Later rewrites keep the
                    // updated title.
                    if (this.contaFantomasGerados == 1)
                    {
                        string strTroca0 = CStringMistas.ToString(percSementesVoxels0, CStringMistas.StrFn(2));
                        listaStringInfoFantomas[0] = listaStringInfoFantomas[0].Replace(this.strVelhaPercSementes, strTroca0);
                        string strTroca1 = NVoxelsBSC0.ToString();
                        listaStringInfoFantomas[0] = listaStringInfoFantomas[0].Replace(this.strVelhaVoxelsBSC, strTroca1);
                        string strTroca2 = NFacesBSC0.ToString();
                        listaStringInfoFantomas[0] = listaStringInfoFantomas[0].Replace(this.strVelhaFacesVoxelsBSC, strTroca2);
                    }
                    for (int i = 0; i < this.listaStringInfoFantomas.Count; i++) this.sw.WriteLine(listaStringInfoFantomas[i]);
                    // The total time line is appended only after the last requested phantom.
                    if (this.contaFantomasGerados == NFantomasAGerar)
                    {
                        relogio.Stop();
                        strTempoHoras = (relogio.ElapsedMilliseconds / 3600000.0).ToString(CStringMistas.StrFn(3));
                        this.sw.WriteLine(string.Format("TEMPO TOTAL DE EXECUÇÃO: {0} horas", strTempoHoras));
                    }
                    this.sw.Flush();
                    this.sw.Close();
                }
            }
            else
            {
                int nVoxelsBSC = fanbin2.ContaTrueBSC();
                int nFacestBSC = fanbin2.ContaFacesTrueBSC();
                double percTrue_ICRPNovo = fanbin2.Percentual(true);
                // Snapshot mode passes the column frequency count to the CLF probability call.
                Point3D CLFProb = fanbin2.ProbalilidadeCLF(true, colecaoPtr2dXYorColunas.Count);
                CPointCollection colecaoPtr2dCLFMinMaxTratada = fanbin2.TamanhosClustersMinMaxCLF(true);
                // The base name is the folder plus everything before the first '.' in the file name.
                string[] vetAux = Path.GetFileName(strNomeCompletoArquivoSaida).Split(CStringMistas.cPonto);
                string strBase = Path.Combine(Path.GetDirectoryName(strNomeCompletoArquivoSaida), vetAux[0]);
                // The final phantom's Nome becomes the base name plus the method suffix and
                // ".sgi".
                fanbin2.Nome = bUsandoNT ? strBase + "_NT.sgi" : strBase + "_FV.sgi";

                vetAux = fanbin2.Nome.Split(Path.DirectorySeparatorChar);
                string strNomeSalvar = vetAux[vetAux.Length - 1];

                // Cria listas para os "ToString" dos objetos que vão para o arquivo Info...txt.
                this.listaStringInfoFantomas.Add(string.Format(strModelo, this.listStrSalvar[0], strNomeSalvar));
                this.listaStringInfoFantomas.Add(string.Format(strModelo, this.listStrSalvar[1], percTrue_ICRPNovo.ToString(CStringMistas.StrFn(2))));
                this.listaStringInfoFantomas.Add(string.Format(strModelo, this.listStrSalvar[2], percTrue_Sementes.ToString(CStringMistas.StrFn(2))));
                this.listaStringInfoFantomas.Add(string.Format(strModelo, this.listStrSalvar[3], colecaoPtr2dCLFMinMaxTratada.ToString(CStringMistas.cEspacoBranco, CStringMistas.cPontoEVirgula)));
                this.listaStringInfoFantomas.Add(string.Format(strModelo, this.listStrSalvar[4], CStringWPF.ToString(CLFProb, CStringMistas.cPontoEVirgula)));
                this.listaStringInfoFantomas.Add(string.Format(strModelo, this.listStrSalvar[5], bUsandoNT ? colecaoPtr2dCLFGamaDelta.ToString(CStringMistas.cEspacoBranco, CStringMistas.cPontoEVirgula) : nVoxelsBSC.ToString()));
                this.listaStringInfoFantomas.Add(string.Format(strModelo, this.listStrSalvar[6], bUsandoNT ? nVoxelsBSC.ToString() : nFacestBSC.ToString()));
                this.listaStringInfoFantomas.Add(string.Format(strModelo, this.listStrSalvar[7], bUsandoNT ? nFacestBSC.ToString() : Szi3D.ToString(fanbin2.Size, CStringMistas.cPontoEVirgula)));
                if (bUsandoNT) this.listaStringInfoFantomas.Add(string.Format(strModelo, this.listStrSalvar[8], Szi3D.ToString(fanbin2.Size, CStringMistas.cPontoEVirgula)));
                this.listaStringInfoFantomas.Add(CStringMistas.strVazio); // espaço entre os dados gerados e a primeira linha.
                // Snapshot mode writes the Info file once: it fills the placeholders, writes all
                // lines, and stops the clock to append the total time.
                sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoTXT);
                string strTroca = CStringMistas.ToString(percSementesVoxels0, CStringMistas.StrFn(2));
                listaStringInfoFantomas[0] = listaStringInfoFantomas[0].Replace(strVelhaPercSementes, strTroca);
                strTroca = NVoxelsBSC0.ToString();
                listaStringInfoFantomas[0] = listaStringInfoFantomas[0].Replace(strVelhaVoxelsBSC, strTroca);
                strTroca = NFacesBSC0.ToString();
                listaStringInfoFantomas[0] = listaStringInfoFantomas[0].Replace(strVelhaFacesVoxelsBSC, strTroca);
                for (int i = 0; i < listaStringInfoFantomas.Count; i++) sw.WriteLine(listaStringInfoFantomas[i]);
                relogio.Stop();
                strTempoHoras = (relogio.ElapsedMilliseconds / 3600000.0).ToString(CStringMistas.StrFn(3));
                this.sw.WriteLine(string.Format("TEMPO TOTAL DE EXECUÇÃO: {0} horas", strTempoHoras));
                sw.Flush();
                sw.Close();
            }
        }

        /// <summary>
        /// Draws a seed percentage from the given mean and standard deviation, clamped to [0.1,
        /// 99.9]. For example, a draw of 105 returns 99.9 and a draw of -2 returns 0.1.
        /// </summary>
        private double PercSementeGauss(double percMedia, double DesvioPadrao)
        {
            double ret = CGNA.Rann(percMedia, DesvioPadrao);
            if (ret < 0.1) ret = 0.1;
            if (ret > 99.9) ret = 99.9;
            return ret;
        }

        /// <summary>
        /// Saves the phantom as an SGI image with true voxels at idVerdadeiro and false voxels at
        /// idFalso. The file name follows the same scheme as SalvaFantomaBin.
        /// </summary>
        private void SalvaFantoma_255_0(bool bFDPNT, byte idVerdadeiro, byte idFalso, int nEtapaAtual, string strFormatoNumerico, string strNomeCompletoArquivoEntrada, CFantomaBIN fanbin)
        {
            CFantomaSGI fansgi = fanbin.ToCFantomaSGI(idVerdadeiro, idFalso);
            // The base is the folder plus the file name before its first '.', so "dir\osso.v2.bin"
            // gives "dir\osso".
            string[] vetAux2 = Path.GetFileName(strNomeCompletoArquivoEntrada).Split(CStringMistas.cPonto);
            string strTroca = Path.Combine(Path.GetDirectoryName(strNomeCompletoArquivoEntrada), vetAux2[0]);
            // N-phantom mode appends the method and the formatted counter, single mode appends
            // only the method, and snapshot mode appends "_Etapa0" plus the stage number.
            if (this.flagNFantomasGerados == 0)
            {
                if (bFDPNT) strTroca += ("_NT_" + contaFantomasGerados.ToString(strFormatoNumerico));
                else strTroca += ("_FV_" + contaFantomasGerados.ToString(strFormatoNumerico));
            }
            else if (this.flagNFantomasGerados == 1) { if (bFDPNT) strTroca += "_NT"; else strTroca += "_FV"; }
            else
            {
                if (bFDPNT) strTroca += ("_NT_Etapa0" + nEtapaAtual.ToString());
                else strTroca += ("_FV_Etapa0" + nEtapaAtual.ToString());
            }
            // Written with the RENVOTRA format 0 extension, while SalvaFantomaBin uses format 1.
            fansgi.SalvaSGI(strTroca + CStringWF.StrExtensaoComPontoFormatoRENVOTRA((EnumImageFormatRENVOTRA)0));
        }

        /// <summary>
        /// Saves the binary phantom under the name built from the output base, the method suffix
        /// and the mode-specific counter or stage.
        /// </summary>
        private void SalvaFantomaBin(bool bFDPNT, int nEtapaAtual, string strFormatoNumerico, string strNomeCompletoArquivoEntrada, CFantomaBIN fanbin)
        {
            string[] vetAux2 = Path.GetFileName(strNomeCompletoArquivoEntrada).Split(CStringMistas.cPonto);
            string strTroca = Path.Combine(Path.GetDirectoryName(strNomeCompletoArquivoEntrada), vetAux2[0]);
            if (this.flagNFantomasGerados == 0)
            {
                if (bFDPNT) strTroca += ("_NT_" + contaFantomasGerados.ToString(strFormatoNumerico));
                else strTroca += ("_FV_" + contaFantomasGerados.ToString(strFormatoNumerico));
            }
            else if (flagNFantomasGerados == 1) { if (bFDPNT) strTroca += "_NT"; else strTroca += "_FV"; }
            else
            {
                if (bFDPNT) strTroca += ("_NT_Etapa0" + nEtapaAtual.ToString());
                else strTroca += ("_FV_Etapa0" + nEtapaAtual.ToString());
            }
            // The format 1 extension is the same one the constructor searches for when loading a
            // previous Info file.
            fanbin.SalvaBIN(strTroca + CStringWF.StrExtensaoComPontoFormatoRENVOTRA((EnumImageFormatRENVOTRA)1));
        }
    }
}
