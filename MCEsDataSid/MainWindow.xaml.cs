/*
 * Compares two simulation result text files, one picked as DATA and one as SID, region by region
 * and in their header values. A menu item's Tag picks the action. Loading a pair runs
 * DE_PreencheTabelas, which parses both files against the fixed id table, pairs them into the main
 * grid, fills the header grid and rebuilds one checkbox per region. The checked-box count
 * NOrgaosGraficos gates the Voxels, Dose and Limpar buttons, which open separate windows with the
 * selected rows and statistics. The stored file lines and the main table list are set only by a
 * load, and the plot handlers read them. Tag 0 instead exports the ids found in an embedded
 * resource to a text file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Media;
using System.Windows.Media.Media3D;

using QualaLor;
using MCEsDataSid.Properties;

namespace MCEsDataSid
    {
    public partial class MainWindow : Window
        {
        /// <summary>
        /// Set after each context-menu action; GridPrincipal_LayoutUpdated clears it and forces a
        /// relayout, but only while bDesenhar is also true.
        /// </summary>
        private bool bAtualizarLayout;
        private readonly bool bDesenhar = false;
        /// <summary>
        /// Count of organ checkboxes currently checked, kept by CheckBox_Checked and
        /// CheckBox_Unchecked. When it reaches zero the Voxels, Dose and Limpar buttons are
        /// disabled, and both plot handlers refuse to run at zero or below.
        /// </summary>
        private int NOrgaosGraficos = 0;

        /// <summary>
        /// Source types as English/Portuguese pairs. ObtemTipoEProjecaoFonte compares only the
        /// first word of the English text (for example PARALLEL) with a token of the SOURCE TYPE
        /// line, then shows the Portuguese text.
        /// </summary>
        private readonly List<CSzs2D> listaCSz2DFonteTipos = new List<CSzs2D>()
            {
            new CSzs2D(@"PARALLEL BEAM", @"Feixe Paralelo"),
            new CSzs2D(@"DIVERGENT BEAM", @"Feixe Divergente"),
            new CSzs2D(@"ISOTROPIC", @"Isotrópica")
            };
        /// <summary>
        /// Projection codes accepted by ObtemTipoEProjecaoFonte; a projection token not in this
        /// array is left out of the displayed "type / projection" text.
        /// </summary>
        private readonly string[] strsFonteProjecoes = new string[] { @"AP", @"PA", @"RLAT", @"LLAT", @"ROT", @"4PI", @"2PI", @"DISK" };
        
        /// <summary>
        /// Region table filled in the constructor. Its order matters: ObtemDadosEntradaOrganizados
        /// walks it in sequence, and the resulting row index is also the checkbox index.
        /// </summary>
        private readonly List<CSzs3D> listaCSzs3DIdNomesInglesPortugues;
        /// <summary>
        /// All non-null lines of the last DATA file loaded; ButtonDose_Click reuses them to rebuild
        /// the dose info rows.
        /// </summary>
        private CListString listaDataEntrada;
        /// <summary>
        /// All non-null lines of the last SID file loaded, used together with listaDataEntrada.
        /// </summary>
        private CListString listaSidEntrada;
        /// <summary>
        /// Same list object as dataGridOrgao10.ItemsSource after a load; read by the Voxels and
        /// Dose handlers.
        /// </summary>
        private List<CLinha10> listaCLinha10TabelaPrincipal;
        
        public MainWindow()
            {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Sized to 97% of the primary screen's full-screen client area, e.g. an area 1920 wide
            // gives a width of 1862.4, and centred.
            this.Width = 0.97 * SystemParameters.FullPrimaryScreenWidth;
            this.Height = 0.97 * SystemParameters.FullPrimaryScreenHeight;
            
            // The background is a bitmap resource converted for WPF by CBitmap.ToBitmapSource. The
            // context menu comes from QualaLor and routes its items to MenuItemContextMenu_Click.
            this.Background = new ImageBrush(CBitmap.ToBitmapSource(Properties.Resources.MCEsDataSid));
            this.ContextMenu = QualaLor.CControlesWPF.AdicionaMenuDeContextoWPF_Pt(
                new bool[] { true, true, true, false, true },
                new fdToVoid_ObjRoutedEventArgs(MenuItemContextMenu_Click));

            // Each entry holds the id text (STRColunas), the English name (STRLinhas) and the
            // Portuguese label (STRFatias). The id must equal the first token of a result line,
            // and the English name is searched with Contains, so spacing such as the double space
            // in the LEFT entries must match the file exactly. The Portuguese label is shown in
            // the table and the checkboxes. Ids run from 1 to 114, and the result files are
            // expected to list regions in this same order.
            this.listaCSzs3DIdNomesInglesPortugues = new List<CSzs3D>()
                {
                new CSzs3D("1","EYES","Olhos"),
                new CSzs3D("2","ADRENALS","Glândulas Adrenais"),
                new CSzs3D("3","BLADDER WALL","Parede da Bexiga"),
                new CSzs3D("4","BRAIN","Cérebro"),
                new CSzs3D("5","ORAL MUCOSA","Mucosa Oral"),
                new CSzs3D("6","COLON WALL","Parede do Cólon"),
                new CSzs3D("7","BREASTS, GLANDULAR","Glândulas dos Seios"),
                new CSzs3D("8","KIDNEYS","Rins"),
                new CSzs3D("9","LIVER","Fígado"),
                new CSzs3D("10","LUNGS","Pulmões"),
                new CSzs3D("11","MUSCLE","Músculos"),
                new CSzs3D("12","OESOPHAGUS","Esôfago"),
                new CSzs3D("13","TESTES","Testículos"),
                new CSzs3D("14","PANCREAS","Pâncreas"),
                new CSzs3D("15","SOFT TISSUE(NOT PART OF E)","Tecidos Moles"),
                new CSzs3D("16","SMALL INTESTINE WALL","Parede do Intestino Delgado"),
                new CSzs3D("17","SKIN","Pele"),
                new CSzs3D("18","SPLEEN","Baço"),
                new CSzs3D("19","STOMACH WALL","Parede do Estômago"),
                new CSzs3D("20","SALIVARY GLANDS","Glândulas Salivares"),
                new CSzs3D("21","THYMUS","Timo"),
                new CSzs3D("22","THYROID","Tireoide"),
                new CSzs3D("23","EXTRATHORARCIC AIRWAYS","Vias Aéreas Extratorácicas"),
                new CSzs3D("24","PROSTATE","Próstata"),
                new CSzs3D("25","ADIPOSE TISSUE","Tecido Adiposo"),
                new CSzs3D("26","HEART WALL","Parede do Coração"),
                new CSzs3D("27","LYMPHATIC NODES","Nodos Linfáticos"),
                new CSzs3D("28","GALL BLADDER WALL","Parede da Vesícula Biliar"),
                new CSzs3D("29","SKELETON AVERAGE","Esqueleto (Média)"),
                new CSzs3D("30","CORTICAL BONE TOTAL","Total do Osso Cortical"),
                new CSzs3D("31","CRANIUM SPONGIOSA","Crânio Esponjoso"),
                new CSzs3D("32","MANDIBLE SPONGIOSA","Mandíbula Esponjosa"),
                new CSzs3D("33","CERVICAL SPINE SPONGIOSA","Coluna Cervical Esponjosa"),
                new CSzs3D("34","THORARCIC SPINE SPONGIOSA","Coluna Torácica Esponjosa"),
                new CSzs3D("35","LUMBAR SPINE/SACRUM SPONGI","Coluna Lombar/Sacro Esponjosa"),
                new CSzs3D("36","PELVIS SPONGIOSA","Pelve Esponjosa"),
                new CSzs3D("37","RIBS SPONGIOSA","Costelas Esponjosas"),
                new CSzs3D("38","STERNUM SPONGIOSA","Esterno Esponjoso"),
                new CSzs3D("39","RIGHT CLAVICLE SPONGIOSA","Clavícula Direita Esponjosa"),
                new CSzs3D("40","LEFT CLAVICLE SPONGIOSA","Clavícula Esquerda Esponjosa"),
                new CSzs3D("41","RIGHT SCAPULA SPONGIOSA","Escápula Direita Esponjosa"),
                new CSzs3D("42","LEFT SCAPULA SPONGIOSA","Escápula Esquerda Esponjosa"),
                new CSzs3D("43","RIGHT UP ARM SPO RBM PART","RBM da Esp da Parte Superior do Braço Direito"),
                new CSzs3D("44","LEFT  UP ARM SPO RBM PART","RBM da Esp da Parte Superior do Braço Esquerdo"),
                new CSzs3D("45","RIGHT UP/LO ARM SPO YBM PA","YBM da Esp da Parte Superior/Inferior do Braço Direito"),
                new CSzs3D("46","LEFT  UP/LO ARM SPO YBM PA","YBM da Esp da Parte Superior/Inferior do Braço Esquerdo"),
                new CSzs3D("47","RIGHT UP LEG SPO RBM PART","RBM da Esp da Parte Superior da Perna Direita"),
                new CSzs3D("48","LEFT  UP LEG SPO RBM PART","RBM da Esp da Parte Superior da Perna Esquerda"),
                new CSzs3D("49","RIGHT UP/LO LEG SPO YBM PA","YBM da Esp da Parte Superior/Inferior da Perna Direita"),
                new CSzs3D("50","LEFT  UP/LO LEG SPO YBM PA","YBM da Esp da Parte Superior/Inferior da Perna Esquerda"),
                new CSzs3D("51","SPONGIOSA TOTAL","Total do Osso Esponjoso"),
                new CSzs3D("52","CRANIUM RBM","RBM do Crânio"),
                new CSzs3D("53","MANDIBLE RBM","RBM da Mandíbula"),
                new CSzs3D("54","CERVICAL SPINE RBM","RBM da Coluna Cervical"),
                new CSzs3D("55","THORARCIC SPINE RBM","RBM da Coluna Torácica"),
                new CSzs3D("56","LUMBAR SPINE/SACRUM RBM","RBM da Coluna Lombar/Sacro"),
                new CSzs3D("57","PELVIS RBM","RBM da Pelve"),
                new CSzs3D("58","RIBS RBM","RBM das Costelas"),
                new CSzs3D("59","STERNUM RBM","RBM do Esterno"),
                new CSzs3D("60","RIGHT CLAVICLE RBM","RBM da Clavícula Direita"),
                new CSzs3D("61","LEFT CLAVICLE RBM","RBM da Clavícula Esquerda"),
                new CSzs3D("62","RIGHT SCAPULA RBM","RBM da Escápula Direita"),
                new CSzs3D("63","LEFT SCAPULA RBM","RBM da Escápula Esquerda"),
                new CSzs3D("64","RIGHT UPPER ARM RBM","RBM da Parte Superior do Braço Direito"),
                new CSzs3D("65","LEFT UPPER ARM RBM","RBM da Parte Superior do Braço Esquerdo"),
                new CSzs3D("66","RIGHT UPPER LEG RBM","RBM da Parte Superior da Perna Direita"),
                new CSzs3D("67","LEFT UPPER LEG RBM","RBM da Parte Superior da Perna Esquerda"),
                new CSzs3D("68","RED BONE MARROW TOTAL","Total da RBM"),
                new CSzs3D("69","CRANIUM BSC","BSC do Crânio"),
                new CSzs3D("70","MANDIBLE BSC","BSC da Mandíbula"),
                new CSzs3D("71","CERVICAL SPINE BSC","BSC da Coluna Cervical"),
                new CSzs3D("72","THORARCIC SPINE BSC","BSC da Coluna Torácica"),
                new CSzs3D("73","LUMBAR SPINE/SACRUM BSC","BSC da Coluna Lombar/Sacro"),
                new CSzs3D("74","PELVIS BSC","BSC da Pelve"),
                new CSzs3D("75","RIBS BSC","BSC das Costelas"),
                new CSzs3D("76","STERNUM BSC","BSC do Esterno"),
                new CSzs3D("77","RIGHT CLAVICLE BSC","BSC da Clavícula Direita"),
                new CSzs3D("78","LEFT CLAVICLE BSC","BSC da Clavícula Esquerda"),
                new CSzs3D("79","RIGHT SCAPULA BSC","BSC da Escápula Direita"),
                new CSzs3D("80","LEFT SCAPULA BSC","BSC da Escápula Esquerda"),
                new CSzs3D("81","RIGHT UPPER ARM BSC+MED BS","BSC da Parte Superior do Braço Direito"),
                new CSzs3D("82","LEFT UPPER ARM BSC+MED BSC","BSC da Parte Superior do Braço Esquerdo"),
                new CSzs3D("83","RIGHT LOWER ARM BSC+MED BS","BSC da Parte Inferior do Braço Direito"),
                new CSzs3D("84","LEFT LOWER ARM BSC+MED BSC","BSC da Parte Inferior do Braço Esquerdo"),
                new CSzs3D("85","RIGHT UPPER LEG BSC+MED BS","BSC da Parte Superior da Perna Direita"),
                new CSzs3D("86","LEFT UPPER LEG BSC+MED BSC","BSC da Parte Superior da Perna Esquerda"),
                new CSzs3D("87","RIGHT LOWER LEG BSC+MED BS","BSC da Parte Inferior da Perna Direita"),
                new CSzs3D("88","LEFT LOWER LEG BSC+MED BSC","BSC da Parte Inferior da Perna Esquerda"),
                new CSzs3D("89","BONE SURFACE CELLS+MED BSC","Total das BSC"),
                new CSzs3D("90","CRANIUM TBO","OT do Crânio"),
                new CSzs3D("91","MANDIBLE TBO","OT da Mandíbula"),
                new CSzs3D("92","CERVICAL SPINE TBO","OT da Coluna Cervical"),
                new CSzs3D("93","THORARCIC SPINE TBO","OT da Coluna Torácica"),
                new CSzs3D("94","LUMBAR SPINE/SACRUM TBO","OT da Coluna Lombar/Sacro"),
                new CSzs3D("95","PELVIS TBO","OT da Pelve"),
                new CSzs3D("96","RIBS TBO","OT das Costelas"),
                new CSzs3D("97","STERNUM TBO","OT do Esterno"),
                new CSzs3D("98","RIGHT CLAVICLE TBO","OT da Clavícula Direita"),
                new CSzs3D("99","LEFT CLAVICLE TBO","OT da Clavícula Esquerda"),
                new CSzs3D("100","RIGHT SCAPULA TBO","OT da Escápula Direita"),
                new CSzs3D("101","LEFT SCAPULA TBO","OT da Escápula Esquerda"),
                new CSzs3D("102","RIGHT UPPER ARM TBO","OT da Parte Superior do Braço Direito"),
                new CSzs3D("103","LEFT UPPER ARM TBO","OT da Parte Superior do Braço Esquerdo"),
                new CSzs3D("104","RIGHT LOWER ARM TBO","OT da Parte Inferior do Braço Direito"),
                new CSzs3D("105","LEFT LOWER ARM TBO","OT da Parte Inferior do Braço Esquerdo"),
                new CSzs3D("106","RIGHT UPPER LEG TBO","OT da Parte Superior da Perna Direita"),
                new CSzs3D("107","LEFT UPPER LEG TBO","OT da Parte Superior da Perna Esquerda"),
                new CSzs3D("108","RIGHT LOWER LEG TBO","OT da Parte Inferior da Perna Direita"),
                new CSzs3D("109","LEFT LOWER LEG TBO","OT da Parte Inferior da Perna Esquerda"),
                new CSzs3D("110","TRABECULAR BONE TOTAL","Total do Osso Trabecular"),
                new CSzs3D("111","MEDULLARY YELLOW MARROW","Medula Amarela (Medular)"),
                new CSzs3D("112","TRABECULAR YELLOW MARROW","Medula Amarela (Trabecular)"),
                new CSzs3D("113","CARTILAGE, TEETH","Cartilagens, Dentes"),
                new CSzs3D("114","WHOLE BODY AVERAGE","Média do Corpo Inteiro"),
                };
            }

        /// <summary>
        /// Only MenuItem senders are forwarded to CControlesMistos.MenuMisto, and each one flags a
        /// relayout for the next LayoutUpdated.
        /// </summary>
        private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
            {
            if (sender is MenuItem)
                {
                CControlesMistos.MenuMisto(gridPrincipal, this, sender);
                this.bAtualizarLayout = true;
                }
            }
        
        /// <summary>
        /// Maximizing and then restoring the window makes WPF redo the layout. The flag is cleared
        /// first because the state changes raise LayoutUpdated again and would otherwise repeat the
        /// toggle.
        /// </summary>
        private void GridPrincipal_LayoutUpdated(object sender, EventArgs e)
            {
            if (bDesenhar && bAtualizarLayout)
                {
                bAtualizarLayout = false;
                WindowState = WindowState.Maximized;
                WindowState = WindowState.Normal;
                }
            }

        /// <summary>
        /// Handles menu items, despite its name, and dispatches on the item's Tag: 0 exports ids, 1
        /// loads and compares two files, 2 reports that it is not implemented, 3 closes the window
        /// and 4 starts a process with a fixed web address. Any other tag, or a sender that is not
        /// a MenuItem, does nothing. Every exception ends in a message box, including the ones
        /// thrown on purpose when a file dialog is cancelled.
        /// </summary>
        private void ButtonCalcular_Click(object sender, RoutedEventArgs e)
            {
            MenuItem menuitemOpcao = sender as MenuItem;
            if (menuitemOpcao != null)
                {
                try
                    {
                    int iTagFuncionalidade = CConverteWPF.ToInt(menuitemOpcao.Tag);
                    if (iTagFuncionalidade == 3)
                        {
                        Close();
                        }
                    else if (iTagFuncionalidade == 4)
                        {
                        Process.Start("http://projeto-simulacao.example/");
                        }
                    else if (iTagFuncionalidade == 0)    //Gera lista de ids
                        {
                        // The embedded resource is split on '\n' only, and each line containing
                        // CASE starts a three-line record. Worked case: a CASE line holding "(12)"
                        // gives 12 columns. The next two lines, each of the form "name = value;",
                        // give rows and slices from the text between '=' and ';'.
                        string[] linhasArqEntradaData = Properties.Resources.MASHFV17EGSData.Split('\n');
                        string strKey = "CASE";
                        string strLinha;
                        string[] astr;
                        int nCol;
                        int nLin;
                        int nFat;
                        List<Szi3D> listaId = new List<Szi3D>();
                        for (int i = 0; i < linhasArqEntradaData.Length; i++)
                            {
                            strLinha = linhasArqEntradaData[i];
                            if (strLinha.Contains(strKey))
                                {
                                // The column count is the text after the first '(' and up to the
                                // next ')'.
                                astr = strLinha.Split(CStringMistas.cParenteseAbrir);
                                astr = astr[1].Split(CStringMistas.cParenteseFechar);
                                nCol = Convert.ToInt32(astr[0]);
                                // The pre-increment also advances the loop index, so the two lines
                                // read here are not scanned again for CASE.
                                strLinha = linhasArqEntradaData[++i];
                                astr = strLinha.Split(CStringMistas.cIgual);
                                astr = astr[1].Split(CStringMistas.cPontoEVirgula);
                                nLin = Convert.ToInt32(astr[0]);
                                strLinha = linhasArqEntradaData[++i];
                                astr = strLinha.Split(CStringMistas.cIgual);
                                astr = astr[1].Split(CStringMistas.cPontoEVirgula);
                                nFat = Convert.ToInt32(astr[0]);
                                listaId.Add(new Szi3D(nCol, nLin, nFat));
                                }
                            }
                        // Writes one "columns rows slices" line per record, and only if the user
                        // gives a file name; a cancelled dialog writes nothing and raises no
                        // error.
                        strLinha = CStringWF.ObtemNomeCompletoArquivoTexto_Save(EnumTextFormat.txt,
                            "Salvar arquivo TXT com a lista de ids usados nos MCEs SID como...");
                        if (CStringMistas.EStringNaoNulaENaoVazia(strLinha))
                            {
                            FileStream fs1 = new FileStream(strLinha, FileMode.Create, FileAccess.Write);
                            StreamWriter w1 = new StreamWriter(fs1);
                            for (int i = 0; i < listaId.Count; i++)
                                w1.WriteLine($"{listaId[i].Colunas} {listaId[i].Linhas} {listaId[i].Fatias}");
                            w1.Flush();
                            w1.Flush();
                            fs1.Close();
                            // After saving, the user is asked whether to close the application.
                            CControlesWPF.FechaJanelaWPF(this, $"O arquivo {strLinha} foi salvo.\nDeseja Fechar o Aplicativo?",
                                CControlesWPF.strMensagemBoxFim);
                            }
                        }
                    else if (iTagFuncionalidade == 1)   //Análise dos Resultados de MCEs de DATA e SID 
                        {
                        // DATA is asked for first, and SID only once a DATA name was given.
                        // Cancelling either dialog throws, so the catch below reports which file
                        // was missing.
                        string strNomeCompletoArquivoEntradaData = CStringWF.ObtemNomeCompletoArquivoTexto_Open
                            (EnumTextFormat.dat, "Abrir o Arquivo com Resultados de MCEs DATA...");
                        if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoEntradaData))
                            {
                            string strNomeCompletoArquivoEntradaSid = CStringWF.ObtemNomeCompletoArquivoTexto_Open
                                (EnumTextFormat.dat, "Abrir o Arquivo com Resultados de MCEs SID...");
                            if (CStringMistas.EStringNaoNulaENaoVazia(strNomeCompletoArquivoEntradaSid))
                                {
                                // Fills all tables and checkboxes, then reveals the secondary grid
                                // that holds them.
                                DE_PreencheTabelas(strNomeCompletoArquivoEntradaData, strNomeCompletoArquivoEntradaSid);
                                if (gridSecundaria.Visibility == Visibility.Hidden)
                                    gridSecundaria.Visibility = Visibility.Visible;
                                }
                            else
                                {
                                throw new Exception("Problemas com o arquivo SID!");
                                }
                            }
                        else
                            {
                            throw new Exception("Problemas com o arquivo DATA!");
                            }
                        }
                    else if (iTagFuncionalidade == 2)
                        {
                        throw new Exception("Ainda não implementado!!!");
                        }
                    else
                        {
                        return;
                        }
                    }
                catch (Exception exc)
                    {
                    MessageBox.Show(exc.Message);
                    }
                }
            }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
            {
            // Each Checked event adds one, so the three buttons become available as soon as one
            // region is selected.
            NOrgaosGraficos++;
            if (!buttonLimpar.IsEnabled)
                buttonLimpar.IsEnabled = true;
            if (!buttonVoxels.IsEnabled)
                buttonVoxels.IsEnabled = true;
            if (!buttonDose.IsEnabled)
                buttonDose.IsEnabled = true;
            }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
            {
            // Mirrors CheckBox_Checked; the buttons are disabled only when the count drops to
            // exactly zero.
            NOrgaosGraficos--;
            if (NOrgaosGraficos == 0)
                {
                if (buttonVoxels.IsEnabled)
                    buttonVoxels.IsEnabled = false;
                if (buttonLimpar.IsEnabled)
                    buttonLimpar.IsEnabled = false;
                if (buttonDose.IsEnabled)
                    buttonDose.IsEnabled = false;
                }
            }

        private void ButtonMarcarTudoLimpar_Click(object sender, RoutedEventArgs e)
            {
            // One handler serves both buttons: buttonMarcarTudo checks every box, and any other
            // sender clears them all.
            SelecionaLimpaListaOrgaos((sender as Button) == buttonMarcarTudo);
            }

        private void ButtonVoxels_Click(object sender, RoutedEventArgs e)
            {
            try
                {
                if (NOrgaosGraficos <= 0) throw new Exception("Selecione pelo menos um órgão, tecido ou região.");
                // Only rows whose checkbox is checked go to the new window, but the correlation of
                // table columns 3 and 4 is computed over all rows of the main table.
                List<CLinha10> listaDadosOrgaosSelecionados = ObtemDadosSelecionados(dataGridOrgao10.ItemsSource as List<CLinha10>);
                Size szenSizeJanela = new Size(this.Width, this.Height);
                double dCorrelacao = CPointCollection.ToCPointCollection(listaCLinha10TabelaPrincipal, 3, 4).CorrelacaoLinear(); 
                DE_DistribuicaoVoxelsDataSid windowVoxels = new DE_DistribuicaoVoxelsDataSid(szenSizeJanela, dCorrelacao, listaDadosOrgaosSelecionados);
                windowVoxels.Show();
                }
            catch (Exception exc)
                {
                MessageBox.Show(exc.Message);
                }
            }

        private void ButtonDose_Click(object sender, RoutedEventArgs e)
            {
            try
                {
                if (NOrgaosGraficos <= 0) throw new Exception("Selecione pelo menos um órgão, tecido ou região.");
                Size szenSizeJanela = new Size(this.Width, this.Height);
                // The error-function statistics and the info rows cover the whole comparison; only
                // the last list is filtered by the current selection. The info rows are rebuilt
                // from the stored file lines on every click.
                List<CLinha2> listaTabelaFuncoesDeErro_Dose = PreencheTabelaFuncoesDeErro_Dose(listaCLinha10TabelaPrincipal);
                List<CLinha10> listaDadosOrgaosSelecionados = ObtemDadosSelecionados(listaCLinha10TabelaPrincipal);
                List<CLinha4> listaTabelaInfo_Dose = PreencheTabelaInfo_Dose(listaDataEntrada, listaSidEntrada);
                DE_DistribuicaoDosesDataSid windowDoses = new DE_DistribuicaoDosesDataSid(szenSizeJanela,
                    listaTabelaFuncoesDeErro_Dose, listaTabelaInfo_Dose, listaDadosOrgaosSelecionados);
                windowDoses.Show();
                }
            catch (Exception exc)
                {
                MessageBox.Show(exc.Message);
                }
            }

        private void SelecionaLimpaListaOrgaos(bool bSelecionar)
            {
            // Every child of stackpanelOrgaos is expected to be a CheckBox. Only boxes whose state
            // differs are changed, so each change raises one Checked or Unchecked event and
            // NOrgaosGraficos stays in step.
            for (int i = 0; i < stackpanelOrgaos.Children.Count; i++)
                {
                CheckBox checkboxconteudo = stackpanelOrgaos.Children[i] as CheckBox;
                if (checkboxconteudo.IsChecked != bSelecionar)
                    checkboxconteudo.IsChecked = bSelecionar;
                }
            }

        private void DE_PreencheTabelas(string strNomeCompletoArquivoEntradaData, string strNomeCompletoArquivoEntradaSid)
            {
            // DATA is read and parsed before SID. Both are parsed against the same id table, so
            // index i in both tuple lists refers to the same region.
            listaDataEntrada = CListString.ToCListString_NaoNulas(strNomeCompletoArquivoEntradaData);
            ObtemDadosEntradaOrganizados(listaDataEntrada, this.listaCSzs3DIdNomesInglesPortugues,
              out List<Tuple<int, CSzs2D, int, Point3D>> listaTupleIdNomesInglesPortuguesNVoxelsDensCCCV_Data);
            listaSidEntrada = CListString.ToCListString_NaoNulas(strNomeCompletoArquivoEntradaSid);
            ObtemDadosEntradaOrganizados(listaSidEntrada, this.listaCSzs3DIdNomesInglesPortugues,
              out List<Tuple<int, CSzs2D, int, Point3D>> listaTupleIdNomesInglesPortuguesNVoxelsDensCCCV_Sid);

            dataGridOrgao10.ItemsSource = PreencheTabelaPrincipal(
                listaTupleIdNomesInglesPortuguesNVoxelsDensCCCV_Data, listaTupleIdNomesInglesPortuguesNVoxelsDensCCCV_Sid);

            // Cached so the Voxels and Dose handlers can reach the typed list without going back
            // through the grid.
            listaCLinha10TabelaPrincipal = dataGridOrgao10.ItemsSource as List<CLinha10>;

            // The header table compares settings such as voxel size, run time, source, energies
            // and particle counts.
            dataGridInfo3.ItemsSource = PreencheTabelaInfo(listaDataEntrada, listaSidEntrada);

            //Checkboxes dos órgãos, tecidos ou regiões a serem selecionados:
            int nOrgaosGraficos = listaTupleIdNomesInglesPortuguesNVoxelsDensCCCV_Data.Count;
            CListString listaStrNomesOrgaosCheckBox = new CListString();
            // Builds one label per parsed region from the id (formatted by
            // CStringMistas.ToString_Dn with 3) and the Portuguese name. Index i of the id table,
            // the parsed rows and the checkboxes all name the same region, because the parser
            // returns one row per table entry in table order.
            for (int i = 0; i < nOrgaosGraficos; i++)
                listaStrNomesOrgaosCheckBox.Add($"{CStringMistas.ToString_Dn(this.listaCSzs3DIdNomesInglesPortugues[i].STRColunas, 3)} - {this.listaCSzs3DIdNomesInglesPortugues[i].STRFatias}");
            // Rebuilding the checkboxes also resets the selection count to zero, so a new load
            // starts with the buttons disabled.
            LimpaConteinerEAdicionaColecaoCheckBox(listaStrNomesOrgaosCheckBox);
            }

        /// <summary>
        /// Pairs DATA and SID entries by index, so both lists must have the same length and order.
        /// SID supplies only its voxel count, CC and CV; the id, name and density come from DATA.
        /// The Point3D components carry density (X), CC (Y) and CV (Z).
        /// </summary>
        private List<CLinha10> PreencheTabelaPrincipal(List<Tuple<int, CSzs2D, int, Point3D>> listaTupleIdNomesInglesPortuguesNVoxelsDensCCCV_Data,
          List<Tuple<int, CSzs2D, int, Point3D>> listaTupleIdNomesInglesPortuguesNVoxelsDensCCCV_Sid)
            {
            List<CLinha10> listaLinha10 = new List<CLinha10>();
            int nIdData;
            int nVoxelsData;
            int nVoxelsSid;
            string strOrgao;
            double dDensidadeData;
            double dCCData;
            double dCCSid;
            double dCVData;
            double dCVSid;
            for (int i = 0; i < listaTupleIdNomesInglesPortuguesNVoxelsDensCCCV_Data.Count; i++)
                {
                nIdData = listaTupleIdNomesInglesPortuguesNVoxelsDensCCCV_Data[i].Item1;
                // Item2.STRLinhas is the Portuguese name, because ObtemDadosEntradaOrganizados
                // builds CSzs2D(English, Portuguese).
                strOrgao = listaTupleIdNomesInglesPortuguesNVoxelsDensCCCV_Data[i].Item2.STRLinhas;
                dDensidadeData = listaTupleIdNomesInglesPortuguesNVoxelsDensCCCV_Data[i].Item4.X;
                nVoxelsData = listaTupleIdNomesInglesPortuguesNVoxelsDensCCCV_Data[i].Item3;
                nVoxelsSid = listaTupleIdNomesInglesPortuguesNVoxelsDensCCCV_Sid[i].Item3;
                dCCData = listaTupleIdNomesInglesPortuguesNVoxelsDensCCCV_Data[i].Item4.Y;
                dCCSid = listaTupleIdNomesInglesPortuguesNVoxelsDensCCCV_Sid[i].Item4.Y;
                dCVData = listaTupleIdNomesInglesPortuguesNVoxelsDensCCCV_Data[i].Item4.Z;
                dCVSid = listaTupleIdNomesInglesPortuguesNVoxelsDensCCCV_Sid[i].Item4.Z;
                // Str06 is the DATA voxel count minus the SID count, e.g. 1200 and 1185 give 15.
                // Density is shown with 4 decimals, CC with 5 and CV with 2.
                listaLinha10.Add(new CLinha10
                    {
                    Str01 = CStringMistas.ToString(nIdData),
                    Str02 = strOrgao,
                    Str03 = CStringMistas.ToString_Fn(dDensidadeData, 4),
                    Str04 = CStringMistas.ToString(nVoxelsData),
                    Str05 = CStringMistas.ToString(nVoxelsSid),
                    Str06 = CStringMistas.ToString(nVoxelsData - nVoxelsSid),
                    Str07 = CStringMistas.ToString_Fn(dCCData, 5),
                    Str08 = CStringMistas.ToString_Fn(dCCSid, 5),
                    Str09 = CStringMistas.ToString_Fn(dCVData, 2),
                    Str10 = CStringMistas.ToString_Fn(dCVSid, 2)
                    });
                }
            return listaLinha10;
            }

        /// <summary>
        /// Builds header rows, each with a label, a DATA column and a SID column; most values come
        /// from DATA alone and are repeated in both columns. All searches share nLinhaAtual by ref,
        /// so the keys are looked up in this order, each starting where the last one left off. SID
        /// lookups reuse the position reached in DATA, so both files must share the same layout.
        /// </summary>
        private List<CLinha3> PreencheTabelaInfo(CListString listaStrData, CListString listaStrSid)
            {
            List<CLinha3> listaLinha3 = new List<CLinha3>();
            int nLinhaAtual = 0;
            string strKey = "VOXEL";
            // The first VOXEL line gives the main voxel edge, taken as the first whitespace token
            // after the ':'.
            string strLinha = listaStrData.ObtemLinhaComChave(CStringMistas.cDoisPontos, strKey, 0, ref nLinhaAtual);
            string[] aStr = CStringMistas.Split(CStringMistas.cDoisPontos, strLinha);
            aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, aStr[1]);
            double dVoxelData = CConverteMistas.ToDouble(aStr[0]);
            string strVoxelData = CStringMistas.ToString_Fn(dVoxelData, 2);
            listaLinha3.Add(new CLinha3("Aresta do Voxel Cúbico Principal (cm)", strVoxelData, strVoxelData));
            // Moving nLinhaAtual past the first VOXEL line lets the same search reach the
            // following VOXEL line, which gives the micro-CT edge.
            ++nLinhaAtual;

            strLinha = listaStrData.ObtemLinhaComChave(CStringMistas.cDoisPontos, strKey, 0, ref nLinhaAtual);
            aStr = CStringMistas.Split(CStringMistas.cDoisPontos, strLinha);
            aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, aStr[1]);
            double dVoxeRED_DOSE = CConverteMistas.ToDouble(aStr[0]);
            string strVoxeRED_DOSE = CStringMistas.ToString_Fn(dVoxeRED_DOSE, 4);
            listaLinha3.Add(new CLinha3("Aresta do Voxel Cúbico Micro-CT (cm)", strVoxeRED_DOSE, strVoxeRED_DOSE));

            strKey = "DATE";
            strLinha = listaStrData.ObtemLinhaComChave(CStringMistas.cDoisPontos, strKey, 0, ref nLinhaAtual);
            // The end timestamp is taken two lines below the DATE line. The SID start and end
            // lines are read at those same line numbers in the SID file rather than searched for.
            nLinhaAtual = nLinhaAtual + 2;
            strVoxelData = listaStrData[nLinhaAtual];
            double dTempoSimulacaoData = ToDifHoras(strLinha, strVoxelData);
              
            strLinha = listaStrSid[nLinhaAtual - 2];
            strVoxeRED_DOSE = listaStrSid[nLinhaAtual];
            double dTempoSimulacaoSid = ToDifHoras(strLinha, strVoxeRED_DOSE);
              
            listaLinha3.Add(new CLinha3("Tempo de Simulação (h)",
                CStringMistas.ToString_Fn(dTempoSimulacaoData, 5), CStringMistas.ToString_Fn(dTempoSimulacaoSid, 5)));

            strKey = "SOURCE TYPE";
            strLinha = listaStrData.ObtemLinhaComChave(CStringMistas.cDoisPontos, strKey, 0, ref nLinhaAtual);
            string strTipoProjecaoData = ObtemTipoEProjecaoFonte(CStringMistas.cEspacoBranco,
                2, 4, strLinha);
            // A source described as Isotrópica gets the central-sphere INAK label; any other
            // source gets the central-field label.
            string strTextoRegiao = strTipoProjecaoData.Contains("Isotrópica") ? "INAK/Fluência em uma Esfera Central (Gy*m²)" : "INAK/Fluência em um Campo Central (Gy*m²)";
            listaLinha3.Add(new CLinha3("Tipo de Fonte / Projeção", strTipoProjecaoData, strTipoProjecaoData));

            strKey = "MAXIMUM INCIDENT PARTICLE ENERGY";
            strLinha = listaStrData.ObtemLinhaComChave(CStringMistas.cDoisPontos, strKey, 0, ref nLinhaAtual);
            // Fields 1, 2 and 3 of the ':'-split line give the maximum energy, the particle type
            // and the number of media.
            CSzs3D szrE0Part = ObtemE0TipoParticulaNMeios(CStringMistas.cDoisPontos, CStringMistas.cEspacoBranco,
                1, 2, 3, strLinha);
            listaLinha3.Add(new CLinha3("Energia Inicial Máxima (keV)", szrE0Part.STRColunas, szrE0Part.STRColunas));
            listaLinha3.Add(new CLinha3("Tipo de Partícula", szrE0Part.STRLinhas, szrE0Part.STRLinhas));
            listaLinha3.Add(new CLinha3("Nº de Meios no Fantoma", szrE0Part.STRFatias, szrE0Part.STRFatias));

            strKey = "FLUENCE";
            // The FLUENCE key is matched as whitespace token 1, and the five cellularity weights
            // are read from the same line.
            strLinha = listaStrData.ObtemLinhaComChave(CStringMistas.cEspacoBranco, strKey, 1, ref nLinhaAtual);
            double[] adPesosCels = ObtemPesosCelularidades(CStringMistas.cDoisPontos, CStringMistas.cIgual,
                CStringMistas.cEspacoBranco, 1, strLinha);
            // Each weight is shown as a percentage with one decimal, e.g. 0.25 becomes 25 with one
            // decimal place.
            strTipoProjecaoData = CStringMistas.ToString_Fn(adPesosCels[0] * 100, 1);
            listaLinha3.Add(new CLinha3("% de Celularidade das Costelas", strTipoProjecaoData, strTipoProjecaoData));
            strTipoProjecaoData = CStringMistas.ToString_Fn(adPesosCels[1] * 100, 1);
            listaLinha3.Add(new CLinha3("% de Celularidade da Espinha", strTipoProjecaoData, strTipoProjecaoData));
            strTipoProjecaoData = CStringMistas.ToString_Fn(adPesosCels[2] * 100, 1);
            listaLinha3.Add(new CLinha3("% de Celularidade dos Ossos Longos", strTipoProjecaoData, strTipoProjecaoData));
            strTipoProjecaoData = CStringMistas.ToString_Fn(adPesosCels[3] * 100, 1);
            listaLinha3.Add(new CLinha3("% de Celularidade da Pélvis", strTipoProjecaoData, strTipoProjecaoData));
            strTipoProjecaoData = CStringMistas.ToString_Fn(adPesosCels[4] * 100, 1);
            listaLinha3.Add(new CLinha3("% de Celularidade do Crânio/Mandíbulas", strTipoProjecaoData, strTipoProjecaoData));

            strKey = "AIR-KERMA";
            strLinha = listaStrData.ObtemLinhaComChave(CStringMistas.cDoisPontos, strKey, 0, ref nLinhaAtual);
            aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
            // The value is the second whitespace token with '.' turned into ','. Unlike most rows,
            // DATA and SID each give their own value here.
            strTipoProjecaoData = aStr[1].Replace(CStringMistas.cPonto, CStringMistas.cVirgula);
            strLinha = listaStrSid.ObtemLinhaComChave(CStringMistas.cDoisPontos, strKey, 0, ref nLinhaAtual);
            aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
            string strTipoProjecaoSid = aStr[1].Replace(CStringMistas.cPonto, CStringMistas.cVirgula);
            listaLinha3.Add(new CLinha3(strTextoRegiao, strTipoProjecaoData, strTipoProjecaoSid));

            strKey = "NUMBER OF INCIDENT PARTICLES";
            strLinha = listaStrData.ObtemLinhaComChave(CStringMistas.cDoisPontos, strKey, 0, ref nLinhaAtual);
            // On the DATA line, the part after ':' is split at '/'. The text before the '/' is the
            // simulated count, and the first token after it is the fluence count. On the SID line
            // the fluence count is whitespace token 5.
            aStr = CStringMistas.Split(CStringMistas.cDoisPontos, strLinha);
            aStr = CStringMistas.Split(CStringMistas.cBarraInclinadaDireita, aStr[1]);
            strTipoProjecaoData = aStr[0];
            listaLinha3.Add(new CLinha3($"Nº de {szrE0Part.STRLinhas}s Simulados", strTipoProjecaoData, strTipoProjecaoData));
            aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, aStr[1]);
            strTipoProjecaoData = aStr[0];
            strLinha = listaStrSid.ObtemLinhaComChave(CStringMistas.cDoisPontos, strKey, 0, ref nLinhaAtual);
            aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
            int nPos = 5;
            strTipoProjecaoSid = aStr[nPos];
            listaLinha3.Add(new CLinha3($"Nº de {szrE0Part.STRLinhas}s de Fluência", strTipoProjecaoData, strTipoProjecaoSid));

            // Both cutoff energies come from the SID line's tokens 7 and 10 (5 + 2, then 7 + 3).
            // They are converted to int and shown in both columns.
            nPos += 2;
            strTipoProjecaoData = CConverteMistas.ToInt(aStr[nPos]).ToString();
            listaLinha3.Add(new CLinha3("Energia de Corte para Elétrons (keV)", strTipoProjecaoData, strTipoProjecaoData));
            nPos += 3;
            strTipoProjecaoData = CConverteMistas.ToInt(aStr[nPos]).ToString();
            listaLinha3.Add(new CLinha3("Energia de Corte para fótons (keV)", strTipoProjecaoData, strTipoProjecaoData));

            return listaLinha3;
            }

        /// <summary>
        /// Uses the same forward search as PreencheTabelaInfo, but each row holds the DATA value,
        /// the SID value and CEstatistica.ErroRelativo(SID, DATA) with four decimals; SID is passed
        /// first. Source type and particle type are read only to word the row labels. Every value
        /// sits at a fixed token position, so a change in the file layout shifts what is read.
        /// </summary>
        private List<CLinha4> PreencheTabelaInfo_Dose(CListString listaStrData, CListString listaStrSid)
            {
            List<CLinha4> listaLinha4 = new List<CLinha4>();
            int nLinhaAtual = 0;

            //De dosimetria:
            string strKey = "SOURCE TYPE";
            string strLinha = listaStrData.ObtemLinhaComChave(CStringMistas.cDoisPontos, strKey, 0, ref nLinhaAtual);
            string strTipoProjecaoData = ObtemTipoEProjecaoFonte(CStringMistas.cEspacoBranco,
                2, 4, strLinha);
            string strTextoRegiao = strTipoProjecaoData.Contains("Isotrópica") ? "INAK/Fluência em uma Esfera Central (Gy*m²)" : "INAK/Fluência em um Campo Central (Gy*m²)";
            strKey = "MAXIMUM INCIDENT PARTICLE ENERGY";
            strLinha = listaStrData.ObtemLinhaComChave(CStringMistas.cDoisPontos, strKey, 0, ref nLinhaAtual);
            CSzs3D szrE0Part = ObtemE0TipoParticulaNMeios(CStringMistas.cDoisPontos, CStringMistas.cEspacoBranco,
                1, 2, 3, strLinha);
            strKey = "AIR-KERMA";
            strLinha = listaStrData.ObtemLinhaComChave(CStringMistas.cDoisPontos, strKey, 0, ref nLinhaAtual);
            string[] aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
            strTipoProjecaoData = aStr[1].Replace(CStringMistas.cPonto, CStringMistas.cVirgula);
            strLinha = listaStrSid.ObtemLinhaComChave(CStringMistas.cDoisPontos, strKey, 0, ref nLinhaAtual);
            aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
            string strTipoProjecaoSid = aStr[1].Replace(CStringMistas.cPonto, CStringMistas.cVirgula);
            double dMCE = CEstatistica.ErroRelativo(CConverteMistas.ToDouble(strTipoProjecaoSid), CConverteMistas.ToDouble(strTipoProjecaoData));
            string szrErroRelativo = CStringMistas.ToString_Fn(dMCE, 4);
            listaLinha4.Add(new CLinha4(strTextoRegiao, strTipoProjecaoData, strTipoProjecaoSid, szrErroRelativo));
              
            strKey = "NUMBER OF INCIDENT PARTICLES";
            strLinha = listaStrData.ObtemLinhaComChave(CStringMistas.cDoisPontos, strKey, 0, ref nLinhaAtual);
            aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
            int nPos = 5;
            strTipoProjecaoData = aStr[nPos];
            strLinha = listaStrSid.ObtemLinhaComChave(CStringMistas.cDoisPontos, strKey, 0, ref nLinhaAtual);
            aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
            strTipoProjecaoSid = aStr[nPos];
            dMCE = CEstatistica.ErroRelativo(CConverteMistas.ToDouble(strTipoProjecaoSid), CConverteMistas.ToDouble(strTipoProjecaoData));
            szrErroRelativo = CStringMistas.ToString_Fn(dMCE, 4);
            listaLinha4.Add(new CLinha4($"Nº de {szrE0Part.STRLinhas}s de Fluência", strTipoProjecaoData, strTipoProjecaoSid, szrErroRelativo));

            // A null or empty result for PROSTATE selects the female label for the effective-dose
            // row; a found line selects the male label.
            strKey = "PROSTATE";
            strLinha = listaStrData.ObtemLinhaComChave(CStringMistas.cEspacoBranco, strKey, 1, ref nLinhaAtual);
            string strTexto = CStringMistas.EStringNaoNulaENaoVazia(strLinha) ? "E Masculina (Sv/Gy)" : "E Feminina (Sv/Gy)";
            strKey = "BODY";
            // BODY is matched as whitespace token 2, and the whole-body CC value is token 7 of
            // that line in each file.
            strLinha = listaStrData.ObtemLinhaComChave(CStringMistas.cEspacoBranco, strKey, 2, ref nLinhaAtual);
            aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
            nPos = 7;
            strTipoProjecaoData = aStr[nPos].Replace(CStringMistas.cPonto, CStringMistas.cVirgula);
            strLinha = listaStrSid.ObtemLinhaComChave(CStringMistas.cEspacoBranco, strKey, 2, ref nLinhaAtual);
            aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
            strTipoProjecaoSid = aStr[nPos].Replace(CStringMistas.cPonto, CStringMistas.cVirgula);
            dMCE = CEstatistica.ErroRelativo(CConverteMistas.ToDouble(strTipoProjecaoSid), CConverteMistas.ToDouble(strTipoProjecaoData));
            szrErroRelativo = CStringMistas.ToString_Fn(dMCE, 4);
            listaLinha4.Add(new CLinha4("CC Médio de Corpo Inteiro (Gy/Gy)", strTipoProjecaoData, strTipoProjecaoSid, szrErroRelativo));

            strKey = "EFFECTIVE";
            // EFFECTIVE is matched as token 1; the value at token 5 goes into the row labelled by
            // the PROSTATE test above.
            strLinha = listaStrData.ObtemLinhaComChave(CStringMistas.cEspacoBranco, strKey, 1, ref nLinhaAtual);
            aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
            nPos = 5;
            strTipoProjecaoData = aStr[nPos].Replace(CStringMistas.cPonto, CStringMistas.cVirgula);
            strLinha = listaStrSid.ObtemLinhaComChave(CStringMistas.cEspacoBranco, strKey, 1, ref nLinhaAtual);
            aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
            strTipoProjecaoSid = aStr[nPos].Replace(CStringMistas.cPonto, CStringMistas.cVirgula);
            dMCE = CEstatistica.ErroRelativo(CConverteMistas.ToDouble(strTipoProjecaoSid), CConverteMistas.ToDouble(strTipoProjecaoData));
            szrErroRelativo = CStringMistas.ToString_Fn(dMCE, 4);
            listaLinha4.Add(new CLinha4(strTexto, strTipoProjecaoData, strTipoProjecaoSid, szrErroRelativo));

            strKey = "RISK";
            strLinha = listaStrData.ObtemLinhaComChave(CStringMistas.cEspacoBranco, strKey, 0, ref nLinhaAtual);
            aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
            nPos = 4;
            strTipoProjecaoData = aStr[nPos].Replace(CStringMistas.cPonto, CStringMistas.cVirgula);
            strLinha = listaStrSid.ObtemLinhaComChave(CStringMistas.cEspacoBranco, strKey, 0, ref nLinhaAtual);
            aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
            strTipoProjecaoSid = aStr[nPos].Replace(CStringMistas.cPonto, CStringMistas.cVirgula);
            dMCE = CEstatistica.ErroRelativo(CConverteMistas.ToDouble(strTipoProjecaoSid), CConverteMistas.ToDouble(strTipoProjecaoData));
            szrErroRelativo = CStringMistas.ToString_Fn(dMCE, 4);
            listaLinha4.Add(new CLinha4("RIC [(casos/1E5)/INAK(mGy)] 35 anos", strTipoProjecaoData, strTipoProjecaoSid, szrErroRelativo));
            // Moving past the first RISK line makes the next search return the following RISK
            // line, which feeds the RMC row.
            ++nLinhaAtual;
            strLinha = listaStrData.ObtemLinhaComChave(CStringMistas.cEspacoBranco, strKey, 0, ref nLinhaAtual);
            aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
            nPos = 4;
            strTipoProjecaoData = aStr[nPos].Replace(CStringMistas.cPonto, CStringMistas.cVirgula);
            strLinha = listaStrSid.ObtemLinhaComChave(CStringMistas.cEspacoBranco, strKey, 0, ref nLinhaAtual);
            aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
            strTipoProjecaoSid = aStr[nPos].Replace(CStringMistas.cPonto, CStringMistas.cVirgula);
            dMCE = CEstatistica.ErroRelativo(CConverteMistas.ToDouble(strTipoProjecaoSid), CConverteMistas.ToDouble(strTipoProjecaoData));
            szrErroRelativo = CStringMistas.ToString_Fn(dMCE, 4);
            listaLinha4.Add(new CLinha4("RMC [(casos/1E5)/INAK(mGy)] 35 anos", strTipoProjecaoData, strTipoProjecaoSid, szrErroRelativo));

            return listaLinha4;
            }

        /// <summary>
        /// Summarises all table rows, not just the selected ones. CorrelacaoLinear over columns 6
        /// and 7 is shown with 10 decimals and labelled as the correlation of the CCs. MediaXY over
        /// columns 8 and 9 gives one mean per column, labelled as the mean relative errors of the
        /// DATA and SID CVs.
        /// </summary>
        private List<CLinha2> PreencheTabelaFuncoesDeErro_Dose(List<CLinha10> listaTabelaDados)
            {
            List<CLinha2> listaLinha2 = new List<CLinha2>();
            double dPearson = CPointCollection.ToCPointCollection(listaTabelaDados, 6, 7).CorrelacaoLinear();
            listaLinha2.Add(new CLinha2("Coeficiente de Correlação Linear para os CCs", CStringMistas.ToString_Fn(dPearson, 10)));
            CPointCollection pcData_Sid = CPointCollection.ToCPointCollection(listaTabelaDados, 8, 9);
            Point pData_Sid = pcData_Sid.MediaXY();
            listaLinha2.Add(new CLinha2("Erro Relativo Médio dos CVsData (%)", CStringMistas.ToString_Fn(pData_Sid.X, 5)));
            listaLinha2.Add(new CLinha2("Erro Relativo Médio dos CVsSid (%)", CStringMistas.ToString_Fn(pData_Sid.Y, 5)));
            return listaLinha2;
            }

        /// <summary>
        /// Returns the hours between two timestamp lines. In each line, whitespace token 1 is a
        /// day-month-year date split at '-', and token 3 is an hour:minute:second time split at
        /// ':'. Clock parts become decimal hours: 10:30:00 gives 10 + (30 + 0/60)/60 = 10.5, and
        /// 12:45:36 gives 12.76, so within the same day the result is 2.26 h.
        /// </summary>
        private double ToDifHoras(string strDatai, string strDataf)
            {
            string[] aStr_DatasS = CStringMistas.Split(CStringMistas.cEspacoBranco, strDatai);
            string strDataS = aStr_DatasS[1];
            string strTimeS = aStr_DatasS[3];
            aStr_DatasS = CStringMistas.Split(CStringMistas.cSinalMenos, strDataS);
            double dAnoi = CConverteMistas.ToDouble(aStr_DatasS[2]);
            double dMesi = CConverteMistas.ToDouble(aStr_DatasS[1]);
            double dDiai = CConverteMistas.ToDouble(aStr_DatasS[0]);
            aStr_DatasS = CStringMistas.Split(CStringMistas.cDoisPontos, strTimeS);
            double dHorai = CConverteMistas.ToDouble(aStr_DatasS[0]);
            double dMinutoi = CConverteMistas.ToDouble(aStr_DatasS[1]);
            double dSegundoi = CConverteMistas.ToDouble(aStr_DatasS[2]);
            double dTHorasi = dHorai + ((dMinutoi + (dSegundoi / 60)) / 60);

            aStr_DatasS = CStringMistas.Split(CStringMistas.cEspacoBranco, strDataf);
            strDataS = aStr_DatasS[1];
            strTimeS = aStr_DatasS[3];
            aStr_DatasS = CStringMistas.Split(CStringMistas.cSinalMenos, strDataS);
            double dAnof = CConverteMistas.ToDouble(aStr_DatasS[2]);
            double dMesf = CConverteMistas.ToDouble(aStr_DatasS[1]);
            double dDiaf = CConverteMistas.ToDouble(aStr_DatasS[0]);
            aStr_DatasS = CStringMistas.Split(CStringMistas.cDoisPontos, strTimeS);
            double dHoraf = CConverteMistas.ToDouble(aStr_DatasS[0]);
            double dMinutof = CConverteMistas.ToDouble(aStr_DatasS[1]);
            double dSegundof = CConverteMistas.ToDouble(aStr_DatasS[2]);
            double dTHorasf = dHoraf + ((dMinutof + (dSegundof / 60)) / 60);

            // The clock difference can be negative; the day term below adds whole days. Going from
            // 23:00 to 01:00 one day later gives -22 + 24 = 2 hours.
            double dTempoSimulacao = dTHorasf - dTHorasi;
            if (dAnoi == dAnof)
                {
                if (dMesi == dMesf)
                    {
                    if (dDiai != dDiaf)
                        {
                        dTempoSimulacao = dTempoSimulacao + ((dDiaf - dDiai) * 24);
                        }
                    }
                else
                    {
                    // When the month changes within a year, each side becomes a day count from
                    // CMatematica.NumDiasAcumAte up to the previous month plus the day of the
                    // month, and the difference is added in 24-hour steps.
                    dTHorasi = CMatematica.NumDiasAcumAte(dAnoi, dMesi - 1) + dDiai;
                    dTHorasf = CMatematica.NumDiasAcumAte(dAnof, dMesf - 1) + dDiaf;
                    dTempoSimulacao = dTempoSimulacao + ((dTHorasf - dTHorasi) * 24);
                    }
                }
            else
                {
                dTHorasi = CMatematica.NumDiasAcumAte(dAnoi, dMesi - 1) + dDiai;
                // When the year changes, CMatematica.NumDiasDoAno of the start year is added to
                // the end's day count before taking the difference.
                dTHorasf = CMatematica.NumDiasDoAno(dAnoi) + CMatematica.NumDiasAcumAte(dAnof, dMesf - 1) + dDiaf;
                dTempoSimulacao = dTempoSimulacao + ((dTHorasf - dTHorasi) * 24);
                }
            return dTempoSimulacao;
            }

        /// <summary>
        /// Compares token posicaoTipo0 with the first word of each English type and appends the
        /// Portuguese name of the first match. It then appends " / " and token posicaoProjecao0 if
        /// that token is a listed projection. Tokens PARALLEL at 2 and AP at 4 give "Feixe Paralelo
        /// / AP". An unknown type with a known projection gives text starting with " / ", and if
        /// neither is known the result is empty.
        /// </summary>
        private string ObtemTipoEProjecaoFonte(char cSeparador,
            int posicaoTipo0, int posicaoProjecao0, string strLinhaAtual)
            {
            string[] astrSeparados = CStringMistas.Split(cSeparador, strLinhaAtual);
            string strTipo = astrSeparados[posicaoTipo0];
            string strProjecao = astrSeparados[posicaoProjecao0];
            string strTipoEProjecao = string.Empty;
            for (int i = 0; i < this.listaCSz2DFonteTipos.Count; i++)
                if (listaCSz2DFonteTipos[i].STRColunas.Split(cSeparador)[0].Equals(strTipo))
                    {
                    strTipoEProjecao = strTipoEProjecao + listaCSz2DFonteTipos[i].STRLinhas;
                    break;
                    }
            for (int i = 0; i < this.strsFonteProjecoes.Length; i++)
                if (strsFonteProjecoes[i].Equals(strProjecao))
                    {
                    strTipoEProjecao = strTipoEProjecao + " / " + strProjecao;
                    break;
                    }
            return strTipoEProjecao;
            }

        /// <summary>
        /// Splits the line at cSeparador1. The first cSeparador2 token of field posicaoE00 is the
        /// energy, reformatted through double.ToString in the current culture. In field
        /// posicaoTipo0, PHOTON becomes Fóton and any other word becomes Elétron. Field
        /// posicaoNMeios0, with its whitespace removed, is the media count. The CSzs3D returned
        /// holds energy in STRColunas, particle in STRLinhas and media in STRFatias, which is how
        /// the callers read it.
        /// </summary>
        private CSzs3D ObtemE0TipoParticulaNMeios(char cSeparador1, char cSeparador2,
            int posicaoE00, int posicaoTipo0, int posicaoNMeios0, string strLinhaAtual)
            {
            string[] astrSeparados = CStringMistas.Split(cSeparador1, strLinhaAtual);
            string strNMeios = CStringMistas.StrRemoveEspacosEmBranco(astrSeparados[posicaoNMeios0]);
            string[] astrComCEspacoTerminal = CStringMistas.Split(cSeparador2, astrSeparados[posicaoE00]);
            double dE0 = CConverteMistas.ToDouble(astrComCEspacoTerminal[0]);
            string strE0 = dE0.ToString();
            astrComCEspacoTerminal = CStringMistas.Split(cSeparador2, astrSeparados[posicaoTipo0]);
            string strTipo = astrComCEspacoTerminal[0];
            strTipo = strTipo.Equals("PHOTON") ? "Fóton" : "Elétron";

            return new CSzs3D(strE0, strTipo, strNMeios);
            }

        /// <summary>
        /// Takes the text after the first cSeparador1 and splits it at cSeparador2, then reads five
        /// weights starting at index posicaoCostelas0. The first four pieces keep only their
        /// leading cSeparador3 token, and the fifth is converted whole. Callers read the weights in
        /// order as ribs, spine, long bones, pelvis and cranium/mandibles.
        /// </summary>
        private double[] ObtemPesosCelularidades(
            char cSeparador1, char cSeparador2, char cSeparador3, int posicaoCostelas0, string strLinhaAtual)
            {
            string[] astrSeparados = CStringMistas.Split(cSeparador1, strLinhaAtual);
            double[] adPesosCelularidades = new double[5];
            string[] astrComCEspacoTerminal = CStringMistas.Split(cSeparador2, astrSeparados[1]);
            int posicao = posicaoCostelas0;
            for (int i = 0; i < adPesosCelularidades.Length - 1; i++)
                {
                string[] astrDesnecessarios = CStringMistas.Split(cSeparador3, astrComCEspacoTerminal[posicao]);
                adPesosCelularidades[i] = CConverteMistas.ToDouble(astrDesnecessarios[0]);
                posicao = posicao + 1;
                }
            adPesosCelularidades[4] = CConverteMistas.ToDouble(astrComCEspacoTerminal[posicao]);
            return adPesosCelularidades;
            }

        /// <summary>
        /// Walks the lines once, forward, filling entries in table order. A line is accepted for
        /// entry nR only if it contains the English name and its first token equals the id, so a
        /// name found inside some other line does not match. nLinha never resets, so results must
        /// appear in table order. Every entry must be found for the loop to end, and the output
        /// then holds exactly one tuple per table entry.
        /// </summary>
        private void ObtemDadosEntradaOrganizados(CListString listaDadosEntrada, List<CSzs3D> listaCSzs3DIdNomesInglesPortugues,
          out List<Tuple<int, CSzs2D, int, Point3D>> listaTupleIdNomesNVoxelsDensCCCV)
            {
            listaTupleIdNomesNVoxelsDensCCCV = new List<Tuple<int, CSzs2D, int, Point3D>>();
            string strLinha;
            string strColuna;
            string strPreenchimento;
            string strLinhaColuna;

            string[] aStr;
            int nLinha = 0;
            int nR = 0;
            while (nR < listaCSzs3DIdNomesInglesPortugues.Count)
                {
                strLinha = listaDadosEntrada[nLinha++];
                if (CStringMistas.EStringNaoNulaENaoVazia(strLinha) &&
                    strLinha.Contains(listaCSzs3DIdNomesInglesPortugues[nR].STRLinhas))
                    {
                    strPreenchimento = listaCSzs3DIdNomesInglesPortugues[nR].STRLinhas;
                    aStr = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinha);
                    strColuna = aStr[0];
                    if (strColuna.Equals(listaCSzs3DIdNomesInglesPortugues[nR].STRColunas))
                        {
                        int nId = CConverteMistas.ToInt(strColuna);

                        strLinhaColuna = listaCSzs3DIdNomesInglesPortugues[nR].STRFatias;

                        // Tokens from index 2 are skipped until the first numeric one, which is
                        // the voxel count. For "10 LUNGS ..." the voxels are token 2, density 3,
                        // CC 5 and CV 7. For "3 BLADDER WALL ..." the word WALL is skipped, giving
                        // 3, 4, 6 and 8. The +2 steps skip one token between density, CC and CV.
                        int nColuna = 2;
                        strColuna = aStr[nColuna];
                        //Nomes com mais de uma palavra: avança até o primeiro campo numérico
                        while(!CStringMistas.EStringNumerica(strColuna))
                            strColuna = aStr[++nColuna];

                        int nVoxels = CConverteMistas.ToInt(strColuna);
                        double dDens = CConverteMistas.ToDouble(aStr[++nColuna], 4);
                        nColuna = nColuna + 2;
                        double dCC = CConverteMistas.ToDouble(aStr[nColuna]);
                        nColuna = nColuna + 2;
                        double dCV = CConverteMistas.ToDouble(aStr[nColuna]);
                        // Each tuple holds the id, the (English, Portuguese) pair, the voxel count
                        // and Point3D(density, CC, CV).
                        listaTupleIdNomesNVoxelsDensCCCV.Add(
                            new Tuple<int, CSzs2D, int, Point3D>(nId,
                            new CSzs2D(strPreenchimento, strLinhaColuna), nVoxels, new Point3D(dDens, dCC, dCV)));
                        nR = nR + 1;
                        }
                    }
                }
            }

        /// <summary>
        /// Builds and wires the new boxes first. The old boxes are then unchecked through
        /// SelecionaLimpaListaOrgaos, so their Unchecked handlers bring NOrgaosGraficos back to
        /// zero and disable the buttons before the boxes are removed. The new boxes start
        /// unchecked, so adding them raises no Checked event and the count stays at zero.
        /// </summary>
        private void LimpaConteinerEAdicionaColecaoCheckBox(CListString listaStrNomesOrgaosCheckBox)
            {
            CheckBox[] arrayCheckBox = new CheckBox[listaStrNomesOrgaosCheckBox.Count];
            for (int i = 0; i < listaStrNomesOrgaosCheckBox.Count; i++)
                {
                arrayCheckBox[i] = new CheckBox { Content = listaStrNomesOrgaosCheckBox[i], IsThreeState = false, IsChecked = false };
                arrayCheckBox[i].Checked += new RoutedEventHandler(CheckBox_Checked);
                arrayCheckBox[i].Unchecked += new RoutedEventHandler(CheckBox_Unchecked);
                }

            SelecionaLimpaListaOrgaos(false);
            stackpanelOrgaos.Children.Clear();

            for (int i = 0; i < listaStrNomesOrgaosCheckBox.Count; i++)
                stackpanelOrgaos.Children.Add(arrayCheckBox[i]);
            }

        /// <summary>
        /// Keeps row j when checkbox j is checked. This relies on the table and the checkboxes
        /// sharing order, with at least as many checkboxes as rows, which holds because both come
        /// from the same parse in DE_PreencheTabelas. Casting IsChecked to bool works because the
        /// boxes are two-state and nothing here sets them to null.
        /// </summary>
        private List<CLinha10> ObtemDadosSelecionados(List<CLinha10> listaTabelaDados)
            {
            List<CLinha10> listaLinha10 = new List<CLinha10>();
            for (int j = 0; j < listaTabelaDados.Count; j++)
                {
                CheckBox checkboxconteudo = stackpanelOrgaos.Children[j] as CheckBox;
                if ((bool)checkboxconteudo.IsChecked)
                    listaLinha10.Add(listaTabelaDados[j]);
                }
            return listaLinha10;
            }
        }
    }
