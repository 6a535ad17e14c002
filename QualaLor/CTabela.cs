/*
 * Holds a row of text cells and provides static helpers that turn point collections into
 * header-plus-data rows and style a Windows Forms DataGrid to show them. PreencheTabela2 and
 * PreencheTabela3 build lists whose first item carries the headers and whose Str properties hold
 * formatted coordinates. The Estilos overloads and EstilosDataGridArrayList map grid columns onto
 * those same Str names through NomesMapeamento, so a column's position in the header array picks
 * the property it shows. ObtemLinha goes the other way, reading three chosen cells of one row back
 * into a Point3D. The capacity that sizes default-constructed rows is static and shared by every
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace QualaLor
{
   public class CTabela
   {
      int contagem;
      string[] strs;
      /// <summary>
      /// Shared by all instances: the array constructor can double it, which changes the array size
      /// that every later parameterless construction gets.
      /// </summary>
      static int capacidade = 10;
      /// <summary>
      /// Starts with no counted cells but preallocates Capacidade cells, each set to an empty
      /// string rather than left null.
      /// </summary>
      public CTabela()
      {
         Contagem = 0;
         STRS = new string[Capacidade];
         for (int i = 0; i < STRS.Length; i++)
            STRS[i] = "";
      }
      // Construtores
      public CTabela(string[] strsEntrada)
      {
         // A null input throws before any field is set, so the message box is shown and the object
         // keeps Contagem 0 and a null STRS.
         try
         {
            Contagem = strsEntrada.Length;
            STRS = new string[Contagem];
            for (int i = 0; i < STRS.Length; i++) STRS[i] = strsEntrada[i];
            // Doubles the shared capacity once when the input reaches it: a 10-item input with
            // capacity 10 raises it to 20, while a 50-item input also yields only 20.
            if (!(capacidade > contagem)) capacidade = capacidade * 2;
         }
         catch (Exception ex)
         {
            System.Windows.MessageBox.Show(ex.Message);
         }
      }
      #region Funções Estáticas
      public static Point3D ObtemLinha(CTabela linha, int nColunaX1, int nColunaY1, int nColunaZ1)
      {
         Point3D pt3d = new Point3D(0, 0, 0);
         for (int col = 1; col <= linha.Contagem; col++)
         {
            if (col == nColunaX1) pt3d.X = Convert.ToDouble(linha.STRS[col - 1]);
            if (col == nColunaY1) pt3d.Y = Convert.ToDouble(linha.STRS[col - 1]);
            if (col == nColunaZ1) pt3d.Z = Convert.ToDouble(linha.STRS[col - 1]);
         }
         return pt3d;
      }
      /// <summary>
      /// The result has one more item than the collection: item 0 carries the two headers and each
      /// later item holds the X and Y of one point, formatted with strsFormatos[0] and
      /// strsFormatos[1].
      /// </summary>
      public static List<CLinha2> PreencheTabela2(PointCollection colecaoPtr2d, string[] strsCabecalho, string[] strsFormatos)
      {
         var table = new List<CLinha2>();
         table.Add(new CLinha2()
         {
            Str1 = strsCabecalho[0],
            Str2 = strsCabecalho[1]
         });
         for (int i = 0; i < colecaoPtr2d.Count; i++)
            table.Add(new CLinha2()
            {
               Str1 = colecaoPtr2d[i].X.ToString(strsFormatos[0]),
               Str2 = colecaoPtr2d[i].Y.ToString(strsFormatos[1]),
            });
         return table;
      }
      /// <summary>
      /// Same layout as PreencheTabela2 with a third column for Z, so headers and formats need
      /// three entries each.
      /// </summary>
      public static List<CLinha3> PreencheTabela3(Point3DCollection colecaoPtr3dXYZ, string[] strsCabecalho, string[] strsFormatos)
      {
         var table = new List<CLinha3>();
         table.Add(new CLinha3()
         {
            Str1 = strsCabecalho[0],
            Str2 = strsCabecalho[1],
            Str3 = strsCabecalho[2]
         });
         for (int i = 0; i < colecaoPtr3dXYZ.Count; i++)
            table.Add(new CLinha3()
            {
               Str1 = colecaoPtr3dXYZ[i].X.ToString(strsFormatos[0]),
               Str2 = colecaoPtr3dXYZ[i].Y.ToString(strsFormatos[1]),
               Str3 = colecaoPtr3dXYZ[i].Z.ToString(strsFormatos[2])
            });
         return table;
      }
      /// <summary>
      /// Builds the names Str1..StrN matching the properties of CLinha2 and CLinha3 that the grid
      /// columns bind to.
      /// </summary>
      public static string[] NomesMapeamento(int nNomes)
      {
         string[] strs = new string[nNomes];
         for (int i = 0; i < nNomes; i++)
         {
            // nNomes = 3 gives Str1, Str2, Str3; nNomes = 0 gives an empty array.
            strs[i] = string.Format("Str{0}", (i + 1).ToString());
         }
         return strs;
      }
      public static void Estilos(DataGrid dataGrid, string[] strsNomesColunas)
      {
         DataGridTableStyle dgts = new DataGridTableStyle();       // cria estilo
         // The WinForms DataGrid applies a table style whose MappingName is ArrayList when its
         // data source is an ArrayList, such as one filled with CLinha2 or CLinha3 items.
         dgts.MappingName = "ArrayList";
         // Integer division: a 500-pixel grid with 3 columns gives 166 pixels each and leaves 2
         // pixels unassigned.
         int LarguraColuna = dataGrid.Width / strsNomesColunas.Length;          // largura das colunas da tabela
         DataGridColumnStyle[] dgTextColunas = new DataGridTextBoxColumn[strsNomesColunas.Length];
         string[] mapNames = NomesMapeamento(strsNomesColunas.Length);
         for (int i = 0; i < strsNomesColunas.Length; i++)
         {
            dgTextColunas[i] = new DataGridTextBoxColumn();       // cria coluna
            dgTextColunas[i].MappingName = mapNames[i];          // Str1, Str2, ... nos objetos CLinha2 e CLinha3
         }
         for (int i = 0; i < strsNomesColunas.Length; i++)
         {
            dgTextColunas[i].HeaderText = strsNomesColunas[i];    // atribui nome à coluna
            dgTextColunas[i].Width = LarguraColuna;              // atribui largura à coluna
            dgts.GridColumnStyles.Add(dgTextColunas[i]);        // adiciona à dgts
         }
         // Clearing first lets the method be called again on the same grid, since the table style
         // collection rejects a second style with the same mapping name.
         dataGrid.TableStyles.Clear();
         dataGrid.TableStyles.Add(dgts);
      }
      public static void Estilos(DataGrid dataGrid, string[] strsNomesColunas, int[] vtiLargurasColunasPorCento)
      {
         DataGridTableStyle dgts = new DataGridTableStyle(); // cria estilo
         dgts.MappingName = "ArrayList";
         int larguraColuna;
         DataGridColumnStyle[] dgTextColunas = new DataGridTextBoxColumn[strsNomesColunas.Length];
         string[] mapNames = NomesMapeamento(strsNomesColunas.Length);
         for (int i = 0; i < strsNomesColunas.Length; i++)
         {
            dgTextColunas[i] = new DataGridTextBoxColumn(); // cria colunas
            dgTextColunas[i].MappingName = mapNames[i];     // Str1, Str2, ... nos objetos CLinha2 e CLinha3
         }
         for (int i = 0; i < strsNomesColunas.Length; i++)
         {
            // Multiplying before dividing keeps small percentages from truncating to zero: 25 on a
            // 400-pixel grid gives 25*400/100 = 100. The percentages are not checked to sum to
            // 100, and the array needs an entry for every column name.
            larguraColuna = vtiLargurasColunasPorCento[i] * dataGrid.Width / 100;
            dgTextColunas[i].HeaderText = strsNomesColunas[i]; // atribui nome
            dgTextColunas[i].Width = larguraColuna; // atribui largura
            dgts.GridColumnStyles.Add(dgTextColunas[i]); // adiciona à dgts
         }
         dataGrid.TableStyles.Clear();
         dataGrid.TableStyles.Add(dgts);
      }
      /// <summary>
      /// Same as the percentage overload of Estilos, plus a per-column text alignment taken from
      /// vtAlinhamentosColunas at the same index.
      /// </summary>
      public static void EstilosDataGridArrayList
         (
            DataGrid dataGridForms,
            string[] strsNomesColunas,
            int[] vtiLargurasColunasPorCento,
            System.Windows.Forms.HorizontalAlignment[] vtAlinhamentosColunas
         )
      {
         DataGridTableStyle dgts = new DataGridTableStyle(); // cria estilo
         dgts.MappingName = "ArrayList";
         int larguraColuna;
         DataGridColumnStyle[] dgTextColunas = new DataGridTextBoxColumn[strsNomesColunas.Length];
         string[] mapNames = NomesMapeamento(strsNomesColunas.Length);
         for (int i = 0; i < strsNomesColunas.Length; i++)
         {
            dgTextColunas[i] = new DataGridTextBoxColumn(); // cria colunas
            dgTextColunas[i].MappingName = mapNames[i];     // Str1, Str2, ... nos objetos CLinha2 e CLinha3
         }
         for (int i = 0; i < strsNomesColunas.Length; i++)
         {
            larguraColuna = vtiLargurasColunasPorCento[i] * dataGridForms.Width / 100;
            dgTextColunas[i].HeaderText = strsNomesColunas[i];  // atribui nome
            dgTextColunas[i].Width = larguraColuna; // atribui largura
            dgTextColunas[i].Alignment = vtAlinhamentosColunas[i];  // atribui alinhamento
            dgts.GridColumnStyles.Add(dgTextColunas[i]); // adiciona à dgts
         }
         dataGridForms.TableStyles.Clear();
         dataGridForms.TableStyles.Add(dgts);
      }
      #endregion
      #region Propriedades de instância
      public int Contagem
      {
         get { return contagem; }
         set { contagem = value; }
      }
      public string[] STRS
      {
         get { return strs; }
         set { strs = value; }
      }
      /// <summary>
      /// Read-only view of the static shared capacity, so it reflects doublings caused by any
      /// instance.
      /// </summary>
      public int Capacidade
      {
         get { return capacidade; }
      }
      #endregion
   }
}
