/*
 * Provides a Windows Forms base form with several groups of helpers: checks that input controls
 * are filled, readers that split text streams into fields, conversions between image formats, a
 * run-length text export of voxel phantoms, phantom projections into images, cutters that split
 * volumes into blocks of slices, and writers for energy spectrum catalogs. The stream helpers
 * share one StreamReader passed by ref, so each call consumes lines and the next call continues
 * where the previous one stopped. The RGB, SGI and BIN cutters follow one plan. Each loads the
 * whole phantom, computes the slice range of each block, cuts and saves it, and then closes the
 * secondary window with a final message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using ArquivosDeDados;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;

namespace QualaLor
{
    /// <summary>
    /// Formulário base com rotinas de verificação de controles, leitura de arquivos texto,
    /// conversão de formatos de imagem, corte de volumes de fantomas
    /// e criação de catálogos de espectros de energia.
    /// </summary>
    public partial class CForm : System.Windows.Forms.Form
    {
        #region public bool ChecaLimpezaControlesText(System.Windows.Forms.Control.ControlCollection controlCollection) 
        /// <summary>
        /// Scans the direct children of the collection in order and returns true at the first empty
        /// control, after moving focus to it. Only TextBox, ComboBox and NumericUpDown are tested,
        /// and an empty TextBox is ignored when it is ReadOnly. Controls nested inside containers
        /// are not searched, so each panel's Controls must be passed separately. Returns false for
        /// an empty collection or when every tested control has text.
        /// </summary>
        public bool ChecaLimpezaControlesText(System.Windows.Forms.Control.ControlCollection controlCollection)
        {
            bool bteXtoNulo = false;
            for (int n = 0; n < controlCollection.Count; n++)
            {
                System.Windows.Forms.TextBox tb = controlCollection[n] as System.Windows.Forms.TextBox;
                if (tb != null)
                {
                    // Equals(string.Empty) counts whitespace as content, so a TextBox holding one
                    // space passes the check.
                    if (tb.Text.Equals(string.Empty))
                        if (!tb.ReadOnly)
                        {
                            tb.Focus();
                            bteXtoNulo = true;
                            break;
                        }
                }
                else
                {
                    // The as-casts are chained, so each control is tested against one type only; a
                    // control that is none of the three is ignored.
                    System.Windows.Forms.ComboBox cbx = controlCollection[n] as System.Windows.Forms.ComboBox;
                    if (cbx != null)
                    {
                        if (cbx.Text.Equals(string.Empty))
                        {
                            cbx.Focus();
                            bteXtoNulo = true;
                            break;
                        }
                    }
                    else
                    {
                        System.Windows.Forms.NumericUpDown nnudXtoNulo = controlCollection[n] as System.Windows.Forms.NumericUpDown;
                        if (nnudXtoNulo != null)
                        {
                            // Text is tested rather than Value, so a field the user has cleared by
                            // typing is caught even though Value still holds a number.
                            if (nnudXtoNulo.Text.Equals(string.Empty))
                            {
                                nnudXtoNulo.Focus();
                                bteXtoNulo = true;
                                break;
                            }
                        }
                    }
                }
            }
            return bteXtoNulo;
        }

        #endregion

        #region public bool ChecaRadioButtonDesmarcado(System.Windows.Forms.Control.ControlCollection controlCollection)
        /// <summary>
        /// Returns true when no RadioButton among the direct children is checked, and stops at the
        /// first checked one. Other control types are ignored, so a collection with no radio
        /// buttons also returns true.
        /// </summary>
        public bool ChecaRadioButtonDesmarcado(System.Windows.Forms.Control.ControlCollection controlCollection)
        {
            bool bteTodosRadioBtnDesmarcados = true;
            for (int n = 0; n < controlCollection.Count; n++)
            {
                System.Windows.Forms.RadioButton rdbt = controlCollection[n] as System.Windows.Forms.RadioButton;
                if (rdbt != null)
                    if (rdbt.Checked)
                    {
                        bteTodosRadioBtnDesmarcados = false;
                        break;
                    }
            }
            return bteTodosRadioBtnDesmarcados;
        }

        #endregion

        #region public void ExibeControles()
        /// <summary>
        /// Only the form's direct children are made visible; hidden children inside containers keep
        /// their state, and the overload below handles those.
        /// </summary>
        public void ExibeControles()
        {
            for (int n = 0; n < Controls.Count; n++)
                if (!Controls[n].Visible)
                    Controls[n].Visible = true;
        }

        #endregion

        #region public void ExibeControles(System.Windows.Forms.Control.ControlCollection controlCollection)
        /// <summary>
        /// Same rule as the parameterless overload, but it works on any collection, such as a
        /// panel's Controls, so nested levels can be shown one at a time.
        /// </summary>
        public void ExibeControles(System.Windows.Forms.Control.ControlCollection controlCollection)
        {
            for (int n = 0; n < controlCollection.Count; n++)
                if (!controlCollection[n].Visible)
                    controlCollection[n].Visible = true;
        }

        #endregion

        #region string[] ToArray1DStringStreamReader(char cSeparador, StreamReader streamReader)

        /// <summary>
        /// Reads forward from sr until a line whose field at index rotulo0 equals strChave, and
        /// leaves that line in strLinhaAtual, its fields in strsPartes and sr just past it. Lines
        /// for which Array1DStringContemRotulo0 is false are skipped, as are lines whose key
        /// differs. If the stream ends first, the outputs hold the last line read, which the loop
        /// has not compared, so the caller must test strsPartes against strChave itself.
        /// </summary>
        public void ToArray1DStringProcurandoChaveStreamReader(char cSeparador, int rotulo0, string strChave, out string strLinhaAtual, out string[] strsPartes, ref StreamReader sr)
        {
            // The first line is read before the loop so the loop always has a candidate; on an
            // already finished stream this yields null fields and string.Empty.
            strsPartes = ToArray1DStringStreamReader(cSeparador, out strLinhaAtual, ref sr);
            // Each pass either returns on a match or reads exactly one more line, so sr advances
            // one line per iteration.
            while (!sr.EndOfStream)
            {
                if (CStringMistas.Array1DStringContemRotulo0(rotulo0, strsPartes))
                {
                    // string.Equals is ordinal and case-sensitive, so a key "Fim" does not match a
                    // field "fim".
                    if (strsPartes[rotulo0].Equals(strChave))
                        return;
                    else
                        strsPartes = ToArray1DStringStreamReader(cSeparador, out strLinhaAtual, ref sr);
                }
                else
                    strsPartes = ToArray1DStringStreamReader(cSeparador, out strLinhaAtual, ref sr);
            }
        }

        /// <summary>
        /// Skips a run of consecutive lines whose field rotulo0 equals strChave. It starts from a
        /// line the caller has already read, given as text in strLinhaAtualEntrada. It returns the
        /// first line that does not carry the key, with that line's fields in strsPartes. When the
        /// starting line does not match, it is returned unchanged and sr is not read at all. The
        /// input line can be the strLinhaAtual produced by
        /// ToArray1DStringProcurandoChaveStreamReader.
        /// </summary>
        public string ToArray1DStringPulandoLinhasStreamReader(char cSeparador, int rotulo0, string strChave, string strLinhaAtualEntrada, out string[] strsPartes, ref StreamReader sr)
        {
            string strLinhaAtualSaida = strLinhaAtualEntrada;
            // The caller's line is split again here, so only the raw text has to travel between
            // calls.
            strsPartes = CStringMistas.Split(cSeparador, strLinhaAtualSaida);
            // When the stream ends, the loop stops, and the last line read is returned even if it
            // still carries strChave; callers should test strsPartes before trusting it.
            while (!sr.EndOfStream)
            {
                if (CStringMistas.Array1DStringContemRotulo0(rotulo0, strsPartes))
                {
                    if (strsPartes[rotulo0].Equals(strChave))
                        strsPartes = ToArray1DStringStreamReader(cSeparador, out strLinhaAtualSaida, ref sr);
                    else
                        break;
                }
                else
                {
                    // A line for which Array1DStringContemRotulo0 is false also ends the skip and
                    // is returned as the next line to process.
                    break;
                }
            }
            return strLinhaAtualSaida;
        }


        /// <summary>
        /// Lê uma linha de um StreamReader.
        /// Se o fim do arquivo foi atingido ou a linha for vazia, retorna nulo.
        /// Caso contrário, separa a linha em palavras pelo caractere separador
        ///     e retorna o Array 1D de strings.
        /// </summary>
        /// <param name="cSeparador">caractere de separação de campos</param>
        /// <param name="sr">cursor de leitura</param>
        /// <returns></returns>
        public string[] ToArray1DStringStreamReader(char cSeparador, ref StreamReader sr)
        {
            // EndOfStream is checked first, so ReadLine is only called while data remains and the
            // line it returns is not null.
            if (sr.EndOfStream)
                return null;
            string strLinha = sr.ReadLine();
            // Null comes back both at end of stream and for a line rejected by
            // EStringNaoNulaENaoVazia, so this overload cannot tell them apart; the overload with
            // strLinhaAtual exposes the raw line.
            return CStringMistas.EStringNaoNulaENaoVazia(strLinha) ? CStringMistas.Split(cSeparador, strLinha) : null;
        }

        /// <summary>
        /// Same reading rule as the overload above, but it also hands back the raw line, so a
        /// caller can keep it and split it again later, as ToArray1DStringPulandoLinhasStreamReader
        /// does with its input line.
        /// </summary>
        public string[] ToArray1DStringStreamReader(char cSeparador, out string strLinhaAtual, ref StreamReader sr)
        {
            if (sr.EndOfStream)
            {
                // At end of stream the out line is string.Empty, not null, so callers can store or
                // compare it without a null check.
                strLinhaAtual = string.Empty;
                return null;
            }
            strLinhaAtual = sr.ReadLine();
            return CStringMistas.EStringNaoNulaENaoVazia(strLinhaAtual) ? CStringMistas.Split(cSeparador, strLinhaAtual) : null;
        }

        #endregion

        #region public string[] ToArray1DStringEntrada(string strNomeCompletoArquivoEntrada, string strLegendaExecutando)
        /// <summary>
        /// Shows strLegendaExecutando through AtualizaJanelaEFixaCursorEspera before the directory
        /// scan and image load start, then returns the series list built by
        /// ToArray1DStringEntrada_Imagens.
        /// </summary>
        public string[] ToArray1DStringEntrada(string strNomeCompletoArquivoEntrada, string strLegendaExecutando)
        {
            AtualizaJanelaEFixaCursorEspera(strLegendaExecutando);
            return ToArray1DStringEntrada_Imagens(strNomeCompletoArquivoEntrada);
        }

        /// <summary>
        /// Builds the list of image files in the same series as the given one. It lists every file
        /// in the folder with the same extension, keeps those matching the file name prefix through
        /// StrsNomesArquivosMesmaExtensao, and passes them with the given image's size to
        /// CStringWF.ToArray1DString. The given file is opened as a CBitmap only to read its Size,
        /// so it must be a readable image; the other files are not opened here.
        /// </summary>
        public string[] ToArray1DStringEntrada_Imagens(string strNomeCompletoArquivoEntradaBMP)
        {
            string strExtensao;
            string strPastaComAsterisco = CStringWF.ObtemNomeCompletoPastaEExtensaoComAsteriscoEPonto(strNomeCompletoArquivoEntradaBMP, out strExtensao);
            // GetFiles takes a directory path and a search pattern, so
            // ObtemNomeCompletoPastaEExtensaoComAsteriscoEPonto must yield an existing directory
            // and a valid pattern, or GetFiles throws.
            string[] strsNomesCompletosArquivosEntradaBMP = System.IO.Directory.GetFiles(strPastaComAsterisco, strExtensao);
            #region 1D
            // The file name without its extension is the prefix used to pick the other members of
            // the series from the folder listing.
            string strPrefixo = Path.GetFileNameWithoutExtension(strNomeCompletoArquivoEntradaBMP);
            string[] strsNomesImagensMesmaExtensao = CStringMistas.StrsNomesArquivosMesmaExtensao(strsNomesCompletosArquivosEntradaBMP, strPrefixo);
            CBitmap cSourceImage = new CBitmap(strNomeCompletoArquivoEntradaBMP);
            string[] strsNomesCompletosArquivosEntradaBMP1D = CStringWF.ToArray1DString(strsNomesImagensMesmaExtensao, cSourceImage.Size);
            return strsNomesCompletosArquivosEntradaBMP1D;
            #endregion
        }

        #endregion

        /// <summary>
        /// Static reader that first skips lines rejected by EStringNaoNulaENaoVazia, then advances
        /// until a line that contains cSeparador splits into at least tamMinimoAceitavel fields,
        /// and returns those fields with the line in strLinhaAtual. The result is null if no line
        /// was split before the stream ended. It can also be shorter than tamMinimoAceitavel when
        /// the last split line fell short and the stream then ended, so callers should check
        /// Length.
        /// </summary>
        public static string[] ToArray1DStr(char cSeparador, StreamReader sr, int tamMinimoAceitavel, out string strLinhaAtual)
        {
            string[] strsPartes = null;
            strLinhaAtual = string.Empty;
            // First loop: strLinhaAtual stops on the first line accepted by
            // EStringNaoNulaENaoVazia, or on the last line of the stream.
            while (!sr.EndOfStream)
            {
                strLinhaAtual = sr.ReadLine();
                if (CStringMistas.EStringNaoNulaENaoVazia(strLinhaAtual))
                    break;
            }
            // Second loop: EndOfStream is tested before the current line, so once the stream is
            // exhausted the line held in strLinhaAtual is not split.
            while (!sr.EndOfStream)
            {
                // Lines without the separator are skipped whole, so a one-word title line never
                // qualifies, even with tamMinimoAceitavel 1.
                if ((CStringMistas.EStringNaoNulaENaoVazia(strLinhaAtual)) && (strLinhaAtual.Contains(cSeparador)))
                {
                    // Split runs on the output of StrComApenasUmEspaco, while the Contains test
                    // used the raw line. With tamMinimoAceitavel 3, a line that splits into 2
                    // fields is dropped and the next line is read.
                    strsPartes = CStringMistas.StrComApenasUmEspaco(strLinhaAtual).Split(cSeparador);
                    if (strsPartes.Length >= tamMinimoAceitavel)
                        break;
                    else
                        strLinhaAtual = sr.ReadLine();
                }
                else
                    strLinhaAtual = sr.ReadLine();
            }
            return strsPartes;
        }

        /// <summary>
        /// Resolves an ImageFormat from one of four kinds of input. A path string or OpenFileDialog
        /// opens the image and reads its RawFormat. A SaveFileDialog is resolved from its FileName
        /// extension, which does not need the file to exist. An EnumImageFormat is resolved through
        /// dicionarioFormatoImagem. Any other type, or an extension not listed by
        /// CStringWF.ToArray1DString_ImageFormat, returns null.
        /// </summary>
        public static ImageFormat ToImageFormat(Object objEntrada)
        {
            ImageFormat imgFormato = null;
            if (objEntrada is string)
            {
                string strNomeCompleto = objEntrada as string;
                // Here the format comes from the loaded image's RawFormat, not from the extension,
                // unlike the SaveFileDialog branch.
                CBitmap cImgFonte = new CBitmap(strNomeCompleto);
                imgFormato = cImgFonte.RawFormat;
            }
            else
            {
                if (objEntrada is OpenFileDialog)
                {
                    OpenFileDialog ofd = objEntrada as OpenFileDialog;
                    CBitmap cImgFonte = new CBitmap(ofd.FileName);
                    imgFormato = cImgFonte.RawFormat;
                }
                else
                {
                    if (objEntrada is SaveFileDialog)
                    {
                        SaveFileDialog sfd = objEntrada as SaveFileDialog;
                        // ToLower makes ".PNG" match "png", and the Substring below drops the
                        // leading dot, so ".png" becomes "png". A FileName without an extension
                        // gives an empty strExtensao, and Substring(1, -1) then throws
                        // ArgumentOutOfRangeException.
                        string strExtensao = Path.GetExtension(sfd.FileName).ToLower();
                        string strExtensaoSemPonto = strExtensao.Substring(1, strExtensao.Length - 1);
                        string[] strsExtensoesImagens = CStringWF.ToArray1DString_ImageFormat();
                        for (int n = 0; n < strsExtensoesImagens.Length; n++)
                            if (strsExtensoesImagens[n].Equals(strExtensaoSemPonto))
                            {
                                // The loop only confirms that the extension is in the known list
                                // before converting it; an unknown extension leaves imgFormato
                                // null.
                                imgFormato = CConverteWF.ToImageFormat(strsExtensoesImagens[n]);
                                break;
                            }
                    }
                    else
                    {
                        if (objEntrada is EnumImageFormat)
                        {
                            EnumImageFormat imgf = (EnumImageFormat)objEntrada;
                            // The dictionary value is checked against the extension list before
                            // conversion, so a value missing from that list returns null.
                            string strExtensaoSemPonto = dicionarioFormatoImagem[imgf];
                            string[] strsExtensoesImagens = CStringWF.ToArray1DString_ImageFormat();
                            for (int n = 0; n < strsExtensoesImagens.Length; n++)
                                if (strExtensaoSemPonto.Equals(strsExtensoesImagens[n]))
                                {
                                    imgFormato = CConverteWF.ToImageFormat(strsExtensoesImagens[n]);
                                    break;
                                }
                        }
                    }
                }
            }

            return imgFormato;
        }

        /// <summary>
        /// Maps an ImageFormat back to EnumImageFormat in two steps. First it finds the extension
        /// whose text equals formatoImagemEntrada.ToString(), ignoring case. Then it finds the enum
        /// member whose dictionary extension equals that text. If nothing matches, the jpg default
        /// is returned, and jpeg is folded into jpg, so this method never returns jpeg.
        /// </summary>
        public static EnumImageFormat ToEnumImageFormat(ImageFormat formatoImagemEntrada)
        {
            string[] strsExtensoesImagens = CStringWF.ToArray1DString_ImageFormat();
            string strExtensaoSemPonto = String.Empty;
            for (int n = 0; n < strsExtensoesImagens.Length; n++)
                if (strsExtensoesImagens[n].Equals(formatoImagemEntrada.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    strExtensaoSemPonto = strsExtensoesImagens[n];
                    break;
                }

            // jpg is the default returned when no member of vtFormatosArquivosImagem matches.
            EnumImageFormat imgFormato = EnumImageFormat.jpg;
            foreach (EnumImageFormat imgf in vtFormatosArquivosImagem)
            {
                string strExtensao = dicionarioFormatoImagem[imgf];
                // This second comparison uses plain Equals and is case-sensitive, unlike the
                // first; it relies on the dictionary values being spelled exactly as in the
                // extension list.
                if (strExtensaoSemPonto.Equals(strExtensao))
                {
                    imgFormato = imgf;
                    break;
                }
            }
            // jpeg is replaced by jpg here, so callers only ever see jpg for JPEG images.
            if (imgFormato == EnumImageFormat.jpeg)
                imgFormato = EnumImageFormat.jpg;
            return imgFormato;
        }


        /// <summary>
        ///  Converte e salva o arquivo de fantoma ".fan"
        ///  para o formato ".data" usado pelo EGSnrc.
        ///  Para cada fatia é gravado um cabeçalho com a primeira e a última linha,
        ///  e para cada linha as regiões contíguas de mesmo ID.
        /// </summary>
        public static void ConverteSalvaArquivoEGSnrc(string strNomeFanEntrada)
        {
            // fGK[n, m, k] is read as slice n, row m, column k. The limits below keep every number
            // within the fixed widths of the format strings: 3 digits for rows and columns, and at
            // most 4 for slices.
            CFantomaSGI fGK = new CFantomaSGI(strNomeFanEntrada);
            if (fGK.Fatias >= 10000)
                throw new Exception("O fantoma tem 10000 ou mais fatias!");
            if (fGK.Linhas >= 1000)
                throw new Exception("O fantoma tem 1000 ou mais linhas!");
            if (fGK.Colunas >= 1000)
                throw new Exception("O fantoma tem 1000 ou mais colunas!");

            string strExtensao = Path.GetExtension(strNomeFanEntrada); ;
            String strNomeDataSaida = CStringWF.StrSubtracao(strNomeFanEntrada, strExtensao) + ".data";
            // Slice numbers below 1000 use a 3-wide field and those from 1000 to 9999 a 4-wide
            // one; slice 7 produces "SLICE NUMBER:  7".
            String strCabecera = fGK.Fatias < 1000 ? "SLICE NUMBER:{0,3}  FIRST ROW:{1,3}  LAST ROW:{2,3}\n" : "SLICE NUMBER:{0,4}  FIRST ROW:{1,3}  LAST ROW:{2,3}\n";
            // Each status line gives the 1-based row number, FIRST PIXEL and the area count; that
            // row's area entries are written after its newline and closed with strProximaLinha.
            String strLinhasDeStatus = "ROW NR:{0,3}  FIRST PIXEL:{1,3}  NUMBER OF AREAS:{2,3}\n";
            String strFormatoRegiaoDeComponente = "{0,5}{1,4}";
            List<Byte> listaOrdenada = fGK.ObtemListIdsOrdenados(true);
            // vct pairs each ID from ObtemListIdsOrdenados(true) (X) with a run-length counter
            // (Y). The counters are cleared at the start of each slice and after each run is
            // recorded.
            System.Drawing.Point[] vct = new System.Drawing.Point[listaOrdenada.Count];
            for (int n = 0; n < vct.Length; n++)
                vct[n] = new System.Drawing.Point((int)listaOrdenada[n], 0);
            // bPrimeiroIdEHZero is set again each time a run is recorded, from whether vct[0].X is
            // 0; vct never changes order, so every run gives it the same value.
            bool bPrimeiroIdEHZero = true;

            int m, nMin, nMax;
            StreamWriter swData = CListString.CriaEscritorArquivoTexto(strNomeDataSaida);
            List<int[]> lstRegioesFan;
            for (int n = 0; n < fGK.Fatias; n++)
            {
                // nMin and nMax find the first and last rows of the slice that hold a non-zero
                // voxel; when vct[0].X is 0, only rows between them are recorded.
                nMin = fGK.Linhas;
                nMax = 0;
                for (m = 0; m < fGK.Linhas; m++)
                    for (int k = 0; k < fGK.Colunas; k++)
                        if (fGK[n, m, k] != 0)
                        {
                            if (nMin > m)
                                nMin = m;
                            if (nMax < m)
                                nMax = m;
                        }
                // A slice with no non-zero voxel keeps nMin at Linhas and nMax at 0, and both are
                // reset to the full range 0 to Linhas-1. Because the test is nMax == 0, a slice
                // whose only non-zero row is row 0 also gets nMax = Linhas - 1.
                if (nMin == fGK.Linhas)
                    nMin = 0;
                if (nMax == 0)
                    nMax = fGK.Linhas - 1;

                for (int v = 0; v < vct.Length; v++)
                    vct[v].Y = 0;
                lstRegioesFan = new List<int[]>();
                // Run-length encodes each row. The column cursor l moves through vct in ID order
                // and consumes a run while the voxel equals vct[k].X, and each recorded entry is
                // {row + 1, length, ID}. Example with IDs {0, 5} and the row 0 0 5 5 5 0: the
                // first pass records 0×2 and then 5×3, and the second pass records 0×1.
                for (m = 0; m < fGK.Linhas; m++)
                {
                    int l = 0;
                    while (l < fGK.Colunas)
                    {
                        for (int k = 0; k < vct.Length; k++)
                        {
                            while (l < fGK.Colunas && (fGK[n, m, l] == vct[k].X))
                            {
                                vct[k].Y++;
                                l++;
                            }
                            if (vct[k].Y != 0)
                            {
                                // When ID 0 is present, rows outside nMin to nMax are dropped;
                                // otherwise every row of the slice is kept.
                                if (vct[0].X == 0)
                                {
                                    bPrimeiroIdEHZero = true;
                                    if (m >= nMin && m <= nMax)
                                        lstRegioesFan.Add(new int[3] { m + 1, vct[k].Y, (int)vct[k].X });
                                }
                                else
                                {
                                    bPrimeiroIdEHZero = false;
                                    lstRegioesFan.Add(new int[3] { m + 1, vct[k].Y, (int)vct[k].X });
                                }
                                // The counter is cleared at once, so a later run of the same ID in
                                // this row starts from zero.
                                vct[k].Y = 0;
                            }
                            // Leaving the for loop once the row is consumed stops IDs after vct[k]
                            // from being tested past the last column.
                            if (l >= fGK.Colunas)
                                break;
                        }
                    }
                }
                // The header's first and last rows come from the first and last entries of the
                // slice, which already carry 1-based row numbers.
                swData.Write(String.Format(strCabecera, n + 1, lstRegioesFan[0][0], lstRegioesFan[lstRegioesFan.Count - 1][0]));
                int nLinhaAtual = 0;
                // A row's entries are contiguous in lstRegioesFan, so nLinhaAtual walks row
                // groups. totalPixelsSobreLinha counts the entries whose row number equals the
                // current one, and nLinhaAtual then jumps by that count.
                while (nLinhaAtual < lstRegioesFan.Count)
                {
                    int totalPixelsSobreLinha = 1;
                    for (int k = 0; k < lstRegioesFan.Count; k++)
                        if ((k != nLinhaAtual) && (lstRegioesFan[nLinhaAtual][0] == lstRegioesFan[k][0]))
                            totalPixelsSobreLinha++;
                    // A row made of a single run is reported with FIRST PIXEL 1 and one area.
                    if (totalPixelsSobreLinha == 1)
                        swData.Write(String.Format(strLinhasDeStatus, lstRegioesFan[nLinhaAtual][0], 1, totalPixelsSobreLinha));
                    else
                    {
                        // With 0 as background, a first or last run of a row with ID 0 is taken
                        // as background. FIRST PIXEL is then the leading run length plus 1, and the
                        // area count excludes those runs. Example: runs 0×10, 5×20, 0×30 give
                        // FIRST PIXEL 11, NUMBER OF AREAS 1, and only the middle run is written.
                        if (bPrimeiroIdEHZero)
                        {
                            int nFundoInicio = lstRegioesFan[nLinhaAtual][2] == 0 ? 1 : 0;
                            // nLinhaAtual + totalPixelsSobreLinha - 1 indexes the row's last run,
                            // which is valid because the row's entries are contiguous.
                            int nFundoFim = lstRegioesFan[nLinhaAtual + totalPixelsSobreLinha - 1][2] == 0 ? 1 : 0;
                            swData.Write(String.Format(strLinhasDeStatus, lstRegioesFan[nLinhaAtual][0], nFundoInicio == 1 ? (lstRegioesFan[nLinhaAtual][1]) + 1 : 1, totalPixelsSobreLinha - nFundoInicio - nFundoFim));
                        }
                        else
                            swData.Write(String.Format(strLinhasDeStatus, lstRegioesFan[nLinhaAtual][0], 1, totalPixelsSobreLinha));
                    }
                    // Writes the row's area entries; when ID 0 is background, its leading and
                    // trailing runs produce no entry, which matches the reduced area count in the
                    // status line.
                    for (int k = 0; k < totalPixelsSobreLinha; k++)
                    {
                        if (totalPixelsSobreLinha != 1)
                        {
                            if (bPrimeiroIdEHZero)
                            {
                                // Leading and trailing runs of ID 0 are skipped when background
                                // is 0. The
                                // "{0,5}{1,4}" format right-aligns the length in 5 characters and
                                // the ID in 4, so length 20 with ID 5 becomes "   20   5".
                                if (((k != 0) && (k != (totalPixelsSobreLinha - 1))) || (lstRegioesFan[nLinhaAtual + k][2] != 0))
                                    swData.Write(String.Format(strFormatoRegiaoDeComponente, lstRegioesFan[nLinhaAtual + k][1], lstRegioesFan[nLinhaAtual + k][2]));
                            }
                            else
                                swData.Write(String.Format(strFormatoRegiaoDeComponente, lstRegioesFan[nLinhaAtual + k][1], lstRegioesFan[nLinhaAtual + k][2]));
                        }
                        else
                        {
                            // A row with a single run is written as one area spanning the full
                            // column count. Its ID is the ID of that run.
                            if (!bPrimeiroIdEHZero)
                                swData.Write(String.Format(strFormatoRegiaoDeComponente, fGK.Colunas, lstRegioesFan[nLinhaAtual + k][2]));
                            else
                                swData.Write(String.Format(strFormatoRegiaoDeComponente, fGK.Colunas, lstRegioesFan[nLinhaAtual + k][2]));
                        }
                    }
                    // strProximaLinha ends the area list; the status line already ended with its
                    // own \n.
                    swData.Write(CStringMistas.strProximaLinha);
                    nLinhaAtual += totalPixelsSobreLinha;
                }
            }
            // The file is flushed and closed once every slice has been written.
            swData.Flush();
            swData.Close();
            return;
        }



        #region public void ConversaoOBJTXT(string strNomeCompletoArquivoSaidaTXT, string strNomeCompletoArquivoEntradaOBJ)

        /// <summary>
        /// Converte e salva o arquivo "strNomeCompletoArquivoEntradaOBJ"
        /// para "strNomeCompletoArquivoSaidaTXT".
        /// </summary>
        /// <param name="strNomeCompletoArquivoSaidaTXT">arquivo de saída</param>
        /// <param name="strNomeCompletoArquivoEntradaOBJ">arquivo de entrada</param>
        public void ConversaoOBJTXT(string strNomeCompletoArquivoSaidaTXT, string strNomeCompletoArquivoEntradaOBJ)
        {
            this.AtualizaJanelaEFixaCursorEspera(strExecucao);
            // The input is read as a sequence of BinaryReader strings, each prefixed with its
            // length, not as text lines, so it must have been written with
            // BinaryWriter.Write(string) or the same layout.
            BinaryReader br = CListString.CriaLeitorArquivoBinario(strNomeCompletoArquivoEntradaOBJ);
            string strTmp = String.Empty;
            CListString lstr = new CListString();
            // strTmp starts empty, so the first pass only reads. A string rejected by
            // EStringNaoNulaENaoVazia is skipped, and null, set at the end of the stream, ends the
            // loop.
            while (true)
            {
                if (CStringMistas.EStringNaoNulaENaoVazia(strTmp))
                {
                    strTmp = CStringMistas.StrComApenasUmEspaco(strTmp);
                    lstr.Add(strTmp);
                }
                else
                    if (strTmp == null)
                    break;
                // Position is compared with Length, so the end of the data is marked by null
                // instead of an EndOfStreamException from ReadString.
                strTmp = br.BaseStream.Position < br.BaseStream.Length ? br.ReadString() : null;
            }
            br.Close();

            // Each kept string, as returned by StrComApenasUmEspaco, is written as one text line
            // in reading order.
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaidaTXT);
            for (int n = 0; n < lstr.Count; n++)
                sw.WriteLine(lstr[n]);
            sw.Flush();
            sw.Close();
        }

        #endregion

        #region public static CBitmap ProjecaoFrontalOULateral_FcVB(EnumProjecaoDeImagem enumProjecaoImagemCorFundo, FormaCLF fclf, VetorDados vt, CFantomaSGI fanSGI)
        /// <summary>
        /// Builds a color projection of a phantom. For each image row nF, a slice, and each
        /// horizontal position nHL, it searches the depth axis for a voxel equal to an ID in vt and
        /// paints the first hit. Frontal images are Colunas wide and search along Linhas. Lateral
        /// images are Linhas wide and search along Colunas. Both are Fatias tall. Priority goes by
        /// position in vt, not by depth: the first vt ID found anywhere along the line wins. Pixels
        /// with no match keep the image created from bte.
        /// </summary>
        public static CBitmap ProjecaoFrontalOULateral_FcVB(EnumProjecaoDeImagem enumProjecaoImagemCorFundo, FormaCLF fclf, VetorDados vt, CFantomaSGI fanSGI)
        {
            int nCor = fclf.ToInt();
            bool bProjecaoFrontal = (enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.FrontalFundo0) || (enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.FrontalFundo255);
            bool bProjecaoLateral = (enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.LateralFundo0) || (enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.LateralFundo255);
            // Fundo0 variants start from byte 0 and Fundo255 variants from byte 255.
            byte bte = ((enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.FrontalFundo0) || (enumProjecaoImagemCorFundo == EnumProjecaoDeImagem.LateralFundo0)) ? (byte)0 : (byte)255;
            CBitmap ret = bProjecaoFrontal ? new CBitmap(bte, new System.Drawing.Size(fanSGI.Colunas, fanSGI.Fatias)) : new CBitmap(bte, new System.Drawing.Size(fanSGI.Linhas, fanSGI.Fatias));
            try
            {
                VtCores cor3Bytes = RgbColor.TabelaCoresSistema();
                int nCorId = 0;
                for (int nF = 0; nF < ret.Height; nF++)
                    for (int nHL = 0; nHL < ret.Width; nHL++)
                    {
                        int m = 0;
                        // An enum value that is neither frontal nor lateral returns null at the
                        // first pixel, so no image comes back.
                        while (m < vt.Length)
                        {
                            if (bProjecaoFrontal)
                            {
                                for (int n = 0; n < fanSGI.Linhas; n++)
                                    if (fanSGI[nF, n, nHL] == vt[m])
                                    {
                                        // IDs above 100 other than 255 all share the single color
                                        // index from fclf.ToInt(), and other IDs index the color
                                        // table directly. If fclf gives 7, ID 150 is painted with
                                        // entry 7 and ID 42 with entry 42.
                                        if (vt[m] > 100 && vt[m] != byte.MaxValue)
                                            nCorId = nCor;
                                        else
                                            nCorId = vt[m];
                                        ret[nHL, nF] = cor3Bytes[nCorId];
                                        // Setting m to vt.Length, together with the m++ below,
                                        // ends the ID search for this pixel after the first hit.
                                        m = vt.Length;
                                        break;
                                    }
                            }
                            else
                                if (bProjecaoLateral)
                            {
                                for (int n = 0; n < fanSGI.Colunas; n++)
                                    if (fanSGI[nF, nHL, n] == vt[m])
                                    {
                                        if (vt[m] > 100 && vt[m] != byte.MaxValue)
                                            nCorId = nCor;
                                        else
                                            nCorId = vt[m];
                                        ret[nHL, nF] = cor3Bytes[nCorId];
                                        m = vt.Length;
                                        break;
                                    }
                            }
                            else
                                return null;
                            m++;
                        }
                    }
            }
            catch (Exception ex)
            {
                // An exception is shown in a message box, and the partly painted image is still
                // returned.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            return ret;
        }


        #endregion

        #region public void CortaAreaSalva(System.Drawing.Rectangle ret, string[] strsNomesCompletosArquivosEntradaBMP)
        /// <summary>
        /// Crops the same rectangle from every image in the list. Each crop is saved in the first
        /// file's folder as ImagemCortada_, then the 1-based index formatted with the mask from
        /// StrDnMax(Length), then the first file's extension. All outputs use that folder and
        /// extension, whatever the other inputs are. An empty array fails at the first element
        /// access.
        /// </summary>
        public void CortaAreaSalva(System.Drawing.Rectangle ret, string[] strsNomesCompletosArquivosEntradaBMP)
        {
            string strExtensao;
            string strPasta = CStringWF.ObtemNomeCompletoPastaComBarrasEExtensaoComPonto(strsNomesCompletosArquivosEntradaBMP[0], out strExtensao);
            string strMaskNumerico = CStringMistas.StrDnMax(strsNomesCompletosArquivosEntradaBMP.Length);
            string strNomeCompletoBase = strPasta + "ImagemCortada_";
            for (int n = 0; n < strsNomesCompletosArquivosEntradaBMP.Length; n++)
            {
                CBitmap cEntrada = new CBitmap(strsNomesCompletosArquivosEntradaBMP[n]);
                CBitmap cBmpSaida = cEntrada.CortaArea(ret);
                cBmpSaida.Save(string.Format("{0}{1}{2}", strNomeCompletoBase, (n + 1).ToString(strMaskNumerico), strExtensao));
                // Both bitmaps are released on every iteration, so only one input and one crop are
                // held at a time however many files there are.
                LiberaEAnula(new List<object>() { cEntrada, cBmpSaida });
            }
        }
        #endregion

        #region public void CortaVolumeRGB(int NPartes, VolumeOfInterest volumePrimeiroBloco, string strMensagemFinal, string strNomeArquivoRGBEntrada, string strNomeBaseCompletoSaida)
        /// <summary>
        /// Splits an RGB phantom along its slice axis into NPartes blocks of full width and height;
        /// with NPartes 1 it cuts the single volume volumePrimeiroBloco instead. Blocks after the
        /// first start where the previous one ended. Multi-part outputs are named
        /// strNomeBaseCompletoSaida plus the 1-based index formatted with StrDnMax(NPartes) plus
        /// the input extension. A single part is saved through SalvaImagemRGB.
        /// </summary>
        public void CortaVolumeRGB(int NPartes, VolumeOfInterest volumePrimeiroBloco, string strMensagemFinal, string strNomeArquivoRGBEntrada, string strNomeBaseCompletoSaida)
        {
            CFantomaRGB fRGBEntrada = new CFantomaRGB(strNomeArquivoRGBEntrada);
            Point3D p3dPrimeiroBlocoPosicao = new Point3D(0, 0, 0);
            // Adding 0.5 before the int cast rounds to nearest: 100 slices in 8 parts gives 13, so
            // blocks start at 0, 13, ..., 91, and the eighth is clipped to 9 slices. With 7 parts
            // the size is 14, and the last-part rule widens the seventh block from 84–98 to
            // 84–100.
            Size3D szi3dPrimeiroBlocoDimensoes = new Size3D(fRGBEntrada.Colunas, fRGBEntrada.Linhas, (int)((double)fRGBEntrada.Fatias / (double)NPartes + 0.5));
            if (NPartes == 1)
            {
                // For a single part, the caller's volume replaces the defaults, so X, Y and the
                // column and row sizes come from volumePrimeiroBloco.
                p3dPrimeiroBlocoPosicao = volumePrimeiroBloco.PTR3DLocalizacao;
                szi3dPrimeiroBlocoDimensoes = volumePrimeiroBloco.VoiDimensions;
            }
            string strMaskNumerico = CStringMistas.StrDnMax(NPartes);
            String strExtensao = Path.GetExtension(strNomeArquivoRGBEntrada);
            for (int n = 0; n < NPartes; n++)
            {
                // Block n covers slices from Z + n·size up to, but not including, Z + (n+1)·size.
                int nPrimeiroFatiaBloco = (int)(p3dPrimeiroBlocoPosicao.Z + ((double)n) * szi3dPrimeiroBlocoDimensoes.Fatias);
                int nUltimaFatiaBloco = (int)(p3dPrimeiroBlocoPosicao.Z + ((double)(n + 1)) * szi3dPrimeiroBlocoDimensoes.Fatias);
                // Clipping applies when the block starts inside the volume and would run past the
                // end, and the last of several parts always ends at Fatias. In the 100/6 example,
                // the sixth block spans slices 85 to 102 and is clipped to 100.
                if ((nPrimeiroFatiaBloco < fRGBEntrada.Fatias) && ((nUltimaFatiaBloco > fRGBEntrada.Fatias) || (NPartes > 1 && n == NPartes - 1)))
                    nUltimaFatiaBloco = fRGBEntrada.Fatias;
                Point3D p3dPosicaoBloco = new Point3D(p3dPrimeiroBlocoPosicao.X, p3dPrimeiroBlocoPosicao.Y, (double)nPrimeiroFatiaBloco);
                Size3D szi3dDimensoesBloco = new Size3D(szi3dPrimeiroBlocoDimensoes.Colunas, szi3dPrimeiroBlocoDimensoes.Linhas, nUltimaFatiaBloco - nPrimeiroFatiaBloco);
                VolumeOfInterest cvoiD = new VolumeOfInterest(p3dPosicaoBloco, szi3dDimensoesBloco);
                CFantomaRGB f3RGBSaida = fRGBEntrada.CortaVolume(cvoiD);
                if (NPartes == 1)
                    f3RGBSaida.SalvaImagemRGB();
                else
                {
                    f3RGBSaida.Nome = strNomeBaseCompletoSaida + (n + 1).ToString(strMaskNumerico) + strExtensao;
                    f3RGBSaida.WriteRGB();
                }
                // Once a block reaches the last slice no more blocks are cut, so fewer than
                // NPartes files can result: 10 slices in 6 parts gives size 2, and the fifth block
                // already ends at 10.
                if (nUltimaFatiaBloco == fRGBEntrada.Fatias)
                    break;
            }
            // The secondary window is closed with strMensagemFinal only after every block has been
            // saved.
            FechaJanelaSecundariaWF(strMensagemFinal);
        }
        #endregion

        #region public void CortaVolumeSGI(bool bCortarContar, bool bSalvarFantomaCompleto, int NPartes, VolumeOfInterest volumePrimeiroBloco, string strMensagemFinal, string strNomeArquivoSGIEntrada, string strNomeBaseCompletoSaida)
        /// <summary>
        /// Follows the same slicing plan as CortaVolumeRGB for SGI phantoms, with two options for
        /// the single-part case. With bSalvarFantomaCompleto, the cut block is combined through
        /// Adiciona with a new phantom of the input's size before saving. Otherwise bCortarContar
        /// is passed to SalvaSGI.
        /// </summary>
        public void CortaVolumeSGI(bool bCortarContar, bool bSalvarFantomaCompleto, int NPartes, VolumeOfInterest volumePrimeiroBloco, string strMensagemFinal, string strNomeArquivoSGIEntrada, string strNomeBaseCompletoSaida)
        {
            CFantomaSGI fSGIEntrada = new CFantomaSGI(strNomeArquivoSGIEntrada);
            Point3D p3dPrimeiroBlocoPosicao = new Point3D(0, 0, 0);
            // Rounded as in CortaVolumeRGB: Fatias/NPartes + 0.5, then truncated.
            Size3D szi3dPrimeiroBlocoDimensoes = new Size3D(fSGIEntrada.Colunas, fSGIEntrada.Linhas, (int)((double)fSGIEntrada.Fatias / (double)NPartes + 0.5));
            if (NPartes == 1)
            {
                p3dPrimeiroBlocoPosicao = volumePrimeiroBloco.PTR3DLocalizacao;
                szi3dPrimeiroBlocoDimensoes = volumePrimeiroBloco.VoiDimensions;
            }
            string strMaskNumerico = CStringMistas.StrDnMax(NPartes);
            string strExtensao = Path.GetExtension(strNomeArquivoSGIEntrada);

            for (int n = 0; n < NPartes; n++)
            {
                int nPrimeiroFatiaBloco = (int)(p3dPrimeiroBlocoPosicao.Z + ((double)n) * szi3dPrimeiroBlocoDimensoes.Fatias);
                int nUltimaFatiaBloco = (int)(p3dPrimeiroBlocoPosicao.Z + ((double)(n + 1)) * szi3dPrimeiroBlocoDimensoes.Fatias);
                // A block that starts inside the volume and would run past the end, or is the last
                // of several parts, ends at Fatias.
                if ((nPrimeiroFatiaBloco < fSGIEntrada.Fatias) && ((nUltimaFatiaBloco > fSGIEntrada.Fatias) || (NPartes > 1 && n == NPartes - 1)))
                    nUltimaFatiaBloco = fSGIEntrada.Fatias;
                Point3D p3dPosicaoBloco = new Point3D(p3dPrimeiroBlocoPosicao.X, p3dPrimeiroBlocoPosicao.Y, (double)nPrimeiroFatiaBloco);
                // This Size3D takes the slice count as uint, so the difference is cast explicitly.
                Size3D szi3dDimensoesBloco = new Size3D(szi3dPrimeiroBlocoDimensoes.Colunas, szi3dPrimeiroBlocoDimensoes.Linhas, (uint)(nUltimaFatiaBloco - nPrimeiroFatiaBloco));
                VolumeOfInterest cvoiD = new VolumeOfInterest(p3dPosicaoBloco, szi3dDimensoesBloco);
                CFantomaSGI f3SGISaida = fSGIEntrada.CortaVolume(cvoiD);
                if (NPartes == 1)
                {
                    if (bSalvarFantomaCompleto)
                    {
                        CFantomaSGI fTmp = new CFantomaSGI(fSGIEntrada.Size);
                        // Adiciona receives the block position, the full-size phantom and the cut
                        // block, and its result replaces f3SGISaida before SalvaSGI.
                        f3SGISaida = CFantomaSGI.Adiciona(p3dPrimeiroBlocoPosicao, fTmp, f3SGISaida);
                        f3SGISaida.SalvaSGI();
                    }
                    else
                        f3SGISaida.SalvaSGI(bCortarContar);
                }
                else
                {
                    // Multi-part names: the base name, the 1-based index with the
                    // StrDnMax(NPartes) mask, and the input extension.
                    f3SGISaida.SalvaSGI(strNomeBaseCompletoSaida + (n + 1).ToString(strMaskNumerico) + strExtensao);
                }
                if (nUltimaFatiaBloco == fSGIEntrada.Fatias)
                    break;
            }
            FechaJanelaSecundariaWF(strMensagemFinal);
        }

        /// <summary>
        /// Corta bloco que melhor representa uma porcentagem de osso trabecular e medula óssea
        /// do fantoma SGI. O corte é feito de forma aleatória.
        /// </summary>
        /// <param name="strNomeCompletoArquivoEntradaSGI">Nome de arquivo de entrada</param>
        public void CortaVolumeOssoTrabecular_MC(String strNomeCompletoArquivoEntradaSGI)
        {
            CFantomaSGI sgi = new CFantomaSGI(strNomeCompletoArquivoEntradaSGI);
            if (sgi != null)
            {
                #region Mostra janela e captura entrada
                string[,] strsPedeEntradasCortaVolume = { { "Nº de Fatias, Linhas, Colunas", "160", "60", "160" }, { "ID do Osso, % Desejado, % de Desvio", "255", "20,9", "0,5" } };
                Planilha jan = new Planilha(this.Icon, strsPedeEntradasCortaVolume, "Corte de um bloco em uma pilha SGI", new string[] { "", "", "", "" }, new int[] { 55, 15, 15, 15 });
                jan.ShowDialog();
                #endregion
                if (jan.bCalcular)
                {
                    try
                    {
                        AtualizaJanelaEFixaCursorEspera(strExecucao);
                        #region Determina bloco digitado através de entrada de usuário
                        CLinhaWF linha = jan.listaSaida[0] as CLinhaWF;
                        int nFatias = Convert.ToInt32(linha[1]);
                        int nLinhas = Convert.ToInt32(linha[2]);
                        int nColunas = Convert.ToInt32(linha[3]);
                        // Start positions are drawn with Next(1, size - block - 2), which needs an
                        // upper bound of at least 1. When a dimension is exactly the phantom's
                        // minus 2, Next throws, and the error is shown in the message box below.
                        if ((nFatias > sgi.Fatias - 2) ||
                            (nLinhas > sgi.Linhas - 2) ||
                            (nColunas > sgi.Colunas - 2))
                            throw new Exception("As dimensões do bloco cortado devem ser menores ou iguais às do fantoma menos 2!!!");
                        CFantomaSGI sgiCortado = new CFantomaSGI(nFatias, nLinhas, nColunas);
                        #endregion

                        #region Obtém parâmetros do programa de linha de comando
                        linha = jan.listaSaida[1] as CLinhaWF;
                        byte bteId = Convert.ToByte(linha[1]);
                        double dPercentualAchado = 0;
                        double dPercentualCortado = 0;
                        double dPercentualDesejado = CConverteMistas.ToDouble(linha[2]);
                        double dPercentualDif = 100;
                        double dPercentualMinDesejado = CConverteMistas.ToDouble(linha[3]);
                        int nLimitePercentualEmVoxels = CEstatistica.ValorCorrespondenteAPercentual(dPercentualDesejado, sgiCortado.NVoxels);
                        // Each round tries up to 500 random positions before asking the user
                        // whether to save.
                        int nTentativas = 500;
                        #endregion

                        #region Corta tentando encontrar pilha o melhor percentual
                        Random rnd = RandomGenerator.randNativo;
                        CFantomaSGI sgiMelhor = new CFantomaSGI(sgiCortado.Size);
                        int nFatiaInicialCorte = 0;
                        int nLinhaInicialCorte = 0;
                        int nColunaInicialCorte = 0;
                        int nMaxColunaInicialCorte = sgi.Colunas - sgiCortado.Colunas - 2;
                        int nMaxLinhaInicialCorte = sgi.Linhas - sgiCortado.Linhas - 2;
                        int nMaxFatiaInicialCorte = sgi.Fatias - sgiCortado.Fatias - 2;
                        for (; ; )
                        {
                            for (int n = 0; n < nTentativas; n++)
                            {
                                // Next's upper bound is exclusive, so a start is 1 to size - block
                                // - 3. This leaves at least one voxel before the block and three
                                // after it on each axis.
                                nFatiaInicialCorte = rnd.Next(1, nMaxFatiaInicialCorte);
                                nColunaInicialCorte = rnd.Next(1, nMaxColunaInicialCorte);
                                nLinhaInicialCorte = rnd.Next(1, nMaxLinhaInicialCorte);
                                sgiCortado = sgi.CortaVolume(new VolumeOfInterest(nColunaInicialCorte, nLinhaInicialCorte, nFatiaInicialCorte, nColunas, nLinhas, nFatias));
                                dPercentualAchado = sgiCortado.Percentual(bteId);
                                double dDelta = Math.Abs(dPercentualAchado - dPercentualDesejado);
                                // dPercentualDif is never reset, so across rounds sgiMelhor is
                                // only replaced by a closer match. Within a round, a delta at or
                                // under the tolerance ends it early: with target 20,9 and
                                // tolerance 0,5, a block at 21,3 % stops the round.
                                if (dDelta < dPercentualDif)
                                {
                                    dPercentualDif = dDelta;
                                    dPercentualCortado = dPercentualAchado;
                                    sgiMelhor = sgiCortado.Clone();
                                    if (dDelta <= dPercentualMinDesejado)
                                        break;
                                }
                            }
                            // Answering No starts another round of draws, and Yes saves the best
                            // block and ends the loop; apart from an exception, there is no other
                            // way out.
                            DialogResult res = System.Windows.Forms.MessageBox.Show(string.Format("Foi encontrada uma pilha SGI com {0}% de osso trabecular.\nDeseja salvá-la?", dPercentualCortado.ToString("F2")), "Fim de Execução?", MessageBoxButtons.YesNo);
                            if (res == DialogResult.Yes)
                            {
                                sgiMelhor.SalvaSGI(true);
                                break;
                            }
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }
                }
                // The dialog is released whether or not the user chose to calculate, and also
                // after a caught error.
                LiberaEAnula(jan);
            }
        }

        #endregion

        #region public void CortaVolumeBIN(bool bCortarContar, int NPartes, VolumeOfInterest volumePrimeiroBloco, string strMensagemFinal, string strNomeArquivoBINEntrada, string strNomeBaseCompletoSaida)
        /// <summary>
        /// Follows the same slicing plan as CortaVolumeSGI for BIN phantoms. The block size comes
        /// from CConverteMistas.ToInt of Fatias/NPartes instead of the +0.5 truncation, and a
        /// single part is saved with SalvaBIN(bCortarContar).
        /// </summary>
        public void CortaVolumeBIN(bool bCortarContar, int NPartes, VolumeOfInterest volumePrimeiroBloco, string strMensagemFinal, string strNomeArquivoBINEntrada, string strNomeBaseCompletoSaida)
        {
            CFantomaBIN fBINEntrada = new CFantomaBIN(strNomeArquivoBINEntrada);
            Point3D p3dPrimeiroBlocoPosicao = new Point3D(0, 0, 0);
            Size3D szi3dPrimeiroBlocoDimensoes = new Size3D(fBINEntrada.Colunas, fBINEntrada.Linhas, CConverteMistas.ToInt((double)fBINEntrada.Fatias / (double)NPartes));
            if (NPartes == 1)
            {
                p3dPrimeiroBlocoPosicao = volumePrimeiroBloco.PTR3DLocalizacao;
                szi3dPrimeiroBlocoDimensoes = volumePrimeiroBloco.VoiDimensions;
            }
            string strMaskNumerico = CStringMistas.StrDnMax(NPartes);
            string strExtensao = Path.GetExtension(strNomeArquivoBINEntrada);

            for (int n = 0; n < NPartes; n++)
            {
                int nPrimeiroFatiaBloco = (int)(p3dPrimeiroBlocoPosicao.Z + ((double)n) * szi3dPrimeiroBlocoDimensoes.Fatias);
                int nUltimaFatiaBloco = (int)(p3dPrimeiroBlocoPosicao.Z + ((double)(n + 1)) * szi3dPrimeiroBlocoDimensoes.Fatias);
                // A block that starts inside the volume and would run past the end, or is the last
                // of several parts, ends at Fatias.
                if ((nPrimeiroFatiaBloco < fBINEntrada.Fatias) && ((nUltimaFatiaBloco > fBINEntrada.Fatias) || (NPartes > 1 && n == NPartes - 1)))
                    nUltimaFatiaBloco = fBINEntrada.Fatias;
                Point3D p3dPosicaoBloco = new Point3D(p3dPrimeiroBlocoPosicao.X, p3dPrimeiroBlocoPosicao.Y, (double)nPrimeiroFatiaBloco);
                Size3D szi3dDimensoesBloco = new Size3D(szi3dPrimeiroBlocoDimensoes.Colunas, szi3dPrimeiroBlocoDimensoes.Linhas, nUltimaFatiaBloco - nPrimeiroFatiaBloco);
                VolumeOfInterest cvoiD = new VolumeOfInterest(p3dPosicaoBloco, szi3dDimensoesBloco);
                CFantomaBIN fBINSaida = fBINEntrada.CortaVolumeBIN(cvoiD);
                if (NPartes == 1)
                    fBINSaida.SalvaBIN(bCortarContar);
                else
                    fBINSaida.SalvaBIN(strNomeBaseCompletoSaida + (n + 1).ToString(strMaskNumerico) + strExtensao);
                // As in the other cutters, reaching the last slice ends the loop early, even if
                // fewer than NPartes blocks were written.
                if (nUltimaFatiaBloco == fBINEntrada.Fatias)
                    break;
            }
            FechaJanelaSecundariaWF(strMensagemFinal);
        }
        #endregion

        /// <summary>
        /// Writes a text catalog of discrete spectra: four header lines, then, for each input file,
        /// a line with its 1-based index, its count of kept points and its name, followed by one
        /// line per point from ObtemColecaoPtr2D_EnergiaFda. In the list from
        /// ToCListString_NaoNulas, entry 1 holds the declared point count in its first field and
        /// the points start at entry 2. Points with zero Y are dropped, and the rest are sorted
        /// before writing.
        /// </summary>
        public static void CriaESalvaTXTEspectrosDiscretosEnergia(char cSeparador, string[] strsNomesCompletosArquivosEntradaSPECTRUM, string strNomeCompletoArquivoSaidaTXT)
        {
            StreamWriter swTXTEspectrosDiscretosEnergia = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaidaTXT);
            swTXTEspectrosDiscretosEnergia.WriteLine("CATÁLOGO DE ESPECTROS DISCRETOS DE ENERGIA (MeV) PARA MCEs DO GRUPO EXEMPLO");
            swTXTEspectrosDiscretosEnergia.WriteLine("Centro Exemplo - CEX");
            swTXTEspectrosDiscretosEnergia.WriteLine("Faculdade Modelo - FMO");
            swTXTEspectrosDiscretosEnergia.WriteLine("Criado em " + CControlesWF.DataAtualPortugues());
            // szs is built once and reused for every point line of every spectrum.
            ChartAxisTitles szs = new ChartAxisTitles(CStringMistas.StrFn(8), CStringMistas.StrEn(8));

            for (int n = 0; n < strsNomesCompletosArquivosEntradaSPECTRUM.Length; n++)
            {
                string strNomeDoEspectro = Path.GetFileNameWithoutExtension(strsNomesCompletosArquivosEntradaSPECTRUM[n]);
                CListString lstrTmp = CListString.ToCListString_NaoNulas(strsNomesCompletosArquivosEntradaSPECTRUM[n]);
                string[] strsTmp = CStringMistas.Split(cSeparador, lstrTmp[1]);
                int nTotalLinhasURMIS = CConverteMistas.ToInt(strsTmp[0]);
                System.Windows.Point pnTmp;
                CPointCollection pntCab = new CPointCollection();
                // Points are read from lstrTmp[m + 2]; a declared count larger than the remaining
                // lines throws when the index goes past the end of the list.
                for (int m = 0; m < nTotalLinhasURMIS; m++)
                {
                    pnTmp = CPointCollection.ToPointWPF(lstrTmp[m + 2], cSeparador, false);
                    // Zero-Y points are left out, so the count written can be lower than the
                    // declared one: 5 declared points with one zero Y give a count of 4.
                    if (pnTmp.Y != 0)
                        pntCab.Add(pnTmp);
                }
                CPointCollection pntColOrdenada = pntCab.Sort(true);
                // A null result from Sort stops the whole catalog. The writer is flushed and
                // closed first, so the entries already written stay in the file, and then the
                // exception is thrown.
                if (pntColOrdenada == null)
                {
                    swTXTEspectrosDiscretosEnergia.Flush();
                    swTXTEspectrosDiscretosEnergia.Close();
                    throw new Exception("Um dos arquivos de espectro está vazio!");
                }
                // The count written in the spectrum line is the number of points after filtering,
                // taken from the sorted collection.
                nTotalLinhasURMIS = pntColOrdenada.Count;
                swTXTEspectrosDiscretosEnergia.WriteLine((n + 1).ToString(CStringMistas.StrDn(2)) + CStringMistas.strEspacoBranco +
                    nTotalLinhasURMIS.ToString(CStringMistas.StrDn(2)) + CStringMistas.strEspacoBranco + strNomeDoEspectro);
                CPointCollection pnColEnerFDA = pntColOrdenada.ObtemColecaoPtr2D_EnergiaFda();
                for (int n1 = 0; n1 < nTotalLinhasURMIS; n1++)
                    swTXTEspectrosDiscretosEnergia.WriteLine(CStringWPF.ToString(pnColEnerFDA[n1], szs, CStringMistas.strEspacoBranco, false));
                // Flushing after each spectrum puts finished entries on disk before the next file
                // is read.
                swTXTEspectrosDiscretosEnergia.Flush();
            }
            swTXTEspectrosDiscretosEnergia.Flush();
            swTXTEspectrosDiscretosEnergia.Close();
        }

        /// <summary>
        /// Escreve em arquivo de saída texto "strNomeCompletoArquivoSaidaTXT" um catálogo
        /// com espectros lidos em arquivos de vários espectros .SPECTRUM em strNomesCompletosArquivosEntradaSPECTRUM.
        /// </summary>
        /// <param name="cSeparador">caractere separador de dados</param>
        /// <param name="strsNomesCompletosArquivosEntradaSPECTRUM">sequência de nomes completos dos arquivos .SPECTRUM</param>
        /// <param name="strNomeCompletoArquivoSaidaTXT">nome completo do arquivo de catálogo de espectros</param>
        public static void CriaESalvaTXTEspectrosContinuosEnergia(char cSeparador, string[] strsNomesCompletosArquivosEntradaSPECTRUM, string strNomeCompletoArquivoSaidaTXT)
        {
            StreamWriter swTXTEspectrosDiscretosEnergia = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaidaTXT);
            swTXTEspectrosDiscretosEnergia.WriteLine("CATÁLOGO DE ESPECTROS CONTÍNUOS DE ENERGIA (MeV) PARA MCEs DO GRUPO EXEMPLO");
            swTXTEspectrosDiscretosEnergia.WriteLine("Centro Exemplo - CEX");
            swTXTEspectrosDiscretosEnergia.WriteLine("Faculdade Modelo - FMO");
            swTXTEspectrosDiscretosEnergia.WriteLine("Criado em " + CControlesWF.DataAtualPortugues());
            ChartAxisTitles szs = new ChartAxisTitles(CStringMistas.StrFn(8), CStringMistas.StrEn(8));

            for (int n = 0; n < strsNomesCompletosArquivosEntradaSPECTRUM.Length; n++)
            {
                string strNomeDoEspectro = Path.GetFileNameWithoutExtension(strsNomesCompletosArquivosEntradaSPECTRUM[n]);
                CListString lstrTmp = CListString.ToCListString_NaoNulas(strsNomesCompletosArquivosEntradaSPECTRUM[n]);
                // Unlike the discrete catalog, there is no count line: every entry of the list is
                // parsed as a point, with true passed to ToPointWPF.
                int nTotalLinhasURMIS = lstrTmp.Count;
                System.Windows.Point pnTmp;
                CPointCollection pntCab = new CPointCollection();
                for (int m = 0; m < nTotalLinhasURMIS; m++)
                {
                    pnTmp = CPointCollection.ToPointWPF(lstrTmp[m], cSeparador, true);
                    if (pnTmp.Y != 0)
                    {
                        // X is divided by 1000, so an input X of 60 is stored as 0.06, in line
                        // with the MeV stated in the title line.
                        pnTmp.X /= 1000;
                        pntCab.Add(pnTmp);
                    }
                }
                // Same handling of an empty spectrum as the discrete catalog: the file is closed
                // before the exception.
                CPointCollection pntColOrdenada = pntCab.Sort(true);
                if (pntColOrdenada == null)
                {
                    swTXTEspectrosDiscretosEnergia.Flush();
                    swTXTEspectrosDiscretosEnergia.Close();
                    throw new Exception("Um dos arquivos de espectro está vazio!");
                }
                nTotalLinhasURMIS = pntColOrdenada.Count;
                swTXTEspectrosDiscretosEnergia.WriteLine((n + 1).ToString(CStringMistas.StrDn(2)) + CStringMistas.strEspacoBranco +
                    nTotalLinhasURMIS.ToString(CStringMistas.StrDn(2)) + CStringMistas.strEspacoBranco + strNomeDoEspectro);
                CPointCollection pnColEnerFDA = pntColOrdenada.ObtemColecaoPtr2D_EnergiaFda();
                for (int n1 = 0; n1 < nTotalLinhasURMIS; n1++)
                    swTXTEspectrosDiscretosEnergia.WriteLine(CStringWPF.ToString(pnColEnerFDA[n1], szs, CStringMistas.strEspacoBranco, false));
                // Each finished spectrum is flushed before the next input file is read.
                swTXTEspectrosDiscretosEnergia.Flush();
            }
            swTXTEspectrosDiscretosEnergia.Flush();
            swTXTEspectrosDiscretosEnergia.Close();
        }
    }
}
