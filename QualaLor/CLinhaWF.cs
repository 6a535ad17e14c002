using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public partial class CLinhaWF
    {
        /// <summary>
        /// This field is static, so every row shares one capacity. Constructors that take arrays,
        /// and the Estilos overloads, only ever double it and never shrink it. A single wide row
        /// therefore makes every later default-constructed row allocate the larger array. For
        /// example, a 25-cell row turns 20 into 40 for the whole process.
        /// </summary>
        private static int capacidade = 20;
        /// <summary>
        /// Number of cells in use. It can be smaller than Cells.Length: the string constructors
        /// allocate Capacidade cells but count only the ones they fill, and the default constructor
        /// counts zero. Assigning Cells does not update it.
        /// </summary>
        public int Contagem { get; set; }
        public string[] Cells { get; set; }

        /// <summary>
        /// An instance property over the static field, so a set on any row changes the limit for
        /// all rows. It must stay above zero, because the growth loops only multiply it and would
        /// never pass Contagem from zero. Lowering it to 10 makes CLinhaWF(15) throw.
        /// </summary>
        public int Capacidade
        {
            get
            { return capacidade; }
            set
            { capacidade = value; }
        }
        /// <summary>
        /// Nome1 to Nome50 read and write Cells directly, and their names match the mapping names
        /// from NomesMapeamento. That is how a DataGrid column bound to "NomeK" finds cell K-1. A
        /// NomeK whose index is at or past Cells.Length throws IndexOutOfRangeException. For
        /// example, Nome21 fails on a 20-cell row.
        /// </summary>
        public string Nome1 { get { return Cells[0]; } set { Cells[0] = value; } }
        public string Nome2 { get { return Cells[1]; } set { Cells[1] = value; } }
        public string Nome3 { get { return Cells[2]; } set { Cells[2] = value; } }
        public string Nome4 { get { return Cells[3]; } set { Cells[3] = value; } }
        public string Nome5 { get { return Cells[4]; } set { Cells[4] = value; } }
        public string Nome6 { get { return Cells[5]; } set { Cells[5] = value; } }
        public string Nome7 { get { return Cells[6]; } set { Cells[6] = value; } }
        public string Nome8 { get { return Cells[7]; } set { Cells[7] = value; } }
        public string Nome9 { get { return Cells[8]; } set { Cells[8] = value; } }
        public string Nome10 { get { return Cells[9]; } set { Cells[9] = value; } }
        public string Nome11 { get { return Cells[10]; } set { Cells[10] = value; } }
        public string Nome12 { get { return Cells[11]; } set { Cells[11] = value; } }
        public string Nome13 { get { return Cells[12]; } set { Cells[12] = value; } }
        public string Nome14 { get { return Cells[13]; } set { Cells[13] = value; } }
        public string Nome15 { get { return Cells[14]; } set { Cells[14] = value; } }
        public string Nome16 { get { return Cells[15]; } set { Cells[15] = value; } }
        public string Nome17 { get { return Cells[16]; } set { Cells[16] = value; } }
        public string Nome18 { get { return Cells[17]; } set { Cells[17] = value; } }
        public string Nome19 { get { return Cells[18]; } set { Cells[18] = value; } }
        public string Nome20 { get { return Cells[19]; } set { Cells[19] = value; } }
        public string Nome21 { get { return Cells[20]; } set { Cells[20] = value; } }
        public string Nome22 { get { return Cells[21]; } set { Cells[21] = value; } }
        public string Nome23 { get { return Cells[22]; } set { Cells[22] = value; } }
        public string Nome24 { get { return Cells[23]; } set { Cells[23] = value; } }
        public string Nome25 { get { return Cells[24]; } set { Cells[24] = value; } }
        public string Nome26 { get { return Cells[25]; } set { Cells[25] = value; } }
        public string Nome27 { get { return Cells[26]; } set { Cells[26] = value; } }
        public string Nome28 { get { return Cells[27]; } set { Cells[27] = value; } }
        public string Nome29 { get { return Cells[28]; } set { Cells[28] = value; } }
        public string Nome30 { get { return Cells[29]; } set { Cells[29] = value; } }
        public string Nome31 { get { return Cells[30]; } set { Cells[30] = value; } }
        public string Nome32 { get { return Cells[31]; } set { Cells[31] = value; } }
        public string Nome33 { get { return Cells[32]; } set { Cells[32] = value; } }
        public string Nome34 { get { return Cells[33]; } set { Cells[33] = value; } }
        public string Nome35 { get { return Cells[34]; } set { Cells[34] = value; } }
        public string Nome36 { get { return Cells[35]; } set { Cells[35] = value; } }
        public string Nome37 { get { return Cells[36]; } set { Cells[36] = value; } }
        public string Nome38 { get { return Cells[37]; } set { Cells[37] = value; } }
        public string Nome39 { get { return Cells[38]; } set { Cells[38] = value; } }
        public string Nome40 { get { return Cells[39]; } set { Cells[39] = value; } }
        public string Nome41 { get { return Cells[40]; } set { Cells[40] = value; } }
        public string Nome42 { get { return Cells[41]; } set { Cells[41] = value; } }
        public string Nome43 { get { return Cells[42]; } set { Cells[42] = value; } }
        public string Nome44 { get { return Cells[43]; } set { Cells[43] = value; } }
        public string Nome45 { get { return Cells[44]; } set { Cells[44] = value; } }
        public string Nome46 { get { return Cells[45]; } set { Cells[45] = value; } }
        public string Nome47 { get { return Cells[46]; } set { Cells[46] = value; } }
        public string Nome48 { get { return Cells[47]; } set { Cells[47] = value; } }
        public string Nome49 { get { return Cells[48]; } set { Cells[48] = value; } }
        public string Nome50 { get { return Cells[49]; } set { Cells[49] = value; } }

        public CLinhaWF()
        {
            Contagem = 0;
            // Contagem is 0 while all Capacidade cells hold "", so the indexer and the Nome
            // properties work on every cell up to Capacidade.
            Cells = new string[Capacidade];
            for (int i = 0; i < Cells.Length; i++)
                Cells[i] = "";
        }

        public CLinhaWF(int nColunasEntrada)
        {
            Contagem = nColunasEntrada;
            // The limit is the shared Capacidade at call time, so it moves when any array
            // constructor or Estilos has grown it.
            if (nColunasEntrada <= Capacidade)
            {
                Cells = new string[nColunasEntrada];
                for (int i = 0; i < Cells.Length; i++)
                    Cells[i] = "";
            }
            else
                throw new System.ArgumentException(string.Format("O nº de colunas deve ser <= {0}!!!\nMude a capacidade original.",
                                                                    Capacidade.ToString()));
        }

        public CLinhaWF(int nColunasEntrada, string strElemento)
        {
            Contagem = nColunasEntrada;
            if (nColunasEntrada <= Capacidade)
            {
                Cells = new string[nColunasEntrada];
                for (int i = 0; i < Cells.Length; i++)
                    Cells[i] = strElemento;
            }
            else
                throw new System.ArgumentException(string.Format("O nº de colunas deve ser <= {0}!!!\nMude a capacidade original.",
                                                                    Capacidade.ToString()));
        }

        /// <summary>
        /// Contagem comes from the source's array length, not its Contagem. A two-value row built
        /// with a 20-cell array is copied as 20 cells. The array is new, so edits to either row do
        /// not reach the other.
        /// </summary>
        public CLinhaWF(CLinhaWF linhaEntrada)
        {
            Contagem = linhaEntrada.Cells.Length;
            Cells = new string[Contagem];
            for (int i = 0; i < linhaEntrada.Cells.Length; i++)
            {
                Cells[i] = linhaEntrada.Cells[i];
            }
        }

        // UM NOME COMO ENTRADA
        public CLinhaWF(string strnome1)
        {
            // The array has Capacidade cells, but only cell 0 is set. The rest stay null rather
            // than "", unlike the integer constructors.
            Cells = new string[Capacidade];
            Contagem = 1;
            Cells[0] = strnome1;
        }

        /// <summary>
        /// Construtor de CLinhaWF
        /// </summary>
        /// <param name="strnome1">Primeira string da CLinhaWF</param>
        /// <param name="strnome2">Segunda string da CLinhaWF</param>
        public CLinhaWF(string strnome1, string strnome2)
        {
            // A failure is reported in a message box and construction still completes. The caller
            // cannot tell from the result that it happened.
            try
            {
                Cells = new string[Capacidade];
                Contagem = 2;
                Cells[0] = strnome1;
                Cells[1] = strnome2;
            }
            catch (Exception exc)
            {
                System.Windows.MessageBox.Show(exc.Message);
            }
        }

        public CLinhaWF(System.Windows.Point ptr2dEntrada)
        {
            try
            {
                Cells = new string[2];
                Contagem = 2;
                // ToString uses the current culture, so the decimal separator follows the machine
                // settings. Parsing back must use the same culture.
                Cells[0] = ptr2dEntrada.X.ToString();
                Cells[1] = ptr2dEntrada.Y.ToString();
            }
            catch (Exception exc)
            {
                System.Windows.MessageBox.Show(exc.Message);
            }
        }


        /// <summary>
        /// Construtor de CLinhaWF.
        /// </summary>
        /// <param name="strnome1">String na primeira coluna</param>
        /// <param name="strnome2">String na segunda coluna</param>
        /// <param name="strnome3">String na terceira coluna</param>
        public CLinhaWF(string strnome1, string strnome2, string strnome3)
        {
            Cells = new string[Capacidade];
            Contagem = 3;
            Cells[0] = strnome1;
            Cells[1] = strnome2;
            Cells[2] = strnome3;
        }

        public CLinhaWF(string strnome1, string strnome2, string strnome3, string strnome4)
        {
            Cells = new string[Capacidade];
            Contagem = 4;
            Cells[0] = strnome1;
            Cells[1] = strnome2;
            Cells[2] = strnome3;
            Cells[3] = strnome4;
        }

        public CLinhaWF(string strnome1, string strnome2, string strnome3, string strnome4, 
                                                                        string strnome5)
        {
            Cells = new string[Capacidade];
            Contagem = 5;
            Cells[0] = strnome1;
            Cells[1] = strnome2;
            Cells[2] = strnome3;
            Cells[3] = strnome4;
            Cells[4] = strnome5;
        }

        public CLinhaWF(string strnome1, string strnome2, string strnome3, string strnome4,
                                                            string strnome5, string strnome6)
        {
            Cells = new string[Capacidade];
            Contagem = 6;
            Cells[0] = strnome1;
            Cells[1] = strnome2;
            Cells[2] = strnome3;
            Cells[3] = strnome4;
            Cells[4] = strnome5;
            Cells[5] = strnome6;
        }

        public CLinhaWF(string strnome1, string strnome2, string strnome3, string strnome4,
                                                string strnome5, string strnome6, 
                                                string strnome7)
        {
            Cells = new string[Capacidade];
            Contagem = 7;
            Cells[0] = strnome1;
            Cells[1] = strnome2;
            Cells[2] = strnome3;
            Cells[3] = strnome4;
            Cells[4] = strnome5;
            Cells[5] = strnome6;
            Cells[6] = strnome7;
        }

        public CLinhaWF(string strnome1, string strnome2, string strnome3, string strnome4,
                                                string strnome5, string strnome6, 
                                                string strnome7, string strnome8)
        {
            Cells = new string[Capacidade];
            Contagem = 8;
            Cells[0] = strnome1;
            Cells[1] = strnome2;
            Cells[2] = strnome3;
            Cells[3] = strnome4;
            Cells[4] = strnome5;
            Cells[5] = strnome6;
            Cells[6] = strnome7;
            Cells[7] = strnome8;
        }

        public CLinhaWF(string strnome1, string strnome2, string strnome3, string strnome4,
                                        string strnome5, string strnome6,
                                        string strnome7, string strnome8, string strnome9)
        {
            Cells = new string[Capacidade];
            Contagem = 9;
            Cells[0] = strnome1;
            Cells[1] = strnome2;
            Cells[2] = strnome3;
            Cells[3] = strnome4;
            Cells[4] = strnome5;
            Cells[5] = strnome6;
            Cells[6] = strnome7;
            Cells[7] = strnome8;
            Cells[8] = strnome9;
        }

        public CLinhaWF(string strnome1, string strnome2, string strnome3, string strnome4,
                                string strnome5, string strnome6,
                                string strnome7, string strnome8, string strnome9, string strnome10)
        {
            Cells = new string[Capacidade];
            Contagem = 10;
            Cells[0] = strnome1;
            Cells[1] = strnome2;
            Cells[2] = strnome3;
            Cells[3] = strnome4;
            Cells[4] = strnome5;
            Cells[5] = strnome6;
            Cells[6] = strnome7;
            Cells[7] = strnome8;
            Cells[8] = strnome9;
            Cells[9] = strnome10;
        }
        /// <summary>
        /// Construtor de CLinhaWF, para conter uma linha de qq cumprimento.
        /// Para separar a primeira string (contendo o nome) de outras strings, estas numa array de strings a parte.
        /// </summary>
        /// <param name="strnome1">Primeira string, sendo esta contendo o nome, a qual é separado das demais strings, apresentadas em uma 
        /// array de strings de entrada adicional.</param>
        /// <param name="strsEntrada">String arrays cujo cumprimento é desconhecido, podendo ter qq cumprimento (maior que 0)</param>
        public CLinhaWF(string strnome1, string[] strsEntrada)
        {
            // Failures are shown in a message box instead of thrown, so the caller always gets an
            // object. A null strsEntrada leaves Cells null and Contagem unset, and later reads
            // through the indexer or ToString then throw.
            try
            {
                // The name takes cell 0 and the extra strings follow it. For example, "a" plus
                // three strings gives 4 cells, with strsEntrada[0] in cell 1.
                Contagem = strsEntrada.Length + 1;
                Cells = new string[Contagem];
                Cells[0] = strnome1;
                for (int i = 1; i < Cells.Length; i++)
                {
                    Cells[i] = strsEntrada[i - 1];
                }
                // Grows the shared capacity until it is strictly greater than this row's width.
                // With 20 and Contagem 20 it becomes 40; with 20 and Contagem 4 it stays 20. It
                // runs only after the copy succeeded, so a failed copy leaves the capacity
                // untouched.
                while (capacidade <= Contagem)
                    capacidade *= 2;

            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// The strings are copied into a new array, so later changes to strsEntrada do not show in
        /// this row. A null array is caught and leaves Cells null.
        /// </summary>
        public CLinhaWF(string[] strsEntrada)
        {
            try
            {
                Contagem = strsEntrada.Length;
                Cells = new string[Contagem];
                for (int i = 0; i < Cells.Length; i++)
                {
                    Cells[i] = strsEntrada[i];
                }
                while (capacidade <= Contagem)
                    capacidade *= 2;

            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Delegates to the string-array constructor. Cells is exactly as long as the converted
        /// array, and wide vectors grow the shared capacity.
        /// </summary>
        public CLinhaWF(double[] vtrEntrada):this(CStringMistas.ToArray1DString(vtrEntrada))
        {
        }

        /// <summary>
        /// Construtor para conversão de string do tipo "1.2 2.1 3.33 4.44" em CLinhaWF,
        /// sendo cada separação, indicada pelo separador cSeparador, uma nova string.
        /// </summary>
        /// <param name="strNumerica">É uma string que representa uma linha de dados numéricos</param>
        /// <param name="cSeparador">O caracter que separa cada número separeda pelo outro anterior</param>
        public CLinhaWF(string strNumerica, char cSeparador)
        {
            try
            {
                // Cells is whatever Split returns, so its length decides Contagem and the capacity
                // growth.
                Cells = CStringMistas.Split(cSeparador, strNumerica);
                Contagem = Cells.Length;
                while (capacidade <= Contagem)
                    capacidade *= 2;
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Construtor de CLinhaWF a partir de uma linha de uma matriz de strings.
        /// </summary>
        /// <param name="mtsEntrada">É uma string array uma matriz de strings</param>
        /// <param name="ilinha">Índice da linha da matriz (com base 0)</param>
        public CLinhaWF(string[,] mtsEntrada, int ilinha)
        {
            try
            {
                // The width comes from dimension 1, so every row of the matrix gives the same
                // width. An ilinha outside dimension 0 throws on the first read. That is caught,
                // leaving Cells allocated but all null, and the capacity not grown.
                Contagem = mtsEntrada.GetLength(1);
                Cells = new string[mtsEntrada.GetLength(1)];
                for (int i = 0; i < mtsEntrada.GetLength(1); i++)
                {
                    Cells[i] = mtsEntrada[ilinha, i];
                }
                while (capacidade <= Contagem)
                    capacidade *= 2;
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Construtor de CLinhaWF contendo um ponto 3D
        /// </summary>
        /// <param name="ptr3d">Ponto 3D de entrada.</param>
        public CLinhaWF(Point3D ptr3d)
        {
            // Exactly three cells in X, Y, Z order, each formatted with the current culture.
            Cells = new string[3];
            Contagem = Cells.Length;
            Cells[0] = ptr3d.X.ToString();
            Cells[1] = ptr3d.Y.ToString();
            Cells[2] = ptr3d.Z.ToString();
        }
        /// <summary>
        /// Construtor de CLinhaWF.
        /// </summary>
        /// <param name="x">Valor na primeira coluna</param>
        /// <param name="y">Valor na segunda coluna</param>
        public CLinhaWF(double x, double y)
        {
            try
            {
                // Unlike the Point constructor, this allocates Capacidade cells and leaves all but
                // the first two null.
                Cells = new string[Capacidade];
                Contagem = 2;
                Cells[0] = x.ToString();
                Cells[1] = y.ToString();
            }
            catch (Exception exc)
            {
                System.Windows.MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Obtém o nome da coluna indicada (com base 0).
        /// </summary>
        /// <param name="NColuna0"></param>
        /// <returns></returns>
        public string Nome(int NColuna0)
        {
            // Goes through the indexer, so an index outside the array throws
            // ArgumentOutOfRangeException.
            return this[NColuna0];
        }

        /// <summary>
        /// Mapping names are 1-based, so 3 gives "Nome1", "Nome2", "Nome3", matching the Nome
        /// properties. Zero gives an empty array, and a negative count throws OverflowException.
        /// Names past Nome50 have no property to bind to.
        /// </summary>
        public static string[] NomesMapeamento(int nNomes)
        {
            string[] vtNomes = new string[nNomes];
            for (int i = 0; i < nNomes; i++)
                vtNomes[i] = string.Format("Nome{0}", (i + 1).ToString());
            return vtNomes;
        }

        public static void Estilos(ref System.Windows.Forms.DataGrid dataGrid, int NColunas)
        {

            // Crie o estilo de tabela e define o MappingName como um Array de objetos do .net
            System.Windows.Forms.DataGridTableStyle dataGridTableStylesArray = new System.Windows.Forms.DataGridTableStyle();
            // A DataGrid picks a table style whose MappingName equals the list's type name. This
            // style therefore applies only when the DataSource is an ArrayList.
            dataGridTableStylesArray.MappingName = "ArrayList";

            // Cria DataGridTextBoxColumns e EDITA o MappingName do estilo de Coluna
            //	com base nos valores do seu mapeamento do DataSource.
            System.Windows.Forms.DataGridTextBoxColumn[] column = new System.Windows.Forms.DataGridTextBoxColumn[NColunas];
            string[] nomes = CLinhaWF.NomesMapeamento(NColunas);
            for (int i = 0; i < NColunas; i++)
                column[i] = new System.Windows.Forms.DataGridTextBoxColumn()
                {
                    MappingName = nomes[i],
                };
            // Grows the shared capacity so later default rows have at least NColunas cells. This
            // loop uses a strict comparison, so 20 columns leave 20 unchanged, while 30 columns
            // take 20 to 40.
            while (NColunas > CLinhaWF.capacidade)
                CLinhaWF.capacidade *= 2;

            for (int i = 0; i < NColunas; i++)
            {
                // IDENTIFICA o cabeçalho da coluna. 
                column[i].HeaderText = "";
                // Adiciona o estilo da coluna a coleção da tabela
                dataGridTableStylesArray.GridColumnStyles.Add(column[i]);
            }
            // Adiciona o estilo da Tabela a coleção da tabela do DataGrid.
            dataGrid.TableStyles.Clear();
            dataGrid.TableStyles.Add(dataGridTableStylesArray);
        }

        /// <summary>
        /// Identifica uma largura uniforme para as colunas.
        /// </summary>
        /// <param name="dataGrid"></param>
        /// <param name="strsNomesColunas"></param>
        public static void Estilos(ref System.Windows.Forms.DataGrid dataGrid, string[] strsNomesColunas)
        {

            // Crie o estilo de tabela e define o MappingName como um Array de objetos do .net
            System.Windows.Forms.DataGridTableStyle dataGridTableStylesArray = new System.Windows.Forms.DataGridTableStyle();
            dataGridTableStylesArray.MappingName = "ArrayList";

            // Integer division, so the remainder is left unused. A 500-pixel grid with 3 names
            // gives 166 per column, leaving 2 pixels. An empty name array throws
            // DivideByZeroException.
            int iLarguraColuna = dataGrid.Width / strsNomesColunas.Length;

            // Cria DataGridTextBoxColumns e EDITA o MappingName do estilo de Coluna
            //	com base nos valores do seu mapeamento do DataSource.
            System.Windows.Forms.DataGridTextBoxColumn[] column = new System.Windows.Forms.DataGridTextBoxColumn[strsNomesColunas.Length];
            string[] nomes = NomesMapeamento(strsNomesColunas.Length);
            for (int i = 0; i < strsNomesColunas.Length; i++)
                column[i] = new System.Windows.Forms.DataGridTextBoxColumn()
                {
                    MappingName = nomes[i],
                };
            while (strsNomesColunas.Length > capacidade)
                capacidade *= 2;

            for (int i = 0; i < strsNomesColunas.Length; i++)
            {
                // IDENTIFICA o cabeçalho da coluna. 
                column[i].HeaderText = strsNomesColunas[i];
                // Identifica a largura de cada coluna, de maneira iguais.
                column[i].Width = iLarguraColuna;
                // Adiciona o estilo da coluna a coleção da tabela
                dataGridTableStylesArray.GridColumnStyles.Add(column[i]);
            }
            // Adiciona o estilo da Tabela a coleção da tabela do DataGrid.
            dataGrid.TableStyles.Clear();
            dataGrid.TableStyles.Add(dataGridTableStylesArray);
        }

        /// <summary>
        /// Identifica o estilo das colunas uniformemente e, depois, os alinhamentos individuais.
        /// </summary>
        /// <param name="dataGrid"></param>
        /// <param name="vtAlinhamentosColunas"></param>
        public static void Estilos(ref System.Windows.Forms.DataGrid dataGrid, string[] strsNomesColunas,
                                                        HorizontalAlignment[] vtAlinhamentosColunas)
        {

            // Crie o estilo de tabela e define o MappingName como um Array de objetos do .net
            System.Windows.Forms.DataGridTableStyle dataGridTableStylesArray = new System.Windows.Forms.DataGridTableStyle();
            dataGridTableStylesArray.MappingName = "ArrayList";

            // Each column gets an equal integer share of the grid width. The alignment array must
            // have at least as many entries as there are names, or the loop throws.
            int iLarguraColuna = dataGrid.Width / strsNomesColunas.Length;

            // Cria DataGridTextBoxColumns e EDITA o MappingName do estilo de Coluna
            //	com base nos valores do seu mapeamento do DataSource.
            System.Windows.Forms.DataGridTextBoxColumn[] column = new System.Windows.Forms.DataGridTextBoxColumn[strsNomesColunas.Length];
            string[] nomes = NomesMapeamento(strsNomesColunas.Length);
            for (int i = 0; i < strsNomesColunas.Length; i++)
                column[i] = new System.Windows.Forms.DataGridTextBoxColumn()
                {
                    MappingName = nomes[i],
                };
            for (int i = 0; i < strsNomesColunas.Length; i++)
            {
                // IDENTIFICA o cabeçalho da coluna. 
                column[i].HeaderText = strsNomesColunas[i];
                // Identifica a largura de cada coluna, de maneira iguais.
                column[i].Width = iLarguraColuna;
                // Identifica o ALINHAMENTO de cada coluna
                column[i].Alignment = vtAlinhamentosColunas[i];
                // Adiciona o estilo da coluna a coleção da tabela
                dataGridTableStylesArray.GridColumnStyles.Add(column[i]);
            }
            // Adiciona o estilo da Tabela a coleção da tabela do DataGrid.
            dataGrid.TableStyles.Clear();
            dataGrid.TableStyles.Add(dataGridTableStylesArray);
        }


        /// <summary>
        /// Identifica a largura de cada coluna de acordo com um vetor de percentuais (um por coluna)
        /// sobre o total de largura disponível (do componente dataGrid).
        /// !!!!!ATENÇÃO!!!! A soma das larguras das colunas DEVE SER 100%!!!
        /// </summary>
        /// <param name="dataGrid"></param>
        /// <param name="vtiLargurasColunasPorCento"></param>
        public static void Estilos(ref System.Windows.Forms.DataGrid dataGrid, string[] strsNomesColunas, 
                                                                    int[] vtiLargurasColunasPorCento)
        {

            // Crie o estilo de tabela e define o MappingName como um Array de objetos do .net
            System.Windows.Forms.DataGridTableStyle dataGridTableStylesArray = new System.Windows.Forms.DataGridTableStyle();
            dataGridTableStylesArray.MappingName = "ArrayList";

            int iLarguraColuna;
            // Cria DataGridTextBoxColumns e EDITA o MappingName do estilo de Coluna
            //	com base nos valores do seu mapeamento do DataSource.
            System.Windows.Forms.DataGridColumnStyle[] column;
            column = new System.Windows.Forms.DataGridTextBoxColumn[strsNomesColunas.Length];
            string[] nomes = NomesMapeamento(strsNomesColunas.Length);
            for (int i = 0; i < strsNomesColunas.Length; i++)
                column[i] = new System.Windows.Forms.DataGridTextBoxColumn()
                {
                    MappingName = nomes[i],
                };
            for (int i = 0; i < strsNomesColunas.Length; i++)
            {
                // Identifica a largura de cada coluna, de maneira inteiramente diferente, segundo o vetor de inteiro que indica %.
                iLarguraColuna = (int)vtiLargurasColunasPorCento[i] * dataGrid.Width / 100;
                // IDENTIFICA o cabeçalho da coluna. 
                column[i].HeaderText = strsNomesColunas[i];
                column[i].Width = iLarguraColuna;
                // Adiciona o estilo da coluna a coleção da tabela
                dataGridTableStylesArray.GridColumnStyles.Add(column[i]);
            }
            // Adiciona o estilo da Tabela a coleção da tabela do DataGrid.
            dataGrid.TableStyles.Clear();
            dataGrid.TableStyles.Add(dataGridTableStylesArray);
        }

        public static void Estilos(ref System.Windows.Forms.DataGrid dataGrid, ChartAxisTitles sz2dNomesColunas,
                                                                    Point ptiLargurasColunasPorCento)
        {
            // Builds exactly two columns: STRColunas is the first header with width X%, and
            // STRLinhas the second with width Y%.
            Estilos(ref dataGrid, new string[]{sz2dNomesColunas.STRColunas,
                                               sz2dNomesColunas.STRLinhas
                                              },
                                  new int[]{ptiLargurasColunasPorCento.X,
                                            ptiLargurasColunasPorCento.Y});
        }

        /// <summary>
        /// Identifica a largura de cada coluna de acordo com um vetor de percentuais (um por coluna)
        /// sobre o total de largura disponível (do componente dataGrid).
        /// !!!!!ATENÇÃO!!!! A soma das larguras das colunas DEVE SER 100%!!!
        /// Formatando separadamente e individualmente cada coluna digitada segundo seus alinhamentos
        /// especificados em um vetor.
        /// </summary>
        /// <param name="dataGrid"></param>
        /// <param name="vtiLargurasColunasPorCento"></param>
        public static void Estilos(ref System.Windows.Forms.DataGrid dataGrid, string[] strsNomesColunas,
                                                                int[] vtiLargurasColunasPorCento, 
                                                                HorizontalAlignment[] vtAlinhamentosColunas)
        {

            // Crie o estilo de tabela e define o MappingName como um Array de objetos do .net
            System.Windows.Forms.DataGridTableStyle dataGridTableStylesArray = new System.Windows.Forms.DataGridTableStyle();
            dataGridTableStylesArray.MappingName = "ArrayList";

            int iLarguraColuna;
            // Cria DataGridTextBoxColumns e EDITA o MappingName do estilo de Coluna
            //	com base nos valores do seu mapeamento do DataSource.
            System.Windows.Forms.DataGridTextBoxColumn[] column = new System.Windows.Forms.DataGridTextBoxColumn[strsNomesColunas.Length];
            string[] nomes = NomesMapeamento(strsNomesColunas.Length);
            for (int i = 0; i < strsNomesColunas.Length; i++)
                column[i] = new System.Windows.Forms.DataGridTextBoxColumn()
                {
                    MappingName = nomes[i],
                };
            for (int i = 0; i < strsNomesColunas.Length; i++)
            {
                // Identifica a largura de cada coluna, de maneira inteiramente diferente, 
                // segundo o vetor de inteiro que indica %.
                iLarguraColuna = (int)vtiLargurasColunasPorCento[i] * dataGrid.Width / 100;
                // IDENTIFICA o cabeçalho da coluna. 
                column[i].HeaderText = strsNomesColunas[i];
                column[i].Width = iLarguraColuna;
                // Identifica o alinhamento de cada coluna
                column[i].Alignment = vtAlinhamentosColunas[i];
                // Adiciona o estilo da coluna a coleção da tabela
                dataGridTableStylesArray.GridColumnStyles.Add(column[i]);
            }
            // Adiciona o estilo da Tabela a coleção da tabela do DataGrid.
            dataGrid.TableStyles.Clear();
            dataGrid.TableStyles.Add(dataGridTableStylesArray);
        }


        /// <summary>
        /// Obtém o número da linha, no ArrayList de CLinhaWF, cuja primeira coluna contém a chave indicada.
        /// </summary>
        public static int ObtemNumeroLinhaInclusiveNoArrayList(ArrayList listaEntrada,
                                                        string strChave)
        {
            // The key is matched with string.Contains, so any first cell that contains it as a
            // substring matches, case-sensitively. An empty list, or no match before the end,
            // throws from the ArrayList indexer. An item that is not a CLinhaWF becomes null here
            // and throws on the cell read.
            int i = 0;
            CLinhaWF gravacaoLida = listaEntrada[0] as CLinhaWF;
            while (!gravacaoLida[0].Contains(strChave))
            {
                i++;
                gravacaoLida = listaEntrada[i] as CLinhaWF;
            }
            return i;
        }
        #region "Operadores"
        /// <summary>
        /// Only indices below Contagem are visited, so a coordinate whose column is at or past
        /// Contagem stays 0. A default-constructed row, with Contagem 0, always yields (0, 0, 0).
        /// Passing the same index twice fills both coordinates from that cell.
        /// </summary>
        public Point3D ObtemPoint3DdeCLinhaWF(int NCX0, int NCY0, int NCZ0)
        {
            Point3D pontoRedondo3Dlido = new Point3D(0, 0, 0);
            for (int i = 0; i < Contagem; i++)
            {
                if (i == NCX0)
                    pontoRedondo3Dlido.X = CConverteMistas.ToDouble(this[i]);
                if (i == NCY0)
                    pontoRedondo3Dlido.Y = CConverteMistas.ToDouble(this[i]);
                if (i == NCZ0)
                    pontoRedondo3Dlido.Z = CConverteMistas.ToDouble(this[i]);
            }
            return pontoRedondo3Dlido;
        }
        /// <summary>
        /// Concatena todas as strings não vazias das colunas desta instância em uma única sequência.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Cells are joined with no separator. For example, cells "1.5" and "2" give "1.52".
            // The loop walks the whole array, not just Contagem, and relies on the check to skip
            // the unfilled cells.
            string strRetorno = "";
            for (int i = 0; i < Cells.Length; i++)
                if (CStringMistas.EStringNaoNulaENaoVazia(Cells[i]))
                    strRetorno += Cells[i];
            return strRetorno;
        }
        #endregion
        /// <summary>
        /// Passa a acessar um array de strings de entrada que contém strings, sendo seu índice acessado.
        /// </summary>
        /// <param name="n">Índice da string dentro do array de strings</param>
        /// <returns>String no ı́ndice n do array de strings</returns>
        public string this[int n]
        {
            get
            {
                // Only the getter checks bounds, and it checks against Cells.Length, not Contagem.
                // A cell past Contagem but inside the array is returned, possibly null. The setter
                // has no check, so a bad index throws IndexOutOfRangeException instead of
                // ArgumentOutOfRangeException.
                if (n < 0 || n >= Cells.Length)
                    throw new ArgumentOutOfRangeException("n", n, "n está fora do intervalo!");

                return Cells[n];
            }
            set
            { Cells[n] = value; }
        }

        #region "Conversões"
        /// <summary>
        /// Converte quatro valores numéricos em uma CLinhaWF com 4 colunas.
        /// </summary>
        /// <param name="valor1">1º valor numérico.</param>
        /// <param name="valor2">2º valor numérico.</param>
        /// <param name="valor3">3º valor numérico.</param>
        /// <param name="valor4">4º valor numérico.</param>
        /// <returns></returns>
        public static CLinhaWF ToCLinhaWF(double valor1, double valor2, double valor3, double valor4)
        {
            return new CLinhaWF(valor1.ToString(), valor2.ToString(), valor3.ToString(), valor4.ToString());
        }

        public static CLinhaWF ToCLinhaWF(string str1, double valor2, double valor3, double valor4)
        {
            return new CLinhaWF(str1, valor2.ToString(), valor3.ToString(), valor4.ToString());
        }
        public static CLinhaWF ToCLinhaWF_Fn(double valor1, double valor2, int ncd1, int ncd2)
        {
            // Each number is formatted with its own decimal count, ncd1 for the first and ncd2 for
            // the second, into a two-column row.
            return new CLinhaWF(CStringMistas.ToString_Fn(valor1, ncd1), CStringMistas.ToString_Fn(valor2, ncd2));
        }
        public static CLinhaWF ToCLinhaWF_Fn(double valor1, double valor2, int ncd12)
        {
            return ToCLinhaWF_Fn(valor1, valor2, ncd12, ncd12);
        }
        public static CLinhaWF ToCLinhaWF_Fn(double valor1, string str2, int ncd1)
        {
            return new CLinhaWF(CStringMistas.ToString_Fn(valor1, ncd1), str2);
        }
        public static CLinhaWF ToCLinhaWF(string str1, double valor2)
        {
            return new CLinhaWF(str1, valor2.ToString());
        }
        public static CLinhaWF ToCLinhaWF(double valor2, string str1)
        {
            return new CLinhaWF(valor2.ToString(), str1);
        }
        public static CLinhaWF ToCLinhaWF_Fn(string str1, double valor2, int ncd2)
        {
            return new CLinhaWF(str1, CStringMistas.ToString_Fn(valor2, ncd2));
        }
        public static CLinhaWF ToCLinhaWF(string strEntrada, Size3D sz3dEntrada)
        {
            // Converts the size to a point and delegates the row building to
            // CStringWPF.ToCLinhaWF.
            return CStringWPF.ToCLinhaWF(strEntrada, CPoint3DCollection.ToPoint3D(sz3dEntrada));
        }
        /// <summary>
        /// Converte três valores numéricos em uma CLinhaWF com 3 colunas.
        /// </summary>
        /// <param name="valor1">1º valor numérico.</param>
        /// <param name="valor2">2º valor numérico.</param>
        /// <param name="valor3">3º valor numérico.</param>
        /// <returns></returns>
        public static CLinhaWF ToCLinhaWF(double valor1, double valor2, double valor3)
        {
            return new CLinhaWF(valor1.ToString(), valor2.ToString(), valor3.ToString());
        }

        public static CLinhaWF ToCLinhaWF(string str1, double valor2, double valor3)
        {
            return new CLinhaWF(str1, valor2.ToString(), valor3.ToString());
        }

        public static CLinhaWF ToCLinhaWF(string str1, double valor2, string str3)
        {
            return new CLinhaWF(str1, valor2.ToString(),str3);
        }
        public static CLinhaWF ToCLinhaWF(string str1, PointF ptr2dValor23)
        {
            return new CLinhaWF(str1, ptr2dValor23.X.ToString(), ptr2dValor23.Y.ToString());
        }
        public static CLinhaWF ToCLinhaWF_Fn(double valor1, string str2, string str3, int ncd1)
        {
            // Goes through the string-array constructor, so Cells has exactly 3 entries instead of
            // Capacidade entries with nulls.
            return new CLinhaWF(new string[] { CStringMistas.ToString_Fn(valor1, ncd1), str2, str3 });
        }
        public static CLinhaWF ToCLinhaWF_Fn(string str1, string str2, double valor3, int ncd3)
        {
            return new CLinhaWF(new string[] { str1, str2, CStringMistas.ToString_Fn(valor3,ncd3)});
        }

        public static CLinhaWF ToCLinhaWF_Fn(CLinhaWF linhaWF, int ncd1, int ncd2, int ncd3)
        {
            // Reads columns 0, 1 and 2 of the source row, which therefore needs at least three
            // cells.
            Point3D pt3D1Entrada = linhaWF.ToPoint3D();
            return ToCLinhaWF_Fn(pt3D1Entrada.X, pt3D1Entrada.Y, pt3D1Entrada.Z,
                                    ncd1, ncd2, ncd3);
        }
        public static CLinhaWF ToCLinhaWF_Fn(double valor1, double valor2,
                                                double valor3, int ncd1, int ncd2, int ncd3)
        {
            return new CLinhaWF(CStringMistas.ToString_Fn(valor1, ncd1), CStringMistas.ToString_Fn(valor2, ncd2),
                                CStringMistas.ToString_Fn(valor3, ncd3));
        }

        /// <summary>
        /// Converte duas strings e dois valores numéricos em uma CLinhaWF com 4 colunas.
        /// </summary>
        /// <param name="str1">1ª string.</param>
        /// <param name="str2">2ª string.</param>
        /// <param name="valor3">3º valor numérico.</param>
        /// <param name="valor4">4º valor numérico.</param>
        /// <returns></returns>
        public static CLinhaWF ToCLinhaWF(string str1, string str2, double valor3, double valor4)
        {
            return new CLinhaWF(str1, str2, valor3.ToString(), valor4.ToString());
        }

        public static CLinhaWF ToCLinhaWF_Fn(string str1, string str2, string str3, double valor4, int ncd4)
        {
            return new CLinhaWF(str1, str2, str3, CStringMistas.ToString_Fn(valor4,ncd4));
        }
        public static CLinhaWF ToCLinhaWF_Fn(string str1, double valor2, double valor3, 
                                                    double valor4, int ncd234)
        {
            // One decimal count fans out to all three numbers. For example, 2 gives ncd2 = ncd3 =
            // ncd4 = 2.
            return ToCLinhaWF_Fn(str1, valor2, valor3, valor4, ncd234, ncd234, ncd234);
        }
        public static CLinhaWF ToCLinhaWF_Fn(string str1, double valor2, double valor3,
                                                    double valor4, int ncd2, int ncd34)
        {
            // The first number uses ncd2, and the second and third share ncd34.
            return ToCLinhaWF_Fn(str1, valor2, valor3, valor4, ncd2, ncd34, ncd34);
        }
        public static CLinhaWF ToCLinhaWF_Fn(string str1, double valor2, double valor3, 
                                                double valor4, int ncd2, int ncd3, int ncd4)
        {
            return new CLinhaWF(str1, CStringMistas.ToString_Fn(valor2,ncd2),
                                CStringMistas.ToString_Fn(valor3,ncd3),
                                CStringMistas.ToString_Fn(valor4, ncd4));

        }

        public static CLinhaWF ToCLinhaWF_Fn(double valor1, double valor2, double valor3, double valor4,
                                        int ncd1, int ncd2, int ncd3, int ncd4)
        {
            return new CLinhaWF(CStringMistas.ToString_Fn(valor1,ncd1),
                                CStringMistas.ToString_Fn(valor2, ncd2),
                                CStringMistas.ToString_Fn(valor3, ncd3),
                                CStringMistas.ToString_Fn(valor4, ncd4));

        }

        public static CLinhaWF ToCLinhaWF_Fn(double valor1, double valor2, 
                                                                double valor3, double valor4,
                                                                int ncd1, int ncd2, int ncd34)
        {
            // The first two numbers get their own counts, and the last two share ncd34.
            return ToCLinhaWF_Fn(valor1, valor2, valor3, valor4, ncd1, ncd2, ncd34, ncd34);

        }

        public static CLinhaWF ToCLinhaWF_Fn(double valor1, double valor2, double valor3, double valor4,
                                                                int ncd1, int ncd234)
        {
            return ToCLinhaWF_Fn(valor1, valor2, valor3, valor4, ncd1, ncd234, ncd234, ncd234);
        }

        public static CLinhaWF ToCLinhaWF_Fn(double valor1, double valor2, double valor3, double valor4,
                                                                int ncd1234)
        {
            return ToCLinhaWF_Fn(valor1, valor2, valor3, valor4, ncd1234, ncd1234, ncd1234, ncd1234);
        }

        public static CLinhaWF ToCLinhaWF_Fn(double valor1, string str2, string str3, 
                                                                        string str4, int ncd1)
        {
            return new CLinhaWF(CStringMistas.ToString_Fn(valor1, ncd1), str2, str3, str4);
        }

        public static CLinhaWF ToCLinhaWF_Fn(double valor1, double valor2, double valor3,
                                        int ncd1, int ncd23)
        {
            return new CLinhaWF(CStringMistas.ToString_Fn(valor1, ncd1),
                                CStringMistas.ToString_Fn(valor2, ncd23),
                                CStringMistas.ToString_Fn(valor3, ncd23));
        }

        public static CLinhaWF ToCLinhaWF_Fn(double valor1, double valor2, double valor3,
                                        int ncd123)
        {
            return new CLinhaWF(CStringMistas.ToString_Fn(valor1, ncd123),
                                CStringMistas.ToString_Fn(valor2, ncd123),
                                CStringMistas.ToString_Fn(valor3, ncd123));
        }

        public static CLinhaWF ToCLinhaWF_Fn(string str1, double valor2, double valor3, int ncd2, int ncd3)
        {
            return new CLinhaWF(str1, CStringMistas.ToString_Fn(valor2, ncd2),
                                      CStringMistas.ToString_Fn(valor3, ncd3));
        }
        public static CLinhaWF ToCLinhaWF_En(string str1, double valor2, double valor3, int ncd23)
        {
            return new CLinhaWF(str1, CStringMistas.ToString_En(valor2, ncd23),
                                      CStringMistas.ToString_En(valor3, ncd23));
        }
        public static CLinhaWF ToCLinhaWF_Format1_Fn(string strFormato1, double valor1, double valor2, double valor3,
                                                                                int ncd1, int ncd2, int ncd3)
        {
            // strFormato1 receives the formatted first value as argument {0}. A placeholder other
            // than {0} makes string.Format throw FormatException, and a format with no placeholder
            // drops the value.
            string str1 = string.Format(strFormato1, CStringMistas.ToString_Fn(valor1, ncd1));
            return ToCLinhaWF_Fn(str1, valor2, valor3, ncd2, ncd3);
        }

        public static CLinhaWF ToCLinhaWF_Format1_En(string strFormato1, double valor1, double valor2, double valor3,
                                                                                int ncd23)
        {
            // The first value is inserted with plain ToString in the current culture. Only the
            // second and third go through ToString_En with ncd23.
            string str1 = string.Format(strFormato1, valor1.ToString());
            return ToCLinhaWF_En(str1, valor2, valor3, ncd23);
        }

        /// <summary>
        /// Converte cinco valores numéricos em uma CLinhaWF com 5 colunas.
        /// </summary>
        /// <param name="valor1">1º valor numérico.</param>
        /// <param name="valor2">2º valor numérico.</param>
        /// <param name="valor3">3º valor numérico.</param>
        /// <param name="valor4">4º valor numérico.</param>
        /// <param name="valor5">5º valor numérico.</param>
        /// <returns></returns>
        public static CLinhaWF ToCLinhaWF_Fn(double valor1, double valor2, double valor3, double valor4, double valor5,
                                                                                int ncd1, int ncd2, 
                                                                                int ncd3, int ncd4, int ncd5)
        {
            return new CLinhaWF(CStringMistas.ToString_Fn(valor1,ncd1),
                                CStringMistas.ToString_Fn(valor2, ncd2),
                                CStringMistas.ToString_Fn(valor3, ncd3),
                                CStringMistas.ToString_Fn(valor4, ncd4),
                                CStringMistas.ToString_Fn(valor5, ncd5));
        }
        /// <summary>
        /// Decimal counts alternate by column: the 1st, 3rd and 5th values use ncd135, and the 2nd,
        /// 4th and 6th use ncd246. This suits rows that hold consecutive value pairs.
        /// </summary>
        public static CLinhaWF ToCLinhaWF_Fn(double valor1, double valor2, double valor3, double valor4, double valor5,
                                                                    double valor6, int ncd135, int ncd246)
        {
            return new CLinhaWF(CStringMistas.ToString_Fn(valor1, ncd135),
                                CStringMistas.ToString_Fn(valor2, ncd246),
                                CStringMistas.ToString_Fn(valor3, ncd135),
                                CStringMistas.ToString_Fn(valor4, ncd246),
                                CStringMistas.ToString_Fn(valor5, ncd135),
                                CStringMistas.ToString_Fn(valor6, ncd246));
        }

        public static CLinhaWF ToCLinhaWF(double valor1, double valor2, double valor3, double valor4, double valor5)
        {
            // Goes through the double-array constructor, so Cells has exactly 5 entries.
            return new CLinhaWF(new double[] { valor1, valor2, valor3, valor4, valor5 });
        }

        public static CLinhaWF ToCLinhaWF_Fn(double valor1, double valor2, double valor3,
                                                    double valor4, double valor5,
                                                    int ncd1, int ncd2345)
        {
            return ToCLinhaWF_Fn(valor1, valor2, valor3, valor4, valor5, ncd1, ncd2345, ncd2345, ncd2345, ncd2345);
        }

        public static CLinhaWF ToCLinhaWF_Fn(string str1, double valor2, string str3,
                                                        string str4, string str5,
                                                        int ncd2, int ncd345)
        {
            return new CLinhaWF(str1, CStringMistas.ToString_Fn(valor2, ncd2),
                                CStringMistas.ToString_Fn(str3, ncd345),
                                CStringMistas.ToString_Fn(str4, ncd345),
                                CStringMistas.ToString_Fn(str5, ncd345));
        }

        public static CLinhaWF ToCLinhaWF(string str1, string str2, double valor3, double valor4, double valor5)
        {
            return new CLinhaWF(str1, str2, valor3.ToString(), valor4.ToString(), valor5.ToString());
        }


        /// <summary>
        /// Converte uma string e seis valores numéricos em uma CLinhaWF com 7 colunas.
        /// </summary>
        /// <param name="str1">1ª string.</param>
        /// <param name="valor2">2º valor numérico.</param>
        /// <param name="valor3">3º valor numérico.</param>
        /// <param name="valor4">4º valor numérico.</param>
        /// <param name="valor5">5º valor numérico.</param>
        /// <param name="valor6">6º valor numérico.</param>
        /// <param name="valor7">7º valor numérico.</param>
        /// <returns></returns>
        public static CLinhaWF ToCLinhaWF(string str1, double valor2, double valor3, double valor4, double valor5, double valor6, double valor7)
        {
            return new CLinhaWF(str1, valor2.ToString(), valor3.ToString(),
                                      valor4.ToString(), valor5.ToString(), valor6.ToString(), valor7.ToString());
        }

        public static CLinhaWF ToCLinhaWF_Fn(string str1, double valor2, double valor3,
                                                        double valor4, double valor5, 
                                                        double valor6, double valor7, int ncd234567)
        {
            return new CLinhaWF(str1, CStringMistas.ToString_Fn(valor2,ncd234567),
                                CStringMistas.ToString_Fn(valor3, ncd234567),
                                CStringMistas.ToString_Fn(valor4, ncd234567),
                                CStringMistas.ToString_Fn(valor5, ncd234567),
                                CStringMistas.ToString_Fn(valor6, ncd234567),
                                CStringMistas.ToString_Fn(valor7, ncd234567));
        }

        public static CLinhaWF ToCLinhaWF_Fn(string str1, string str2, string str3, double valor4, 
                                                                                double valor5, int ncd45)
        {
            return new CLinhaWF(str1, str2, str3, CStringMistas.ToString_Fn(valor4, ncd45),
                                                    CStringMistas.ToString_Fn(valor5, ncd45));
        }

        #endregion
        #region "Conversões de tipos"
        public Point4D ToPoint4D(int xyzwColuna0, char cSeparador)
        {
            // Parses a single cell that holds all four components, split by cSeparador.
            return CConverteWPF.ToPoint4D(this[xyzwColuna0],cSeparador);
        }

        public Point3D ToPoint3D(int xColuna0, int yColuna0, int zColuna0)
        {
            return new Point3D(ToDouble(xColuna0), ToDouble(yColuna0), ToDouble(zColuna0));
        }

        public Point3D ToPoint3D(int xyzColuna0, char cSeparador)
        {
            // Reads all three coordinates from one cell, split by cSeparador, unlike the overload
            // that takes three column indices.
            return CPoint3DCollection.ToPoint3D(this[xyzColuna0],cSeparador);
        }

        public Size3D ToSzi3D(int xColuna0, int yColuna0, int zColuna0)
        {
            return new Size3D(ToDouble(xColuna0), ToDouble(yColuna0), ToDouble(zColuna0));
        }

        public System.Windows.Point ToPointWPF()
        {
            // Columns 0 and 1 are X and Y.
            return this.ToPointWPF(0, 1);
        }

        public Point3D ToPoint3D()
        {
            // Needs at least three cells. A shorter row throws ArgumentOutOfRangeException from
            // the indexer.
            return new Point3D(
                CConverteMistas.ToDouble(this[0]),
                CConverteMistas.ToDouble(this[1]),
                CConverteMistas.ToDouble(this[2]));
        }

        public System.Windows.Point ToPointWPF(int NCX0, int NCY0)
        {
            return new System.Windows.Point(
                CConverteMistas.ToDouble(this[NCX0]),
                CConverteMistas.ToDouble(this[NCY0])
                );
        }

        public System.Windows.Point ToPointWPF_Fn(int ncdC, int ncdL)
        {
            // The ChartAxisTitles fields carry the two format strings here: STRColunas is used for
            // X from cell 0, and STRLinhas for Y from cell 1.
            ChartAxisTitles sz2dNCD = CStringMistas.Szs2DFormatosF(ncdC, ncdL);
            return new System.Windows.Point(
                CConverteMistas.ToDoubleFn(this[0], sz2dNCD.STRColunas),
                CConverteMistas.ToDoubleFn(this[1], sz2dNCD.STRLinhas)
                );
        }

        public int ToInt(int NColuna0)
        {
            double dblRetorno = double.NaN;
            for (int i = 0; i < Cells.Length; i++)
            {
                if (i == NColuna0)
                {
                    dblRetorno = CConverteMistas.ToDouble(this[i]);
                    break;
                }
            }
            return CConverteMistas.ToInt(dblRetorno);
        }

        public double ToDouble(int NColuna0)
        {
            return CConverteMistas.ToDouble(this[NColuna0]);
        }

        public string ToString(int NColuna0)
        {
            return this[NColuna0];
        }

        public string ToString(int NColuna0, string strFormato)
        {
            // The number is formatted in the current culture. For example, 3.14159 with "F2" gives
            // "3.14" or "3,14", depending on the machine.
            return ToDouble(NColuna0).ToString(strFormato);
        }

        public double[] ToArray1DR(int nColuna0, char cSeparador)
        {
            // Splits a single cell into several numbers. For example, "1 2 3" with ' ' gives three
            // values. The result length follows the split, not Contagem.
            string[] vtSeparado = CStringMistas.Split(cSeparador,this[nColuna0]);
            double[] vtrRetorno = new double[vtSeparado.Length];
            for (int i = 0; i < vtrRetorno.Length; i++)
                vtrRetorno[i] = CConverteMistas.ToDouble(vtSeparado[i]);
            return vtrRetorno;
        }
        #endregion
    }

}
