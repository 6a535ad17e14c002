using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using QualaLor;
using Legend = System.Windows.Forms.DataVisualization.Charting.Legend;

namespace MonteCarlo
{
    /// <summary>
    /// Window that tabulates DAA per organ by position along one direction from the prostate and
    /// plots the checked organs. The direction is asked for before the window shows.
    /// </summary>
    public class PosicaoVOI_Dose : CForm
    {
        // Variáveis globails.
        readonly int NOrgaosMaxVisualizacao = 12;
        /// <summary>
        /// vtrSomaDAA[i] is the DAA sum of organ i of listStrNomesOrgaosTabela.
        /// </summary>
        private double[] vtrSomaDAA;
        /// <summary>
        /// vtrPosicao[i] is the position of row i + 1 of listaTabela.
        /// </summary>
        private double[] vtrPosicao;
        readonly CDados cdados = new CDados();
        private readonly string strNMaxGraficos;
        private readonly string strChaveInicioBloco;
        // O termo FIM é o termo CARTILAGE.
        private readonly string strChaveFimBloco;
        // Procuridado do posição (x ou Z) numéricas.
        private readonly string strChavePosicao;
        private readonly string strComplementarPosicao;
        // Para tirar  o "Tabela e" da legenda do gráfico.
        private readonly string strLegendaGraficos;
        // Para uso em STRPosição, passado strPOSIÇÃƉO como "out" do método STRPosição().
        private readonly string strPosicao;
        private string[] strsNomesColunas;
        // Saída do método ArrayList Tabela (posiçgão (arrayList[0]) + órgãos + DAA).
        private ArrayList listaTabela;
        // Para conter o nome dos orgão-tecido da região da próstata.
        private readonly CListString listStrNomesOrgaosRegiaoProstata;
        // Para conter o nome dos orgãos-tecido obtido dos dados de dose. Saída de ObtemSubSortedList_Posicao.
        private CListString listStrNomesOrgaosTabela;
        private readonly SortedList<double, List<CSzs2D>> sortedList_Posicao_ListCSz2DNomeDAA;
        readonly Color[] vtCoresGraficos;

        // Esses nomes estão associados ao Design da Forma para InicalizaionComponent().
        private System.Windows.Forms.GroupBox groupBoxXY0;
        private System.Windows.Forms.Label labelDX;
        private System.Windows.Forms.TextBox textBoxDX;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartDAA_Posicao;
        private System.Windows.Forms.Label labelDXMenor;
        private System.Windows.Forms.TextBox textBoxDXMenor;
        private System.Windows.Forms.DataGrid dataGridEntrada;
        private System.Windows.Forms.GroupBox groupBoxOrgaosVisualizacao;
        private System.Windows.Forms.Button buttonAtualizar;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxSomaDAALimite;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// The Maximum of 12 set in InitializeComponent matches NOrgaosMaxVisualizacao; change both
        /// together.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownNGraficos;
        private System.ComponentModel.IContainer components = null;

        public PosicaoVOI_Dose(System.Drawing.Icon icone, EnumTipoColecaoRadioButton enumTipoColecaoRadio, char cSepadorInglesPortugues, CListString listStrNomesOrgaosInglesPortuguesICRP103_RegiaoProstata)
        {
            InitializeComponent();
            this.Icon = icone;

            ColecaoRadioButton cRadioSentidos = new ColecaoRadioButton(this.Icon, "Escolha um sentido de partida (sistema de orientação dos MCEs do TALDAVIO)", enumTipoColecaoRadio);
            cRadioSentidos.ShowDialog();
            // When the dialog is not confirmed, none of the fields below is set, and the window
            // opens with no data.
            if (cRadioSentidos.bCalcular)
            {
                // The order is a contract with STRPosicaoComplemento. Index 0 is the default X
                // negative and indexes 1 to 5 are tested by position, so Z+ must stay before Z-.
                CListString listStrChavesSentidos = new CListString
                {
                    "X-IProstata", "X+IProstata", "Y-IProstata", "Y+IProstata", "Z+IProstata", "Z-IProstata"
                };
                strChaveInicioBloco = ColecaoRadioButton.ObtemChaveAssociadaAoBotaoRadioSelecionado(cRadioSentidos.strLegendaRadioButton, listStrChavesSentidos);
                strComplementarPosicao = STRPosicaoComplemento(strChaveInicioBloco, listStrChavesSentidos, out strPosicao);
                this.Text += strComplementarPosicao;
                // The chart title is the window title without "Tabela e ".
                strLegendaGraficos = CStringWF.StrSubtracao(this.Text, "Tabela e ");

                // Obtem uma subCDados_Posicao a partir da CDados_VOI_Prostata.dat.
                strChaveFimBloco = "CARTILAGE";
                CListString listStrCDados_Posicao = cdados.listStrCDados_VOI_Prostata.ObtemSubLista(strChaveInicioBloco, strChaveFimBloco);
                // The field changes meaning here. The direction key was only needed to cut its
                // block out of the data. The search inside that block runs from EYES to CARTILAGE.
                // Being readonly, the field can only be reassigned in the constructor.
                strChaveInicioBloco = "EYES";
                strChavePosicao = "COORDINATE";
                sortedList_Posicao_ListCSz2DNomeDAA = listStrCDados_Posicao.ObtemSubLista_Posicao(strChaveInicioBloco, strChaveFimBloco, strChavePosicao, cSepadorInglesPortugues, listStrNomesOrgaosInglesPortuguesICRP103_RegiaoProstata);

                // Extrai apenas os nomes dos órgãos em português.
                listStrNomesOrgaosRegiaoProstata = listStrNomesOrgaosInglesPortuguesICRP103_RegiaoProstata.ObtemNomesOrgaosPortugues(cSepadorInglesPortugues);

                this.ContextMenuStrip = CControlesWF.AdicionaMenuDeContexto_Pt(new bool[] { true, false, true, true, true, true }, MenuContextoToolStripMenuItem_Click);

                strNMaxGraficos = string.Format("Marque, no máximo, {0} órgãos / tecidos!!!", NOrgaosMaxVisualizacao);
                vtCoresGraficos = VTVinteCoresSolidas();
            }
        }

        private void MenuContextoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SalvarImagemJanelaOuFechar(chartDAA_Posicao, EnumImageFormat.Tiff, FormStartPosition.CenterScreen, sender);
        }

        private void CheckBok_CheckedChanged(object sender, EventArgs e)
        {
            // The count already includes the box that just changed.
            int NOrgaosVis = NOrgaosVisualizacao(groupBoxOrgaosVisualizacao.Controls);
            if (NOrgaosVis <= NOrgaosMaxVisualizacao)
            {
                // This field stays null when the direction dialog was not confirmed in the
                // constructor.
                if (sortedList_Posicao_ListCSz2DNomeDAA != null)
                    AtualizaChart();
            }
            else
            {
                MessageBox.Show(strNMaxGraficos);
                // No evento handler, o sender é um objeto CheckBox.
                if (sender is CheckBox c)
                    if (c.Checked == true)
                        c.Checked = false; // Para surgir desabilitado apenas se já marcado anteriormente como true.
            }
        }

        /// <summary>
        /// This also runs on Enter, as buttonAtualizar is the AcceptButton.
        /// NumericUpDownNGraficos_ValueChanged and AtualizaChart also trigger it through
        /// PerformClick.
        /// </summary>
        private void ButtonCriaTabelaEGraficos_Click(object sender, EventArgs e)
        {
            try
            {
                if (ChecaLimpezaControlesText(groupBoxXY0.Controls))
                    throw new Exception("Digite valores em todas as caixas de texto!");

                // Lendo somaDAALimte e NOrgaosMarcados que serão usados em uma função.
                double somaDAALimite = CConverteWF.ToDouble(textBoxSomaDAALimite);
                // Número máximo de órgãos que será visualizado no resultado do TALDAVIO neste ponto.
                int NOrgaosMarcados = (int)numericUpDownNGraficos.Value;
                CriaTabelaEGraficos(NOrgaosMarcados, somaDAALimite);
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
                // Any exception, whatever its source, returns focus to textBoxDX.
                textBoxDX.Focus();
            }
        }

        private void NumericUpDownNGraficos_ValueChanged(object sender, EventArgs e)
        {
            // A new count rebuilds everything only once the first table exists, since
            // CriaTabelaEGraficos makes the group box visible. Before that, the value is just read
            // on the next click.
            if (groupBoxOrgaosVisualizacao.Visible == true)
                buttonAtualizar.PerformClick();
        }

        private void PosicaoVOI_Dose_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (groupBoxOrgaosVisualizacao != null)
            {
                // The field is nulled after disposal, so a second FormClosing skips it.
                groupBoxOrgaosVisualizacao.Dispose();
                groupBoxOrgaosVisualizacao = null;
            }
        }

        ///<summary> Retorna um comentário à tabela produzida conforme o sentido selecionado.</summary>
        /// <returns> Retorna um comentário à tabela produzida conforme o sentido selecionado.</returns>
        /// <param name="listStrProcura">Lista com as chaves dos sentidos.</param>
        /// <param name="strPosicao">Referência para atualizar o valor do parâmetro de entrada "X (cm)" para "Y (cm)" ou "Z (cm)".</param>
        private string STRPosicaoComplemento(string strChavePosicaoSelecionada, CListString listStrProcura, out string strPosicao)
        {
            // These defaults describe X negative, so a key matching none of indexes 1 to 5 yields
            // them. For example, "Y+IProstata" is index 3 and gives " no sentido Y positivo." with
            // strPosicao "Y (cm)".
            string strComplemento = " no sentido X negativo.";
            string strSubtraendo = "X negativo.";
            strPosicao = "X (cm)";
            string strComentario = strComplemento;
            if (strChavePosicaoSelecionada.Equals(listStrProcura[1]))
            {
                strComentario = strComplemento.Replace(strSubtraendo, "X positivo.");
                strPosicao = "X (cm)";
            }
            else if (strChavePosicaoSelecionada.Equals(listStrProcura[2]))
            {
                strComentario = strComplemento.Replace(strSubtraendo, "Y negativo.");
                strPosicao = "Y (cm)";
            }
            else if (strChavePosicaoSelecionada.Equals(listStrProcura[3]))
            {
                strComentario = strComplemento.Replace(strSubtraendo, "Y positivo.");
                strPosicao = "Y (cm)";
            }
            else if (strChavePosicaoSelecionada.Equals(listStrProcura[4]))
            {
                strComentario = strComplemento.Replace(strSubtraendo, "Z positivo.");
                strPosicao = "Z (cm)";
            }
            else if (strChavePosicaoSelecionada.Equals(listStrProcura[5]))
            {
                strComentario = strComplemento.Replace(strSubtraendo, "Z negativo.");
                strPosicao = "Z (cm)";
            }

            return strComentario;
        }

        /// <summary>Ontém o número de caixas seleção marcas (quando ativa => checked == true.)</summary>
        /// <returns>Retorna o nuúmero de caixas seleção marcas (quando ativa => checked == true.)</returns>
        /// <param name="controlCollection">Coleção de controles de onde deseja calcular.</param>
        private int NOrgaosVisualizacao(Control.ControlCollection controlCollection)
        {
            int NOrgaosVis = 0;

            for (int i = 0; i < controlCollection.Count; i++)
            {
                // Every control in the collection is expected to be a CheckBox. CriaCaixasChecagem
                // clears the group and adds only CheckBoxes.
                CheckBox check0 = controlCollection[i] as CheckBox;
                if (check0.Checked == true)
                    NOrgaosVis++;
            }

            return NOrgaosVis;
        }

        private void AtualizaChart()
        {
            // Named variables
            string strNomeOrgaoChk;

            // Atualizando a relação entre postionX -- Dose absorvida (GyMBq-1s-1); Primeiro parâmetro de DesenhaGraficos_LMD.
            CListString listStrNomesOrgaosGraficos = new CListString();
            for (int i = 0; i < groupBoxOrgaosVisualizacao.Controls.Count; i++)
            {
                CheckBox check0 = groupBoxOrgaosVisualizacao.Controls[i] as CheckBox;
                if (check0.Checked == true)
                {
                    // CriaCaixasChecagem recased the text with StrPrimeiraLetraMaiuscula.
                    // Uppercasing it again lets ObtemVTColecoesPontos match it against the column
                    // names with an exact Equals.
                    strNomeOrgaoChk = check0.Text.ToUpper();
                    listStrNomesOrgaosGraficos.Add(strNomeOrgaoChk);
                }
            }

            if (listStrNomesOrgaosGraficos.Count > 0)
            {
                // Named variables
                CPointCollection[] vtcPtCollections;
                double yminAtual;
                string[] strsLegendasGraficos;

                vtcPtCollections = ObtemVTColecoesPontos(listStrNomesOrgaosGraficos, out yminAtual, out strsLegendasGraficos);

                // Próximos parâmetros de DesenhaGraficos_LMD.
                Color[] vtCores = new Color[vtcPtCollections.Length];
                int[] vtEspessuras = new int[vtCores.Length];
                SeriesChartType[] vtTipoGrafico = new SeriesChartType[vtEspessuras.Length];
                for (int i = 0; i < vtCores.Length; i++)
                {
                    // There is one colour per series. vtCoresGraficos has 20 colours and the
                    // checked count is capped at NOrgaosMaxVisualizacao, so the index stays in
                    // range while that cap stays at 20 or below.
                    vtCores[i] = vtCoresGraficos[i];
                    vtEspessuras[i] = 3;
                    vtTipoGrafico[i] = SeriesChartType.Spline;
                }

                graficosWF.kitWF.fonteTitulos = new Font("Arial", 9, FontStyle.Regular);
                Legend legendAtual = new Legend
                {
                    Enabled = true,
                    LegendStyle = LegendStyle.Row,
                    Docking = Docking.Bottom,
                    IsTextAutoFit = true,
                    Alignment = StringAlignment.Center,
                    Font = graficosWF.kitWF.fonteTitulos,
                    AutoFitMinFontSize = 5
                };

                EnumTipoGrafico enumTipoGrafico = EnumTipoGrafico.G_2;
                System.Windows.Media.Media3D.Point4D Range = CListPoint4D.ToPoint4D(textBoxDX, 1, textBoxDXMenor, 1);

                CSzs3D titulos = new CSzs3D(strLegendaGraficos, strPosicao, "D/AA (mGy/MBq.s)");

                graficosWF.IDesenhaGraficos_LMD(enumTipoGrafico, titulos, Range, strsLegendasGraficos, vtEspessuras, vtTipoGrafico, vtCores, legendAtual, vtcPtCollections, chartDAA_Posicao, CChartWF.DesenhaCurvas_LMD);
            }
            else
                buttonAtualizar.PerformClick();
        }

        /// <summary>Obtém os pontos usados para plotar o gráfico a partir de listaTabela.</summary>
        /// <returns>Retorna o array de ponteiro que contém as sérias para o desenho de gráfico.</returns>
        /// <param name="listStrNomesOrgaosGraficos">Os nomes de CheckBox selecionados.</param>
        /// <param name="yminAtual">Referência para retornar o minDose contido no arrayList que vem do DataGrid.</param>
        /// <param name="strsLegendasGraficos">Referência para retornar as siglas dos órgãos usadas nas legendas.</param>
        private QualaLor.CPointCollection[] ObtemVTColecoesPontos(List<string> listStrNomesOrgaosGraficos, out double yminAtual, out string[] strsLegendasGraficos)
        {
            // Named variables.
            const double dSemValor = 0; // Valor de DAA que indica ausência de dose.
            SortedList<double, List<double>> sortedList_Posicao_DAA = new SortedList<double, List<double>>();
            CLinhaWF linhaNomes;
            CLinhaWF linha;
            List<double> listDAA;
            double dDAA;

            yminAtual = double.MaxValue;
            strsLegendasGraficos = ConverteParaLegendas(listStrNomesOrgaosGraficos);
            linhaNomes = listaTabela[0] as CLinhaWF;
            // Row 0 of listaTabela holds the column names, so position i is in row i + 1.
            // vtrPosicao and listaTabela come from the same ArrayListTabela call and stay aligned.
            for (int i = 0; i < vtrPosicao.Length; i++)
            {
                linha = listaTabela[i + 1] as CLinhaWF;
                listDAA = new List<double>();
                for (int j = 0; j < listStrNomesOrgaosGraficos.Count; j++)
                {
                    // Column 0 is the position, so organ columns start at 1.
                    for (int k = 1; k < linhaNomes.STRS.Length; k++)
                        if (listStrNomesOrgaosGraficos[j].Equals(linhaNomes[k]))
                        {
                            dDAA = linha.ToDouble(k);
                            // Zeros mean no dose and are kept out of the minimum.
                            if (dDAA > dSemValor)
                                yminAtual = Math.Min(yminAtual, dDAA);
                            listDAA.Add(dDAA);
                            break;
                        }
                }
                sortedList_Posicao_DAA.Add(vtrPosicao[i], listDAA);
            }

            // Os pontos sem dose são colocados no valor min global.
            yminAtual = CMatematica.ArredondaPot10IgualOuMenor(yminAtual);
            // Both chart axes are set logarithmic in InitializeComponent, so a zero DAA cannot be
            // drawn. Each zero is replaced by the smallest positive DAA among the checked organs
            // after ArredondaPot10IgualOuMenor, which keeps absent doses at the bottom of the
            // curve. If no checked organ has a positive value, yminAtual is still double.MaxValue
            // when it is rounded.
            for (int i = 0; i < sortedList_Posicao_DAA.Count; i++)
            {
                // Values[0].Count serves every row because each position holds exactly one value
                // per checked organ, in the order of listStrNomesOrgaosGraficos.
                for (int j = 0; j < sortedList_Posicao_DAA.Values[0].Count; j++)
                    if (sortedList_Posicao_DAA.Values[i][j] == dSemValor)
                        sortedList_Posicao_DAA.Values[i][j] = yminAtual;
            }
            return CPointCollection.ToArrayCPointCollection(sortedList_Posicao_DAA);
        }

        ///<summary> Converte os nomes dos órgãos em siglas para as legendas.</summary>
        /// <param name="listStrLegendasGraficos">Nomes dos órgãos a converter em siglas.</param>
        private string[] ConverteParaLegendas(List<string> listStrLegendasGraficos)
        {
            string[] strsLegendasGraficos = new string[listStrLegendasGraficos.Count];
            string strOrgao;
            string[] strs;
            for (int i = 0; i < listStrLegendasGraficos.Count; i++)
            {
                strOrgao = listStrLegendasGraficos[i].ToUpper();
                strs = strOrgao.Split(CStringMistas.cEspacoBranco);
                // One-word names give their first two letters, e.g. "BEXIGA" gives "BE". Names of
                // several words give the first letters of the first and last word, e.g. "RIM
                // ESQUERDO" gives "RE". Names need at least two letters and single spaces between
                // words, or Substring throws.
                if (strs.Length == 1)
                    strsLegendasGraficos[i] = strOrgao.Substring(0, 2); // Nomes de órgãos que não são de lados distais.
                else
                {
                    string strIni = strs[0].Substring(0, 1);
                    string strFim = strs[strs.Length - 1].Substring(0, 1);
                    strsLegendasGraficos[i] = strIni + strFim;
                }
            }

            return strsLegendasGraficos;
        }

        // Gera a quantidade de caixas checadas igual ao controle NumericUpDown e seleciona uma associada a uma série com maior DAA (Dose Absorvida por Ativdade).

        /// <summary>Cria o número de órgãos selecionados e checa as séries selecionadas pelo usuário.</summary>
        /// <param name="listStrNomesOrgaosCheckBox">Nomes dos órgãos registrados na região da próstata, os mesmos para todas as posições amostrais.</param>
        /// <param name="NOrgaosMarcados">Número de checagens para criar os controles  visualizados na janela.</param>
        /// <param name="vtrSomaDAACheckBox">Soma da DAA de cada órgão.</param>
        private void CriaCaixasChecagem(CListString listStrNomesOrgaosCheckBox, int NOrgaosMarcados, double[] vtrSomaDAACheckBox)
        {
            // Locations and sizes.
            int yMarg = (new CheckBox()).Height;
            int hCheck = 5 * this.Font.Height / 2;
            // Settings.
            int NCol = 4;
            // The group box width minus 30 is split into NCol equal columns.
            int wCheck = (groupBoxOrgaosVisualizacao.Width - 30) / NCol;
            // Variables
            QualaLor.CListString listOrdenadaNomesOrgaos;
            CheckBox[] check;
            int colCheck = 0;
            int linCheck = 0;

            // Destruir todos os controles de groupBoxOrgaosVisualizacao quando cria a próxima coleção de groupBoxOrgaosVisualizacao.
            check = new CheckBox[listStrNomesOrgaosCheckBox.Count];
            groupBoxOrgaosVisualizacao.Controls.Clear();
            for (int i = 0; i < check.Length; i++)
            {
                check[i] = new CheckBox
                {
                    Checked = false,
                    Height = hCheck
                };
                // Boxes fill row by row across NCol columns, and yMarg is both the left and the
                // top margin. The sixth box (i = 5) goes to column 1, row 1.
                check[i].Location = new Point(yMarg + colCheck * wCheck, yMarg + linCheck * check[i].Height);
                check[i].Text = CStringMistas.StrPrimeiraLetraMaiuscula(listStrNomesOrgaosCheckBox[i]);
                check[i].Width = wCheck;
                groupBoxOrgaosVisualizacao.Controls.Add(check[i]);
                if (colCheck < NCol - 1)
                    colCheck++;
                else
                {
                    colCheck = 0;
                    linCheck++;
                }
            }

            // Checando os NOrgaosMarcados maiores.
            NOrgaosMarcados = Math.Min(NOrgaosMarcados, check.Length);
            listOrdenadaNomesOrgaos = ObtemNomesOrgaosMaioresDoses(NOrgaosMarcados, listStrNomesOrgaosCheckBox, vtrSomaDAACheckBox);
            // NOrgaosMarcados must not exceed the number of organs in the table, since one name is
            // looked up per checked organ.
            for (int i = 0; i < NOrgaosMarcados; i++)
            {
                for (int j = 0; j < check.Length; j++)
                    if (listStrNomesOrgaosCheckBox[j].Equals(listOrdenadaNomesOrgaos[i]))
                    {
                        check[j].CheckState = CheckState.Checked;
                        break;
                    }
            }

            // Handlers are attached only after the top organs are checked. Setting CheckState
            // above therefore fires no CheckBok_CheckedChanged, and the chart is drawn once, by
            // CriaTabelaEGraficos.
            for (int i = 0; i < check.Length; i++)
                check[i].CheckedChanged += new EventHandler(this.CheckBok_CheckedChanged);
        }

        /// <summary>Obtém um conjunto de cores sólidas.</summary>
        public Color[] VTVinteCoresSolidas()
        {
            Color[] vtCores =
                {
                Color.Green, // Esse objeto Color significa que foi obtido de System.Drawing.Color.                                                                        
                Color.Red,
                Color.Blue,
                Color.Black,
                Color.Orange,
                Color.Violet,
                Color.Cyan,
                Color.Magenta,
                Color.Yellow,
                Color.Brown,
                Color.DarkBlue,
                Color.Gold,
                Color.AliceBlue,
                Color.Beige,
                Color.Azure,
                Color.BlueViolet,
                Color.Chocolate,
                Color.Coral,
                Color.DarkRed,
                Color.Indigo
                };
            return vtCores;
        }

        /// <summary>Obtém o nome dos órgãos que absorvem a dose de maior valor.</summary>
        /// <returns>Retorna um leque de nomes de órgãos.</returns>
        /// <param name="NOrgaos">Número de desses nomes selecionado pelo NumericUpDown ctrl.</param>
        /// <param name="listStrNomesOrgaosCheckBox">Todos os nomes de órgãos da região.</param>
        /// <param name="vtrSomaDAACheckBox">Soma da DAA de cada órgão.</param>    
        private CListString ObtemNomesOrgaosMaioresDoses(int NOrgaos, CListString listStrNomesOrgaosCheckBox, double[] vtrSomaDAACheckBox)
        {
            CListString nomesOrgaos = new CListString();
            List<double> list = CConverteWF.ToListR(vtrSomaDAACheckBox);
            double dVezMax;

            // Each pass takes the largest remaining sum and removes one copy of it from the
            // working list. Sums {2, 9, 5} with NOrgaos 2 give the names at indexes 1 and 2, in
            // that order.
            for (int i = 0; i < NOrgaos; i++)
            {
                dVezMax = CEstatistica.Maximo(list); // Encontrado o valor maior.
                for (int j = 0; j < vtrSomaDAACheckBox.Length; j++) // Buscando o valor maior no vetor original para associá-lo com a sigla do órgão.
                {
                    if (dVezMax == vtrSomaDAACheckBox[j])
                    {
                        nomesOrgaos.Add(listStrNomesOrgaosCheckBox[j]);
                        list.Remove(dVezMax);
                        break;
                    }
                }
            }

            return nomesOrgaos;
        }

        /// <summary>Cria uma tabela para usar na composição do gráfico DAA vs Position.</summary>
        /// <returns>retorna um ArrayList para criar a tabela para ser plotado o gráfico em CriaTabelaEGraficos.</returns>
        /// <param name="somaDAALimite">Soma mínima da DAA para o órgão ser incluído na tabela.</param>
        /// <param name="sortedList_Posicao_ListCSz2DNomeDAA">Posição e a lista de órgãos com a respectiva DAA.</param>
        /// <param name="vtrPosicaoSelecionada">[out] para plotar gráfico.</param>
        private ArrayList ArrayListTabela(double somaDAALimite, SortedList<double, List<CSzs2D>> sortedList_Posicao_ListCSz2DNomeDAA, out double[] vtrPosicaoSelecionada)
        {
            SortedList<double, List<CSzs2D>> sortedList_Seleccionada = listStrNomesOrgaosRegiaoProstata.ObtemSubSortedList_Posicao(somaDAALimite, sortedList_Posicao_ListCSz2DNomeDAA, out listStrNomesOrgaosTabela, out vtrSomaDAA);

            strsNomesColunas = CStringMistas.ToArray1DString(this.strPosicao + "/ÓRGÃOS-->", listStrNomesOrgaosTabela);
            vtrPosicaoSelecionada = new double[sortedList_Seleccionada.Count];
            CLinhaWF linha0 = new CLinhaWF(strsNomesColunas);
            // Row 0 is the header, so the list holds Count + 1 rows. With strPosicao "X (cm)" its
            // first cell reads "X (cm)/ÓRGÃOS-->".
            ArrayList listaTabela = new ArrayList(sortedList_Seleccionada.Count + 1)
            {
                linha0
            }; // Incluido uma linha referente aos nomes das colunas.

            for (int i = 0; i < sortedList_Seleccionada.Count; i++)
            {
                vtrPosicaoSelecionada[i] = sortedList_Seleccionada.Keys[i]; // Posição com c/ dado amostral [i].
                // Preenchendo a primeira coluna com posição.
                CListString listStrGravadoLinha = new CListString
                {                    // Posição, <Doses>.
                    CStringMistas.ToString(vtrPosicaoSelecionada[i], CStringMistas.StrFn(2))
                };
                for (int j = 0; j < listStrNomesOrgaosTabela.Count; j++)
                {
                    // Values[i][j] is read by organ index j, so each position's list must follow
                    // the order of listStrNomesOrgaosTabela.
                    CSzs2D cz = sortedList_Seleccionada.Values[i][j];
                    // Convertendo o ponto para vírgula.
                    string str = cz.STRLinhas.Replace(CStringMistas.cPonto, CStringMistas.cVirgula);
                    listStrGravadoLinha.Add(str);
                }
                linha0 = listStrGravadoLinha.ToCLinhaWF();
                listaTabela.Add(linha0); // Adicionando essa linha na tabela.
            }

            return listaTabela;
        }

        ///<summary> Cria a tabela com os dados que atendem ao critério somaDAA >= somaDAALimite, as caixas de seleção dos órgãos e o gráfico.</summary>
        ///<param name="NOrgaosMarcados">Número de órgãos marcados para o gráfico.</param>
        ///<param name="somaDAALimite">Soma mínima da DAA para o órgão ser incluído na tabela.</param>
        private void CriaTabelaEGraficos(int NOrgaosMarcados, double somaDAALimite)
        {
            // Order matters. ArrayListTabela fills listStrNomesOrgaosTabela, vtrSomaDAA and
            // strsNomesColunas as side effects, and the grid setup and CriaCaixasChecagem read
            // them next. The boxes must exist and be checked before AtualizaChart reads them.
            listaTabela = ArrayListTabela(somaDAALimite, sortedList_Posicao_ListCSz2DNomeDAA, out vtrPosicao);
            CTabelaMista cTabela0 = new CTabelaMista(listaTabela);
            cTabela0.CriaEInicialicaTabelaWF(strsNomesColunas.Length, ref dataGridEntrada);

            cTabela0.MostraDados(ref dataGridEntrada);
            CriaCaixasChecagem(listStrNomesOrgaosTabela, NOrgaosMarcados, vtrSomaDAA);
            if (this.groupBoxOrgaosVisualizacao.Visible == false)
                this.groupBoxOrgaosVisualizacao.Visible = true;

            AtualizaChart();
            if (chartDAA_Posicao.Visible == false)
                chartDAA_Posicao.Visible = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PosicaoVOI_Dose));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.groupBoxXY0 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDownNGraficos = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxSomaDAALimite = new System.Windows.Forms.TextBox();
            this.buttonAtualizar = new System.Windows.Forms.Button();
            this.labelDXMenor = new System.Windows.Forms.Label();
            this.textBoxDXMenor = new System.Windows.Forms.TextBox();
            this.labelDX = new System.Windows.Forms.Label();
            this.textBoxDX = new System.Windows.Forms.TextBox();
            this.chartDAA_Posicao = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.dataGridEntrada = new System.Windows.Forms.DataGrid();
            this.groupBoxOrgaosVisualizacao = new System.Windows.Forms.GroupBox();
            this.groupBoxXY0.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNGraficos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDAA_Posicao)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridEntrada)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxXY0
            // 
            this.groupBoxXY0.Controls.Add(this.label3);
            this.groupBoxXY0.Controls.Add(this.numericUpDownNGraficos);
            this.groupBoxXY0.Controls.Add(this.label2);
            this.groupBoxXY0.Controls.Add(this.textBoxSomaDAALimite);
            this.groupBoxXY0.Controls.Add(this.buttonAtualizar);
            this.groupBoxXY0.Controls.Add(this.labelDXMenor);
            this.groupBoxXY0.Controls.Add(this.textBoxDXMenor);
            this.groupBoxXY0.Controls.Add(this.labelDX);
            this.groupBoxXY0.Controls.Add(this.textBoxDX);
            resources.ApplyResources(this.groupBoxXY0, "groupBoxXY0");
            this.groupBoxXY0.Name = "groupBoxXY0";
            this.groupBoxXY0.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // numericUpDownNGraficos
            // 
            resources.ApplyResources(this.numericUpDownNGraficos, "numericUpDownNGraficos");
            this.numericUpDownNGraficos.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.numericUpDownNGraficos.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownNGraficos.Name = "numericUpDownNGraficos";
            this.numericUpDownNGraficos.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownNGraficos.ValueChanged += new System.EventHandler(this.NumericUpDownNGraficos_ValueChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxSomaDAALimite
            // 
            resources.ApplyResources(this.textBoxSomaDAALimite, "textBoxSomaDAALimite");
            this.textBoxSomaDAALimite.Name = "textBoxSomaDAALimite";
            // 
            // buttonAtualizar
            // 
            resources.ApplyResources(this.buttonAtualizar, "buttonAtualizar");
            this.buttonAtualizar.Name = "buttonAtualizar";
            this.buttonAtualizar.UseVisualStyleBackColor = true;
            this.buttonAtualizar.Click += new System.EventHandler(this.ButtonCriaTabelaEGraficos_Click);
            // 
            // labelDXMenor
            // 
            resources.ApplyResources(this.labelDXMenor, "labelDXMenor");
            this.labelDXMenor.Name = "labelDXMenor";
            // 
            // textBoxDXMenor
            // 
            resources.ApplyResources(this.textBoxDXMenor, "textBoxDXMenor");
            this.textBoxDXMenor.Name = "textBoxDXMenor";
            // 
            // labelDX
            // 
            resources.ApplyResources(this.labelDX, "labelDX");
            this.labelDX.Name = "labelDX";
            // 
            // textBoxDX
            // 
            resources.ApplyResources(this.textBoxDX, "textBoxDX");
            this.textBoxDX.Name = "textBoxDX";
            // 
            // chartDAA_Posicao
            // 
            this.chartDAA_Posicao.BackColor = System.Drawing.Color.Gainsboro;
            this.chartDAA_Posicao.BorderSkin.SkinStyle = System.Windows.Forms.DataVisualization.Charting.BorderSkinStyle.Emboss;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisX.IsLogarithmic = true;
            chartArea1.AxisX.IsStartedFromZero = false;
            chartArea1.AxisX.LabelStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.AxisY.IsLogarithmic = true;
            chartArea1.AxisY.IsStartedFromZero = false;
            chartArea1.AxisY.LabelStyle.TruncatedLabels = true;
            chartArea1.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.Name = "AreaGrafico";
            this.chartDAA_Posicao.ChartAreas.Add(chartArea1);
            legend1.Enabled = false;
            legend1.Name = "Legend1";
            this.chartDAA_Posicao.Legends.Add(legend1);
            resources.ApplyResources(this.chartDAA_Posicao, "chartDAA_Posicao");
            this.chartDAA_Posicao.Name = "chartDAA_Posicao";
            series1.ChartArea = "AreaGrafico";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            series2.ChartArea = "AreaGrafico";
            series2.Legend = "Legend1";
            series2.Name = "Series2";
            this.chartDAA_Posicao.Series.Add(series1);
            this.chartDAA_Posicao.Series.Add(series2);
            title1.Name = "Titulo";
            this.chartDAA_Posicao.Titles.Add(title1);
            // 
            // dataGridEntrada
            // 
            this.dataGridEntrada.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridEntrada.CaptionBackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.dataGridEntrada, "dataGridEntrada");
            this.dataGridEntrada.DataMember = "";
            this.dataGridEntrada.FlatMode = true;
            this.dataGridEntrada.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridEntrada.Name = "dataGridEntrada";
            this.dataGridEntrada.PreferredColumnWidth = 70;
            this.dataGridEntrada.ReadOnly = true;
            this.dataGridEntrada.RowHeaderWidth = 15;
            // 
            // groupBoxOrgaosVisualizacao
            // 
            resources.ApplyResources(this.groupBoxOrgaosVisualizacao, "groupBoxOrgaosVisualizacao");
            this.groupBoxOrgaosVisualizacao.Name = "groupBoxOrgaosVisualizacao";
            this.groupBoxOrgaosVisualizacao.TabStop = false;
            // 
            // PosicaoVOI_Dose
            // 
            this.AcceptButton = this.buttonAtualizar;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBoxOrgaosVisualizacao);
            this.Controls.Add(this.chartDAA_Posicao);
            this.Controls.Add(this.dataGridEntrada);
            this.Controls.Add(this.groupBoxXY0);
            this.MaximizeBox = false;
            this.Name = "PosicaoVOI_Dose";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PosicaoVOI_Dose_FormClosing);
            this.groupBoxXY0.ResumeLayout(false);
            this.groupBoxXY0.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNGraficos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartDAA_Posicao)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridEntrada)).EndInit();
            this.ResumeLayout(false);

        }
        
    }
}
