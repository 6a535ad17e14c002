using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.IO;
using QualaLor;
using ArquivosDeDados;

namespace BABY
{
    public partial class Input_E_DE : Window
    {
        private int

            flagMCESelecionado,
            flagFonteSelecionada,
            flagTipoParticula = 0,
            flagNEspectro = 0,
            flagOrgaoFonteDI = 0;

        private double

            RaioFontePlanar = 2000.0,

            Rendimento = 1,

            EnergiaCorteEletrons = 20, // Valor default
            EnergiaCorteFotons = 2, // Valor default

            PesoRadiacao = 1;
        private Point3D ptr3dVoxelFantoma = new Point3D(0.120, 0.120, 0.120); 

        private bool bDesenhar;
        
        //-----------------------------------------------------------------------------------------------------
        public Input_E_DE()
        {
            // Sets the flag only after InitializeComponent, so selection events raised while the
            // XAML loads do nothing, since every handler checks bDesenhar first.
            InitializeComponent();

            bDesenhar = true;
        }
        //-----------------------------------------------------------------------------------------------------
        private void comboBoxMCEs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // bDesenhar is false during InitializeComponent, so selection changes raised while the
            // XAML loads are ignored.
            if (bDesenhar)
            {
                ComboBoxItem comboBoxItemSelecionado = (sender as System.Windows.Controls.ComboBox).SelectedItem as System.Windows.Controls.ComboBoxItem;
                
                // The item's index is the selector for the target code: 0 EGSnrc, 1 PENELOPE, 2
                // MSTAR3, 3 DOSCALC. buttonCalcular_Click branches on this value, so reordering
                // the ComboBox items changes which format is written.
                for (int i = 0; i < comboBoxMCEs.Items.Count; ++i)
                    if (comboBoxItemSelecionado == comboBoxMCEs.Items[i])
                    {
                        // Itens da 'ComboBoxMCEs':
                        // [0] = 'Input-File: EGSnrc'
                        // [1] = 'Input-File: PENELOPE'
                        // [2] = 'Input-File: MSTAR3(EGSnrc-CPP)'
                        // [3] = 'Output-File: DOSCALC'
                        flagMCESelecionado = i;

                        // Itens da 'ComboBoxFontes':
                        // [0] = 'Whole Body Exterior'

                        // Ativa e/ou desativa 'buttonCalcular'
                        //
                        // 1) 'true'? Ativa 'buttonCalcular'
                        if (comboBoxFontes.Text != String.Empty && !buttonCalcular.IsEnabled)
                            buttonCalcular.IsEnabled = true;
                        else
                        {
                            // Não tem nenhuma outra Expressão Condicional do tipo 'else'
                            //
                            // 2) 'true'? NÃO desativa 'buttonCalcular'
                        }
                        
                        // The items are distinct objects, so the first match is the only match.
                        break;
                    }

                // Setup do Focus
                textBoxListaEnergias.Focus();
            }
        }
        //-----------------------------------------------------------------------------------------------------
        private void comboBoxFontes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (bDesenhar)
            {
                ComboBoxItem comboBoxItemSelecionado = (sender as System.Windows.Controls.ComboBox).SelectedItem as System.Windows.Controls.ComboBoxItem;


                // Fonte: ParallelBeamAP
                if (comboBoxItemSelecionado == comboBoxFontes.Items[0])
                {
                    // IGE is written as this value in every block, so it must stay 1 for the
                    // parallel-beam AP source. It also selects the AP source line and the "AP"
                    // file suffix.
                    flagFonteSelecionada = 1;

                    if (flagMCESelecionado == 2) // 'Input-File: MSTAR3(EGSnrc-CPP)'
                    {
                        // The defaults are written with the current culture's decimal mark, so they
                        // parse back under any culture. The output later swaps comma for
                        // point.
                        this.textBoxXS.Text = (28.80).ToString(CString.strF2);
                        this.textBoxYS.Text = (-10000.00).ToString(CString.strF2);
                        this.textBoxZS.Text = (87.84).ToString(CString.strF2);
                        this.textBoxFW.Text = (57.60).ToString(CString.strF2);
                        this.textBoxFH.Text = (175.68).ToString(CString.strF2);
                    }


                    // Ativa e/ou desativa 'buttonCalcular'
                    //
                    // 1) 'true'? Ativa 'buttonCalcular'
                    if (comboBoxMCEs.Text != String.Empty && !buttonCalcular.IsEnabled)
                    {
                        // The button is enabled once and never disabled. The only guard before the
                        // Click handler is that both combos hold a selection.
                        buttonCalcular.IsEnabled = true;

                        // Setup do Focus
                        textBoxNHistorias.Focus();
                    }
                        
                    else
                    {
                        // Não tem nenhuma outra Expressão Condicional do tipo 'else'
                        //
                        // 2) 'true'? NÃO desativa 'buttonCalcular'
                    }
                }

                // Não tem nenhuma outra Condição 'if' pois é um 'comboBox' e só tem uma possível Expressão Condicional ('if' E 'else' de 1 item cada)
                else
                    return;
            }
        }
        //-----------------------------------------------------------------------------------------------------
        private void buttonCalcular_Click(object sender, RoutedEventArgs e)
        {
            // Stays empty unless MSTAR3 is chosen, and an empty line is still written as the first
            // line of the file.
            string strHeader = String.Empty; // Só vai preenchido na versão 'MSTAR'
            string strPartName = "micro"; //  Micro = Fantoma Voxelizado | Macro = Geometria da Parede
            // Each size becomes two decimals with a point separator, right-aligned in 6 columns,
            // e.g. 0.120 becomes "  0.12".
            string strMacroVoxDimensTexto = String.Format("MACRO VOXEL DIMENS.  [cm]:{0,6}{1,6}{2,6}", ptr3dVoxelFantoma.X.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto),
                                                                                                        ptr3dVoxelFantoma.Y.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto),
                                                                                                        ptr3dVoxelFantoma.Z.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto));
            
            // strHistoryNumbers
            List<int> lstintHistoryNumbers = CConverte.ToListInt(textBoxListaEnergias.Text, CString.cEspacoBranco);
            // The list is read from the "Energias" box, but its values go into the EIN column, one
            // block per entry. Zero entries write the header with count 0 and no blocks.
            int iTamanhoLista = lstintHistoryNumbers.Count;
            // The block count is right-aligned in 4 columns, so it must match the number of blocks
            // the loop below writes.
            string strTamanhoLista = String.Format("{0,4}", iTamanhoLista);

            string strPartSourceInLine = String.Empty; // São 2 linhas de comentários = valores dos paramnteros das fontes // Itens da 'GridSource'
            string strPartSourceOutLine = "XS,YS,ZS,FW,FH,RQ,YIQ    :{0,10}{1,10}{2,10}{3,10}{4,10}{5,10}{6,10}";
            double dXS, dYS, dZS, dFW, dFH;
            if (!double.TryParse(this.textBoxXS.Text, out dXS) || !double.TryParse(this.textBoxYS.Text, out dYS) ||
                !double.TryParse(this.textBoxZS.Text, out dZS) || !double.TryParse(this.textBoxFW.Text, out dFW) ||
                !double.TryParse(this.textBoxFH.Text, out dFH))
            {
                MessageBox.Show("Preencha os campos XS, YS, ZS, FW e FH com valores numéricos.");
                return;
            }
            // Each field is parsed with the current culture, then forced to a point decimal. Empty
            // or non-numeric text is reported and nothing is written.
            string strPartSourceInText = String.Format(strPartSourceOutLine, dXS.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto), // Exemplo de como o GEM faz: 'xsource = 48 cm'
                                                                             dYS.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto), // Exemplo de como o GEM faz: 'ysource = 14.8 m => converte para 'cm' -> 1480.00'
                                                                             dZS.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto), // Exemplo de como o GEM faz: 'ysource = 1.10 m => converte para 'cm' -> 110.00'
                                                                             dFW.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto), // GEM não guarda esse valor e nem usa no código
                                                                             dFH.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto), // GEM não guarda esse valor e nem usa no código
                                                                             RaioFontePlanar.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto), // Muda conforme o tipo de fonte // Exemplo de como o GEM faz: 'rquery = 10 m = 1000 cm'
                                                                             Rendimento.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto)); // Rendimento da fonte (Lembra: não é intensidade !!!) // (valor sendo passado tal como está no GEM)

            // NTIM is truncated toward zero, e.g. "1,5E6" gives 1500000 under a comma culture. The
            // same value is used in every block.
            int iNTIM = (int) System.Convert.ToDouble(this.textBoxNHistorias.Text);
            string strPartGlobalsInLine = "NTIM,IGE,NSPEC,EIN,NG,NUM:{0,10}{1,4}{2,4}{3,8}{4,4}{5}"; // 5 2 0 6.66E-2 4 0 ---- { 5.2074e-2 | 3.8686e-1 | 1.1915e+0 }
            string strPartGlobalsInText = String.Empty; 
            // This fixed group is appended after NG as the last field of the globals line.
            string strPartGlobalsVoxelText = "   8   3   8   1   0   1   0   0   1"; 

            string strPartLTMInLine = "IQ,ECT,PCT,WT,EC6,7,10,11:{0,4}{1,6}{2,6}{3,6}{4}";
            // The cut-offs are written as integer text plus a trailing point, e.g. 20 gives "20.".
            // A fractional value would give "20.5.".
            string strParticleCutInEnergysEletronsString = EnergiaCorteEletrons.ToString() + ".";
            string strParticleCutInEnergyFotonsString = EnergiaCorteFotons.ToString() + ".";
            string strPhysicsValues = "    5.    5.    5.    5. 0.60 0.70 0.25 0.48 0.38 35.0";
            string strPartLTMInText = String.Format(strPartLTMInLine, flagTipoParticula,
                                                                      strParticleCutInEnergysEletronsString,
                                                                      strParticleCutInEnergyFotonsString,
                                                                      PesoRadiacao.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto),
                                                                      strPhysicsValues);

            string strMCESelecionado = comboBoxMCEs.Text;
            // "E0" gives e.g. "1E+006" for 1000000. Remove(2,3) drops "+00", leaving "1E6". This
            // assumes a positive exponent of three digits with two leading zeros.
            string strParameterExtra = iNTIM.ToString("E0").Remove(2, 3);
            string strCommentsInLine = "RESULTS IN FILE          :{0}_{1}_{2}"; // Na verdade são 2 linhas de comentários
            string strCommentsInText = String.Empty; // Na verdade são 2 linhas de comentários
            string strPartBABYText = String.Empty;

            // Only MSTAR3 fills the header and the source line. The other choices still write a
            // file, with those lines empty and the name "expo_E_.egsinp".
            if (flagMCESelecionado == 0) // 'Input-File: EGSnrc'
            { }
            else if (flagMCESelecionado == 1) // 'Input-File: PENELOPE'
            { }
            else if (flagMCESelecionado == 2) // 'Input-File: MSTAR3(EGSnrc-CPP)'
            {
                strHeader = "DATA INPUT FOR EGSnrc/MSTA3_MICR0160 CODE FOR INTERNAL/EXTERNAL WHOLE BODY EXPOSURES";

                // Without the source flag, strPartBABYText stays empty and the file name loses its
                // suffix.
                if (flagFonteSelecionada == 1)
                {
                    strPartSourceInLine = "WHOLE BODY EXPOSURE WITH AN EXTERNAL PARALLEL BEAM AP";
                    strPartBABYText = "AP";
                }
            }
            else if (flagMCESelecionado == 3) // 'Output-File: DOSCALC'
            { }
            else
                return; // trava a simulação

            // Fixed file layout: header, part name, voxel dimensions, block count, then the
            // blocks.
            List<string> lstStrResultado = new List<string>();
            lstStrResultado.Add(strHeader); // [0] = Só vai preenchido na versão 'MSTAR'
            lstStrResultado.Add(strPartName); // [1]
            lstStrResultado.Add(strMacroVoxDimensTexto); // [2]
            lstStrResultado.Add(strTamanhoLista); // [3]

            // Each block has the same five lines. Only the EIN field differs, taken from the list
            // entry.
            for (int i = 0; i < iTamanhoLista; ++i)
            {
                // ----------------------------------------
                // strPartSourceInText: 'WHOLE BODY EXPOSURE WITH AN EXTERNAL...', 'XS,YS,ZS,FW,FH,RQ,YIQ    ...'
                lstStrResultado.Add(strPartSourceInLine);
                // The source line and values are built once and are the same for every block.
                lstStrResultado.Add(strPartSourceInText);

                // ----------------------------------------
                // 'NPHANT   8 NPRA8  87 NPHPW  84 NPWPW  30 NPHW3 445 NPHVX  66 NPWVX  44 NPXVXM  41'  --->  file 'data3_encore_160.geo'

                // strHistoryNumbersString // (exemplo) = (3.000E3 ; 6.9E5 ; 1.1E7) (para serem simulação de cada Energia)
                string strParticlesNumberOnEachFileString = String.Format("{0,7}.", lstintHistoryNumbers[i]);

                // strPartGlobalsInText // (exemplo) = ' 8   3   8   1   0   1   0   0   1'
                strPartGlobalsInLine = "NTIM,IGE,NSPEC,EIN,NG,NUM:{0,10}{1,4}{2,4}{3,8}{4,4}{5}";
                // Columns: NTIM width 10, IGE 4, NSPEC 4, EIN 8 (e.g. 100 gives "   100."), NG 4,
                // then the fixed voxel group.
                strPartGlobalsInText = String.Format(strPartGlobalsInLine, iNTIM, flagFonteSelecionada, flagNEspectro, strParticlesNumberOnEachFileString, flagOrgaoFonteDI, strPartGlobalsVoxelText);
                lstStrResultado.Add(strPartGlobalsInText);

                // ----------------------------------------
                // strPartLTMInText // (exemplo) = SPEC  0 0 0 0 0 0 0\n ECT    .20 .20
                lstStrResultado.Add(strPartLTMInText);

                // ----------------------------------------
                strCommentsInText = String.Format(strCommentsInLine, strMCESelecionado, strParameterExtra, strPartBABYText);
                // The result tag is the same for every block, since neither the combo text, the
                // NTIM exponent nor the suffix changes per entry.
                lstStrResultado.Add(strCommentsInText);

                // Separador entre as simulações DE CADA FICHEIRO
                lstStrResultado.Add(String.Empty);
            }

            // ----------------------------------------
            string strNomeFicheiro = String.Format("expo_E_{0}.egsinp", strPartBABYText);
            // A relative path resolves against the current working directory, and FileMode.Create
            // overwrites any file of the same name.
            FileStream fileStreamSave = new FileStream(strNomeFicheiro, FileMode.Create, FileAccess.Write);
            StreamWriter streamWriterSave = new StreamWriter(fileStreamSave);

            for (int i = 0; i < lstStrResultado.Count; ++i)
                streamWriterSave.WriteLine(lstStrResultado[i]);
            // Closing the writer also closes the FileStream, so the later Close has no further
            // effect. An exception before this point leaves the handle open.
            streamWriterSave.Flush();
            streamWriterSave.Close();
            fileStreamSave.Close();

            // Ativa a opção de fechar a aplicação
            MessageBoxResult messageBoxResult = MessageBox.Show(String.Format("O arquivo {0} foi salvo na mesma pasta do executável.\nDeseja Fechar o Aplicativo?", strNomeFicheiro), CControles.strMensagemBoxFim, MessageBoxButton.YesNo);
            // Closing is offered only after the file is written.
            if (messageBoxResult == MessageBoxResult.Yes)
                CControles.FechaJanelasSecundariaEPrincipalWPF(this);
        }
        //-----------------------------------------------------------------------------------------------------
    }
}
