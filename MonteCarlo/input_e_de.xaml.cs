/*
 * Collects settings for an EGSnrc input file from the window's controls and writes one block for
 * each energy the user types. The two combo-box handlers record the chosen model index and source
 * number. When model index 2 is active they fill the geometry boxes with presets, and they enable
 * the calculate button once both combos have text. The click handler reads those flags, the energy
 * list and the history count, and picks the title lines by model and source. It builds every line
 * in memory, then writes them in order to a file chosen in a save dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

namespace MonteCarlo
{
    public partial class Input_E_DE : Window
    {
        /// <summary>
        /// Stays false while InitializeComponent runs and only becomes true after it, so the
        /// selection handlers ignore any SelectionChanged events raised while the XAML loads.
        /// </summary>
        private readonly bool bDesenhar;

        /// <summary>
        /// Written unchanged into every block: the particle type goes to the IQ field, the spectrum
        /// flag to NSPEC and the organ flag to NG of the run line.
        /// </summary>
        private readonly int flagTipoParticula = 0;
        private readonly int flagNEspectro = 0;
        private readonly int flagOrgaoFonteDI = 0;

        /// <summary>
        /// Fixed values: the first two fill the RQ and YIQ fields of the geometry line. The cutoffs
        /// and weight fill ECT, PCT and WT of the cutoff line. The cutoffs are written as their
        /// ToString text plus a trailing dot, so 20 becomes "20.".
        /// </summary>
        private readonly double RaioFontePlanar = 5000;
        private readonly double Rendimento = 1.00;
        private readonly double EnergiaCorteEletrons = 20;
        private readonly double EnergiaCorteFotons = 2;
        private readonly double PesoRadiacao = 1.0;

        /// <summary>
        /// Index of the selected item in comboBoxMCEs, which the click handler maps to a header;
        /// the source field holds the number parsed from the selected source item.
        /// </summary>
        private int flagMCESelecionado;
        private int flagFonteSelecionada;

        /// <summary>
        /// Voxel size in cm for each axis, written into the MACRO VOXEL DIMENS. header line.
        /// </summary>
        Point3D ptr3dVoxelFantoma = new Point3D(0.12, 0.12, 0.12);

        public Input_E_DE()
        {
            InitializeComponent();

            this.Height = 0.6 * SystemParameters.FullPrimaryScreenHeight;
            this.Width = 0.6 * SystemParameters.FullPrimaryScreenWidth;

            // Starts at model index 3, so the click handler has a branch that writes a title even
            // if the model combo is never changed.
            flagMCESelecionado = 3;

            bDesenhar = true;
        }

        private void ComboBoxMCEs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bDesenhar)
            {
                // Matches the selected item against each entry by reference to get its index; if
                // nothing matches, the previous index stays.
                ComboBoxItem cbiItem = (sender as ComboBox).SelectedItem as ComboBoxItem;
                for (int i = 0; i < comboBoxMCEs.Items.Count; ++i)
                {
                    if (cbiItem == comboBoxMCEs.Items[i])
                    {
                        flagMCESelecionado = i;
                        // The button turns on only when a source is already chosen, so both combos
                        // must be set, whichever the user picks first.
                        if (comboBoxFontes.Text != string.Empty && !buttonCalcular.IsEnabled)
                            buttonCalcular.IsEnabled = true;
                        break;
                    }
                }
                textBoxListaEnergias.Focus();
            }
        }

        private void ComboBoxFontes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bDesenhar)
            {
                ComboBoxItem cbiItem = (sender as ComboBox).SelectedItem as ComboBoxItem;
                // Only the first space-separated word of the item text is used and must parse as
                // an integer, so an item whose text starts with "11 " yields source 11.
                string sItem = cbiItem.Content as string;
                string[] sVetItem = sItem.Split(QualaLor.CStringMistas.cEspacoBranco);
                flagFonteSelecionada = QualaLor.CConverteMistas.ToInt(sVetItem[0]);
                // Presets are applied only when model index 2 is selected; other models keep
                // whatever the boxes hold. Source 1 differs from sources 11 to 13 only in XS.
                if (flagFonteSelecionada == 1)
                {
                    if (flagMCESelecionado == 2)
                    {
                        textBoxXS.Text = "28,80";
                        textBoxYS.Text = "-10000,00";
                        textBoxZS.Text = "87,84";
                        textBoxFW.Text = "57,60";
                        textBoxFH.Text = "175,68";
                    }
                }
                else if (flagFonteSelecionada == 11)
                {
                    if (flagMCESelecionado == 2)
                    {
                        textBoxXS.Text = "5,00";
                        textBoxYS.Text = "-10000,00";
                        textBoxZS.Text = "87,84";
                        textBoxFW.Text = "57,60";
                        textBoxFH.Text = "175,68";
                    }
                }
                else if (flagFonteSelecionada == 12)
                {
                    if (flagMCESelecionado == 2)
                    {
                        textBoxXS.Text = "5,00";
                        textBoxYS.Text = "-10000,00";
                        textBoxZS.Text = "87,84";
                        textBoxFW.Text = "57,60";
                        textBoxFH.Text = "175,68";
                    }
                }
                else if (flagFonteSelecionada == 13)
                {
                    if (flagMCESelecionado == 2)
                    {
                        textBoxXS.Text = "5,00";
                        textBoxYS.Text = "-10000,00";
                        textBoxZS.Text = "87,84";
                        textBoxFW.Text = "57,60";
                        textBoxFH.Text = "175,68";
                    }
                }
                else
                {
                    // Any other source number leaves the button state and focus unchanged.
                    return;
                }
                if (comboBoxMCEs.Text != string.Empty && !buttonCalcular.IsEnabled)
                {
                    buttonCalcular.IsEnabled = true;
                    textBoxNHistorias.Focus();
                }
            }
        }

        /// <summary>
        /// Builds four header lines: title, "micro", voxel size and block count. Then, for each
        /// energy, it adds a title, geometry, run, cutoff and results-file line followed by a blank
        /// line.
        /// </summary>
        private void ButtonCalcular_Click(object sender, RoutedEventArgs e)
        {
            string sLinha0 = string.Empty;
            string sLinha1 = "micro";
            string sLinha2 = string.Format("MACRO VOXEL DIMENS.  [cm]:  {0}",
                QualaLor.CStringWPF.ToStringNumericaLinguaInglesa(
                ptr3dVoxelFantoma, new QualaLor.CSzs3D(QualaLor.CStringMistas.StrFn(2), QualaLor.CStringMistas.StrFn(2), QualaLor.CStringMistas.StrFn(2)), "  "));

            // Energies are whole numbers separated by spaces, and their count sets both the header
            // count and the number of blocks, so "50 100" gives 2 blocks.
            List<int> lstNumerosMaterial = QualaLor.CConverteWF.ToListInt(textBoxListaEnergias.Text,
                QualaLor.CStringMistas.cEspacoBranco);
            int NumerosMaterial = lstNumerosMaterial.Count;
            // Right-aligned in four characters, so 2 becomes "   2".
            string sLinha3 = string.Format("{0,4}", NumerosMaterial);

            string sLinha4 = string.Empty;
            string sLinha5 = string.Format("XS,YS,ZS,FW,FH,RQ,YIQ    :{0,10}{1,10}{2,10}{3,10}{4,10}{5,10}{6,10}",
                QualaLor.CStringWPF.ToStringNumericaLinguaInglesa(textBoxXS, QualaLor.CStringMistas.StrFn(2)),
                QualaLor.CStringWPF.ToStringNumericaLinguaInglesa(textBoxYS, QualaLor.CStringMistas.StrFn(2)),
                QualaLor.CStringWPF.ToStringNumericaLinguaInglesa(textBoxZS, QualaLor.CStringMistas.StrFn(2)),
                QualaLor.CStringWPF.ToStringNumericaLinguaInglesa(textBoxFW, QualaLor.CStringMistas.StrFn(2)),
                QualaLor.CStringWPF.ToStringNumericaLinguaInglesa(textBoxFH, QualaLor.CStringMistas.StrFn(2)),
                QualaLor.CStringMistas.ToStringNumericaLinguaInglesa(RaioFontePlanar, QualaLor.CStringMistas.StrFn(2)),
                QualaLor.CStringMistas.ToStringNumericaLinguaInglesa(Rendimento, QualaLor.CStringMistas.StrFn(2)));

            // The same history count goes into the NTIM field of every block.
            int NHistorias = QualaLor.CConverteWPF.ToIntStringNumericaNotacaoCientifica(textBoxNHistorias);

            string sLinha6 = "NTIM,IGE,NSPEC,EIN,NG,NUM:{0,10}{1,4}{2,4}{3,8}{4,4}{5}";
            string sEnergia;
            // Pads the integer energy to seven characters and appends a dot, filling the
            // eight-wide EIN field exactly: 100 becomes "    100.".
            string sEnergiaComPonto = "{0,7}.";
            string sLinha7 = "   8   3   8   1   0   1   0   0   1";

            string sLinha9 = string.Format("IQ,ECT,PCT,WT,EC6,7,10,11:{0,4}{1,6}{2,6}{3,6}{4}",
                flagTipoParticula, EnergiaCorteEletrons.ToString() + ".", EnergiaCorteFotons.ToString() + ".",
                QualaLor.CStringMistas.ToStringNumericaLinguaInglesa(PesoRadiacao, QualaLor.CStringMistas.StrFn(2)),
                "    5.    5.    5.    5. 0.60 0.70 0.25 0.48 0.38 35.0");

            string sOutputResults = comboBoxMCEs.Text;
            // Source part of the results-file name; the branches below replace it with "AP" for
            // source 1 under models 2 to 4.
            string flagTipFonte = flagFonteSelecionada.ToString();

            string sLinha130 = "RESULTS IN FILE          :{0}_{1}_{2}";

            // Models 0, 1 and 5 leave both title lines empty but still write a file; any other
            // index returns before the save dialog opens.
            if (flagMCESelecionado == 0)
            {
            }
            else if (flagMCESelecionado == 1)
            {
            }
            else if (flagMCESelecionado == 2)
            {
                sLinha0 = "DATA INPUT FOR EGSnrc/MSTA3_MICR0160 CODE FOR INTERNAL/EXTERNAL WHOLE BODY EXPOSURES";
                if (flagFonteSelecionada == 1)
                {
                    sLinha4 = "WHOLE BODY EXPOSURE WITH AN EXTERNAL PARALLEL BEAM AP";
                    flagTipFonte = "AP";
                }
                else if (flagFonteSelecionada == 11)
                    sLinha4 = "WHOLE BODY EXPOSURE WITH AN ISOTROPIC SOURCE";
            }
            else if (flagMCESelecionado == 3 || flagMCESelecionado == 4)
            {
                sLinha0 = "DATA INPUT FOR EGSnrc/MSTA3_MICR0160 CODE FOR INTERNAL/EXTERNAL WHOLE BODY EXPOSURES";
                if (flagFonteSelecionada == 1)
                {
                    sLinha4 = "WHOLE BODY EXPOSURE WITH AN EXTERNAL PARALLEL BEAM AP";
                    flagTipFonte = "AP";
                }
                else if (flagFonteSelecionada == 11)
                    sLinha4 = "WHOLE BODY EXPOSURE WITH AN ISOTROPIC SOURCE";
                else if (flagFonteSelecionada == 12)
                    sLinha4 = "WHOLE BODY EXPOSURE WITH AN ISOTROPIC SOURCE, UPPER HEMISPHERE";
                else if (flagFonteSelecionada == 13)
                    sLinha4 = "WHOLE BODY EXPOSURE WITH AN ISOTROPIC SOURCE OF SOIL";
            }
            else if (flagMCESelecionado == 5)
            {
            }
            else
            {
                return;
            }

            QualaLor.CListString clistMC = new QualaLor.CListString() { sLinha0, sLinha1, sLinha2, sLinha3 };

            for (int a = 0; a < NumerosMaterial; ++a)
            {
                clistMC.Add(sLinha4);
                clistMC.Add(sLinha5);
                sEnergia = string.Format(sEnergiaComPonto, lstNumerosMaterial[a]);
                string sLinha6Inteiro = string.Format(sLinha6, NHistorias, flagFonteSelecionada, flagNEspectro, sEnergia, flagOrgaoFonteDI, sLinha7);
                clistMC.Add(sLinha6Inteiro);
                clistMC.Add(sLinha9);
                string sOutputResults130;
                // With a single energy the result name is "<model text>_Teste_<source>"; with
                // more, each block gets "<model text>_E_<source>".
                if (NumerosMaterial == 1)
                    sOutputResults130 = string.Format(sLinha130, sOutputResults, "Teste", flagTipFonte);
                else
                    sOutputResults130 = string.Format(sLinha130, sOutputResults, "E", flagTipFonte);
                clistMC.Add(sOutputResults130);
                clistMC.Add(string.Empty);
            }

            // The output path comes from a save dialog filtered to the EGSINP text format.
            string strNomeCompletoArquivoSaida = QualaLor.CStringWF.ObtemNomeCompletoArquivoTexto_Save(QualaLor.EnumTextFormat.cPorcoEGSINP, "Salvar Arquivo EGSINP como...");

            StreamWriter sw = QualaLor.CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaida);

            for (int i = 0; i < clistMC.Count; ++i)
                sw.WriteLine(clistMC[i]);

            // Flush and Close run only after every collected line has been written.
            sw.Flush();
            sw.Close();

            MessageBoxResult mbrResposta = MessageBox.Show(
                string.Format("O arquivo {0} foi salvo.\nDeseja Fechar o Aplicativo?",
                strNomeCompletoArquivoSaida), QualaLor.CControlesWPF.strMensagemBoxFim, MessageBoxButton.YesNo);
            // Yes closes this and the main window through the library call; No keeps the window
            // open for another run.
            if (mbrResposta == MessageBoxResult.Yes) QualaLor.CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
        }

        private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                // The menu item's Tag picks the action: the window always closes, and Tag 1 also
                // shuts the application down.
                int nMenuItem = Convert.ToInt32((sender as MenuItem).Tag);
                Close();
                if (nMenuItem == 1) Application.Current.Shutdown();
            }
        }
    }
}
