/*
 * Collects settings from the window and writes an EGSnrc input file for a fixed energy of 100,
 * with one block per simulation run. Each run differs in its history count. The combo-box handlers
 * record the selected model index and source number and fill the geometry boxes with presets for
 * model index 2. They enable the calculate button once both combos have text. The click handler
 * first requires the text boxes in gridDadosSimulacoes to pass a fill check. It then builds a
 * ladder of history counts between the minimum and maximum boxes, gives each run an evenly spaced
 * entry and writes the lines to a file chosen in a save dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Media3D;

namespace MonteCarlo
{
    public partial class Input_N_DE : Window
    {
        /// <summary>
        /// Remains false during InitializeComponent and is set only after it, so selection events
        /// fired while the XAML loads are skipped by both handlers.
        /// </summary>
        private readonly bool bDesenhar;

        /// <summary>
        /// Constant flags written into every block: particle type to IQ, spectrum to NSPEC and
        /// source organ to NG.
        /// </summary>
        private readonly int flagTipoParticula = 0;
        private readonly int flagNEspectro = 0;
        private readonly int flagOrgaoFonteDI = 0;

        /// <summary>
        /// RQ and YIQ of the geometry line, then the energy and the ECT, PCT and WT values of the
        /// cutoff line. Cutoffs and energy get a trailing dot after their ToString text.
        /// </summary>
        private readonly double RaioFontePlanar = 5000;
        private readonly double Rendimento = 1.00;
        private readonly double Energia = 100;
        private readonly double EnergiaCorteEletrons = 20;
        private readonly double EnergiaCorteFotons = 2;
        private readonly double PesoRadiacao = 1.0;

        /// <summary>
        /// Model index from comboBoxMCEs and source number from the source combo; the click handler
        /// branches on both.
        /// </summary>
        private int flagMCESelecionado;
        private int flagFonteSelecionada;

        Point3D ptr3dVoxelFantoma = new Point3D(0.12, 0.12, 0.12);

        public Input_N_DE()
        {
            InitializeComponent();

            // Defaults to model index 3, so a title is written even if the model combo is never
            // touched.
            flagMCESelecionado = 3;

            bDesenhar = true;
        }

        private void ComboBoxMCEs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bDesenhar)
            {
                ComboBoxItem cbiItem = (sender as ComboBox).SelectedItem as ComboBoxItem;
                for (int i = 0; i < comboBoxMCEs.Items.Count; ++i)
                {
                    // Compares by reference to find the selected item's index; no match leaves the
                    // old index.
                    if (cbiItem == comboBoxMCEs.Items[i])
                    {
                        flagMCESelecionado = i;
                        // Needs a source already chosen, so the button only enables once both
                        // combos are set.
                        if (comboBoxFontes.Text != string.Empty && !buttonCalcular.IsEnabled)
                            buttonCalcular.IsEnabled = true;
                        break;
                    }
                }
                // After a model is picked, focus moves to the run-count box.
                textBoxNSimulacoes.Focus();
            }
        }

        private void ComboBoxFontes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bDesenhar)
            {
                ComboBoxItem cbiItem = (sender as ComboBox).SelectedItem as ComboBoxItem;
                string sItem = cbiItem.Content as string;
                string[] sVetItem = sItem.Split(QualaLor.CStringMistas.cEspacoBranco);
                // The leading word of the item text must be an integer; it becomes the source
                // number.
                flagFonteSelecionada = QualaLor.CConverteMistas.ToInt(sVetItem[0]);
                if (flagFonteSelecionada == 1)
                {
                    // Geometry presets fill only under model index 2, and XS is the only value
                    // that differs between source 1 and sources 11 to 13.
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
                    // Unrecognised source numbers exit without enabling the button.
                    return;
                }
                if (comboBoxMCEs.Text != string.Empty && !buttonCalcular.IsEnabled)
                {
                    buttonCalcular.IsEnabled = true;
                    // Focus jumps to XS only when this selection was the one that enabled the
                    // button.
                    textBoxXS.Focus();
                }
            }
        }

        private void ButtonCalcular_Click(object sender, RoutedEventArgs e)
        {
            // Aborts with a message and refocuses the run-count box when the check on the grid's
            // text boxes fails.
            if (!QualaLor.CControles.ChecaTextBoxPreenchida(gridDadosSimulacoes))
            {
                MessageBox.Show(string.Format("Preencha todas as TextBox!"));
                textBoxNSimulacoes.Focus();
                return;
            }

            string sLinha0 = string.Empty;
            string sLinha1 = "micro";
            string sLinha2 = string.Format("MACRO VOXEL DIMENS.  [cm]:  {0}",
                QualaLor.CStringWPF.ToStringNumericaLinguaInglesa(
                ptr3dVoxelFantoma, new QualaLor.CSzs3D(QualaLor.CStringMistas.StrFn(2), QualaLor.CStringMistas.StrFn(2), QualaLor.CStringMistas.StrFn(2)), "  "));

            // Number of runs; it becomes the header count and the number of blocks.
            int NumerosMaterial = QualaLor.CConverteWPF.ToInt(textBoxNSimulacoes);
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

            string sLinha6 = "NTIM,IGE,NSPEC,EIN,NG,NUM:{0,10}{1,4}{2,4}{3,8}{4,4}{5}";
            // One energy text shared by all runs: 100 becomes "100." and is right-aligned into the
            // eight-wide EIN field.
            string sEnergia = Energia.ToString() + ".";
            string sLinha7 = "   8   3   8   1   0   1   0   0   1";

            string sLinha9 = string.Format("IQ,ECT,PCT,WT,EC6,7,10,11:{0,4}{1,6}{2,6}{3,6}{4}",
                flagTipoParticula, EnergiaCorteEletrons.ToString() + ".", EnergiaCorteFotons.ToString() + ".",
                QualaLor.CStringMistas.ToStringNumericaLinguaInglesa(PesoRadiacao, QualaLor.CStringMistas.StrFn(2)),
                "    5.    5.    5.    5. 0.60 0.70 0.25 0.48 0.38 35.0");

            string sOutputResults = comboBoxMCEs.Text;
            // The "AP" override for source 1 under models 2 to 4 is applied in the branches below.
            string flagTipFonte = flagFonteSelecionada.ToString();

            string sLinha130 = "RESULTS IN FILE          :{0}_{1}_{2}";

            // Models 0, 1 and 5 write the file with empty title lines; any index outside 0 to 5
            // returns without saving.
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

            // The minimum is both the first ladder entry and the step between candidates; the
            // maximum closes the ladder.
            int nPartesHistoria = QualaLor.CConverteWPF.ToIntStringNumericaNotacaoCientifica(textBoxNHistoriasMin);
            int nPartesMaxHistoria = QualaLor.CConverteWPF.ToIntStringNumericaNotacaoCientifica(textBoxNHistoriasMax);
            List<int> lstPartesHistoria = new List<int>() { nPartesHistoria };
            // Candidates start at twice the minimum and grow by the minimum while below the
            // maximum. A candidate is kept only when StrRemoveZerosDireita returns a single
            // character, so not every multiple is listed. The maximum is appended last, so a
            // maximum at or below the minimum gives just [min, max].
            int somador = nPartesHistoria + nPartesHistoria;
            string tempString;
            while(somador < nPartesMaxHistoria)
            {
                tempString = QualaLor.CStringMistas.StrRemoveZerosDireita(somador);
                if (tempString.Length == 1)
                    lstPartesHistoria.Add(somador);
                somador += nPartesHistoria;
            }
            lstPartesHistoria.Add(nPartesMaxHistoria);

            int iDivisorPeriodo;
            string strIndiceArquivoSaidaFinal;

            for (int a = 0; a < NumerosMaterial; ++a)
            {
                clistMC.Add(sLinha4);
                clistMC.Add(sLinha5);
                // Spreads the runs evenly over the candidates, first run at the minimum and last
                // at the maximum; with 3 runs and 11 candidates the indexes are 0, 5 and 10. One
                // run uses the minimum.
                iDivisorPeriodo = lstPartesHistoria[NumerosMaterial > 1 ? a * (lstPartesHistoria.Count - 1) / (NumerosMaterial - 1) : 0];
                // "E0" yields one digit and a three-digit exponent, so 5000 gives "5E+003".
                // Removing three characters from index 2 drops "+00" and leaves "5E3", the middle
                // part of the results-file name.
                strIndiceArquivoSaidaFinal = iDivisorPeriodo.ToString("E0").Remove(2, 3);
                // The run's history count fills the NTIM field, so runs differ only there and in
                // the results-file name.
                string sLinha6Inteiro = string.Format(sLinha6, iDivisorPeriodo, flagFonteSelecionada, flagNEspectro, sEnergia, flagOrgaoFonteDI, sLinha7);
                clistMC.Add(sLinha6Inteiro);
                clistMC.Add(sLinha9);
                string sOutputResults130 = string.Format(sLinha130, sOutputResults, strIndiceArquivoSaidaFinal, flagTipFonte); 
                clistMC.Add(sOutputResults130);
                clistMC.Add(string.Empty);
            }

            // The destination path comes from a save dialog limited to the EGSINP format.
            string strNomeCompletoArquivoSaida = QualaLor.CStringWF.ObtemNomeCompletoArquivoTexto_Save(QualaLor.EnumTextFormat.cPorcoEGSINP, "Salvar Arquivo EGSINP como...");

            StreamWriter sw = QualaLor.CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaida);

            for (int i = 0; i < clistMC.Count; ++i)
                sw.WriteLine(clistMC[i]);

            // The writer is flushed and closed only after every line is written.
            sw.Flush();
            sw.Close();

            MessageBoxResult mbrResposta = MessageBox.Show(
                string.Format("O arquivo {0} foi salvo.\nDeseja Fechar o Aplicativo?",
                strNomeCompletoArquivoSaida), QualaLor.CControlesWPF.strMensagemBoxFim, MessageBoxButton.YesNo);
            // Yes closes this and the main window; No keeps the form open for another file.
            if (mbrResposta == MessageBoxResult.Yes) QualaLor.CControlesWPF.FechaJanelasSecundariaEPrincipalWPF(this);
        }

        private void MenuItemContextMenu_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                // Tag decides the action: the window always closes, and Tag 1 additionally shuts
                // down the application.
                int nMenuItem = Convert.ToInt32((sender as MenuItem).Tag);
                Close();
                if (nMenuItem == 1) Application.Current.Shutdown();
            }
        }
    }
}
