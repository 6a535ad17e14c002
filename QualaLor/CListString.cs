/*
 * Extends List<string> with conversions between lists of text lines and other forms: text and
 * binary files, string arrays, the CLinha row types, point collections, and a voxel phantom built
 * from ASCII STL vertex lines. Most instance methods scan the lines from top to bottom. Many of
 * them first collapse runs of spaces with CStringMistas.StrComApenasUmEspaco and then pick fields
 * by splitting on a separator. The block parsers collect rows between a start key and an end key
 * under a position or history-count line, and the ObtemSubSorted methods then keep only the
 * columns whose totals reach a limit. Static helpers open readers and writers, and some of them
 * close the reader they are given; the WinForms helpers show dialogs and can end the application
 * thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Numerics;

using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Forms;

using ArquivosDeDados;

namespace QualaLor
{
    /// <summary>
    /// The class adds no fields of its own, so every method works only on the inherited string
    /// elements and on its arguments.
    /// </summary>
    public class CListString : List<string>
    {
        /// <summary>
        /// Needs at least two elements; a shorter list throws ArgumentOutOfRangeException from the
        /// indexer.
        /// </summary>
        public CLinha2 ToCLinha2()
        {
            // Only elements 0 and 1 are used, and any further elements are ignored.
            return new CLinha2(this[0], this[1]);
        }

        /// <summary>
        /// Needs at least nine elements. Elements 0 to 8 map in order to Str1 to Str9, and anything
        /// beyond index 8 is ignored.
        /// </summary>
        public CLinha9 ToCLinha9()
        {
            CLinha9 cLinha9Saida = new CLinha9 { Str1 = this[0], Str2 = this[1], Str3 = this[2], Str4 = this[3], Str5 = this[4], Str6 = this[5], Str7 = this[6], Str8 = this[7], Str9 = this[8] };
            return cLinha9Saida;
        }

        /// <summary>
        /// Takes all elements, however many there are, through a separate array copy, so the
        /// CLinhaWF gets one cell per line.
        /// </summary>
        public CLinhaWF ToCLinhaWF()
        {
            string[] strsSaida = ToArray1DString();
            return new CLinhaWF(strsSaida);
        }

        /// <summary>
        /// Copies the elements by index into a new array of exactly Count length. An empty list
        /// gives an empty array, and null elements stay null.
        /// </summary>
        public string[] ToArray1DString()
        {
            string[] vtrSaida = new string[Count];
            for (int i = 0; i < Count; i++)
                vtrSaida[i] = this[i];

            return vtrSaida;
        }

        /// <summary>
        /// Builds a list of the enum descriptions held by EnumDescripionDictionary, in the order
        /// its Keys collection yields them.
        /// </summary>
        public static CListString ToCListString_EnumEstimadoresDistribuicoes()
        {
            // The dictionary maps each EnumEstimadoresDistribuicoes value to its text, and only
            // the text goes into the output list.
            EnumDescripionDictionary<EnumEstimadoresDistribuicoes> cDictionaryIDS_Strs = new EnumDescripionDictionary<EnumEstimadoresDistribuicoes>();
            CListString cListIDSSaida = new CListString();
            foreach (EnumEstimadoresDistribuicoes iDSCodigo in cDictionaryIDS_Strs.Keys)
                cListIDSSaida.Add(cDictionaryIDS_Strs[iDSCodigo]);

            return cListIDSSaida;
        }

        /// <summary>
        /// Copies an array into a new list. Any element that contains CStringMistas.strRetornoCarro
        /// anywhere loses its final character, whatever that character is.
        /// </summary>
        public static CListString ToCListString(string[] strsEntrada)
        {
            string str;
            CListString cListStrSaida = new CListString();
            // A null array throws on Length, and a null element throws on Contains.
            for (int i = 0; i < strsEntrada.Length; i++)
            {
                str = strsEntrada[i];
                // Remove(Length - 1) drops exactly one trailing character, so the marker is
                // removed only when it sits at the end of the string.
                if (str.Contains(CStringMistas.strRetornoCarro))
                    str = str.Remove(str.Length - 1);

                cListStrSaida.Add(str);
            }
            return cListStrSaida;
        }

        /// <summary>
        /// Reads a text file line by line and replaces every occurrence of CStringMistas.strPonto
        /// with strSeparadorDecimal. Every kind of line is kept, empty ones included.
        /// </summary>
        public static CListString ToCListString(string strNomeArquivoTxtEntrada, string strSeparadorDecimal)
        {
            // FileMode.Open throws if the file is missing. FileShare.Read lets other readers open
            // the file meanwhile.
            FileStream fileStream = new FileStream(strNomeArquivoTxtEntrada, FileMode.Open, FileAccess.Read, FileShare.Read);
            StreamReader srArquivoTextoEntrada = new StreamReader(fileStream);                                       // Abre o "stream"para leitura.
            CListString cListStrSaida = new CListString();
            // ReadLine returns null only at the end of the stream, so the loop stops exactly after
            // the last line.
            while (true)
            {
                string str = srArquivoTextoEntrada.ReadLine();                                                    // Lê uma linha do fluxo de texto de entrada.

                if (str != null)
                    cListStrSaida.Add(str.Replace(CStringMistas.strPonto, strSeparadorDecimal));                  // Lê uma linha do fluxo de texto de entrada substituído pelo separador correto
                else
                    break;                                                                                        // Se a string é nula sai do "While".
            }
            // If an exception occurs while reading, these Close calls are skipped.
            srArquivoTextoEntrada.Close();   // Sempre fecha o arquivo de leitura
            fileStream.Close();
            return cListStrSaida;
        }

        /// <summary>
        /// Flattens an ArrayList of CLinhaWF rows into one list of cells, row by row and then cell
        /// by cell. Example: rows {a,b} and {c} give a, b, c.
        /// </summary>
        public static CListString ToListString(ArrayList listaEntrada)
        {
            CListString cListStrSaida = new CListString();
            for (int i = 0; i < listaEntrada.Count; i++)
            {
                // The as cast gives null for an element that is not a CLinhaWF, and the following
                // Cells access then throws NullReferenceException.
                CLinhaWF cLinhaWF = listaEntrada[i] as CLinhaWF;
                for (int j = 0; j < cLinhaWF.Cells.Length; j++)
                    cListStrSaida.Add(cLinhaWF.Cells[j]);
            }
            return cListStrSaida;
        }

        /// <summary>
        /// Each double goes through double.ToString(), which uses the current culture, so its
        /// decimal separator depends on the machine settings.
        /// </summary>
        public static CListString ToListString(List<double> listaDoubleEntrada)
        {
            CListString cListStrSaida = new CListString();
            for (int i = 0; i < listaDoubleEntrada.Count; i++)
                cListStrSaida.Add(listaDoubleEntrada[i].ToString());

            return cListStrSaida;
        }

        /// <summary>
        /// Reads every line of the file, empty ones included. Any exception is shown in a WinForms
        /// message box and not rethrown.
        /// </summary>
        public static CListString ToListString(string strNomeArquivoTexto)
        {
            // The list is created before the try block, so after a failure the caller still
            // receives the lines that were read before the error, or an empty list.
            CListString cListStrSaida = new CListString();
            try
            {
                FileStream fileStream = new FileStream(strNomeArquivoTexto, FileMode.Open, FileAccess.Read, FileShare.Read);
                StreamReader srArquivoTextoEntrada = new StreamReader(fileStream);                                        //Abre o "stream"para leitura.
                while (true)
                {
                    string str = srArquivoTextoEntrada.ReadLine();                                                        //Lê uma linha do fluxo de texto de entrada.

                    if (str != null)
                        cListStrSaida.Add(str);                                                                           // Na inicialização se não especificar a capacidade inicial o método CList.Add() faz corresponder o número de linhas Capacity ao tamanho da lista.
                    else
                        break;                                                                                            // Se a string é nula sai do "While".
                }
                // Shrinks the internal array to the number of lines, so no unused slots remain
                // after reading.
                cListStrSaida.Capacity = cListStrSaida.Count;                                                             // Iguala a capacidade da lista de saída com o número de linhas.
                fileStream.Close();
                srArquivoTextoEntrada.Close();                                                                            // Sempre fecha o arquivo de leitura.
            }
            catch (Exception exception)
            {
                System.Windows.Forms.MessageBox.Show(exception.Message);
            }
            return cListStrSaida;
        }

        /// <summary>
        /// Chooses a branch by the runtime type of the argument. Each row's STRS fields are joined
        /// with CStringMistas.strTabulacao into one line.
        /// </summary>
        public static CListString ToListString(object objListCLinha)
        {
            CListString cListStrWFSaida = new CListString();
            // The is test is false for null and for any list type other than the six tested here,
            // so those inputs return an empty list.
            if (objListCLinha is List<CLinha2>)
            {
                // Each branch has the same shape; only the row type and its static STRS method
                // differ.
                List<CLinha2> cListCLinha2Saida = objListCLinha as List<CLinha2>;
                for (int i = 0; i < cListCLinha2Saida.Count; i++)
                    cListStrWFSaida.Add(CStringWF.ToString(CLinha2.STRS(cListCLinha2Saida[i]), CStringMistas.strTabulacao));
            }

            else
            if (objListCLinha is List<CLinha3>)
            {
                List<CLinha3> cListCLinha3Saida = objListCLinha as List<CLinha3>;
                for (int i = 0; i < cListCLinha3Saida.Count; i++)
                    cListStrWFSaida.Add(CStringWF.ToString(CLinha3.STRS(cListCLinha3Saida[i]), CStringMistas.strTabulacao));
            }

            else
            if (objListCLinha is List<CLinha4>)
            {
                List<CLinha4> cListCLinha4Saida = objListCLinha as List<CLinha4>;
                for (int i = 0; i < cListCLinha4Saida.Count; i++)
                    cListStrWFSaida.Add(CStringWF.ToString(CLinha4.STRS(cListCLinha4Saida[i]), CStringMistas.strTabulacao));
            }

            else
            if (objListCLinha is List<CLinha6>)
            {
                List<CLinha6> cListCLinha6Saida = objListCLinha as List<CLinha6>;
                for (int i = 0; i < cListCLinha6Saida.Count; i++)
                    cListStrWFSaida.Add(CStringWF.ToString(CLinha6.STRS(cListCLinha6Saida[i]), CStringMistas.strTabulacao));
            }

            else
            if (objListCLinha is List<CLinha8>)
            {
                List<CLinha8> cListCLinha8Saida = objListCLinha as List<CLinha8>;
                for (int i = 0; i < cListCLinha8Saida.Count; i++)
                    cListStrWFSaida.Add(CStringWF.ToString(CLinha8.STRS(cListCLinha8Saida[i]), CStringMistas.strTabulacao));
            }

            else
            if (objListCLinha is List<CLinha9>)
            {
                List<CLinha9> cListCLinha9Saida = objListCLinha as List<CLinha9>;
                for (int i = 0; i < cListCLinha9Saida.Count; i++)
                    cListStrWFSaida.Add(CStringWF.ToString(CLinha9.STRS(cListCLinha9Saida[i]), CStringMistas.strTabulacao));
            }

            // Exactly one branch runs at most, because the tests are chained with else.
            return cListStrWFSaida;
        }

        /// <summary>
        /// Keeps only the lines that pass CStringMistas.EStringNaoNulaENaoVazia, in file order. The
        /// reader is closed here, so the caller must not use it afterwards.
        /// </summary>
        public static CListString ToCListString_NaoNulas(StreamReader srEntrada)
        {
            CListString cListSaida = new CListString();
            string str;
            // Checking EndOfStream before each ReadLine means ReadLine never returns null inside
            // the loop.
            while (!srEntrada.EndOfStream)
            {
                str = srEntrada.ReadLine();
                if (CStringMistas.EStringNaoNulaENaoVazia(str))
                    cListSaida.Add(str);
            }
            // Closing the StreamReader also closes the stream under it.
            srEntrada.Close();
            return cListSaida;
        }

        /// <summary>
        /// Reads length-prefixed strings with BinaryReader.ReadString until the stream position
        /// reaches NBytesFluxo. The first string that fails EStringNaoNulaENaoVazia stops the
        /// reading, so later strings are not read.
        /// </summary>
        public static CListString ToCListString_NaoNulas(BinaryReader brEntrada, long NBytesFluxo)
        {
            CListString cListSaida = new CListString();
            string str;
            // NBytesFluxo is the byte count that CriaLeitorArquivoBinario reports through its out
            // parameter. A partial string at the end makes ReadString throw EndOfStreamException.
            while (brEntrada.BaseStream.Position < NBytesFluxo)
            {
                str = brEntrada.ReadString();
                if (CStringMistas.EStringNaoNulaENaoVazia(str))
                    cListSaida.Add(str);
                else
                    break;
            }
            // The reader is closed here whether the loop ended on the length limit or on a
            // rejected string.
            brEntrada.Close();
            return cListSaida;
        }

        /// <summary>
        /// Opens the file and delegates to the StreamReader overload, which filters the lines and
        /// closes the reader.
        /// </summary>
        public static CListString ToCListString_NaoNulas(string strNomeCompletoArquivoTexto)
        {
            StreamReader srEntrada = CriaLeitorArquivoTexto(strNomeCompletoArquivoTexto);
            return ToCListString_NaoNulas(srEntrada);
        }

        /// <summary>
        /// Reads only the first line of the file and splits it on cSeparador. Fields 0 to 2 give
        /// the point count and the two energy bounds, and later fields become the list.
        /// </summary>
        public static CListString ToCListString_BetaSpectrumBlender(char cSeparador, string strNomeCompletoArquivoTexto, out int NPontos, out double Emin, out double Emax)
        {
            // The reader is closed right after the first line, so any further lines of the file
            // are never read.
            StreamReader srEntrada = CriaLeitorArquivoTexto(strNomeCompletoArquivoTexto);
            string[] strs = CStringMistas.Split(cSeparador, srEntrada.ReadLine());
            srEntrada.Close();
            // A first line with fewer than three fields throws IndexOutOfRangeException at these
            // indexes.
            NPontos = CConverteMistas.ToInt(strs[0]);
            Emin = CConverteMistas.ToDouble(strs[1].Replace(CStringMistas.cPonto, CStringMistas.cVirgula));
            Emax = CConverteMistas.ToDouble(strs[2].Replace(CStringMistas.cPonto, CStringMistas.cVirgula));

            string strFinalProtom = "Vector";
            string strFinalCurveTypeTable = "0.0)";
            CListString cListSaida = new CListString();
            string str;
            // Starts at index 3, after the three header fields. A line with exactly three fields
            // gives an empty list.
            for (int i = 3; i < strs.Length; i++)
            {
                str = strs[i];
                // Fields containing either marker string are dropped. Example: "Vector" or "1.0)"
                // would be skipped, while "0.25" is kept as "0,25".
                if (!(str.Contains(strFinalProtom) || str.Contains(strFinalCurveTypeTable)))
                    cListSaida.Add(str.Replace(CStringMistas.cPonto, CStringMistas.cVirgula));
            }

            return cListSaida;
        }

        /// <summary>
        /// Same filter as ToCListString_NaoNulas, but every kept line also has cPonto replaced by
        /// cVirgula. Unlike that method, it leaves the reader open, so the caller closes it.
        /// </summary>
        public static CListString ToCListString_NumericaPortugues(StreamReader srEntrada)
        {
            CListString cListSaida = new CListString();
            string str;
            while (!srEntrada.EndOfStream)
            {
                str = srEntrada.ReadLine();
                if (CStringMistas.EStringNaoNulaENaoVazia(str))
                    cListSaida.Add(str.Replace(CStringMistas.cPonto, CStringMistas.cVirgula));
            }
            return cListSaida;
        }

        /// <summary>
        /// Makes an element-by-element copy of a List&lt;string&gt; as a CListString, keeping null
        /// and empty entries and their order.
        /// </summary>
        public static CListString ToCListString(List<string> listStrEntrada)
        {
            CListString cListSaida = new CListString();
            for (int i = 0; i < listStrEntrada.Count; i++)
                cListSaida.Add(listStrEntrada[i]);

            return cListSaida;
        }

        //Conversões de CListString para CPoint3D e CPoint3DCollection.
        public CPoint3DCollection ToCPoint3DCollection(char cSeparador)
        {
            // Each line is parsed by CPoint3DCollection.ToPoint3D with cSeparador, and the points
            // keep the order of the lines.
            CPoint3DCollection cPoint3DCollectionSaida = new CPoint3DCollection();
            for (int i = 0; i < this.Count; i++)
                cPoint3DCollectionSaida.Add(CPoint3DCollection.ToPoint3D(this[i], cSeparador));

            return cPoint3DCollectionSaida;
        }

        /// <summary>
        /// Conversão da lista de strings em fantoma. 
        /// O "bloco" do sistema fixo de coordenadas com a origem no canto posterior, inferior, esquerdo do fantoma.
        /// A dose de saída na forma de fantoma migrominore tem origem no centro do voxel mais acima, mais posterior, mais esquerdo.
        /// 
        /// Atenção!!: Como o arquivo TXT em linguagem STL no geral difere da ordem das dimensões do sistema fixo de coordenadas 
        /// necessita de ordenar de modo apropriado.
        /// </summary>
        /// <param name="fclf"></param>
        /// <returns></returns>
        public CFantomaSGI ToCFantoma_STL(FormaCLF fclf)
        {
            // The phantom dimensions come from the form. The same values are later used as the top
            // of each axis range and, minus one, as the clamp limit for the voxel indexes.
            Point3D ptNDimFantoma = fclf.ToPoint3D();                                                             //Em milimetros.

            // The phantom is created with the dimensions from the form and a byte argument of
            // zero. Below, a voxel is written only while it still reads zero, so voxels that are
            // already marked keep their value.
            CFantomaSGI cFantomaSTLSaida = new CFantomaSGI(ptNDimFantoma, (byte)0);                               //Porém aqui está em voxels.
                                                                                                                  //Determina os limites do fantoma no sistema de coordenadas fixo em milimetros.
            string strVertex = "vertex";
            char cEspacoBranco = CStringMistas.cEspacoBranco;
            // A first pass over every line containing "vertex" finds the object's bounding box,
            // which gives the lower and upper end of each axis.
            Point3D[] pt3D_MinMaxObj = this.PtMinMax3D(strVertex, cEspacoBranco);                                        //X, Y e Z.                                                
            // Each axis range is passed as two points: (object minimum, 0) and (object maximum,
            // phantom dimension). InterpolacaoLinear later uses these ends to turn a coordinate
            // into a voxel position.
            Point ptLimitesObj_xyz_Inf0 = new Point(pt3D_MinMaxObj[0].X, 0);
            Point ptLimitesObj_xyz_Inf1 = new Point(pt3D_MinMaxObj[0].Y, 0);
            Point ptLimitesObj_xyz_Inf2 = new Point(pt3D_MinMaxObj[0].Z, 0);
            Point ptLimitesObj_xyz_Sup0 = new Point(pt3D_MinMaxObj[1].X, ptNDimFantoma.X);
            Point ptLimitesObj_xyz_Sup1 = new Point(pt3D_MinMaxObj[1].Y, ptNDimFantoma.Y);
            Point ptLimitesObj_xyz_Sup2 = new Point(pt3D_MinMaxObj[1].Z, ptNDimFantoma.Z);

            // pt3DFimStrAtual2 keeps the previous vertex, so a line with fewer than three
            // coordinates can take its missing components from that vertex.
            Point3D pt3DBaricentro, pt3DFimStrAtual1 = new Point3D(0, 0, 0), pt3DFimStrAtual2 = new Point3D(0, 0, 0);
            Point3D[] vtrPt3DTrianguloAtual = new Point3D[3];
            // The three "mais1" values hold each dimension minus one, which is the highest valid
            // voxel index on that axis.
            int contPt3DAtual = 0, ii, jj, kk, NXmais1 = (int)(ptNDimFantoma.X - 1), NYmais1 = (int)(ptNDimFantoma.Y - 1), NZmais1 = (int)(ptNDimFantoma.Z - 1);
            string strPt3DAtual;
            string[] strPts3D;
            byte bDoseMinorantePadrao = 128;                                                          //Esta dose minorante será atribuída às potenciais 
            // The outer loop looks for a "vertex" line and then consumes that line and the next
            // two as one triangle.
            while (contPt3DAtual < this.Count)                                                        //posições onde não existem dose.
            {
                // Collapsing spaces first lets Split on a single space give the tokens "vertex",
                // x, y, z with no empty entries between them.
                strPt3DAtual = CStringMistas.StrComApenasUmEspaco(this[contPt3DAtual]);
                if (strPt3DAtual.Contains(strVertex))
                {
                    int j = 0;
                    do
                    {
                        // The previous vertex is saved only when the current one has no NaN
                        // components, so a NaN point does not become the source of fill-in values.
                        if (!double.IsNaN(pt3DFimStrAtual1.X) && !double.IsNaN(pt3DFimStrAtual1.Y) && !double.IsNaN(pt3DFimStrAtual1.Z)) pt3DFimStrAtual2 = pt3DFimStrAtual1;              //Indica o anterior.
                        strPts3D = strPt3DAtual.Split(cEspacoBranco);
                        // A line that yields fewer than two tokens leaves pt3DFimStrAtual1
                        // unchanged, so the earlier vertex is stored again in that slot.
                        if (strPts3D.Length >= 4)
                            pt3DFimStrAtual1 = new Point3D(CConverteMistas.ToDouble(strPts3D[1]), CConverteMistas.ToDouble(strPts3D[2]), CConverteMistas.ToDouble(strPts3D[3]));
                        else if (strPts3D.Length >= 3)
                            pt3DFimStrAtual1 = new Point3D(CConverteMistas.ToDouble(strPts3D[1]), CConverteMistas.ToDouble(strPts3D[2]), pt3DFimStrAtual2.Z);
                        else if (strPts3D.Length >= 2)
                            pt3DFimStrAtual1 = new Point3D(CConverteMistas.ToDouble(strPts3D[1]), pt3DFimStrAtual2.Y, pt3DFimStrAtual2.Z);

                        vtrPt3DTrianguloAtual[j++] = pt3DFimStrAtual1;
                        contPt3DAtual++;
                        // When the lines run out before three vertices are read, the loop stops
                        // early and the triangle keeps stale entries from the previous triangle in
                        // its unfilled slots.
                        if (contPt3DAtual < this.Count)
                            strPt3DAtual = CStringMistas.StrComApenasUmEspaco(this[contPt3DAtual]);
                        else
                            break;

                    } while (j < vtrPt3DTrianguloAtual.Length);

                    // The triangle's barycentre is the point that gets placed in the grid. A NaN
                    // result means nothing is placed for this triangle.
                    pt3DBaricentro = CMatematica.BaricentroTriangulo(vtrPt3DTrianguloAtual);                          //O "Baricentro" em si só é determinado se os pontos forem algbricamente determinados
                    if (!double.IsNaN(pt3DBaricentro.X) && !double.IsNaN(pt3DBaricentro.Y) && !double.IsNaN(pt3DBaricentro.Z))       //caso contrário "passa em branco".
                    {
                                                                                                                        //Ordena os limites para preenchimento.
                        ii = (int)(CMatematica.InterpolacaoLinear(pt3DBaricentro.X, ptLimitesObj_xyz_Inf0, ptLimitesObj_xyz_Sup0) + 0.5);       //Representa a coordenada "X" no fantoma.
                        // The clamps keep the index within 0 to the dimension minus one. Example:
                        // with 50 voxels on an axis, a result of 50 becomes 49.
                        if (ii < 0) ii = 0;                                                                                                      //Faz com que caiba no fantoma.
                        if (ii > NXmais1) ii = NXmais1;

                        jj = (int)(CMatematica.InterpolacaoLinear(pt3DBaricentro.Y, ptLimitesObj_xyz_Inf1, ptLimitesObj_xyz_Sup1) + 0.5);       //Representa a coordenada "Y" no fantoma.
                        if (jj < 0) jj = 0;                                                                                                             //Faz com que caiba no fantoma.
                        if (jj > NYmais1) jj = NYmais1;

                        kk = (int)(CMatematica.InterpolacaoLinear(pt3DBaricentro.Z, ptLimitesObj_xyz_Inf2, ptLimitesObj_xyz_Sup2) + 0.5);       //Representa a coordenada "Z" no fantoma.
                        if (kk < 0) kk = 0;                                                                                                     //Faz com que caiba no fantoma.
                        if (kk > NZmais1) kk = NZmais1;

                        // The index order is [z, y, x]. A voxel that already holds a nonzero value
                        // is not overwritten.
                        if (cFantomaSTLSaida[kk, jj, ii] == 0)
                            cFantomaSTLSaida[kk, jj, ii] = bDoseMinorantePadrao;
                    }
                }
                // This increment comes on top of the ones inside the do loop. After a triangle it
                // passes over the line that follows the third vertex, which in ASCII STL is the
                // endloop line.
                contPt3DAtual++;
            }

            // The grid is returned after FantomaInvertidoZ has been applied to it.
            return cFantomaSTLSaida.FantomaInvertidoZ();   //Caminho reverso.
        }

        /// <summary>
        /// Wraps the List&lt;string&gt; returned by CArquivosDados.ToListString for these keys into
        /// a CListString.
        /// </summary>
        public static CListString ToCListString(string strChave, string strChaveAdiconal, bool bManterChaveAdicional)
        {
            List<string> listStrSaidaCase = CArquivosDados.ToListString(strChave, strChaveAdiconal, bManterChaveAdicional);
            return ToCListString(listStrSaidaCase);
        }

        /// <summary>
        /// The same as the overload above, but with several additional keys passed through to
        /// CArquivosDados.ToListString.
        /// </summary>
        public static CListString ToCListString(string strChave, string[] strsChavesAdiconais, bool bManterChaveAdicional)
        {
            List<string> listStrSaidaCase = CArquivosDados.ToListString(strChave, strsChavesAdiconais, bManterChaveAdicional);
            return ToCListString(listStrSaidaCase);
        }

        /// <summary>
        /// Splits on the character and passes the pieces to the array overload, so pieces
        /// containing CStringMistas.strRetornoCarro lose their last character.
        /// </summary>
        public static CListString ToCListString(string strEntrada, char charSeparador)
        {
            return ToCListString(strEntrada.Split(charSeparador));
        }

        /// <summary>
        /// A line with exactly one field starts a trajectory. j counts that line plus the
        /// four-field lines that follow it. Returns true at the first trajectory where j reaches
        /// the required minimum.
        /// </summary>
        public bool ContemTrajetoriasComNLinhasLimite(char cSeparador, int NLinnhasMinimoRequerido, out int NLinhasMaximoSaida)
        {
            // When the method returns early, NLinhasMaximoSaida covers only the trajectories
            // checked so far, not the whole list.
            NLinhasMaximoSaida = 0;
            bool bSaida = false;
            string[] strsAtual;
            // i advances inside the do loop. After a trajectory, i already points at the line that
            // ended it, and that line is checked again as a possible new start.
            for (int i = 0; i < this.Count; )
            {
                strsAtual = CStringMistas.Split(cSeparador, this[i]);
                if (strsAtual.Length == 1)
                {
                    int j = 0;
                    do
                    {
                        // Example: a one-field line followed by three four-field lines and then
                        // another one-field line gives j = 4.
                        j++;
                        i++;
                        // The list ending inside a trajectory also ends the count, and a
                        // trajectory cut off this way is still counted.
                        if (i == this.Count) break;
                        strsAtual = CStringMistas.Split(cSeparador, this[i]);
                    } while (strsAtual.Length == 4);

                    if (j > NLinhasMaximoSaida) NLinhasMaximoSaida = j;

                    if (j >= NLinnhasMinimoRequerido)
                    {
                        bSaida = true;
                        break;
                    }
                }
                else
                    i++;
            }
            return bSaida;
        }

        /// <summary>
        /// Looks for strTestada as a substring of any line, not as an exact match: "lung" is found
        /// in "left lung". An empty list returns false.
        /// </summary>
        public bool EElemntoDeList(string strTestada)
        {
            if (this.Count == 0) return false;
            bool bSaida = false;
            for (int i = 0; i < this.Count; i++)
                if (this[i].Contains(strTestada))
                {
                    bSaida = true;
                    break;
                }
            return bSaida;
        }

        /// <summary>
        /// Returns {minimum, maximum} over the coordinates of every line containing strProcura.
        /// When no line matches, the minimum stays at double.MaxValue and the maximum at
        /// double.MinValue in every component.
        /// </summary>
        public Point3D[] PtMinMax3D(string strProcura, char cSeparadorCoordenadas)
        {
            Point3D pt3DMinimo = new Point3D(double.MaxValue, double.MaxValue, double.MaxValue), pt3DMaximo = new Point3D(double.MinValue, double.MinValue, double.MinValue);
            // pt3D0 carries over between lines and starts at the origin. A line with only one or
            // two coordinates therefore keeps the missing components from the previous point, or
            // zero for the first point.
            Point3D pt3D0 = new Point3D(0, 0, 0);
            for (int i = 0; i < Count; i++)
            {
                string strLinhaTratada = CStringMistas.StrComApenasUmEspaco(this[i]);
                if (strLinhaTratada.Contains(strProcura))
                {
                    // Token 0 is taken to be the keyword, so the coordinates are read from tokens
                    // 1 to 3. This needs the single-space normalization done above.
                    string[] strsPtos = strLinhaTratada.Split(cSeparadorCoordenadas);
                    if (strsPtos.Length >= 4)
                        pt3D0 = new Point3D(CConverteMistas.ToDouble(strsPtos[1]), CConverteMistas.ToDouble(strsPtos[2]), CConverteMistas.ToDouble(strsPtos[3]));

                    else
                    if (strsPtos.Length >= 3)
                    {
                        pt3D0.X = CConverteMistas.ToDouble(strsPtos[1]);
                        pt3D0.Y = CConverteMistas.ToDouble(strsPtos[2]);
                    }

                    else
                    if (strsPtos.Length >= 2)
                        pt3D0.X = CConverteMistas.ToDouble(strsPtos[1]);

                    // A point with any NaN component is left out of both the minimum and the
                    // maximum.
                    if (!(double.IsNaN(pt3D0.X) || double.IsNaN(pt3D0.Y) || double.IsNaN(pt3D0.Z)))
                    {
                        pt3DMinimo = new Point3D(Math.Min(pt3DMinimo.X, pt3D0.X), Math.Min(pt3DMinimo.Y, pt3D0.Y), Math.Min(pt3DMinimo.Z, pt3D0.Z));
                        pt3DMaximo = new Point3D(Math.Max(pt3DMaximo.X, pt3D0.X), Math.Max(pt3DMaximo.Y, pt3D0.Y), Math.Max(pt3DMaximo.Z, pt3D0.Z));
                    }
                }
            }
            return new Point3D[2] { pt3DMinimo, pt3DMaximo };
        }

        /// <summary>
        /// Searches forward from rotuloLinhaEntrada0 and hands the found index back through it. A
        /// missing key gives null and leaves rotuloLinhaEntrada0 as it was.
        /// </summary>
        public string ObtemLinhaComChave(char cSeparador, string strChave, int posicaoChaveNaLinha0, ref int rotuloLinhaEntrada0)
        {
            // Lines that fail EStringNaoNulaENaoVazia are skipped. For the other lines, only the
            // field at posicaoChaveNaLinha0 is tested, and a line with fewer fields throws
            // IndexOutOfRangeException.
            int i = rotuloLinhaEntrada0;
            string strLinhaAtual;
            while (i < Count)
            {
                strLinhaAtual = this[i];

                if (CStringMistas.EStringNaoNulaENaoVazia(strLinhaAtual))
                {
                    string[] strsAtual = CStringMistas.Split(cSeparador, strLinhaAtual);
                    // The test is Contains, so a key of "Liver" also matches a field such as
                    // "Liver2".
                    if (strsAtual[posicaoChaveNaLinha0].Contains(strChave))
                    {
                        rotuloLinhaEntrada0 = i;
                        return strLinhaAtual;
                    }
                }
                i++;
            }
            return null;
        }

        /// <summary>
        /// Takes the second field of every line. A line without cSepadorInglesPortugues throws
        /// IndexOutOfRangeException at index 1.
        /// </summary>
        public CListString ObtemNomesOrgaosPortugues(char cSepadorInglesPortugues)
        {
            CListString cListStrSaida = new CListString();
            string[] vtrStrFile;
            for (int i = 0; i < Count; i++)
            {
                vtrStrFile = CStringMistas.Split(cSepadorInglesPortugues, this[i]);
                cListStrSaida.Add(vtrStrFile[1]);
            }
            return cListStrSaida;
        }

        /// <summary>
        /// Copies every block that runs from a line containing the start key through the next line
        /// containing the end key, both included. Lines are space-normalized and empty ones are
        /// skipped.
        /// </summary>
        public CListString ObtemSubLista(string strChaveInicioBloco, string strChaveFimBloco)
        {
            CListString cListStrSaida = new CListString();
            string strLinhaAtual;
            for (int i = 0; i < Count; i++)
            {
                strLinhaAtual = CStringMistas.StrComApenasUmEspaco(this[i]);
                if (CStringMistas.EStringNaoNulaENaoVazia(strLinhaAtual))
                {
                    // Because the do loop runs at least once, the start line is never tested for
                    // the end key. A block therefore always reaches at least to a later line.
                    if (strLinhaAtual.Contains(strChaveInicioBloco))
                    {
                        cListStrSaida.Add(strLinhaAtual);
                        do
                        {
                            i++;
                            // A block with no end key runs to the end of the list.
                            if (i < Count)
                                strLinhaAtual = CStringMistas.StrComApenasUmEspaco(this[i]);
                            else
                                break;

                            if (CStringMistas.EStringNaoNulaENaoVazia(strLinhaAtual))
                                cListStrSaida.Add(strLinhaAtual);

                        } while (!strLinhaAtual.Contains(strChaveFimBloco));
                    }
                }
            }
            return cListStrSaida;
        }

        /// <summary>
        /// For each column j, sums the dose values of that column over all keys. Only the columns
        /// whose sum reaches somaDAALimiteInferior are kept, in their original order.
        /// </summary>
        public SortedList<double, List<ChartAxisTitles>> ObtemSubSortedList_Posicao(double somaDAALimiteInferior, SortedList<double, List<ChartAxisTitles>> sortedList_Posicao_ListCSzs2DNomeDAA, out CListString listStrNomesOrgaosTabela, out double[] vtrSomaDAASaida)
        {
            // The column count comes from the first entry, so every list must have at least that
            // many items. An empty sorted list throws at Values[0].
            double[] vtrSomaTmp = new double[sortedList_Posicao_ListCSzs2DNomeDAA.Values[0].Count];
            for (int i = 0; i < sortedList_Posicao_ListCSzs2DNomeDAA.Count; i++)
                for (int j = 0; j < vtrSomaTmp.Length; j++)
                {
                    // STRLinhas holds the numeric text of each ChartAxisTitles. Zero values are
                    // skipped, which leaves the sums unchanged.
                    double dDAAAtual = CConverteMistas.ToDouble(sortedList_Posicao_ListCSzs2DNomeDAA.Values[i][j].STRLinhas);
                    if (dDAAAtual != 0) //Ignora as multiplicações por zero.
                        vtrSomaTmp[j] += dDAAAtual;
                }

            SortedList<double, List<ChartAxisTitles>> sortedList_Posicao_ListCSzs2DNomeDAADO_LimiteInferior = new SortedList<double, List<ChartAxisTitles>>();
            listStrNomesOrgaosTabela = new CListString();
            List<double> listDoubleLimiteInferiorSaida = new List<double>();
            double posicao;
            for (int i = 0; i < sortedList_Posicao_ListCSzs2DNomeDAA.Count; i++)
            {
                posicao = sortedList_Posicao_ListCSzs2DNomeDAA.Keys[i];
                List<ChartAxisTitles> listCSzs2D = new List<ChartAxisTitles>();
                // Example: with column sums {0.2, 5.0} and a limit of 1.0, every key keeps only
                // its second item.
                for (int j = 0; j < vtrSomaTmp.Length; j++)
                    if (vtrSomaTmp[j] >= somaDAALimiteInferior)
                    {
                        ChartAxisTitles cSzs2DAtual = sortedList_Posicao_ListCSzs2DNomeDAA.Values[i][j];
                        listCSzs2D.Add(cSzs2DAtual);
                        // The kept column names and sums are recorded once, from the first key
                        // only, so they line up with the items of every key's list.
                        if (i == 0)
                        {
                            listStrNomesOrgaosTabela.Add(cSzs2DAtual.STRColunas);
                            listDoubleLimiteInferiorSaida.Add(vtrSomaTmp[j]);
                        }
                    }

                sortedList_Posicao_ListCSzs2DNomeDAADO_LimiteInferior.Add(posicao, listCSzs2D);
            }
            // vtrSomaDAASaida holds the sums of the kept columns in the same order as
            // listStrNomesOrgaosTabela.
            vtrSomaDAASaida = CConverteWF.ToArray1DR(listDoubleLimiteInferiorSaida);
            return sortedList_Posicao_ListCSzs2DNomeDAADO_LimiteInferior;
        }

        /// <summary>
        /// Walks the lines, remembering the latest position. Each block between the start and end
        /// keys becomes one list of (Portuguese organ name, dose) entries stored under that
        /// position.
        /// </summary>
        public SortedList<double, List<ChartAxisTitles>> ObtemSubLista_Posicao(string strChaveInicioBloco, string strChaveFimBloco, string strChavePosicao, char cSepadorInglesPortugues, CListString listStrNomesOrgaosInglesPortugues)
        {
            //Atenção! Neste programa não é possível evitar duplicidades porque a pocição é idêntica para todos os orgãaos.
            int contNaoNulas = 0;
            string strLinhaAtual;
            string[] strs_Procura;
            // Blocks that come before any position line are stored under 0.
            double posicao = 0;
            SortedList<double, List<ChartAxisTitles>> sortedList_Posicao_ListCSzs2DNomeDAATmp = new SortedList<double, List<ChartAxisTitles>>();       //Contem todas as posições e os respetivos orgaos e doses. 
            while (contNaoNulas < Count)
            {
                strLinhaAtual = CStringMistas.StrComApenasUmEspaco(this[contNaoNulas]);

                if (CStringMistas.EStringNaoNulaENaoVazia(strLinhaAtual))
                {
                    if (strLinhaAtual.Contains(strChaveInicioBloco))
                    {
                        List<ChartAxisTitles> listaCSzs2DNomeDose = new List<ChartAxisTitles>();
                        // The start line itself is tested against the organ table, because it can
                        // also be a data row.
                        ChartAxisTitles cSzs2DNomeDose = ObtemCSz2DNomeDose(strLinhaAtual, cSepadorInglesPortugues, listStrNomesOrgaosInglesPortugues);
                        if (cSzs2DNomeDose != null)
                            listaCSzs2DNomeDose.Add(cSzs2DNomeDose);

                        // Each following non-empty line up to and including the end-key line is
                        // tested. Lines that do not name a known organ give null and are left out.
                        do
                        {
                            contNaoNulas++;
                            if (contNaoNulas < Count)
                                strLinhaAtual = CStringMistas.StrComApenasUmEspaco(this[contNaoNulas]);
                            else
                                break;

                            if (CStringMistas.EStringNaoNulaENaoVazia(strLinhaAtual))
                            {
                                cSzs2DNomeDose = ObtemCSz2DNomeDose(strLinhaAtual, cSepadorInglesPortugues, listStrNomesOrgaosInglesPortugues);
                                if (cSzs2DNomeDose != null)
                                    listaCSzs2DNomeDose.Add(cSzs2DNomeDose);
                            }
                        } while (!strLinhaAtual.Contains(strChaveFimBloco));

                        // SortedList.Add throws ArgumentException when two blocks share the same
                        // position value.
                        sortedList_Posicao_ListCSzs2DNomeDAATmp.Add(posicao, listaCSzs2DNomeDose);
                    }

                    else if (strLinhaAtual.Contains(strChavePosicao))
                    {
                        // The position is read from the second-to-last whitespace token of the
                        // position line.
                        strs_Procura = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinhaAtual);
                        posicao = CConverteMistas.ToDouble(strs_Procura[strs_Procura.Length - 2]);
                    }
                }
                contNaoNulas++;
            }
            return sortedList_Posicao_ListCSzs2DNomeDAATmp;
        }

        /// <summary>
        /// The same column filter as ObtemSubSortedList_Posicao, keyed by history count, except
        /// that the column sums are not returned to the caller.
        /// </summary>
        public SortedList<int, List<ChartAxisTitles>> ObtemSubSortedList_NHistorias(double somaDAALimiteInferior, SortedList<int, List<ChartAxisTitles>> sortedList_NHistorias_ListCSzs2DNomeDose, out CListString listStrNomesOrgaosTabela)
        {
            // The column count comes from the first entry. An empty sorted list throws, and a
            // shorter later list throws IndexOutOfRange.
            double[] vtrSomaTmp = new double[sortedList_NHistorias_ListCSzs2DNomeDose.Values[0].Count];
            for (int i = 0; i < sortedList_NHistorias_ListCSzs2DNomeDose.Count; i++)
                for (int j = 0; j < vtrSomaTmp.Length; j++)
                {
                    double dDAAAtual = CConverteMistas.ToDouble(sortedList_NHistorias_ListCSzs2DNomeDose.Values[i][j].STRLinhas);
                    if (dDAAAtual != 0) //Ignora as multiplicações por zero.
                        vtrSomaTmp[j] += dDAAAtual;
                }

            SortedList<int, List<ChartAxisTitles>> sortedList_NHistorias_ListCSzs2DNomeDAADO_LimiteInferior = new SortedList<int, List<ChartAxisTitles>>();
            listStrNomesOrgaosTabela = new CListString();
            List<double> listDoubleLimiteInferiorSaida = new List<double>();
            int NHistorias;
            for (int i = 0; i < sortedList_NHistorias_ListCSzs2DNomeDose.Count; i++)
            {
                NHistorias = sortedList_NHistorias_ListCSzs2DNomeDose.Keys[i];
                List<ChartAxisTitles> listCSzs2DAtual = new List<ChartAxisTitles>();
                for (int j = 0; j < vtrSomaTmp.Length; j++)
                    if (vtrSomaTmp[j] >= somaDAALimiteInferior)
                    {
                        ChartAxisTitles cSzs2DAtual = sortedList_NHistorias_ListCSzs2DNomeDose.Values[i][j];
                        listCSzs2DAtual.Add(cSzs2DAtual);
                        if (i == 0)
                        {
                            listStrNomesOrgaosTabela.Add(cSzs2DAtual.STRColunas);
                            listDoubleLimiteInferiorSaida.Add(vtrSomaTmp[j]);
                        }
                    }

                sortedList_NHistorias_ListCSzs2DNomeDAADO_LimiteInferior.Add(NHistorias, listCSzs2DAtual);
            }

            return sortedList_NHistorias_ListCSzs2DNomeDAADO_LimiteInferior;
        }

        /// <summary>
        /// The same block walk as ObtemSubLista_Posicao, but the key is a history count taken from
        /// lines containing strChaveNHistorias.
        /// </summary>
        public SortedList<int, List<ChartAxisTitles>> ObtemSubLista_NHistorias(string strChaveInicioBloco, string strChaveFimBloco, string strChaveNHistorias, char cSepadorInglesPortugues, CListString listStrNomesOrgaosInglesPortugues)
        {
            int contNaoNulas = 0;
            string strLinhaAtual;
            string[] strs_Procura;
            // Blocks that come before any history line are stored under 0. Two blocks with the
            // same count make SortedList.Add throw.
            int NHistorias = 0;
            SortedList<int, List<ChartAxisTitles>> sortedList_NHistorias_ListCSzs2DNomeDAATmp = new SortedList<int, List<ChartAxisTitles>>();       //Contem todas as posições e os respetivos orgaos e doses. 
            while (contNaoNulas < Count)
            {
                strLinhaAtual = CStringMistas.StrComApenasUmEspaco(this[contNaoNulas]);

                if (CStringMistas.EStringNaoNulaENaoVazia(strLinhaAtual))
                {
                    if (strLinhaAtual.Contains(strChaveInicioBloco))
                    {
                        List<ChartAxisTitles> listaCSzs2DNomeDose = new List<ChartAxisTitles>();
                        ChartAxisTitles cSzs2DNomeDose = ObtemCSz2DNomeDose(strLinhaAtual, cSepadorInglesPortugues, listStrNomesOrgaosInglesPortugues);
                        if (cSzs2DNomeDose != null)
                            listaCSzs2DNomeDose.Add(cSzs2DNomeDose);

                        do
                        {
                            contNaoNulas++;
                            if (contNaoNulas < Count)
                                strLinhaAtual = CStringMistas.StrComApenasUmEspaco(this[contNaoNulas]);
                            else
                                break;

                            if (CStringMistas.EStringNaoNulaENaoVazia(strLinhaAtual))
                            {
                                cSzs2DNomeDose = ObtemCSz2DNomeDose(strLinhaAtual, cSepadorInglesPortugues, listStrNomesOrgaosInglesPortugues);
                                if (cSzs2DNomeDose != null)
                                    listaCSzs2DNomeDose.Add(cSzs2DNomeDose);
                            }
                        } while (!strLinhaAtual.Contains(strChaveFimBloco));

                        sortedList_NHistorias_ListCSzs2DNomeDAATmp.Add(NHistorias, listaCSzs2DNomeDose);
                    }

                    else if (strLinhaAtual.Contains(strChaveNHistorias))
                    {
                        // Splits on CStringMistas.cDoisPontos, takes the second piece, and parses
                        // its first whitespace token as the count.
                        strs_Procura = CStringMistas.Split(CStringMistas.cDoisPontos, strLinhaAtual);
                        strs_Procura = CStringMistas.Split(CStringMistas.cEspacoBranco, strs_Procura[1]);
                        NHistorias = CConverteMistas.ToInt(strs_Procura[0]);
                    }
                }
                contNaoNulas++;
            }
            return sortedList_NHistorias_ListCSzs2DNomeDAATmp;
        }

        /// <summary>
        /// Turns one space-normalized data row into (Portuguese organ name, dose) when its organ
        /// name matches the English field of a line in the table, and returns null otherwise.
        /// </summary>
        private ChartAxisTitles ObtemCSz2DNomeDose(string strLinhaAtual, char cSepadorInglesPortugues, CListString listStrNomesOrgaosInglesPortugues)
        {
            ChartAxisTitles cSzsDADO = null;
            if (CStringMistas.EStringNaoNulaENaoVazia(strLinhaAtual))
            {
                int ii, jj;
                string[] vtrStrFile;
                string strNomeDose, strNomeOrgao, strNomeOrgaoTmp;
                // The row is split again on every pass, but the name and dose positions do not
                // depend on i.
                for (int i = 0; i < listStrNomesOrgaosInglesPortugues.Count; i++)
                {
                    vtrStrFile = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinhaAtual);
                    // The organ name is the text from the end of the first token up to where the
                    // ninth-from-last token first appears. This needs at least nine tokens after
                    // the name.
                    ii = strLinhaAtual.IndexOf(vtrStrFile[vtrStrFile.Length - 9]);
                    // jj skips the first token and one space, which assumes the single-space form
                    // produced by StrComApenasUmEspaco.
                    jj = vtrStrFile[0].Length + 1;

                    // Example: "7 Red marrow 10 11 12 13 14 15 16 17 18" has 12 tokens. Token 3 is
                    // "10" at offset 13, jj is 2, and the name is "Red marrow" after
                    // normalization.
                    strNomeOrgao = CStringMistas.StrComApenasUmEspaco(strLinhaAtual.Substring(jj, ii - jj));
                    vtrStrFile = CStringMistas.Split(cSepadorInglesPortugues, listStrNomesOrgaosInglesPortugues[i]);
                    // The match must be exact after normalization. Field 0 of a table line is the
                    // English name and field 1 the Portuguese one.
                    if (strNomeOrgao.Equals(vtrStrFile[0]))
                    {
                        strNomeOrgaoTmp = vtrStrFile[1];
                        vtrStrFile = CStringMistas.Split(CStringMistas.cEspacoBranco, strLinhaAtual);
                        // The dose is the seventh-from-last token. In the example above, that is
                        // token 5, which is "12".
                        strNomeDose = vtrStrFile[vtrStrFile.Length - 7];        //B5 da entrada.
                        cSzsDADO = new ChartAxisTitles(strNomeOrgaoTmp, strNomeDose);
                        break;
                    }
                }
            }
            return cSzsDADO;
        }

        /// <summary>
        /// Reorders the lines by a byte key read from column coluna0. The output holds the lines
        /// whose key matches each id, in the order of listByteIdsOrdenados.
        /// </summary>
        public CListString OrdenaListStrNumerica(List<byte> listByteIdsOrdenados, char cSeparador, int coluna0)
        {
            // The lines are taken from a clone so they can be removed once placed. Each line is
            // output at most once, and lines whose key is not in the id list are left out.
            CListString listSaida = Clone();
            CListString listTmp = new CListString();
            string strAtual;
            byte bAtual, bComparada;
            for (int j = 0; j < listByteIdsOrdenados.Count; j++)
            {
                bAtual = listByteIdsOrdenados[j];
                for (int i = 0; i < listSaida.Count; )
                {
                    strAtual = listSaida[i];
                    bComparada = CConverteMistas.ToByte(strAtual, coluna0, cSeparador);
                    // On a match, the line is removed and i stays the same, so the next line moves
                    // into slot i and is checked next.
                    if (bAtual == bComparada)
                    {
                        listTmp.Add(listSaida[i]);
                        listSaida.Remove(listSaida[i]);
                        // Once the working copy is empty, the inner loop ends. The remaining ids
                        // then find nothing to match.
                        if (listSaida.Count == 0)
                            break;
                    }
                    else
                        i++;
                }
            }
            return listTmp;
        }

        /// <summary>
        /// Behaves like EElemntoDeList: true when any line contains strProcurada as a substring.
        /// </summary>
        public bool STRContem(string strProcurada)
        {
            bool bSaida = false;
            for (int i = 0; i < Count; i++)
                if (this[i].Contains(strProcurada))
                {
                    bSaida = true;
                    break;
                }

            return bSaida;
        }

        public static StreamReader CriaLeitorArquivoTexto(string strNomeArquivoTEXTO)
        {
            // FileMode.Open throws if the file does not exist. The returned StreamReader owns the
            // FileStream, and closing the reader closes the file.
            FileStream fileStream = new FileStream(strNomeArquivoTEXTO, FileMode.Open, FileAccess.Read, FileShare.Read);
            StreamReader srSaida = new StreamReader(fileStream);  //Abre o "stream"para leitura.

            return srSaida;
        }

        public static BinaryReader CriaLeitorArquivoBinario(string strNomeArquivoBinario)
        {
            // The BinaryReader owns the FileStream, and closing the reader releases the file.
            FileStream fileStream = new FileStream(strNomeArquivoBinario, FileMode.Open, FileAccess.Read, FileShare.Read);
            BinaryReader brSaida = new BinaryReader(fileStream);    //Abre o "stream"para leitura.

            return brSaida;
        }

        public static BinaryReader CriaLeitorArquivoBinario(string strNomeArquivoBinario, out long NBytesFluxo)
        {
            FileStream fileStream = new FileStream(strNomeArquivoBinario, FileMode.Open, FileAccess.Read, FileShare.Read);
            // The file length is read before the reader is created.
            // ToCListString_NaoNulas(BinaryReader, long) uses it as its end-of-data limit.
            NBytesFluxo = fileStream.Length;
            BinaryReader brSaida = new BinaryReader(fileStream);    //Abre o "stream"para leitura.
            return brSaida;
        }

        /// <summary>
        ///Cria escritor de arquivo texto dado o nome.
        /// </summary>
        /// <param name="strNomeArquivoTEXTO"></param>
        /// <returns></returns>
        public static StreamWriter CriaEscritorArquivoTexto(string strNomeArquivoTEXTO)
        {
            // FileMode.Create replaces any existing file with an empty one, so previous content is
            // lost when the writer opens.
            FileStream fileStream = new FileStream(strNomeArquivoTEXTO, FileMode.Create, FileAccess.Write);
            StreamWriter swSaida = new StreamWriter(fileStream);  //Abre o "stream"para escrita.

            return swSaida;
        }

        public static BinaryWriter CriaEscritorArquivoBinario(string strNomeArquivoBin)
        {
            // Like CriaEscritorArquivoTexto, this truncates an existing file. The caller must
            // close the writer so that buffered bytes reach the disk.
            FileStream fileStream = new FileStream(strNomeArquivoBin, FileMode.Create, FileAccess.Write);
            BinaryWriter bwSaida = new BinaryWriter(fileStream);    //Abre o "stream" para escrita.

            return bwSaida;
        }

        public CListString Clone()
        {
            // Copies the references into a new list. Strings are immutable, so changing the copy's
            // elements never affects this list.
            CListString cListSaida = new CListString();
            for (int i = 0; i < Count; i++)
                cListSaida.Add(this[i]);

            return cListSaida;
        }

        //Métodos de uso generalizado.
        /// <summary>
        /// Abrir um arquivo, fazendo a leitura e conversão para uma lista de strings.
        /// </summary>
        /// <param name="enumTextFormat"></param>
        /// <returns></returns>
        public static CListString AbreArquivoTXTConverteParaCListString(EnumTextFormat enumTextFormat)
        {
            // Returns null when the user cancels the dialog. Otherwise it returns the file's
            // non-empty lines through ToCListString_NaoNulas, which also closes the reader.
            CListString cListStrSaida = null;
            OpenFileDialog openFileDialog0 = CStringWF.CriaOpenFileDialogTexto(enumTextFormat);
            if (openFileDialog0.ShowDialog() == DialogResult.OK)
            {
                StreamReader srSaida = CListString.CriaLeitorArquivoTexto(openFileDialog0.FileName);
                cListStrSaida = ToCListString_NaoNulas(srSaida);
                CForm.LiberaEAnula(openFileDialog0);
            }
            return cListStrSaida;
        }


        public static CListString AbreArquivoTXTConverteParaCListString(EnumTextFormat enumTextFormat, string strLegendaDLG)
        {
            // Same as the overload above, with a caption for the dialog.
            CListString cListStrSaida = null;
            OpenFileDialog openFileDialog0 = CStringWF.CriaOpenFileDialogTexto(enumTextFormat, strLegendaDLG);
            if (openFileDialog0.ShowDialog() == DialogResult.OK)
            {
                StreamReader srSaida = CListString.CriaLeitorArquivoTexto(openFileDialog0.FileName);
                cListStrSaida = ToCListString_NaoNulas(srSaida);
                CForm.LiberaEAnula(openFileDialog0);
            }
            return cListStrSaida;
        }

        public static CListString AbreArquivoTXTConverteParaCListString(EnumTextFormat enumTextFormat, string strLegendaDLG, out string strNomeBaseArquivoTXT)
        {
            // strNomeBaseArquivoTXT stays empty when the user cancels, and the list stays null.
            CListString cListStrSaida = null;
            strNomeBaseArquivoTXT = string.Empty;
            OpenFileDialog openFileDialog0 = CStringWF.CriaOpenFileDialogTexto(enumTextFormat, strLegendaDLG);
            if (openFileDialog0.ShowDialog() == DialogResult.OK)
            {
                StreamReader srSaida = CListString.CriaLeitorArquivoTexto(openFileDialog0.FileName);
                // SafeFileName has no directory part. Removing the extension leaves the base name,
                // for example "dados" from "dados.txt".
                strNomeBaseArquivoTXT = Path.GetFileNameWithoutExtension(openFileDialog0.SafeFileName);
                cListStrSaida = ToCListString_NaoNulas(srSaida);
                CForm.LiberaEAnula(openFileDialog0);
            }
            return cListStrSaida;
        }

        /// <summary>
        /// Escreve um arquivo texto, fazendo a conversão da lista de strings para texto.
        /// </summary>
        /// <param name="strNomeCompletoArquivoSaidaTXT"></param>
        public void Write(string strNomeCompletoArquivoSaidaTXT)
        {
            // The file is truncated and rewritten with one line per element. Flush and Close make
            // sure the buffered text reaches the file.
            StreamWriter srSaida = CriaEscritorArquivoTexto(strNomeCompletoArquivoSaidaTXT);
            for (int i = 0; i < Count; i++)
                srSaida.WriteLine(this[i]);
            srSaida.Flush();
            srSaida.Close();
        }

        /// <summary>
        /// Writes the list first and only then asks whether to close, so the file is saved whatever
        /// the user answers.
        /// </summary>
        public void SalvaTXT(CForm forma, string strNomeCompletoArquivoSaidaTXT, string strFim)
        {
            Write(strNomeCompletoArquivoSaidaTXT);
            FechaAplicativoWF(forma, strFim);
        }

        /// <summary>
        /// Uses CControlesWPF.strMensagemBoxFim as the caption of the message box.
        /// </summary>
        public void FechaAplicativoWF(CForm forma, string strMensagem)
        {
            FechaAplicativoWF(forma, strMensagem, CControlesWPF.strMensagemBoxFim);
        }

        public void FechaAplicativoWF(CForm forma, string strMensagem, string strLegendaForma)
        {
            // The form's caption is set to the message and its cursor is reset before the question
            // is shown.
            RestabeleceLegendaCursorPadroes(forma, strMensagem);
            DialogResult resultado = System.Windows.Forms.MessageBox.Show(strMensagem, strLegendaForma, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            // Only Yes closes the form. ExitThread then ends the message loop on the calling
            // thread. No keeps the application running.
            if (resultado == DialogResult.Yes)
            {
                forma.Close();
                System.Windows.Forms.Application.ExitThread();
            }
        }

        /// <summary>
        /// Resets the cursor and puts strPadrao in the form's caption.
        /// </summary>
        public void RestabeleceLegendaCursorPadroes(CForm forma, string strPadrao)
        {
            RestabeleceLegendaCursorPadroes(forma);
            forma.Text = strPadrao;
        }

        public void RestabeleceLegendaCursorPadroes(CForm forma)
        {
            // The cursor is assigned only when it differs from Cursors.Default.
            if (forma.Cursor != Cursors.Default)
                forma.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Builds new CLinhaWF rows from the first nColunas cells of each input row, with
        /// cSeparadorVelho replaced by cSeparadorNovo.
        /// </summary>
        public static ArrayList TrocaSeparadorDecimal(ArrayList listaEntrada, int nColunas, char cSeparadorVelho, char cSeparadorNovo)
        {
            ArrayList myAL = new ArrayList(listaEntrada.Count);
            CLinhaWF Lwf;
            // One array is allocated here and filled again for each row.
            string[] STRS = new string[nColunas];
            for (int i = 0; i < listaEntrada.Count; i++)
            {
                Lwf = listaEntrada[i] as CLinhaWF;
                for (int j = 0; j < nColunas; j++)
                {
                    // Any exception while reading a cell, such as a row shorter than nColunas, a
                    // null cell or a non-CLinhaWF element, gives an empty string for that cell.
                    try
                    {
                        STRS[j] = Lwf.Cells[j].Replace(cSeparadorVelho, cSeparadorNovo);
                    }
                    catch (Exception)
                    {
                        STRS[j] = string.Empty;
                    }
                }
                myAL.Add(new CLinhaWF(STRS));
            }
            return myAL;
        }

        /// <summary>
        /// The Portuguese variant swaps cPonto for cVirgula.
        /// </summary>
        public static ArrayList TrocaSeparadorDecimalPortugues(ArrayList listaEntrada, int nColunas)
        {
            return TrocaSeparadorDecimal(listaEntrada, nColunas, CStringMistas.cPonto, CStringMistas.cVirgula);
        }

        ////Separa um específico formatos para os dados das colunas.
        public static ArrayList TrocaSeparadorDecimalEFormata(ArrayList listaEntrada, string strFormatoUnicoDadosColunas, char cSeparadorVelho, char cSeparadorNovo)
        {
            // Repeats the single format once for each cell of the first row. listaEntrada must be
            // non-empty, and its first element must be a CLinhaWF.
            CLinhaWF Lwf0 = listaEntrada[0] as CLinhaWF;
            string[] strsFormatoDadosColunas = new string[Lwf0.Contagem];
            for (int i = 0; i < strsFormatoDadosColunas.Length; i++)
                strsFormatoDadosColunas[i] = strFormatoUnicoDadosColunas;

            return TrocaSeparadorDecimalEFormata(listaEntrada, strsFormatoDadosColunas, cSeparadorVelho, cSeparadorNovo);
        }

        /// <summary>
        /// Antes de mais nada o formato de pontuação - vírgula ou ponto decimal - é transformado para o mais adequado na lista de saída.
        /// </summary>
        /// <param name="listaEntrada"></param>
        /// <param name="strsFormatosDadosColunas"></param>
        /// <param name="cSeparadorVelho"></param>
        /// <param name="cSeparadorNovo"></param>
        /// <returns></returns>
        public static ArrayList TrocaSeparadorDecimalEFormata(ArrayList listaEntrada, string[] strsFormatosDadosColunas, char cSeparadorVelho, char cSeparadorNovo)
        {
            // Builds new rows in which numeric cells are reformatted with the format of their
            // column and other cells keep their text after the separator swap.
            ArrayList myALSaida = new ArrayList(listaEntrada.Count);
            try
            {
                // The column count is the larger of the number of formats and the first row's cell
                // count, so extra columns use the last format.
                int nColunas = Math.Max(strsFormatosDadosColunas.Length, (listaEntrada[0] as CLinhaWF).Contagem);
                CLinhaWF cLinhaWFAntiga;
                string[] strsCLinhaWFNova = new string[nColunas];
                string strAux;
                bool bConversaoNumericaSucedida;
                for (int i = 0; i < listaEntrada.Count; i++)
                {
                    cLinhaWFAntiga = listaEntrada[i] as CLinhaWF;
                    for (int j = 0; j < nColunas; j++)
                    {
                        try
                        {
                            // A missing cell throws here, and the inner catch turns it into an
                            // empty string.
                            strAux = cLinhaWFAntiga.Cells[j].Replace(cSeparadorVelho, cSeparadorNovo);
                            double dAux;
                            // TryParse uses the current culture. Example: if the culture reads a
                            // comma as the decimal separator, "3.14159" becomes "3,14159", parses,
                            // and with format "F2" becomes "3,14".
                            bConversaoNumericaSucedida = double.TryParse(strAux, out dAux);
                            if (bConversaoNumericaSucedida)
                                if (j < strsFormatosDadosColunas.Length)
                                    strsCLinhaWFNova[j] = dAux.ToString(strsFormatosDadosColunas[j]);
                                else
                                    strsCLinhaWFNova[j] = dAux.ToString(strsFormatosDadosColunas[strsFormatosDadosColunas.Length - 1]);
                            else
                                strsCLinhaWFNova[j] = strAux;

                        }
                        catch (Exception)
                        {
                            // A cell that throws becomes empty, and the rest of the row is still
                            // processed.
                            strsCLinhaWFNova[j] = string.Empty;
                        }
                    }
                    myALSaida.Add(new CLinhaWF(strsCLinhaWFNova));
                }
            }
            catch (Exception exception)
            {
                // An outer failure, such as an empty input list at listaEntrada[0], is shown in a
                // WPF message box, and the rows built so far are returned.
                System.Windows.MessageBox.Show(exception.Message);
            }

            return myALSaida;
        }

        public static ArrayList TrocaSeparadorDecimalEFormataPortugues(ArrayList listaEntrada, string[] strsFormatosDadosColunas)
        {
            // The Portuguese variant swaps cPonto for cVirgula before formatting.
            return TrocaSeparadorDecimalEFormata(listaEntrada, strsFormatosDadosColunas, CStringMistas.cPonto, CStringMistas.cVirgula);
        }

        public static ArrayList TrocaSeparadorDecimalEFormataPortugues(ArrayList listaEntrada, ChartAxisTitles szs2dFormatosDadosColunas)
        {
            // The format strings come from ToArray1DString of the ChartAxisTitles, one per column.
            return TrocaSeparadorDecimalEFormataPortugues(listaEntrada, szs2dFormatosDadosColunas.ToArray1DString());
        }

        public static ArrayList TrocaSeparadorDecimalEFormataPortugues(ArrayList listaEntrada, AxisLabels3D szs3dFormatosDadosColunas)
        {
            // The format strings come from the AxisLabels3D, one per column in its order.
            return TrocaSeparadorDecimalEFormataPortugues(listaEntrada, szs3dFormatosDadosColunas.ToArray1DString());
        }

        public static ArrayList TrocaSeparadorDecimalEFormataPortugues(ArrayList listaEntrada, DimensionNames4D szs4dFormatosDadosColunas)
        {
            // The format strings come from the DimensionNames4D, one per column in its order.
            return TrocaSeparadorDecimalEFormataPortugues(listaEntrada, szs4dFormatosDadosColunas.ToArray1DString());
        }

        /// <summary>
        /// Creates an empty list, which the static factory methods fill by calling Add.
        /// </summary>
        public CListString()
        { }
    }
}
