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
    public partial class Input_N_DE : Window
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

            Energia = 100, // Valor default

            EnergiaCorteEletrons = 20, // Valor default
            EnergiaCorteFotons = 2, // Valor default

            PesoRadiacao = 1;
        private Point3D ptr3dVoxelFantoma = new Point3D(0.120, 0.120, 0.120);

        private bool bDesenhar;
        
        //-----------------------------------------------------------------------------------------------------
        public Input_N_DE()
        {
            // The flag is set after InitializeComponent so the selection handlers skip events
            // raised during XAML loading.
            InitializeComponent();

            bDesenhar = true;
        }
        //-----------------------------------------------------------------------------------------------------
        private void comboBoxMCEs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Handlers act only after construction has finished, when bDesenhar is set.
            if (bDesenhar)
            {
                ComboBoxItem comboBoxItemSelecionado = (sender as System.Windows.Controls.ComboBox).SelectedItem as System.Windows.Controls.ComboBoxItem;

                // The index selects the output format used in buttonCalcular_Click, so the XAML
                // item order must stay as listed.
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

                        // Only one item can equal the selected object.
                        break;
                    }

                // Setup do Focus
                textBoxNSimulacoes.Focus();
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
                    // Used as IGE in every block and as the condition for the AP source text and
                    // file suffix.
                    flagFonteSelecionada = 1;

                    // The default geometry is filled in only if MSTAR3 is already selected.
                    // Selecting in the other order leaves the fields for the user.
                    if (flagMCESelecionado == 2) // 'Input-File: MSTAR3(EGSnrc-CPP)'
                    {
                        // Values are written in the current culture so they parse back. The
                        // point is restored when the output is built.
                        this.textBoxXS.Text = 28.80.ToString(CString.strF2);
                        this.textBoxYS.Text = (-10000.00).ToString(CString.strF2);
                        this.textBoxZS.Text = 87.84.ToString(CString.strF2);
                        this.textBoxFW.Text = 57.60.ToString(CString.strF2);
                        this.textBoxFH.Text = 175.68.ToString(CString.strF2);
                    }


                    // Ativa e/ou desativa 'buttonCalcular'
                    //
                    // 1) 'true'? Ativa 'buttonCalcular'
                    if (comboBoxMCEs.Text != String.Empty && !buttonCalcular.IsEnabled)
                    {
                        // Once enabled, the button stays enabled while the window is open.
                        buttonCalcular.IsEnabled = true;

                        // Setup do Focus
                        textBoxXS.Focus();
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
            if (!CControles.ChecaTextBoxPreenchida(this.gridDadosSimulacoes))
            {
                MessageBox.Show("Preencha todas as TextBox!");
                textBoxNSimulacoes.Focus();
                return;
            }

            string strHeader = String.Empty; // Só vai preenchido na versão 'MSTAR'
            string strPartName = "micro"; //  Micro = Fantoma Voxelizado | Macro = Geometria da Parede
            string strMacroVoxDimensTexto = String.Format("MACRO VOXEL DIMENS.  [cm]:{0,6}{1,6}{2,6}", ptr3dVoxelFantoma.X.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto),
                                                                                                        ptr3dVoxelFantoma.Y.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto),
                                                                                                        ptr3dVoxelFantoma.Z.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto));
            
            // iTamanhoSimulacoesN
            int iTamanhoSimulacoesN = System.Convert.ToInt32(this.textBoxNSimulacoes.Text);
            // The count line uses the raw text, e.g. " 3" for "3". Leading zeros or spaces pass
            // through unchanged even though the parsed integer drives the loop.
            string strTamanhoLista = String.Format("{0,4}", this.textBoxNSimulacoes.Text);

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
            string strPartSourceInText = String.Format(strPartSourceOutLine, dXS.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto), // Exemplo de como o GEM faz: 'xsource = 48 cm'
                                                                             dYS.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto), // Exemplo de como o GEM faz: 'ysource = 14.8 m => converte para 'cm' -> 1480.00'
                                                                             dZS.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto), // Exemplo de como o GEM faz: 'ysource = 1.10 m => converte para 'cm' -> 110.00'
                                                                             dFW.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto), // GEM não guarda esse valor e nem usa no código
                                                                             dFH.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto), // GEM não guarda esse valor e nem usa no código
                                                                             RaioFontePlanar.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto), // Muda conforme o tipo de fonte // Exemplo de como o GEM faz: 'rquery = 10 m = 1000 cm'
                                                                             Rendimento.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto)); // Rendimento da fonte (Lembra: não é intensidade !!!) // (valor sendo passado tal como está no GEM)

            string strPartGlobalsInLine = "NTIM,IGE,NSPEC,EIN,NG,NUM:{0,10}{1,4}{2,4}{3,8}{4,4}{5}"; // 5 2 0 6.66E-2 4 0 ---- { 5.2074e-2 | 3.8686e-1 | 1.1915e+0 }
            // Every block gets the same energy, e.g. 100 gives "100.". Only the history count
            // varies between blocks.
            string strPartGlobalsEnergyText = Energia.ToString() + "."; 
            string strPartGlobalsVoxelText = "   8   3   8   1   0   1   0   0   1"; 
            string strPartGlobalsInText = String.Empty; 

            string strPartLTMInLine = "IQ,ECT,PCT,WT,EC6,7,10,11:{0,4}{1,6}{2,6}{3,6}{4}";
            string strParticleCutInEnergysEletronsString = EnergiaCorteEletrons.ToString() + ".";
            string strParticleCutInEnergyFotonsString = EnergiaCorteFotons.ToString() + ".";
            string strPhysicsValues = "    5.    5.    5.    5. 0.60 0.70 0.25 0.48 0.38 35.0";
            string strPartLTMInText = String.Format(strPartLTMInLine, flagTipoParticula,
                                                                      strParticleCutInEnergysEletronsString,
                                                                      strParticleCutInEnergyFotonsString,
                                                                      PesoRadiacao.ToString(CString.strF2).Replace(CString.cVirgula, CString.cPonto),
                                                                      strPhysicsValues);

            string strMCESelecionado = comboBoxMCEs.Text;
            // Replaced in each block by the short exponent form of that block's history count.
            string strParameterExtra = String.Empty;
            string strCommentsInLine = "RESULTS IN FILE          :{0}_{1}_{2}"; // Na verdade são 2 linhas de comentários
            string strCommentsInText = String.Empty; // Na verdade são 2 linhas de comentários
            string strPartBABYText = String.Empty;

            if (flagMCESelecionado == 0) // 'Input-File: EGSnrc'
            { }
            else if (flagMCESelecionado == 1) // 'Input-File: PENELOPE'
            { }
            else if (flagMCESelecionado == 2) // 'Input-File: MSTAR3(EGSnrc-CPP)'
            {
                // The source description is written only for MSTAR3 with the AP source. Other
                // choices give empty lines and "expo_N_.egsinp".
                strHeader = "DATA INPUT FOR EGSnrc/MSTA3_MICR0160 CODE FOR INTERNAL/EXTERNAL WHOLE BODY EXPOSURES";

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

            // Layout: header, part name, voxel dimensions, block count, then one block per
            // simulation.
            List<string> lstStrResultado = new List<string>();
            lstStrResultado.Add(strHeader); // [0] = Só vai preenchido na versão 'MSTAR'
            lstStrResultado.Add(strPartName); // [1]
            lstStrResultado.Add(strMacroVoxDimensTexto); // [2]
            lstStrResultado.Add(strTamanhoLista); // [3]

            // NUM: (exemplo) = (3.000E3 ; 6.9E5 ; 1.1E7)
            //
            // Exemplo:
            // Input-File: 'num_min = 10 // num_max = 1000'.
            // Max_simulações = 3
            int iNumHistoriasEmCadaSimulacao_min = (int) System.Convert.ToDouble(this.textBoxNHistoriasMin.Text);
            // Both bounds are truncated to int. The step between candidates equals min, so
            // candidates are generated only for a positive min.
            int iNumHistoriasEmCadaSimulacao_max = (int) System.Convert.ToDouble(this.textBoxNHistoriasMax.Text);
            List<int> lstNumHistoriasOutput = new List<int>();                               
                                                                                            
            // Only multiples of min below max are kept, and only those with one significant digit
            // after StrRemoveZerosDireita removes trailing zeros. For min=10, max=1000 this keeps
            // 10,20,…,90,100,200,…,900.
            for (int j = iNumHistoriasEmCadaSimulacao_min; iNumHistoriasEmCadaSimulacao_min > 0 && j < iNumHistoriasEmCadaSimulacao_max; j += iNumHistoriasEmCadaSimulacao_min)
            {
                string strNumeroAtualString = CString.StrRemoveZerosDireita(j.ToString());
                if (strNumeroAtualString.Length == 1)
                    lstNumHistoriasOutput.Add(j);
            }
            // Max is always the last candidate, so the list is never empty, even when min is not
            // less than max.
            lstNumHistoriasOutput.Add(iNumHistoriasEmCadaSimulacao_max); // Bota o valor máximo como o último de todos


            // With N=3 and the 19-entry list above, the indices are 0, 9, 18, giving 10, 100 and
            // 1000. N=1 uses the first entry, and N larger than the list count repeats entries.
            for (int i = 0; i < iTamanhoSimulacoesN; ++i)  
            {
                // ----------------------------------------
                // strPartSourceInText: 'WHOLE BODY EXPOSURE WITH AN EXTERNAL...', 'XS,YS,ZS,FW,FH,RQ,YIQ    ...'
                lstStrResultado.Add(strPartSourceInLine);
                lstStrResultado.Add(strPartSourceInText);

                // ----------------------------------------
                // 'NPHANT   8 NPRA8  87 NPHPW  84 NPWPW  30 NPHW3 445 NPHVX  66 NPWVX  44 NPXVXM  41'  --->  file 'data3_encore_160.geo'


                int iNumHistoriasEmCadaSimulacao = lstNumHistoriasOutput[(i * (lstNumHistoriasOutput.Count - 1)) / Math.Max(iTamanhoSimulacoesN - 1, 1)];
                // Gives the short exponent tag, e.g. 1000 gives "1E+003", which becomes "1E3".
                // This assumes a three-digit exponent with two leading zeros.
                strParameterExtra = iNumHistoriasEmCadaSimulacao.ToString("E0").Remove(2, 3);

                // strPartGlobalsInText // (exemplo) = ' 8   3   8   1   0   1   0   0   1'
                strPartGlobalsInLine = "NTIM,IGE,NSPEC,EIN,NG,NUM:{0,10}{1,4}{2,4}{3,8}{4,4}{5}";
                // The history count goes in the NTIM column (width 10) and the fixed energy in EIN
                // (width 8).
                strPartGlobalsInText = String.Format(strPartGlobalsInLine, iNumHistoriasEmCadaSimulacao, flagFonteSelecionada, flagNEspectro, strPartGlobalsEnergyText, flagOrgaoFonteDI, strPartGlobalsVoxelText);
                lstStrResultado.Add(strPartGlobalsInText);

                // ----------------------------------------
                // strPartLTMInText // (exemplo) = SPEC  0 0 0 0 0 0 0\n ECT    .20 .20
                lstStrResultado.Add(strPartLTMInText);

                // ----------------------------------------
                strCommentsInText = String.Format(strCommentsInLine, strMCESelecionado, strParameterExtra, strPartBABYText);
                // The tag changes per block through strParameterExtra, so blocks with different
                // history counts get different result names.
                lstStrResultado.Add(strCommentsInText);

                // Separador entre as simulações DE CADA FICHEIRO
                lstStrResultado.Add(String.Empty);
            }

            // ----------------------------------------
            string strNomeFicheiro = String.Format("expo_N_{0}.egsinp", strPartBABYText);
            // The file goes to the current working directory and replaces any existing file of
            // that name.
            FileStream fileStreamSave = new FileStream(strNomeFicheiro, FileMode.Create, FileAccess.Write);
            StreamWriter streamWriterSave = new StreamWriter(fileStreamSave);

            for (int i = 0; i < lstStrResultado.Count; ++i)
                streamWriterSave.WriteLine(lstStrResultado[i]);
            streamWriterSave.Flush();
            // Closing the writer also closes the underlying stream, so fileStreamSave.Close has no
            // further effect.
            streamWriterSave.Close();
            fileStreamSave.Close();

            // Ativa a opção de fechar a aplicação
            MessageBoxResult messageBoxResult = MessageBox.Show(String.Format("O arquivo {0} foi salvo na mesma pasta do executável.\nDeseja Fechar o Aplicativo?", strNomeFicheiro), CControles.strMensagemBoxFim, MessageBoxButton.YesNo);
            // Closing is offered only after the file has been fully written.
            if (messageBoxResult == MessageBoxResult.Yes)
                CControles.FechaJanelasSecundariaEPrincipalWPF(this);
        }
        //-----------------------------------------------------------------------------------------------------
    }
}
