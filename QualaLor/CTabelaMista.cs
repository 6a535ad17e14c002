/*
 * Keeps a table of text rows, each a CLinhaWF held in the ArrayList ListaDadosWF, with the row and
 * column counts stored in NLinhas, NColunas and Szi2dCL when the table is built. Constructors fix
 * those counts first and then append rows, because Add never updates them. Cell access goes
 * through the row indexer to the row's own indexer, and numeric helpers parse cells into doubles,
 * points and statistics. Separator-swapping methods return new tables, optionally bound to a
 * WinForms DataGrid, while the PDF methods pour cells into iTextSharp PdfPTable objects and nest
 * those tables into titled or side-by-side layouts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Numerics;

namespace QualaLor
{
    /// <summary>
    /// Rows live in ListaDadosWF, but NLinhas is not derived from that list's Count, so code that
    /// appends rows outside a constructor leaves the two out of step unless NLinhas is set as well.
    /// </summary>
    public class CTabelaMista
    {
        /// <summary>
        /// Sets the counts and creates an empty list whose capacity is NL. No rows exist yet, so
        /// the caller must Add NL rows before reading cells. Szi2dCL stores columns as Width and
        /// rows as Height: NL = 5 and NC = 3 gives Size(3, 5). A negative NL makes the ArrayList
        /// constructor throw.
        /// </summary>
        public CTabelaMista(int NL, int NC)
        {
            NLinhas = NL;
            NColunas = NC;
            Szi2dCL = new System.Drawing.Size(NColunas, NLinhas);
            ListaDadosWF = new ArrayList(NLinhas);
        }
        /// <summary>
        /// The column count comes from the first row's length. That row becomes row 0, which leaves
        /// NL - 1 rows for the caller to add.
        /// </summary>
        public CTabelaMista(int NL, string[] strsPrimeiraLinha) : this(NL, strsPrimeiraLinha.Length)
        {
            Add(strsPrimeiraLinha);
        }
        /// <summary>
        /// Reads the size back the same way it was stored: Height is the row count and Width the
        /// column count. The list starts empty.
        /// </summary>
        public CTabelaMista(System.Drawing.Size szi2dCL) : this(szi2dCL.Height, szi2dCL.Width)
        {
        }
        /// <summary>
        /// Grows the row count by NLAdicional and keeps the columns. For example, Size(3, 5) with 2
        /// gives a 7-row, 3-column table with an empty list.
        /// </summary>
        public CTabelaMista(System.Drawing.Size szi2dCL, int NLAdicional) : this(szi2dCL.Height + NLAdicional, szi2dCL.Width)
        {
        }
        /// <summary>
        /// Puts a header row above every row of another table. A 4-row complementary table gives 5
        /// rows with that table's column count. Rows are read through its checked indexer, so its
        /// NLinhas must not exceed its list's Count. The appended rows are the same CLinhaWF
        /// objects, not copies.
        /// </summary>
        public CTabelaMista(string[] strsPrimeiraLinha, CTabelaMista tabelaComplementar) : this(tabelaComplementar.NLinhas + 1, tabelaComplementar.NColunas)
        {
            Add(strsPrimeiraLinha);
            for (int a = 0; a < tabelaComplementar.NLinhas; a++)
                Add(tabelaComplementar[a]);
        }
        /// <summary>
        /// Builds one row per label. Column 0 holds the label and columns 1 to NC - 1 hold
        /// CStringMistas.strLinhaVazia. For labels {"a", "b"} and NC = 3 there are 2 rows of 3
        /// cells. The same array is refilled before each Add.
        /// </summary>
        public CTabelaMista(string[] strsPrimeiraColuna, int NC) : this(strsPrimeiraColuna.Length, NC)
        {
            string[] strsLinhaAtual = new string[NColunas];
            for (int a = 0; a < NLinhas; a++)
            {
                strsLinhaAtual[0] = strsPrimeiraColuna[a];
                for (int b = 1; b < NColunas; b++)
                    strsLinhaAtual[b] = CStringMistas.strLinhaVazia;
                Add(strsLinhaAtual);
            }
        }
        /// <summary>
        /// Wraps an existing list. The row count is its Count and the column count is the length of
        /// the first item's STRS, so that first item must be a CLinhaWF or reading STRS throws.
        /// Each item is cast with as, so an element of another type is stored as null. With an
        /// empty list nothing is assigned: NLinhas and NColunas stay 0 and ListaDadosWF is left
        /// unset.
        /// </summary>
        public CTabelaMista(ArrayList listaEntrada)
        {
            if (listaEntrada.Count != 0)
            {
                NLinhas = listaEntrada.Count;
                NColunas = (listaEntrada[0] as CLinhaWF).STRS.Length;
                Szi2dCL = new System.Drawing.Size(NColunas, NLinhas);
                ListaDadosWF = new ArrayList(NLinhas);
                // Capacity equals NLinhas here because the list was just created with that
                // capacity, so the loop copies exactly Count items. The row objects themselves are
                // shared with the input list.
                for (int a = 0; a < ListaDadosWF.Capacity; a++)
                    ListaDadosWF.Add(listaEntrada[a] as CLinhaWF);
            }
        }
        /// <summary>
        /// Each point becomes a two-column row through the CLinhaWF point constructor. An empty
        /// array leaves the counts at 0 and the list unset, as in the list constructor.
        /// </summary>
        public CTabelaMista(System.Windows.Point[] vtptr2dEntrada)
        {
            if (vtptr2dEntrada.Length != 0)
            {
                NLinhas = vtptr2dEntrada.Length;
                NColunas = 2;
                Szi2dCL = new System.Drawing.Size(NColunas, NLinhas);
                ListaDadosWF = new ArrayList(NLinhas);
                for (int a = 0; a < ListaDadosWF.Capacity; a++)
                    ListaDadosWF.Add(new CLinhaWF(vtptr2dEntrada[a]));
            }
        }
        /// <summary>
        /// Takes over the grid's bound list itself rather than a copy, so later changes made
        /// through this table reach the grid's data source object. The DataSource must be a
        /// non-empty ArrayList whose first item is a CLinhaWF. Otherwise ToArrayList yields null,
        /// or reading the first row throws.
        /// </summary>
        public CTabelaMista(DataGrid dataGrid)
        {
            ListaDadosWF = ToArrayList(dataGrid);
            NLinhas = ListaDadosWF.Count;
            NColunas = (ListaDadosWF[0] as CLinhaWF).STRS.Length;
            Szi2dCL = new System.Drawing.Size(NColunas, NLinhas);
        }
        /// <summary>
        /// Rebinds the grid to this table's list. Any existing source is cleared first, the grid is
        /// made visible, and then ListaDadosWF is assigned. After this the grid and the table hold
        /// the same list object.
        /// </summary>
        public void MostraDados(ref DataGrid dataGrid)
        {
            if (dataGrid.DataSource != null)
                dataGrid.DataSource = null;
            if (!dataGrid.Visible)
                dataGrid.Visible = true;
            dataGrid.DataSource = ListaDadosWF;
        }
        /// <summary>
        /// Flattens a position row by row: with NColunas = 3, row 2 column 1 gives 2 * 3 + 1 = 7.
        /// </summary>
        public int NElementoAtual(int nl, int nc)
        { return nl * NColunas + nc; }
        /// <summary>
        /// Inverts NElementoAtual with integer division: element 7 with 3 columns is row 2. An
        /// NColunas of 0 makes the division throw DivideByZeroException.
        /// </summary>
        public int NLinhaAtual(int nelemento)
        { return nelemento / NColunas; }
        /// <summary>
        /// Takes the remainder after removing whole rows: element 7 with 3 columns gives 7 - 2 * 3
        /// = 1, the same as 7 % 3 for non-negative input.
        /// </summary>
        public int NColunaAtual(int nelemento)
        { return nelemento - NLinhaAtual(nelemento) * NColunas; }
        /// <summary>
        /// Parses the zero-based column into doubles through ToArray1DR and hands them to
        /// CEstatistica.DesvioPadraoMedia, so every row's cell in that column must convert.
        /// </summary>
        public double DesvioPadraoMedia(int ncoluna0)
        {
            double[] vtr1Dpontos = ToArray1DR(ncoluna0);
            return CEstatistica.DesvioPadraoMedia(vtr1Dpontos);
        }
        /// <summary>
        /// Appends to the list only. NLinhas, NColunas and Szi2dCL stay as they were, so the
        /// indexers still bound rows by NLinhas.
        /// </summary>
        public void Add(CLinhaWF linhaWF)
        { ListaDadosWF.Add(linhaWF); }
        /// <summary>
        /// Wraps the strings in a new CLinhaWF before appending. The counts are not updated.
        /// </summary>
        public void Add(string[] strs)
        { Add(new CLinhaWF(strs)); }
        /// <summary>
        /// Returns a new table one row longer with linhaInserida at posicaoInsercao0, and leaves
        /// this table unchanged. Rows before the position keep their index and later rows shift
        /// down by one. With 3 rows and position 1 the result is row0, inserted, row1, row2;
        /// position 3 appends. A position below 0 or above NLinhas is never matched, so the loop
        /// reaches this[NLinhas] and the indexer throws.
        /// </summary>
        public CTabelaMista Add(CLinhaWF linhaInserida, int posicaoInsercao0)
        { 
            CTabelaMista tabelaResultados = new CTabelaMista(NLinhas + 1, NColunas);
            int nLinhaTabelaOriginal = 0;
            for (int a = 0; a < tabelaResultados.NLinhas; a++)
            {
                // nLinhaTabelaOriginal advances only when an original row is taken, so after the
                // insertion point it trails a by one.
                CLinhaWF linhaAtual = (a == posicaoInsercao0) ? linhaInserida : this[nLinhaTabelaOriginal++];
                tabelaResultados.Add(linhaAtual);
            }
            return tabelaResultados;
        }
        /// <summary>
        /// Performs the same insertion, with the strings first wrapped in a new CLinhaWF.
        /// </summary>
        public CTabelaMista Add(string[] strsInseridas, int posicaoInsercao0)
        { return Add(new CLinhaWF(strsInseridas), posicaoInsercao0); }
        /// <summary>
        /// Passes every row, the column count, and the point and comma characters to
        /// CListString.TrocaSeparadorDecimal. The returned list is wrapped in a new table, whose
        /// counts come from that list rather than from this table.
        /// </summary>
        public CTabelaMista TrocaSeparadorDecimalPortugues()
        {
            ArrayList listaAnterior = CListString.TrocaSeparadorDecimal(ListaDadosWF, NColunas, CStringMistas.cPonto, CStringMistas.cVirgula);
            CTabelaMista tabelaResultados = new CTabelaMista(listaAnterior);
            return tabelaResultados;
        }
        /// <summary>
        /// Like the plain version, but the helper also receives a single format string used for the
        /// column data. The result table is sized from the list the helper returns.
        /// </summary>
        public CTabelaMista TrocaSeparadorDecimalPortugues_Fn(string strFormatoUnicoDadosColunas)
        {
            ArrayList listaAnterior = CListString.TrocaSeparadorDecimalEFormata(ListaDadosWF, strFormatoUnicoDadosColunas, CStringMistas.cPonto, CStringMistas.cVirgula);
            CTabelaMista tabelaResultados = new CTabelaMista(listaAnterior);
            return tabelaResultados;
        }
        /// <summary>
        /// Takes one format string per column and passes it, with the point and comma characters,
        /// to CListString.TrocaSeparadorDecimalEFormata.
        /// </summary>
        public CTabelaMista TrocaSeparadorDecimalPortugues_Fn(string[] strsFormatosDadosColunas)
        {
            ArrayList listaAnterior = CListString.TrocaSeparadorDecimalEFormata(ListaDadosWF, strsFormatosDadosColunas, CStringMistas.cPonto, CStringMistas.cVirgula);
            CTabelaMista tabelaResultados = new CTabelaMista(listaAnterior);
            return tabelaResultados;
        }
        /// <summary>
        /// Builds the per-column format array from the two integers through
        /// CStringMistas.Szs2DFormatosF and ToArray1DString, then delegates to the string-array
        /// overload.
        /// </summary>
        public CTabelaMista TrocaSeparadorDecimalPortugues_Fn(int ncd1, int ncd2)
        {
            string[] vtrstrsF2D = CStringMistas.Szs2DFormatosF(ncd1, ncd2).ToArray1DString();
            return TrocaSeparadorDecimalPortugues_Fn(vtrstrsF2D);
        }
        /// <summary>
        /// Builds the format array from three integers with Szs3DFormatosF, then uses the
        /// string-array overload.
        /// </summary>
        public CTabelaMista TrocaSeparadorDecimalPortugues_Fn(int ncd1, int ncd2, int ncd3)
        {
            string[] vtrstrsF3D = CStringMistas.Szs3DFormatosF(ncd1, ncd2, ncd3).ToArray1DString();
            return TrocaSeparadorDecimalPortugues_Fn(vtrstrsF3D);
        }
        /// <summary>
        /// Builds the format array from four integers with Szs4DFormatosF, then uses the
        /// string-array overload.
        /// </summary>
        public CTabelaMista TrocaSeparadorDecimalPortugues_Fn(int ncd1, int ncd2, int ncd3, int ncd4)
        {
            string[] vtrstrsF4D = CStringMistas.Szs4DFormatosF(ncd1, ncd2, ncd3, ncd4).ToArray1DString();
            return TrocaSeparadorDecimalPortugues_Fn(vtrstrsF4D);
        }
        /// <summary>
        /// Builds five format strings directly with CStringMistas.StrsFormatosF and converts into a
        /// new table. It then binds that new table to the grid and returns it, so the grid ends up
        /// showing the result rather than this table.
        /// </summary>
        public CTabelaMista TrocaSeparadorDecimalPortuguesEMostra_Fn(int ncd1, int ncd2, int ncd3, int ncd4, int ncd5, ref DataGrid dataGrid)
        {
            string[] vtrstrsF5D = CStringMistas.StrsFormatosF(ncd1, ncd2, ncd3, ncd4, ncd5);
            CTabelaMista tabelaResultados = TrocaSeparadorDecimalPortugues_Fn(vtrstrsF5D);
            tabelaResultados.MostraDados(ref dataGrid);
            return tabelaResultados;
        }
        /// <summary>
        /// Builds the four-integer format array, converts, binds the result to the grid and returns
        /// it.
        /// </summary>
        public CTabelaMista TrocaSeparadorDecimalPortuguesEMostra_Fn(int ncd1, int ncd2, int ncd3, int ncd4, ref DataGrid dataGrid)
        {
            string[] vtrstrsF4D = CStringMistas.Szs4DFormatosF(ncd1, ncd2, ncd3, ncd4).ToArray1DString();
            CTabelaMista tabelaResultados = TrocaSeparadorDecimalPortugues_Fn(vtrstrsF4D);
            tabelaResultados.MostraDados(ref dataGrid);
            return tabelaResultados;
        }
        /// <summary>
        /// Builds the three-integer format array, converts, binds the result to the grid and
        /// returns it.
        /// </summary>
        public CTabelaMista TrocaSeparadorDecimalPortuguesEMostra_Fn(int ncd1, int ncd2, int ncd3, ref DataGrid dataGrid)
        {
            string[] vtrstrsF3D = CStringMistas.Szs3DFormatosF(ncd1, ncd2, ncd3).ToArray1DString();
            CTabelaMista tabelaResultados = TrocaSeparadorDecimalPortugues_Fn(vtrstrsF3D);
            tabelaResultados.MostraDados(ref dataGrid);
            return tabelaResultados;
        }
        /// <summary>
        /// Builds the two-integer format array, converts, binds the result to the grid and returns
        /// it.
        /// </summary>
        public CTabelaMista TrocaSeparadorDecimalPortuguesEMostra_Fn(int ncd1, int ncd2, ref DataGrid dataGrid)
        {
            string[] vtrstrsF2D = CStringMistas.Szs2DFormatosF(ncd1, ncd2).ToArray1DString();
            CTabelaMista tabelaResultados = TrocaSeparadorDecimalPortugues_Fn(vtrstrsF2D);
            tabelaResultados.MostraDados(ref dataGrid);
            return tabelaResultados;
        }
        /// <summary>
        /// Uses the one format string from CStringMistas.StrFn for all columns, through the
        /// single-format overload, then binds and returns the result.
        /// </summary>
        public CTabelaMista TrocaSeparadorDecimalPortuguesEMostra_Fn(int ncd, ref DataGrid dataGrid)
        {
            string strF = CStringMistas.StrFn(ncd);
            CTabelaMista tabelaResultados = TrocaSeparadorDecimalPortugues_Fn(strF);
            tabelaResultados.MostraDados(ref dataGrid);
            return tabelaResultados;
        }
        /// <summary>
        /// Swaps separators without formatting, binds the new table to the grid and returns it.
        /// </summary>
        public CTabelaMista TrocaSeparadorDecimalPortuguesEMostra(ref DataGrid dataGrid)
        {
            CTabelaMista tabelaResultados = TrocaSeparadorDecimalPortugues();
            tabelaResultados.MostraDados(ref dataGrid);
            return tabelaResultados;
        }
        /// <summary>
        /// Holds the row count used by the indexers and the loops. Constructors set it, and it is
        /// independent of ListaDadosWF.Count.
        /// </summary>
        public int NLinhas { get; set; }
        /// <summary>
        /// Holds the column count used by NElementoAtual, its inverses and the constructors that
        /// lay out rows.
        /// </summary>
        public int NColunas { get; set; }
        /// <summary>
        /// Width holds the column count and Height the row count. Clone rebuilds from this value,
        /// so it needs to match NLinhas and NColunas.
        /// </summary>
        public System.Drawing.Size Szi2dCL { get; set; }
        /// <summary>
        /// Computes the cell total on each read; 5 rows by 3 columns gives 15. The two-index
        /// indexer checks flat positions against it.
        /// </summary>
        public int NElementos { get { return NLinhas * NColunas; } }
        /// <summary>
        /// Backing store of CLinhaWF rows. The same object can be bound to a DataGrid, so changes
        /// to it reach the grid's source.
        /// </summary>
        public ArrayList ListaDadosWF { get; set; }
        /// <summary>
        /// The getter rejects rows outside 0 to NLinhas - 1 with ArgumentOutOfRangeException. The
        /// setter writes straight into the list slot, where only ArrayList's own Count check
        /// applies.
        /// </summary>
        public CLinhaWF this[int nlinha]
        {
            get
            {
                if (nlinha < 0 || nlinha >= NLinhas)
                    throw new ArgumentOutOfRangeException("n", nlinha, "A linha está fora da tabela!");
                return ListaDadosWF[nlinha] as CLinhaWF;
            }
            set
            {
                ListaDadosWF[nlinha] = value;
            }
        }
        /// <summary>
        /// The getter first checks the flattened position against NElementos, then reads the row
        /// through the checked row indexer and the cell through the row's own indexer. With 3
        /// columns, (1, 2) flattens to 5 and passes when NElementos is at least 6.
        /// </summary>
        public string this[int nlinha, int ncoluna]
        {
            get
            {
                int nelementoAtual = NElementoAtual(nlinha, ncoluna);
                if (nelementoAtual < 0 || nelementoAtual >= NElementos)
                    throw new ArgumentOutOfRangeException("n", nelementoAtual, "A linha (ou coluna) está fora da tabela!");
                CLinhaWF linhaWF = this[nlinha];
                return linhaWF[ncoluna];
            }
            // The setter goes through the checked row getter, changes the cell on that row object,
            // and stores the row back in the same list slot.
            set
            {
                CLinhaWF linhaWF = this[nlinha];
                linhaWF[ncoluna] = value;
                ListaDadosWF[nlinha] = linhaWF;
            }
        }
        /// <summary>
        /// Builds a table with the same Size, and so the same counts, then appends every row of
        /// ListaDadosWF by reference. The clone's rows are therefore the same CLinhaWF objects as
        /// this table's. The loop runs over the list's Count, not NLinhas.
        /// </summary>
        public CTabelaMista Clone()
        {
            CTabelaMista addClone = new CTabelaMista(Szi2dCL);
            if (ListaDadosWF.Count != 0)
            {
                for (int a = 0; a < ListaDadosWF.Count; a++)
                    addClone.Add((ListaDadosWF[a] as CLinhaWF));
            }
            return addClone;
        }
        /// <summary>
        /// Turns each ChartAxisTitles into a two-column row, with STRColunas in Str1 and STRLinhas
        /// in Str2, keeping input order. An empty input gives an empty list.
        /// </summary>
        public static List<CLinha2> PreencheTabela2(List<ChartAxisTitles> listaCSz2dEntrada)
        {
            List<CLinha2> listaCLinha2s = new List<CLinha2>();
            for (int a = 0; a < listaCSz2dEntrada.Count; a++)
                listaCLinha2s.Add(new CLinha2() { Str1 = listaCSz2dEntrada[a].STRColunas, Str2 = listaCSz2dEntrada[a].STRLinhas });
            return listaCLinha2s;
        }
        /// <summary>
        /// Does the same for three-part entries: STRColunas, STRLinhas and STRFatias go to Str1,
        /// Str2 and Str3.
        /// </summary>
        public static List<CLinha3> PreencheTabela3(List<CSzs3D> listaCSz3dEntrada)
        {
            List<CLinha3> listaCLinha3s = new List<CLinha3>();
            for (int a = 0; a < listaCSz3dEntrada.Count; a++)
                listaCLinha3s.Add(new CLinha3() { Str1 = listaCSz3dEntrada[a].STRColunas, Str2 = listaCSz3dEntrada[a].STRLinhas, Str3 = listaCSz3dEntrada[a].STRFatias });
            return listaCLinha3s;
        }
        /// <summary>
        /// Formats each point's X, Y and Z with strsFormatosNumericos[0], so only the first format
        /// string is read and the array needs at least one element. The row count follows
        /// colecaoPtr3dXYZ.Count.
        /// </summary>
        public static List<CLinha3> PreencheTabela3(string[] strsFormatosNumericos, CPoint3DCollection colecaoPtr3dXYZ)
        {
            List<CLinha3> listaCLinha3s = new List<CLinha3>();
            for (int a = 0; a < colecaoPtr3dXYZ.Count; a++)
                listaCLinha3s.Add(new CLinha3() { Str1 = colecaoPtr3dXYZ[a].X.ToString(strsFormatosNumericos[0]), Str2 = colecaoPtr3dXYZ[a].Y.ToString(strsFormatosNumericos[0]), Str3 = colecaoPtr3dXYZ[a].Z.ToString(strsFormatosNumericos[0]) });
            return listaCLinha3s;
        }
        /// <summary>
        /// Maps STRX, STRY, STRZ and STRW of each entry to Str1 through Str4, in input order.
        /// </summary>
        public static List<CLinha4> PreencheTabela4(List<CSzs4D> listaCSzs4dEntrada)
        {
            List<CLinha4> listaCLinha4s = new List<CLinha4>();
            for (int a = 0; a < listaCSzs4dEntrada.Count; a++)
                listaCLinha4s.Add(new CLinha4() { Str1 = listaCSzs4dEntrada[a].STRX, Str2 = listaCSzs4dEntrada[a].STRY, Str3 = listaCSzs4dEntrada[a].STRZ, Str4 = listaCSzs4dEntrada[a].STRW });
            return listaCLinha4s;
        }
        /// <summary>
        /// Returns a one-row list holding a new CLinha5. Each field is kept when
        /// CStringMistas.EStringNaoNulaENaoVazia accepts it and is replaced with string.Empty
        /// otherwise.
        /// </summary>
        public static List<CLinha5> PreencheTabela5(CLinha5 linhaFormatadaAtual)
        {
            List<CLinha5> listaCLinha5s = new List<CLinha5>()
            {
                new CLinha5() { Str1 = CStringMistas.EStringNaoNulaENaoVazia(linhaFormatadaAtual.Str1) ? linhaFormatadaAtual.Str1 : string.Empty,
                                Str2 = CStringMistas.EStringNaoNulaENaoVazia(linhaFormatadaAtual.Str2) ? linhaFormatadaAtual.Str2 : string.Empty,
                                Str3 = CStringMistas.EStringNaoNulaENaoVazia(linhaFormatadaAtual.Str3) ? linhaFormatadaAtual.Str3 : string.Empty,
                                Str4 = CStringMistas.EStringNaoNulaENaoVazia(linhaFormatadaAtual.Str4) ? linhaFormatadaAtual.Str4 : string.Empty,
                                Str5 = CStringMistas.EStringNaoNulaENaoVazia(linhaFormatadaAtual.Str5) ? linhaFormatadaAtual.Str5 : string.Empty }
            };
            return listaCLinha5s;
        }
        /// <summary>
        /// Applies the same single-row cleanup to the two fields of a CLinha2.
        /// </summary>
        public static List<CLinha2> PreencheTabela2(CLinha2 linhaFormatadaAtual)
        {
            List<CLinha2> listaCLinha2s = new List<CLinha2>()
            {
                new CLinha2() { Str1 = CStringMistas.EStringNaoNulaENaoVazia(linhaFormatadaAtual.Str1) ? linhaFormatadaAtual.Str1 : string.Empty,
                                Str2 = CStringMistas.EStringNaoNulaENaoVazia(linhaFormatadaAtual.Str2) ? linhaFormatadaAtual.Str2 : string.Empty }
            };
            return listaCLinha2s;
        }
        /// <summary>
        /// Applies the same single-row cleanup to the three fields of a CLinha3.
        /// </summary>
        public static List<CLinha3> PreencheTabela3(CLinha3 linhaFormatadaAtual)
        {
            List<CLinha3> listaCLinha3s = new List<CLinha3>()
            {
                new CLinha3() { Str1 = CStringMistas.EStringNaoNulaENaoVazia(linhaFormatadaAtual.Str1) ? linhaFormatadaAtual.Str1 : string.Empty,
                                Str2 = CStringMistas.EStringNaoNulaENaoVazia(linhaFormatadaAtual.Str2) ? linhaFormatadaAtual.Str2 : string.Empty,
                                Str3 = CStringMistas.EStringNaoNulaENaoVazia(linhaFormatadaAtual.Str3) ? linhaFormatadaAtual.Str3 : string.Empty }
            };
            return listaCLinha3s;
        }
        /// <summary>
        /// Applies the same single-row cleanup to the four fields of a CLinha4.
        /// </summary>
        public static List<CLinha4> PreencheTabela4(CLinha4 linhaFormatadaAtual)
        {
            List<CLinha4> listaCLinha4s = new List<CLinha4>()
            {
                new CLinha4() { Str1 = CStringMistas.EStringNaoNulaENaoVazia(linhaFormatadaAtual.Str1) ? linhaFormatadaAtual.Str1 : string.Empty,
                                Str2 = CStringMistas.EStringNaoNulaENaoVazia(linhaFormatadaAtual.Str2) ? linhaFormatadaAtual.Str2 : string.Empty,
                                Str3 = CStringMistas.EStringNaoNulaENaoVazia(linhaFormatadaAtual.Str3) ? linhaFormatadaAtual.Str3 : string.Empty,
                                Str4 = CStringMistas.EStringNaoNulaENaoVazia(linhaFormatadaAtual.Str4) ? linhaFormatadaAtual.Str4 : string.Empty }
            };
            return listaCLinha4s;
        }
        /// <summary>
        /// Builds the row from the tuple and the format strings through the CLinha2 constructor,
        /// then runs it through the single-row cleanup, so the list holds exactly one row.
        /// </summary>
        public static List<CLinha2> PreencheTabela2(string[] strsFormatosCS, System.Tuple<double, double> tupla2RValoresColunas)
        { return PreencheTabela2(new CLinha2(strsFormatosCS, tupla2RValoresColunas)); }
        /// <summary>
        /// Builds a three-value row through the CLinha3 constructor, then applies the cleanup.
        /// </summary>
        public static List<CLinha3> PreencheTabela3(string[] strsFormatosCS, System.Tuple<double, double, double> tupla3RValoresColunas)
        { return PreencheTabela3(new CLinha3(strsFormatosCS, tupla3RValoresColunas)); }
        /// <summary>
        /// Builds a four-value row through the CLinha4 constructor, then applies the cleanup.
        /// </summary>
        public static List<CLinha4> PreencheTabela4(string[] strsFormatosCS, System.Tuple<double, double, double, double> tupla4RValoresColunas)
        { return PreencheTabela4(new CLinha4(strsFormatosCS, tupla4RValoresColunas)); }
        /// <summary>
        /// Builds a five-value row through the CLinha5 constructor, then applies the cleanup.
        /// </summary>
        public static List<CLinha5> PreencheTabela5(string[] strsFormatosCS, System.Tuple<double, double, double, double, double> tupla5RValoresColunas)
        { return PreencheTabela5(new CLinha5(strsFormatosCS, tupla5RValoresColunas)); }
        /// <summary>
        /// Adds cells in row-major order, NLinhas rows by the PDF table's NumberOfColumns. The PDF
        /// column count, not NColunas, therefore decides how many cells of each row are read. The
        /// default-cell alignment is set after each AddCell, so it applies to the cells added after
        /// it.
        /// </summary>
        public void PreencheTabelaPDF(ref iTextSharp.text.pdf.PdfPTable tabela)
        {
            for (int a = 0; a < NLinhas; a++)
            {
                for (int b = 0; b < tabela.NumberOfColumns; b++)
                {
                    tabela.AddCell(this[a, b]);
                    tabela.DefaultCell.HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT;
                    tabela.DefaultCell.VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                }
            }
        }
        /// <summary>
        /// Fills the table the same way, but each cell is a Phrase in the given font instead of
        /// plain text.
        /// </summary>
        public void PreencheTabelaPDF(ref iTextSharp.text.pdf.PdfPTable tabela, iTextSharp.text.Font fonte)
        {
            for (int a = 0; a < NLinhas; a++)
            {
                for (int b = 0; b < tabela.NumberOfColumns; b++)
                {
                    tabela.AddCell(new iTextSharp.text.Phrase(this[a, b], fonte));
                    tabela.DefaultCell.HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT;
                    tabela.DefaultCell.VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER;
                }
            }
        }
        /// <summary>
        /// Creates a left-aligned PdfPTable of nColunas columns at the given width percentage, with
        /// PdfPTable's default equal column widths, and fills it from this table.
        /// </summary>
        public iTextSharp.text.pdf.PdfPTable CriaTabelaPDF(int nColunas, float percentualLarguraTabela)
        {
            iTextSharp.text.pdf.PdfPTable tabela = new iTextSharp.text.pdf.PdfPTable(nColunas)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            PreencheTabelaPDF(ref tabela);
            return tabela;
        }
        /// <summary>
        /// Same as above, with every cell set in the given font.
        /// </summary>
        public iTextSharp.text.pdf.PdfPTable CriaTabelaPDF(int nColunas, float percentualLarguraTabela, iTextSharp.text.Font fonte)
        {
            iTextSharp.text.pdf.PdfPTable tabela = new iTextSharp.text.pdf.PdfPTable(nColunas)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            PreencheTabelaPDF(ref tabela, fonte);
            return tabela;
        }
        /// <summary>
        /// Passes the array to SetTotalWidth, which in iTextSharp needs exactly nColunas entries. A
        /// length mismatch throws before any cell is added.
        /// </summary>
        public iTextSharp.text.pdf.PdfPTable CriaTabelaPDF(int nColunas, float percentualLarguraTabela, float[] vtrFracaoLargurasColunas, iTextSharp.text.Font fonte)
        {
            iTextSharp.text.pdf.PdfPTable tabela = new iTextSharp.text.pdf.PdfPTable(nColunas)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            tabela.SetTotalWidth(vtrFracaoLargurasColunas);
            PreencheTabelaPDF(ref tabela, fonte);
            return tabela;
        }
        /// <summary>
        /// Takes the column count from the width array, so SetWidths always gets a matching length.
        /// The values are relative: {1, 2} makes the second column twice as wide as the first.
        /// </summary>
        public iTextSharp.text.pdf.PdfPTable CriaTabelaPDF(float[] vtrFracaoLargurasColunas, float percentualLarguraTabela, iTextSharp.text.Font fonte)
        {
            iTextSharp.text.pdf.PdfPTable tabela = new iTextSharp.text.pdf.PdfPTable(vtrFracaoLargurasColunas.Length)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            tabela.SetWidths(vtrFracaoLargurasColunas);
            PreencheTabelaPDF(ref tabela, fonte);
            return tabela;
        }
        /// <summary>
        /// Stacks three parts into an outer one-column table: a borderless centered title, the data
        /// table built with the width array, and a borderless right-aligned last line. Every
        /// wrapper uses the same percentualLarguraTabela.
        /// </summary>
        public iTextSharp.text.pdf.PdfPTable CriaTabelaPDF(string strTitulo, string strUltimaLinha, int nColunas, float percentualLarguraTabela, float[] vtrFracaoLargurasColunas, iTextSharp.text.Font fonte)
        {
            iTextSharp.text.pdf.PdfPTable tabelaTitulo = new iTextSharp.text.pdf.PdfPTable(1)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            tabelaTitulo.DefaultCell.Border = 0;
            iTextSharp.text.pdf.PdfPCell celulaTitulo = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strTitulo, fonte))
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            tabelaTitulo.AddCell(celulaTitulo);
            iTextSharp.text.pdf.PdfPTable tabela = CriaTabelaPDF(nColunas, percentualLarguraTabela, vtrFracaoLargurasColunas, fonte);
            iTextSharp.text.pdf.PdfPTable tabelaUltimaLinha = new iTextSharp.text.pdf.PdfPTable(1)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            tabelaUltimaLinha.DefaultCell.Border = 0;
            // Reuses celulaTitulo for the last-line cell. The title cell was already added, so
            // reassigning the variable leaves the title unchanged.
            celulaTitulo = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strUltimaLinha, fonte))
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_RIGHT,
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            tabelaUltimaLinha.AddCell(celulaTitulo);
            iTextSharp.text.pdf.PdfPTable tabelaTitulo_Tabela_UltimaLinha = new iTextSharp.text.pdf.PdfPTable(1)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            // AddCell with a table wraps it in a copy of the default cell, so the zero border here
            // keeps the three stacked parts unframed.
            tabelaTitulo_Tabela_UltimaLinha.DefaultCell.Border = 0;
            tabelaTitulo_Tabela_UltimaLinha.AddCell(tabelaTitulo);
            tabelaTitulo_Tabela_UltimaLinha.AddCell(tabela);
            tabelaTitulo_Tabela_UltimaLinha.AddCell(tabelaUltimaLinha);
            return tabelaTitulo_Tabela_UltimaLinha;
        }
        /// <summary>
        /// Uses the same stacking as the width-array version, except that the data table gets equal
        /// column widths.
        /// </summary>
        public iTextSharp.text.pdf.PdfPTable CriaTabelaPDF(string strTitulo, string strUltimaLinha, int nColunas, float percentualLarguraTabela, iTextSharp.text.Font fonte)
        {
            iTextSharp.text.pdf.PdfPTable tabelaTitulo = new iTextSharp.text.pdf.PdfPTable(1)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            tabelaTitulo.DefaultCell.Border = 0;
            iTextSharp.text.pdf.PdfPCell celulaTitulo = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strTitulo, fonte))
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            tabelaTitulo.AddCell(celulaTitulo);
            iTextSharp.text.pdf.PdfPTable tabela = CriaTabelaPDF(nColunas, percentualLarguraTabela, fonte);
            iTextSharp.text.pdf.PdfPTable tabelaUltimaLinha = new iTextSharp.text.pdf.PdfPTable(1)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            tabelaUltimaLinha.DefaultCell.Border = 0;
            celulaTitulo = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strUltimaLinha, fonte))
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_RIGHT,
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            tabelaUltimaLinha.AddCell(celulaTitulo);
            iTextSharp.text.pdf.PdfPTable tabelaTitulo_Tabela_UltimaLinha = new iTextSharp.text.pdf.PdfPTable(1)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            tabelaTitulo_Tabela_UltimaLinha.DefaultCell.Border = 0;
            tabelaTitulo_Tabela_UltimaLinha.AddCell(tabelaTitulo);
            tabelaTitulo_Tabela_UltimaLinha.AddCell(tabela);
            tabelaTitulo_Tabela_UltimaLinha.AddCell(tabelaUltimaLinha);
            return tabelaTitulo_Tabela_UltimaLinha;
        }
        /// <summary>
        /// Places only a title above the data table, which takes its column count and relative
        /// widths from the width array.
        /// </summary>
        public iTextSharp.text.pdf.PdfPTable CriaTabelaPDF(string strTitulo, float[] vtrFracaoLargurasColunas, float percentualLarguraTabela, iTextSharp.text.Font fonte)
        {
            iTextSharp.text.pdf.PdfPTable tabelaTitulo = new iTextSharp.text.pdf.PdfPTable(1)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            tabelaTitulo.DefaultCell.Border = 0;
            iTextSharp.text.pdf.PdfPCell celulaTitulo = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strTitulo, fonte))
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            tabelaTitulo.AddCell(celulaTitulo);
            iTextSharp.text.pdf.PdfPTable tabela = CriaTabelaPDF(vtrFracaoLargurasColunas, percentualLarguraTabela, fonte);
            iTextSharp.text.pdf.PdfPTable tabelaTitulo_Tabela = new iTextSharp.text.pdf.PdfPTable(1)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            tabelaTitulo_Tabela.DefaultCell.Border = 0;
            tabelaTitulo_Tabela.AddCell(tabelaTitulo);
            tabelaTitulo_Tabela.AddCell(tabela);
            return tabelaTitulo_Tabela;
        }
        /// <summary>
        /// Places a title above an equal-width data table of nColunas columns.
        /// </summary>
        public iTextSharp.text.pdf.PdfPTable CriaTabelaPDF(string strTitulo, int nColunas, float percentualLarguraTabela, iTextSharp.text.Font fonte)
        {
            iTextSharp.text.pdf.PdfPTable tabelaTitulo = new iTextSharp.text.pdf.PdfPTable(1)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            tabelaTitulo.DefaultCell.Border = 0;
            iTextSharp.text.pdf.PdfPCell celulaTitulo = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strTitulo, fonte))
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            tabelaTitulo.AddCell(celulaTitulo);
            iTextSharp.text.pdf.PdfPTable tabela = CriaTabelaPDF(nColunas, percentualLarguraTabela, fonte);
            iTextSharp.text.pdf.PdfPTable tabelaTitulo_Tabela = new iTextSharp.text.pdf.PdfPTable(1)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            tabelaTitulo_Tabela.DefaultCell.Border = 0;
            tabelaTitulo_Tabela.AddCell(tabelaTitulo);
            tabelaTitulo_Tabela.AddCell(tabela);
            return tabelaTitulo_Tabela;
        }
        /// <summary>
        /// Places a title above a data table whose widths go through SetTotalWidth, so the array
        /// length must equal nColunas.
        /// </summary>
        public iTextSharp.text.pdf.PdfPTable CriaTabelaPDF(string strTitulo, int nColunas, float percentualLarguraTabela, float[] vtrFracaoLargurasColunas, iTextSharp.text.Font fonte)
        {
            iTextSharp.text.pdf.PdfPTable tabelaTitulo = new iTextSharp.text.pdf.PdfPTable(1)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            tabelaTitulo.DefaultCell.Border = 0;
            iTextSharp.text.pdf.PdfPCell celulaTitulo = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strTitulo, fonte))
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            tabelaTitulo.AddCell(celulaTitulo);
            iTextSharp.text.pdf.PdfPTable tabela = CriaTabelaPDF(nColunas, percentualLarguraTabela, vtrFracaoLargurasColunas, fonte);
            iTextSharp.text.pdf.PdfPTable tabelaTitulo_Tabela = new iTextSharp.text.pdf.PdfPTable(1)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            tabelaTitulo_Tabela.DefaultCell.Border = 0;
            tabelaTitulo_Tabela.AddCell(tabelaTitulo);
            tabelaTitulo_Tabela.AddCell(tabela);
            return tabelaTitulo_Tabela;
        }
        /// <summary>
        /// Static form that stacks a caller-built table between a centered title and a
        /// right-aligned last line, without reading any CTabelaMista data.
        /// </summary>
        public static iTextSharp.text.pdf.PdfPTable CriaTabelaPDF(string strTitulo, iTextSharp.text.pdf.PdfPTable tabelaMeio, string strUltimaLinha, float percentualLarguraTabela, iTextSharp.text.Font fonte)
        {
            iTextSharp.text.pdf.PdfPTable tabelaTitulo = new iTextSharp.text.pdf.PdfPTable(1)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            tabelaTitulo.DefaultCell.Border = 0;
            iTextSharp.text.pdf.PdfPCell celulaTitulo = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strTitulo, fonte))
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            tabelaTitulo.AddCell(celulaTitulo);
            iTextSharp.text.pdf.PdfPTable tabelaUltimaLinha = new iTextSharp.text.pdf.PdfPTable(1)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            tabelaUltimaLinha.DefaultCell.Border = 0;
            celulaTitulo = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strUltimaLinha, fonte))
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_RIGHT,
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            tabelaUltimaLinha.AddCell(celulaTitulo);
            iTextSharp.text.pdf.PdfPTable tabelaTitulo_Tabela_UltimaLinha = new iTextSharp.text.pdf.PdfPTable(1)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            tabelaTitulo_Tabela_UltimaLinha.DefaultCell.Border = 0;
            tabelaTitulo_Tabela_UltimaLinha.AddCell(tabelaTitulo);
            tabelaTitulo_Tabela_UltimaLinha.AddCell(tabelaMeio);
            tabelaTitulo_Tabela_UltimaLinha.AddCell(tabelaUltimaLinha);
            return tabelaTitulo_Tabela_UltimaLinha;
        }
        /// <summary>
        /// Static title-over-table layout for any caller-built table. The outer default cell has no
        /// border, so the nested table is not framed.
        /// </summary>
        public static iTextSharp.text.pdf.PdfPTable CriaTabelaPDF(string strTitulo, iTextSharp.text.pdf.PdfPTable tabelaBaixo, float percentualLarguraTabela, iTextSharp.text.Font fonte)
        {
            iTextSharp.text.pdf.PdfPTable tabelaTitulo = new iTextSharp.text.pdf.PdfPTable(1)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            tabelaTitulo.DefaultCell.Border = 0;
            iTextSharp.text.pdf.PdfPCell celulaTitulo = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strTitulo, fonte))
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            tabelaTitulo.AddCell(celulaTitulo);
            iTextSharp.text.pdf.PdfPTable tabelaTitulo_Tabela = new iTextSharp.text.pdf.PdfPTable(1)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = percentualLarguraTabela
            };
            tabelaTitulo_Tabela.DefaultCell.Border = 0;
            tabelaTitulo_Tabela.AddCell(tabelaTitulo);
            tabelaTitulo_Tabela.AddCell(tabelaBaixo);
            return tabelaTitulo_Tabela;
        }
        /// <summary>
        /// Places two tables side by side in a two-column table. WidthPercentage is the sum of the
        /// two percentages, and the relative widths are those percentages times 0.01: {40, 60}
        /// gives 100 percent of the available width split 0.4 to 0.6. Because SetWidths is
        /// relative, the factor leaves the ratio unchanged.
        /// </summary>
        public static iTextSharp.text.pdf.PdfPTable CriaTabelaPDF(iTextSharp.text.pdf.PdfPTable tabelaEsquerda, iTextSharp.text.pdf.PdfPTable tabelaDireita, int[] vtiPercentuaisEsquerdaDireita)
        {
            iTextSharp.text.pdf.PdfPTable tabela = new iTextSharp.text.pdf.PdfPTable(2)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = vtiPercentuaisEsquerdaDireita[0] + vtiPercentuaisEsquerdaDireita[1]
            };
            tabela.SetWidths(new float[2] { 0.01f * vtiPercentuaisEsquerdaDireita[0], 0.01f * vtiPercentuaisEsquerdaDireita[1] });
            tabela.DefaultCell.Border = 0;
            tabela.AddCell(tabelaEsquerda);
            tabela.AddCell(tabelaDireita);
            return tabela;
        }
        /// <summary>
        /// Adds a centered, borderless title row above the two tables. Cells fill left to right, so
        /// each title lands over its table. Both arrays need at least two entries.
        /// </summary>
        public static iTextSharp.text.pdf.PdfPTable CriaTabelaPDF(iTextSharp.text.pdf.PdfPTable tabelaEsquerda, iTextSharp.text.pdf.PdfPTable tabelaDireita, int[] vtiPercentuaisEsquerdaDireita, string[] strsTitulosEsquerdaDireita, iTextSharp.text.Font fonte)
        {
            iTextSharp.text.pdf.PdfPCell celulaTitulo1 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strsTitulosEsquerdaDireita[0], fonte))
            {
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            iTextSharp.text.pdf.PdfPCell celulaTitulo2 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strsTitulosEsquerdaDireita[1], fonte))
            {
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            iTextSharp.text.pdf.PdfPTable tabela = new iTextSharp.text.pdf.PdfPTable(2)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = vtiPercentuaisEsquerdaDireita[0] + vtiPercentuaisEsquerdaDireita[1]
            };
            tabela.SetWidths(new float[2] { 0.01f * vtiPercentuaisEsquerdaDireita[0], 0.01f * vtiPercentuaisEsquerdaDireita[1] });
            tabela.DefaultCell.Border = 0;
            tabela.AddCell(celulaTitulo1);
            tabela.AddCell(celulaTitulo2);
            tabela.AddCell(tabelaEsquerda);
            tabela.AddCell(tabelaDireita);
            return tabela;
        }
        /// <summary>
        /// Uses the same layout with ready-made Phrase titles, so each title keeps its own font.
        /// </summary>
        public static iTextSharp.text.pdf.PdfPTable CriaTabelaPDF(iTextSharp.text.pdf.PdfPTable tabelaEsquerda, iTextSharp.text.pdf.PdfPTable tabelaDireita, int[] vtiPercentuaisEsquerdaDireita, iTextSharp.text.Phrase[] frasesTitulosEsquerdaDireita)
        {
            iTextSharp.text.pdf.PdfPCell celulaTitulo1 = new iTextSharp.text.pdf.PdfPCell(frasesTitulosEsquerdaDireita[0])
            {
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            iTextSharp.text.pdf.PdfPCell celulaTitulo2 = new iTextSharp.text.pdf.PdfPCell(frasesTitulosEsquerdaDireita[1])
            {
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            iTextSharp.text.pdf.PdfPTable tabela = new iTextSharp.text.pdf.PdfPTable(2)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = vtiPercentuaisEsquerdaDireita[0] + vtiPercentuaisEsquerdaDireita[1]
            };
            tabela.SetWidths(new float[2] { 0.01f * vtiPercentuaisEsquerdaDireita[0], 0.01f * vtiPercentuaisEsquerdaDireita[1] });
            tabela.DefaultCell.Border = 0;
            tabela.AddCell(celulaTitulo1);
            tabela.AddCell(celulaTitulo2);
            tabela.AddCell(tabelaEsquerda);
            tabela.AddCell(tabelaDireita);
            return tabela;
        }
        /// <summary>
        /// Three-column version. WidthPercentage is the sum of the three percentages, each scaled
        /// by 0.01 as a relative width, with a title row followed by the three tables in one row.
        /// </summary>
        public static iTextSharp.text.pdf.PdfPTable CriaTabelaPDF(iTextSharp.text.pdf.PdfPTable tabelaEsquerda, iTextSharp.text.pdf.PdfPTable tabelaCentro, iTextSharp.text.pdf.PdfPTable tabelaDireita, int[] vtiPercentuaisEsquerdaCentroDireita, string[] strsTitulosEsquerdaCentroDireita, iTextSharp.text.Font fonte)
        {
            iTextSharp.text.pdf.PdfPCell celulaTitulo1 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strsTitulosEsquerdaCentroDireita[0], fonte))
            {
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            iTextSharp.text.pdf.PdfPCell celulaTitulo2 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strsTitulosEsquerdaCentroDireita[1], fonte))
            {
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            iTextSharp.text.pdf.PdfPCell celulaTitulo3 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strsTitulosEsquerdaCentroDireita[2], fonte))
            {
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            iTextSharp.text.pdf.PdfPTable tabela = new iTextSharp.text.pdf.PdfPTable(3)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = vtiPercentuaisEsquerdaCentroDireita[0] + vtiPercentuaisEsquerdaCentroDireita[1] + vtiPercentuaisEsquerdaCentroDireita[2]
            };
            tabela.SetWidths(new float[3] { 0.01f * vtiPercentuaisEsquerdaCentroDireita[0], 0.01f * vtiPercentuaisEsquerdaCentroDireita[1], 0.01f * vtiPercentuaisEsquerdaCentroDireita[2] });
            tabela.DefaultCell.Border = 0;
            tabela.AddCell(celulaTitulo1);
            tabela.AddCell(celulaTitulo2);
            tabela.AddCell(celulaTitulo3);
            tabela.AddCell(tabelaEsquerda);
            tabela.AddCell(tabelaCentro);
            tabela.AddCell(tabelaDireita);
            return tabela;
        }
        /// <summary>
        /// Adds a third row of right-aligned footer cells under the three tables. Those cells do
        /// not set Border, so unlike the titles they keep the PdfPCell default border. All three
        /// string arrays need three entries.
        /// </summary>
        public static iTextSharp.text.pdf.PdfPTable CriaTabelaPDF(iTextSharp.text.pdf.PdfPTable tabelaEsquerda, iTextSharp.text.pdf.PdfPTable tabelaCentro, iTextSharp.text.pdf.PdfPTable tabelaDireita, int[] vtiPercentuaisEsquerdaCentroDireita, string[] strsTitulosEsquerdaCentroDireita, string[] strsUltimasLinhasEsquerdaCentroDireita, iTextSharp.text.Font fonte)
        {
            iTextSharp.text.pdf.PdfPCell celulaTitulo1 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strsTitulosEsquerdaCentroDireita[0], fonte))
            {
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            iTextSharp.text.pdf.PdfPCell celulaTitulo2 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strsTitulosEsquerdaCentroDireita[1], fonte))
            {
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            iTextSharp.text.pdf.PdfPCell celulaTitulo3 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strsTitulosEsquerdaCentroDireita[2], fonte))
            {
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                Border = 0
            };
            iTextSharp.text.pdf.PdfPCell celula1 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strsUltimasLinhasEsquerdaCentroDireita[0], fonte))
            {
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_RIGHT
            };
            iTextSharp.text.pdf.PdfPCell celula2 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strsUltimasLinhasEsquerdaCentroDireita[1], fonte))
            {
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_RIGHT
            };
            iTextSharp.text.pdf.PdfPCell celula3 = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(strsUltimasLinhasEsquerdaCentroDireita[2], fonte))
            {
                VerticalAlignment = iTextSharp.text.Element.ALIGN_CENTER,
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_RIGHT
            };
            iTextSharp.text.pdf.PdfPTable tabela = new iTextSharp.text.pdf.PdfPTable(3)
            {
                HorizontalAlignment = iTextSharp.text.Element.ALIGN_LEFT,
                WidthPercentage = vtiPercentuaisEsquerdaCentroDireita[0] + vtiPercentuaisEsquerdaCentroDireita[1] + vtiPercentuaisEsquerdaCentroDireita[2]
            };
            tabela.SetWidths(new float[3] { 0.01f * vtiPercentuaisEsquerdaCentroDireita[0], 0.01f * vtiPercentuaisEsquerdaCentroDireita[1], 0.01f * vtiPercentuaisEsquerdaCentroDireita[2] });
            tabela.DefaultCell.Border = 0;
            tabela.AddCell(celulaTitulo1);
            tabela.AddCell(celulaTitulo2);
            tabela.AddCell(celulaTitulo3);
            tabela.AddCell(tabelaEsquerda);
            tabela.AddCell(tabelaCentro);
            tabela.AddCell(tabelaDireita);
            tabela.AddCell(celula1);
            tabela.AddCell(celula2);
            tabela.AddCell(celula3);
            return tabela;
        }
        /// <summary>
        /// Binds a one-row placeholder list through the static overload below.
        /// </summary>
        public static void CriaEInicialicaTabelaWF_Static(string[] strsNomesColunas, ref DataGrid dataGrid)
        { CriaEInicialicaTabelaWF(1, strsNomesColunas, ref dataGrid); }
        /// <summary>
        /// Creates NLinhas placeholder rows of three empty strings, applies column styles from the
        /// names through CLinhaWF.Estilos, then binds the list to the grid. Each placeholder has
        /// three cells whatever the length of strsNomesColunas. No CTabelaMista is built; the list
        /// can be reached afterwards through ToArrayList.
        /// </summary>
        public static void CriaEInicialicaTabelaWF(int NLinhas, string[] strsNomesColunas, ref DataGrid dataGrid)
        {
            ArrayList listaAlocada = new ArrayList(NLinhas);
            // Capacity equals NLinhas for a freshly created ArrayList, so this adds exactly
            // NLinhas rows; an NLinhas of 0 adds none.
            for (int a = 0; a < listaAlocada.Capacity; a++)
                listaAlocada.Add(new CLinhaWF("", "", ""));
            CLinhaWF.Estilos(ref dataGrid, strsNomesColunas);
            dataGrid.DataSource = listaAlocada;
        }
        /// <summary>
        /// Styles the grid from the names and binds this table's own list, so the grid and the
        /// table share one ArrayList.
        /// </summary>
        public void CriaEInicialicaTabelaWF(string[] strsNomesColunas, ref DataGrid dataGrid)
        {
            CLinhaWF.Estilos(ref dataGrid, strsNomesColunas);
            dataGrid.DataSource = ListaDadosWF;
        }
        /// <summary>
        /// Same as above, with a horizontal alignment per column.
        /// </summary>
        public void CriaEInicialicaTabelaWF(string[] strsNomesColunas, HorizontalAlignment[] vtAlinhamentosColunas, ref DataGrid dataGrid)
        {
            CLinhaWF.Estilos(ref dataGrid, strsNomesColunas, vtAlinhamentosColunas);
            dataGrid.DataSource = ListaDadosWF;
        }
        /// <summary>
        /// Same as above, with column widths given as percentages.
        /// </summary>
        public void CriaEInicialicaTabelaWF(string[] strsNomesColunas, int[] vtiLargurasColunasPorCento, ref DataGrid dataGrid)
        {
            CLinhaWF.Estilos(ref dataGrid, strsNomesColunas, vtiLargurasColunasPorCento);
            dataGrid.DataSource = ListaDadosWF;
        }
        /// <summary>
        /// Same as above, with both percentage widths and alignments.
        /// </summary>
        public void CriaEInicialicaTabelaWF(string[] strsNomesColunas, int[] vtiLargurasColunasPorCento, HorizontalAlignment[] vtAlinhamentosColunas, ref DataGrid dataGrid)
        {
            CLinhaWF.Estilos(ref dataGrid, strsNomesColunas, vtiLargurasColunasPorCento, vtAlinhamentosColunas);
            dataGrid.DataSource = ListaDadosWF;
        }
        /// <summary>
        /// Styles the grid from a column count alone, with no names, and binds this table's list.
        /// </summary>
        public void CriaEInicialicaTabelaWF(int NColunas, ref DataGrid dataGrid)
        {
            CLinhaWF.Estilos(ref dataGrid, NColunas);
            dataGrid.DataSource = ListaDadosWF;
        }
        /// <summary>
        /// Binds a one-row placeholder with percentage column widths.
        /// </summary>
        public static void CriaEInicialicaTabelaWF_Static(string[] strsNomesColunas, int[] vtiLargurasColunasPorCento, ref DataGrid dataGrid)
        { CriaEInicialicaTabelaWF(1, strsNomesColunas, vtiLargurasColunasPorCento, ref dataGrid); }
        /// <summary>
        /// Placeholder rows as above, styled with names and percentage widths.
        /// </summary>
        public static void CriaEInicialicaTabelaWF(int NLinhas, string[] strsNomesColunas, int[] vtiLargurasColunasPorCento, ref DataGrid dataGrid)
        {
            ArrayList listaAlocada = new ArrayList(NLinhas);
            for (int a = 0; a < listaAlocada.Capacity; a++)
                listaAlocada.Add(new CLinhaWF("", "", ""));
            CLinhaWF.Estilos(ref dataGrid, strsNomesColunas, vtiLargurasColunasPorCento);
            dataGrid.DataSource = listaAlocada;
        }
        /// <summary>
        /// Placeholder rows as above, styled with names and alignments.
        /// </summary>
        public static void CriaEInicialicaTabelaWF(int NLinhas, string[] strsNomesColunas, HorizontalAlignment[] vtAlinhamentosColunas, ref DataGrid dataGrid)
        {
            ArrayList listaAlocada = new ArrayList(NLinhas);
            for (int a = 0; a < listaAlocada.Capacity; a++)
                listaAlocada.Add(new CLinhaWF("", "", ""));
            CLinhaWF.Estilos(ref dataGrid, strsNomesColunas, vtAlinhamentosColunas);
            dataGrid.DataSource = listaAlocada;
        }
        /// <summary>
        /// Placeholder rows as above, styled with names, percentage widths and alignments.
        /// </summary>
        public static void CriaEInicialicaTabelaWF(int NLinhas, string[] strsNomesColunas, int[] vtiLargurasColunasPorCento, HorizontalAlignment[] vtAlinhamentosColunas, ref DataGrid dataGrid)
        {
            ArrayList listaAlocada = new ArrayList(NLinhas);
            for (int a = 0; a < listaAlocada.Capacity; a++)
                listaAlocada.Add(new CLinhaWF("", "", ""));
            CLinhaWF.Estilos(ref dataGrid, strsNomesColunas, vtiLargurasColunasPorCento, vtAlinhamentosColunas);
            dataGrid.DataSource = listaAlocada;
        }
        public double[] ToArray1DR(int ncoluna0)
        {
            double[] vtr1Dvetor = new double[NLinhas];
            for (int a = 0; a < vtr1Dvetor.Length; a++)
                vtr1Dvetor[a] = CConverteMistas.ToDouble(this[a, ncoluna0]);
            return vtr1Dvetor;
        }
        /// <summary>
        /// Returns the grid's DataSource cast with as, so a source that is not an ArrayList gives
        /// null rather than an exception.
        /// </summary>
        public static ArrayList ToArrayList(DataGrid dataGrid)
        {
            return dataGrid.DataSource as ArrayList;
        }
        /// <summary>
        /// Reads the list slot directly and skips the indexer's NLinhas check, so only ArrayList's
        /// own bounds apply.
        /// </summary>
        public CLinhaWF ToCLinhaWF(int NL)
        {
            return ListaDadosWF[NL] as CLinhaWF;
        }
        /// <summary>
        /// Reads one row once and parses three chosen zero-based columns into X, Y and Z; NCX = 0,
        /// NCY = 1 and NCZ = 2 take the first three cells.
        /// </summary>
        public System.Windows.Media.Media3D.Point3D ToPoint3D(int NL, int NCX, int NCY, int NCZ)
        {
            CLinhaWF linhaAtual = this[NL];
            double daX = CConverteMistas.ToDouble(linhaAtual[NCX]);
            double daY = CConverteMistas.ToDouble(linhaAtual[NCY]);
            double daZ = CConverteMistas.ToDouble(linhaAtual[NCZ]);
            return new System.Windows.Media.Media3D.Point3D(daX, daY, daZ);
        }
        /// <summary>
        /// Uses column 0 as X and column 1 as Y.
        /// </summary>
        public CPointCollection ToCPointCollection()
        {
            return ToCPointCollection(0, 1);
        }
        /// <summary>
        /// Builds the points from columns 0 and 1, then asks the collection for Inclinacao and
        /// Intercepcao for the given graph type.
        /// </summary>
        public CPointCollection ToCPointCollection(EnumTipoGrafico enumTipoGrafico, out double inclinacao, out double intercepcao)
        {
            CPointCollection colecaoPtr2d = ToCPointCollection(0, 1);
            inclinacao = colecaoPtr2d.Inclinacao(enumTipoGrafico);
            intercepcao = colecaoPtr2d.Intercepcao(enumTipoGrafico);
            return colecaoPtr2d;
        }
        /// <summary>
        /// Creates one point per row up to NLinhas, in row order, with X and Y parsed from the two
        /// given columns.
        /// </summary>
        public CPointCollection ToCPointCollection(int NCX, int NCY)
        {
            CPointCollection colecaoPtr2d = new CPointCollection();
            for (int a = 0; a < NLinhas; a++)
                colecaoPtr2d.Add(new System.Windows.Point(CConverteMistas.ToDouble(this[a, NCX]), CConverteMistas.ToDouble(this[a, NCY])));
            return colecaoPtr2d;
        }
        /// <summary>
        /// Same as the previous method, for caller-chosen columns.
        /// </summary>
        public CPointCollection ToCPointCollection(EnumTipoGrafico enumTipoGrafico, int NCX, int NCY, out double inclinacao, out double intercepcao)
        {
            CPointCollection colecaoPtr2d = ToCPointCollection(NCX, NCY);
            inclinacao = colecaoPtr2d.Inclinacao(enumTipoGrafico);
            intercepcao = colecaoPtr2d.Intercepcao(enumTipoGrafico);
            return colecaoPtr2d;
        }
        /// <summary>
        /// Uses columns 0 and 1 and adds Correlacao to the Inclinacao and Intercepcao outputs.
        /// </summary>
        public CPointCollection ToCPointCollection(EnumTipoGrafico enumTipoGrafico, out double inclinacao, out double intercepcao, out double correlacao)
        { return ToCPointCollection(enumTipoGrafico, 0, 1, out inclinacao, out intercepcao, out correlacao); }
        /// <summary>
        /// Reuses the two-output overload, then asks the same collection for Correlacao with the
        /// same graph type.
        /// </summary>
        public CPointCollection ToCPointCollection(EnumTipoGrafico enumTipoGrafico, int NCX, int NCY, out double inclinacao, out double intercepcao, out double correlacao)
        {
            CPointCollection colecaoPtr2d = ToCPointCollection(enumTipoGrafico, NCX, NCY, out inclinacao, out intercepcao);
            correlacao = colecaoPtr2d.Correlacao(enumTipoGrafico);
            return colecaoPtr2d;
        }
    }
}
