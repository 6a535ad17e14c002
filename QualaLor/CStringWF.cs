/*
 * Static helpers for a Windows Forms program that choose number formats for chart axes, build file
 * and folder names, create and show open and save dialogs, and join, split or convert strings and
 * enum lists. For charts, StrsFormatoXY finds the data bounds on each axis, rounds them to whole
 * multiples of the main interval (linear) or to powers of ten (logarithmic), and passes them to
 * StrFormato, which picks the format string. The dialog helpers come in pairs: the Cria methods
 * configure a dialog, and the Obtem…_Save/_Open methods show it and return the chosen name. Those
 * methods return string.Empty, or null for the multi-file and PDF outputs, when the user cancels,
 * so callers must check before using the result. The path helpers build on each other: most of
 * them reduce to Path.GetDirectoryName plus Path.DirectorySeparatorChar, so their results either
 * end with a separator or do not, as each comment says.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using System.Drawing;             //Point, Size
using System.Drawing.Imaging;     //ImageFormat
using System.IO;                  //StreamReader
using System.Windows.Forms.DataVisualization.Charting;      //SeriesChartType

using iTextSharp.text;            //PageSize
using iTextSharp.text.pdf;        //PdfWriter

using _3DTools;
using ArquivosDeDados;


namespace QualaLor
{
   public class CStringWF
   {
      /// <summary>
      /// Picks the format from two base-10 exponents: that of the reference value and that of the
      /// larger absolute bound. It returns the StrEn format when the exponents are more than 3
      /// apart, when the reference exponent is below -3, or when the bound's exponent is above 3.
      /// Otherwise it returns StrFn with extra digits added for negative reference exponents.
      /// Suppose ExpoenteBase10 gives -2 for an interval of 0.05 and 0 for a bound of 2: the gap is
      /// 2, -2 is not below -3, and 0 is not above 3, so the result is StrFn(nDigitosExtra + 2).
      /// </summary>
      public static string StrFormato(EnumTipoGrafico enumTipoGrafico, double intervaloPrincipal, double valorCoordenadaMin, double valorCoordenadaMax, int nDigitosExtra)
      {
         double maxAbsSupIntervalo = Math.Max(Math.Abs(valorCoordenadaMax), Math.Abs(valorCoordenadaMin)); //Se passar aqui coordMin < 0, não tem erro nenhum!!!
         // A Linear axis takes its reference exponent from the main interval; any other type takes
         // it from the minimum coordinate, which the logarithmic callers have already rounded to a
         // power of ten.
         int expoenteMenorOuIgual10PotemciaBase10 = CMatematica.ExpoenteBase10((int)enumTipoGrafico == (int)EnumTipoGrafico.Linear ? intervaloPrincipal : valorCoordenadaMin);
         int expoenteMenorOuIgual10PotemciaBase10MaxAbsSupIntervalo = CMatematica.ExpoenteBase10(maxAbsSupIntervalo);
         // The test is !(gap ≤ 3 && reference ≥ -3) || bound > 3, so one large bound exponent is
         // enough to select StrEn even when the gap is small.
         if (!((Math.Abs(expoenteMenorOuIgual10PotemciaBase10MaxAbsSupIntervalo - expoenteMenorOuIgual10PotemciaBase10) <= 3) && (expoenteMenorOuIgual10PotemciaBase10 >= -3)) || (expoenteMenorOuIgual10PotemciaBase10MaxAbsSupIntervalo > 3))
            return CStringMistas.StrEn(nDigitosExtra);
         else
            return CStringMistas.StrFn(nDigitosExtra + Math.Max(0, -expoenteMenorOuIgual10PotemciaBase10));
      }

      /// <summary>
      /// Formats the X and Y axes of one point collection independently. X is linear for Linear and
      /// MonologY and logarithmic for MonologX and Dilog; Y is linear for Linear and MonologX and
      /// logarithmic for MonologY and Dilog. The rounded bounds, not the raw data extremes, are
      /// what StrFormato sees, so the format matches the tick labels the rounding produces.
      /// </summary>
      public static ChartAxisTitles StrsFormatoXY(EnumTipoGrafico enumTipoGrafico, Size szi2dNDigitosExtraXY, System.Windows.Size szr2dIntervalosPrincipaisXY, CPointCollection colecaoPtr2d)
      {
         double minimoX = colecaoPtr2d.Minimo(true), maximoX = colecaoPtr2d.Maximo(true);
         double intervaloPrincipalX = szr2dIntervalosPrincipaisXY.Width;
         string strFormatoX = string.Empty;
         if (enumTipoGrafico == EnumTipoGrafico.Linear || enumTipoGrafico == EnumTipoGrafico.MonologY)
         {
            // A bound of exactly zero is left as it is and not passed to the multiple-rounding
            // helper.
            if (minimoX != 0.0)
               minimoX = CMatematica.ArredondaMultiploNIgualOuMenor(intervaloPrincipalX, minimoX);
            if (maximoX != 0.0)
               maximoX = CMatematica.ArredondaMultiploNIgualOuMaior(intervaloPrincipalX, maximoX);
            strFormatoX = StrFormato(EnumTipoGrafico.Linear, intervaloPrincipalX, minimoX, maximoX,
                                     szi2dNDigitosExtraXY.Width);
         } else if (enumTipoGrafico == EnumTipoGrafico.MonologX || enumTipoGrafico == EnumTipoGrafico.Dilog)
         {
            // StrFormato ignores the interval when it is called with Dilog and uses minimoX
            // instead, so this 10.0 does not affect the chosen format.
            intervaloPrincipalX = 10.0;
            minimoX = CMatematica.ArredondaPot10IgualOuMenor(minimoX);
            maximoX = CMatematica.ArredondaPot10IgualOuMaior(maximoX);
            strFormatoX = StrFormato(EnumTipoGrafico.Dilog, intervaloPrincipalX, minimoX, maximoX,
                                     szi2dNDigitosExtraXY.Width);
         } else
            throw new Exception("Tipo de gráfico ainda não implementado!!!");

         double minimoY = colecaoPtr2d.Minimo(false), maximoY = colecaoPtr2d.Maximo(false);
         double intervaloPrincipalY = szr2dIntervalosPrincipaisXY.Height;
         string strFormatoY = string.Empty;
         if (enumTipoGrafico == EnumTipoGrafico.Linear || enumTipoGrafico == EnumTipoGrafico.MonologX)
         {
            if (minimoY != 0.0)
               minimoY = CMatematica.ArredondaMultiploNIgualOuMenor(intervaloPrincipalY, minimoY);
            if (maximoY != 0.0)
               maximoY = CMatematica.ArredondaMultiploNIgualOuMaior(intervaloPrincipalY, maximoY);
            strFormatoY = StrFormato(EnumTipoGrafico.Linear, intervaloPrincipalY, minimoY, maximoY,
                                     szi2dNDigitosExtraXY.Height);
         } else if (enumTipoGrafico == EnumTipoGrafico.MonologY || enumTipoGrafico == EnumTipoGrafico.Dilog)
         {
            intervaloPrincipalY = 10.0;
            minimoY = CMatematica.ArredondaPot10IgualOuMenor(minimoY);
            maximoY = CMatematica.ArredondaPot10IgualOuMaior(maximoY);
            strFormatoY = StrFormato(EnumTipoGrafico.Dilog, intervaloPrincipalY, minimoY, maximoY,
                                     szi2dNDigitosExtraXY.Height);
         }

         return new ChartAxisTitles(strFormatoX, strFormatoY);
      }

      /// <summary>
      /// Same logic as the single-collection overload, but each bound is taken across every
      /// collection in the array through the static Minimo/Maximo, so all series share one axis
      /// format.
      /// </summary>
      public static ChartAxisTitles StrsFormatoXY(EnumTipoGrafico enumTipoGrafico, Size szi2dNDigitosExtraXY,
                         System.Windows.Size szr2dIntervalosPrincipaisXY, CPointCollection[] vtColecaoPtr2d)
      {
         double minimoX = CPointCollection.Minimo(vtColecaoPtr2d, true), maximoX = CPointCollection.Maximo(vtColecaoPtr2d, true);
         double intervaloPrincipalX = szr2dIntervalosPrincipaisXY.Width;
         string strFormatoX = string.Empty;
         if (enumTipoGrafico == EnumTipoGrafico.Linear || enumTipoGrafico == EnumTipoGrafico.MonologY)
         {
            if (minimoX != 0.0)
               minimoX = CMatematica.ArredondaMultiploNIgualOuMenor(intervaloPrincipalX, minimoX);
            if (maximoX != 0.0)
               maximoX = CMatematica.ArredondaMultiploNIgualOuMaior(intervaloPrincipalX, maximoX);
            strFormatoX = StrFormato(EnumTipoGrafico.Linear, intervaloPrincipalX, minimoX, maximoX,
                                      szi2dNDigitosExtraXY.Width);
         } else if (enumTipoGrafico == EnumTipoGrafico.MonologX || enumTipoGrafico == EnumTipoGrafico.Dilog)
         {
            intervaloPrincipalX = 10.0;
            minimoX = CMatematica.ArredondaPot10IgualOuMenor(minimoX);
            maximoX = CMatematica.ArredondaPot10IgualOuMaior(maximoX);
            strFormatoX = StrFormato(EnumTipoGrafico.Dilog, intervaloPrincipalX, minimoX, maximoX,
                                     szi2dNDigitosExtraXY.Width);
         } else
            throw new Exception("Tipo de gráfico ainda não implementado!!!");


         double minimoY = CPointCollection.Minimo(vtColecaoPtr2d, false),
                 maximoY = CPointCollection.Maximo(vtColecaoPtr2d, false);
         double intervaloPrincipalY = szr2dIntervalosPrincipaisXY.Height;
         string strFormatoY = string.Empty;
         if (enumTipoGrafico == EnumTipoGrafico.Linear || enumTipoGrafico == EnumTipoGrafico.MonologX)
         {
            if (minimoY != 0.0)
               minimoY = CMatematica.ArredondaMultiploNIgualOuMenor(intervaloPrincipalY, minimoY);
            if (maximoY != 0.0)
               maximoY = CMatematica.ArredondaMultiploNIgualOuMaior(intervaloPrincipalY, maximoY);
            strFormatoY = StrFormato(EnumTipoGrafico.Linear, intervaloPrincipalY, minimoY, maximoY,
                                      szi2dNDigitosExtraXY.Height);
         } else if (enumTipoGrafico == EnumTipoGrafico.MonologY || enumTipoGrafico == EnumTipoGrafico.Dilog)
         {
            intervaloPrincipalY = 10.0;
            minimoY = CMatematica.ArredondaPot10IgualOuMenor(minimoY);
            maximoY = CMatematica.ArredondaPot10IgualOuMaior(maximoY);
            strFormatoY = StrFormato(EnumTipoGrafico.Dilog, intervaloPrincipalY, minimoY, maximoY,
                                     szi2dNDigitosExtraXY.Height);
         }

         return new ChartAxisTitles(strFormatoX, strFormatoY);
      }

      /// <summary>
      /// These four lookups return the extension text stored in the CForm dictionaries; the
      /// ComPonto variants put CStringMistas.strPonto in front of it.
      /// </summary>
      public static string StrExtensaoSemPontoTexto(EnumTextFormat enumTextFormat) { return CForm.dicFormatoTexto[enumTextFormat]; }
      public static string StrExtensaoComPontoTexto(EnumTextFormat enumTextFormat) { return CStringMistas.strPonto + CForm.dicFormatoTexto[enumTextFormat]; }
      public static string StrExtensaoComPontoImagem(EnumImageFormat enumImageFormat) { return CStringMistas.strPonto + CForm.dicionarioFormatoImagem[enumImageFormat]; }
      public static string StrExtensaoComPontoFormatoRENVOTRA(EnumImageFormatRENVOTRA enumImageFormatRENVOTRA) { return CStringMistas.strPonto + CForm.dicFormatoImagemRENVOTRA[enumImageFormatRENVOTRA]; }

      /// <summary>
      /// Replace acts on every occurrence of the old extension text anywhere in the full name,
      /// directory parts included, not only on the final extension.
      /// </summary>
      public static string StrTrocaExensao(string strNomeCompletoArrquivo, EnumImageFormatRENVOTRA enumExtVelha, EnumImageFormatRENVOTRA enumExtNova)
      {
         return strNomeCompletoArrquivo.Replace(CForm.dicFormatoImagemRENVOTRA[enumExtVelha], CForm.dicFormatoImagemRENVOTRA[enumExtNova]);
      }
            
      /// <summary>
      /// Comma takes priority: a string containing both, such as "1.234,5", yields the comma. The
      /// character '0' is returned as a marker when neither separator is present.
      /// </summary>
      public static char ObtemSeparador(string str)
      {
         char separador = '0';
         if (str.Contains(CStringMistas.cVirgula))
            separador = CStringMistas.cVirgula;
         else if (str.Contains(CStringMistas.cPonto))
            separador = CStringMistas.cPonto;
         return separador;
      }

      /// <summary>
      /// Same rule as ObtemSeparador: comma before dot, with '0' when neither appears.
      /// </summary>
      public static char ObtemSeparadorDecimal(string str)
      {
         char separador = '0';
         if (str.Contains(CStringMistas.cVirgula))
            separador = CStringMistas.cVirgula;
         else if (str.Contains(CStringMistas.cPonto))
            separador = CStringMistas.cPonto;
         return separador;
      }

      /// <summary>
      /// A space takes priority over a tab, so a line that mixes both reports the space. The method
      /// returns '0' when neither is found.
      /// </summary>
      public static char ObtemSeparadorDeStringsNaLinha(string str)
      {
         char separador = '0';
         if (str.Contains(CStringMistas.cEspacoBranco))
            separador = CStringMistas.cEspacoBranco;
         else if (str.Contains(CStringMistas.cTabulacao))
            separador = CStringMistas.cTabulacao;
         return separador;
      }
      /// <summary>
      /// Counts UTF-16 code units at two bytes each, so "abc" gives 6. This is the in-memory size,
      /// not the length of any file encoding.
      /// </summary>
      public static int ObtemNumeroBytesStr(string strEntrada) { return strEntrada.Length * sizeof(char); }

      /// <summary>
      /// Returns the first index whose element contains the key. If no element contains it, the
      /// index runs past the end and the array access throws IndexOutOfRangeException.
      /// </summary>
      public static int ObtemNumeroLinhaNoArray1D(string[] strsDados, string strChave)
      {
         int iStr = 0;
         while (!strsDados[iStr].Contains(strChave))
            iStr++;
         return iStr;
      }

      /// <summary>
      /// Gets the digits by removing the letters from the original string. If
      /// StrRemoveNumeros("T12") gives "T", StrSubtracao("T12", "T") leaves "12" for the byte
      /// conversion. If the letters do not form one contiguous block in the input, the subtraction
      /// fails and shows a message instead.
      /// </summary>
      public static byte ObtemParteNumerica(string strLetrasENumeros)
      {
         string strLetras = CStringMistas.StrRemoveNumeros(strLetrasENumeros);
         string strNumeros = CStringWF.StrSubtracao(strLetrasENumeros, strLetras);
         return CConverteMistas.ToByte(strNumeros);
      }

      /// <summary>
      /// Drops the directory: only the file's base name, strPonto and the new extension are
      /// returned.
      /// </summary>
      public static string ObtemNomeBaseMaisExtensao(string strNomeCompletoArquivoEntrada, EnumTextFormat enumTextFormat)
      {
         return Path.GetFileNameWithoutExtension(strNomeCompletoArquivoEntrada) + CStringMistas.strPonto + CForm.dicFormatoTexto[enumTextFormat];
      }

      /// <summary>
      /// Rebuilds the full path without the extension, so "C:\d\a.txt" becomes "C:\d\a". For a bare
      /// name with no folder, GetDirectoryName gives an empty string and the result begins with the
      /// separator.
      /// </summary>
      public static string ObtemNomeBaseCompletoSemExtensao(string strNomeArquivoCompletoComExtensao)
      {
         string strNomebaseArquivoComCaminho = Path.GetDirectoryName(strNomeArquivoCompletoComExtensao);
         char chSepDir = Path.DirectorySeparatorChar;   //'\'
         return strNomebaseArquivoComCaminho + chSepDir + Path.GetFileNameWithoutExtension(strNomeArquivoCompletoComExtensao);
      }

      /// <summary>
      /// Path.GetExtension includes the dot and == compares case-sensitively, so the wanted
      /// extension must be given as ".png" and will not match ".PNG".
      /// </summary>
      public static string[] ObtemNomesArquivos(string[] strsNomesVariosArquivos, string strExtArquivosDesejados)
      {
         CListString listStrNomesDesejados = new CListString();
         for (int iNomeArq = 0; iNomeArq < strsNomesVariosArquivos.Length; iNomeArq++)
            if (Path.GetExtension(strsNomesVariosArquivos[iNomeArq]) == strExtArquivosDesejados)
               listStrNomesDesejados.Add(strsNomesVariosArquivos[iNomeArq]);

         return CStringMistas.ToArray1DString(listStrNomesDesejados);
      }

      /// <summary>
      /// Returns string.Empty if the user cancels. The dialog is passed to CForm.LiberaEAnula only
      /// after FileName has been read on the OK path.
      /// </summary>
      public static string ObtemNomeCompletoArquivoTexto_Save(EnumTextFormat enumTextFormat)
      {
         string strArquivoSalvoComCaminhoId = string.Empty;
         SaveFileDialog savefileDialogTexto = CriaSaveFileDialogTexto(enumTextFormat);
         if (savefileDialogTexto.ShowDialog() == DialogResult.OK)
         {
            strArquivoSalvoComCaminhoId = savefileDialogTexto.FileName;
            CForm.LiberaEAnula(savefileDialogTexto);
         }
         return strArquivoSalvoComCaminhoId;
      }

      public static string ObtemNomeCompletoArquivoTexto_Save(EnumTextFormat enumTextFormat, string strTituloSave)
      {
         string strArquivoSalvoComCaminhoId = string.Empty;
         SaveFileDialog savefileDialogTexto = CriaSaveFileDialogTexto(enumTextFormat, strTituloSave);
         if (savefileDialogTexto.ShowDialog() == DialogResult.OK)
         {
            strArquivoSalvoComCaminhoId = savefileDialogTexto.FileName;
            CForm.LiberaEAnula(savefileDialogTexto);
         }
         return strArquivoSalvoComCaminhoId;
      }

      /// <summary>
      /// On OK, creates an iTextSharp Document with the given page size and margins and binds a
      /// PdfWriter to the stream from the dialog's OpenFile. The caller must open the document
      /// before adding content and close it to finish the file. On cancel both out values stay null
      /// and the name is empty.
      /// </summary>
      public static string ObtemNomeCompletoArquivoPDF_Save(string strTituloSave, iTextSharp.text.Rectangle pageSize, float marginLeft, float marginRight,
                                                float marginTop, float marginBottom, out Document document, out PdfWriter pdfWriter)
      {
         string strArquivoSalvoComCaminhoId = string.Empty;
         document = null;
         pdfWriter = null;
         SaveFileDialog savefileDialogTexto = CriaSaveFileDialogTexto(EnumTextFormat.pdf, strTituloSave);
         if (savefileDialogTexto.ShowDialog() == DialogResult.OK)
         {
            strArquivoSalvoComCaminhoId = savefileDialogTexto.FileName;
            document = new Document(pageSize, marginLeft, marginRight, marginTop, marginBottom);
            pdfWriter = PdfWriter.GetInstance(document, savefileDialogTexto.OpenFile());
            CForm.LiberaEAnula(savefileDialogTexto);
         }
         return strArquivoSalvoComCaminhoId;
      }

      /// <summary>
      /// Same as the overload above, with A4 pages and margins of 30 points on the left and 20 on
      /// the right, top and bottom.
      /// </summary>
      public static string ObtemNomeCompletoArquivoPDF_Save(string strTituloSave, out Document document, out PdfWriter pdfWriter)
      {
         string strArquivoSalvoComCaminhoId = string.Empty;
         document = null;
         pdfWriter = null;
         SaveFileDialog savefileDialogTexto = CriaSaveFileDialogTexto(EnumTextFormat.pdf, strTituloSave);
         if (savefileDialogTexto.ShowDialog() == DialogResult.OK)
         {
            strArquivoSalvoComCaminhoId = savefileDialogTexto.FileName;
            document = new Document(PageSize.A4, 30f, 20f, 20f, 20f);
            pdfWriter = PdfWriter.GetInstance(document, savefileDialogTexto.OpenFile());
            CForm.LiberaEAnula(savefileDialogTexto);
         }
         return strArquivoSalvoComCaminhoId;
      }

      /// <summary>
      /// Hands back the raw stream opened on the chosen file; the caller owns it and must close it.
      /// It stays null on cancel.
      /// </summary>
      public static string ObtemNomeCompletoArquivoPDF_Save(string strTituloSave, out Stream stream)
      {
         string strArquivoSalvoComCaminhoId = string.Empty;
         stream = null;
         SaveFileDialog savefileDialogTexto = CriaSaveFileDialogTexto(EnumTextFormat.pdf, strTituloSave);
         if (savefileDialogTexto.ShowDialog() == DialogResult.OK)
         {
            strArquivoSalvoComCaminhoId = savefileDialogTexto.FileName;
            stream = savefileDialogTexto.OpenFile();
            CForm.LiberaEAnula(savefileDialogTexto);
         }
         return strArquivoSalvoComCaminhoId;
      }

      /// <summary>
      /// Single-file open with the format's default title fallback and filter index 2; returns
      /// string.Empty on cancel.
      /// </summary>
      public static string ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat enumTextFormat, string strTituloOpen)
      {
         string strArquivoAberto = string.Empty;
         OpenFileDialog openFileDialogTexto = CriaOpenFileDialogTexto(enumTextFormat, strTituloOpen);
         if (openFileDialogTexto.ShowDialog() == DialogResult.OK)
         {
            strArquivoAberto = openFileDialogTexto.FileName;
            CForm.LiberaEAnula(openFileDialogTexto);
         }
         return strArquivoAberto;
      }

      /// <summary>
      /// strExtPadrao is the dialog's DefaultExt, which the Cria method set from the format, not
      /// the extension of the file the user picked.
      /// </summary>
      public static string ObtemNomeCompletoArquivoTexto_Open(EnumTextFormat enumTextFormat, string strTituloOpen,
                                                                        out string strExtPadrao)
      {
         string strArquivoAberto = string.Empty;
         strExtPadrao = string.Empty;
         OpenFileDialog openFileDialogTexto = CriaOpenFileDialogTexto(enumTextFormat, strTituloOpen);
         if (openFileDialogTexto.ShowDialog() == DialogResult.OK)
         {
            strArquivoAberto = openFileDialogTexto.FileName;
            strExtPadrao = openFileDialogTexto.DefaultExt;
            CForm.LiberaEAnula(openFileDialogTexto);
         }
         return strArquivoAberto;
      }

      /// <summary>
      /// Turns on Multiselect through the three-argument Cria overload. Returns null, not an empty
      /// array, when the user cancels.
      /// </summary>
      public static string[] ObtemNomesCompletosArquivosTexto_Open(EnumTextFormat enumTextFormat, string strTituloOpen)
      {
         string[] strsArquivosAbertos = null;
         OpenFileDialog openFileDialogTexto = CriaOpenFileDialogTexto(enumTextFormat, strTituloOpen, true);
         if (openFileDialogTexto.ShowDialog() == DialogResult.OK)
         {
            strsArquivosAbertos = openFileDialogTexto.FileNames;
            CForm.LiberaEAnula(openFileDialogTexto);
         }
         return strsArquivosAbertos;
      }

      /// <summary>
      /// Keeps the input's folder and extension and swaps the base name, so "C:\d\in.bmp" with
      /// "out" gives "C:\d\out.bmp".
      /// </summary>
      public static string ObtemNomeCompletoArquivoSaida(string strNomeCompletoArquivoEntrada, string strNomeBaseSaida)
      {
         string strCaminho, strExtensao;
         strCaminho = ObtemNomeCompletoPastaComBarrasEExtensaoComPonto(strNomeCompletoArquivoEntrada, out strExtensao);
         return strCaminho + strNomeBaseSaida + strExtensao;
      }

      /// <summary>
      /// Folder of the input, with its trailing separator, followed directly by the new base name;
      /// no extension is added.
      /// </summary>
      public static string ObtemNomeArquivoSaidaSemExtensao(string strNomeCompletoArquivoEntrada, string strNomeBaseArquivoSaidaSemExtensao)
      {
         string strCaminho = ObtemNomeCompletoPastaComBarras(strNomeCompletoArquivoEntrada);
         return strCaminho + strNomeBaseArquivoSaidaSemExtensao;
      }
      /// <summary>
      /// Swaps only the extension and returns the name both as a full path and, through the out
      /// parameter, without the folder.
      /// </summary>
      public static string ObtemNomeCompletoArquivoSaida_TrocaExtensao(string strNomeCompletoArquivoEntrada, EnumTextFormat
                                               enumTextFormatExtensaoSaida, out string strNomeBaseComExtensaoSaida)
      {
         strNomeBaseComExtensaoSaida = Path.GetFileNameWithoutExtension(strNomeCompletoArquivoEntrada) + CStringMistas.strPonto + CForm.dicFormatoTexto[enumTextFormatExtensaoSaida];

         string strFullPathComBarras = Path.GetDirectoryName(strNomeCompletoArquivoEntrada);
         char chSepDir = Path.DirectorySeparatorChar;   //ou,'\' pq Windows é burro...
         return strFullPathComBarras + chSepDir + strNomeBaseComExtensaoSaida;
      }

      /// <summary>
      /// Numbers the outputs 1 to N, formatting each number with the pattern StrDnMax builds from
      /// N, and reuses the input's extension, dot included. N = 0 gives an empty array and a
      /// negative N fails at the array allocation.
      /// </summary>
      public static string[] ObtemNomesCompletosArquivosSaida(int NArquivosSaida, string strNomeCompletoArquivoEntrada,
                                                         string strNomeBaseArquivoSaidaSemExtensao)
      {
         string[] strsNomesCompletosSaida = new string[NArquivosSaida];
         string strNomeArquivoSaidaSemExtensao = ObtemNomeArquivoSaidaSemExtensao(strNomeCompletoArquivoEntrada, strNomeBaseArquivoSaidaSemExtensao);
         string strExtensaoEntradaComPonto = Path.GetExtension(strNomeCompletoArquivoEntrada);
         string s = CStringMistas.StrDnMax(NArquivosSaida);

         for (int n = 0; n < NArquivosSaida; n++)
            strsNomesCompletosSaida[n] = strNomeArquivoSaidaSemExtensao + (n + 1).ToString(s) + strExtensaoEntradaComPonto;
         return strsNomesCompletosSaida;
      }

      /// <summary>
      /// Same numbering as the overload above, but the caller supplies the extension, which must
      /// include its dot.
      /// </summary>
      public static string[] ObtemNomesCompletosArquivosSaida(int NArquivosSaida, string strNomeCompletoArquivoEntrada,
                                            string strNomeBaseArquivoSaidaSemExtensao, string strExtensaoSaidaComPonto)
      {
         string[] strsNomesCompletosSaida = new string[NArquivosSaida];
         string strNomeArquivoSaidaSemExtensao = ObtemNomeArquivoSaidaSemExtensao(strNomeCompletoArquivoEntrada,
                                                                                    strNomeBaseArquivoSaidaSemExtensao);
         string s = CStringMistas.StrDnMax(NArquivosSaida);
         for (int n = 0; n < NArquivosSaida; n++)
            strsNomesCompletosSaida[n] = strNomeArquivoSaidaSemExtensao + (n + 1).ToString(s) + strExtensaoSaidaComPonto;
         return strsNomesCompletosSaida;
      }

      /// <summary>
      /// Lists every file in the selected file's folder that matches its extension pattern, the
      /// selected file included.
      /// </summary>
      public static string[]
          ObtemNomesCompletosArquivosComMesmaExtensaoDoSelecionado(string strNomeCompletoArquivoSelecionado)
      {
         string strCaminhoComBarrasEAsteriscoEPonto;
         string strExtensaoComPonto; //do tipo "*.png"
         strCaminhoComBarrasEAsteriscoEPonto = ObtemNomeCompletoPastaEExtensaoComAsteriscoEPonto(
             strNomeCompletoArquivoSelecionado, out strExtensaoComPonto);
         return Directory.GetFiles(strCaminhoComBarrasEAsteriscoEPonto, strExtensaoComPonto);
      }

      /// <summary>
      /// Adds the selected file's extension without the dot as an out value, taken from the same
      /// name used for the search.
      /// </summary>
      public static string[] ObtemNomesCompletosArquivosComMesmaExtensaoDoSelecionado(
                                           string strNomeCompletoArquivoSelecionado, out string strExtensaoSemPonto)
      {
         string[] strsNomesArquivosComMesmaExtensaoDoSelecionado =
            ObtemNomesCompletosArquivosComMesmaExtensaoDoSelecionado(strNomeCompletoArquivoSelecionado);
         strExtensaoSemPonto = CStringMistas.StrExtensaoSemPonto(strNomeCompletoArquivoSelecionado);
         return strsNomesArquivosComMesmaExtensaoDoSelecionado;
      }

      /// <summary>
      /// The trailing separator lets callers append a file name directly, as
      /// ObtemNomeCompletoArquivoSaida does.
      /// </summary>
      public static string ObtemNomeCompletoPastaComBarras(string strNomeCompletoArquivoEntrada)
      {
         return Path.GetDirectoryName(strNomeCompletoArquivoEntrada) + Path.DirectorySeparatorChar;
      }

      public static string ObtemNomeCompletoPastaComBarras(string strNomeCompletoArquivoEntrada, out string strExtensaoComPonto)
      {
         strExtensaoComPonto = CStringMistas.StrExtensaoComPonto(strNomeCompletoArquivoEntrada);
         return ObtemNomeCompletoPastaComBarras(strNomeCompletoArquivoEntrada);
      }

      /// <summary>
      /// Unlike the ComBarras variants, this returns the folder without a trailing separator, which
      /// is the form Directory.GetFiles takes in the method that uses it.
      /// </summary>
      public static string ObtemNomeCompletoPastaEExtensaoComAsteriscoEPonto(string strNomeCompletoArquivoEntrada,
                                                                       out string strExtensaoComAsteriscoEPonto)
      {
         strExtensaoComAsteriscoEPonto = CStringMistas.StrExtensaoComAsteriscoEPonto(strNomeCompletoArquivoEntrada);
         return Path.GetDirectoryName(strNomeCompletoArquivoEntrada);
      }

      /// <summary>
      /// Folder without a trailing separator; the extension comes from Path.GetExtension and keeps
      /// its dot.
      /// </summary>
      public static string ObtemNomeCompletoPastaEExtensaoComPonto(string strNomeCompletoArquivoEntrada,
                                                                       out string strExtensaoComPonto)
      {
         strExtensaoComPonto = Path.GetExtension(strNomeCompletoArquivoEntrada);
         return Path.GetDirectoryName(strNomeCompletoArquivoEntrada);
      }

      public static string ObtemNomeCompletoPastaComBarrasEExtensaoComPonto(string strNomeCompletoArquivoEntrada, out string strExtensaoComPonto)
      {
         strExtensaoComPonto = Path.GetExtension(strNomeCompletoArquivoEntrada);
         return ObtemNomeCompletoPastaComBarras(strNomeCompletoArquivoEntrada);
      }

      /// <summary>
      /// Creates the subfolder next to the input file. Directory.CreateDirectory does nothing if it
      /// already exists, and Path.Combine does not double the separator the folder already ends
      /// with. The returned path ends with a separator.
      /// </summary>
      public static string ObtemNomeCompletoNovaPastaComBarrasEExtensaoComPonto(string strNomeCompletoArquivoEntrada,
                                                               string strNomeNovaPasta, out string strExtensaoComPonto)
      {
         string strFullPathComBarras = ObtemNomeCompletoPastaComBarrasEExtensaoComPonto(strNomeCompletoArquivoEntrada,
                                                                                               out strExtensaoComPonto);
         string strNovoFullPathComBarras = Path.Combine(strFullPathComBarras, strNomeNovaPasta);
         Directory.CreateDirectory(strNovoFullPathComBarras);
         return strNovoFullPathComBarras + Path.DirectorySeparatorChar;
      }

      /// <summary>
      /// Folder with a trailing separator plus the wildcard extension pattern, kept in separate
      /// outputs.
      /// </summary>
      public static string ObtemNomeCompletoPastaComBarrasEExtensaoComAsteriscoEPonto(string strNomeCompletoArquivoEntrada, out string strExtensaoComAsteriscoEPonto)
      {
         strExtensaoComAsteriscoEPonto = CStringMistas.StrExtensaoComAsteriscoEPonto(strNomeCompletoArquivoEntrada);
         return ObtemNomeCompletoPastaComBarras(strNomeCompletoArquivoEntrada);
      }

      /// <summary>
      /// An empty title falls back to a message built from the format name; a null title throws on
      /// Equals. WinForms FilterIndex is 1-based, so the index selects an entry counting from 1 in
      /// the list that STRFiltroDLG_Texto builds.
      /// </summary>
      public static OpenFileDialog CriaOpenFileDialogTexto(EnumTextFormat enumFormatoTexto, string strTituloDlg, int indiceFiltro, bool bSelecaoMultiplosArquivos)
      {
         OpenFileDialog openFileDialogTexto = new OpenFileDialog();
         string strFormatoTexto = CForm.dicFormatoTexto[enumFormatoTexto];
         openFileDialogTexto.Title = strTituloDlg.Equals(string.Empty) ?
                                      string.Format("Abrir Arquivo de Texto do Tipo {0}", strFormatoTexto) :
                                      strTituloDlg;
         openFileDialogTexto.DefaultExt = "." + strFormatoTexto;
         openFileDialogTexto.Filter = CForm.STRFiltroDLG_Texto(enumFormatoTexto);
         openFileDialogTexto.FilterIndex = indiceFiltro;
         openFileDialogTexto.Multiselect = bSelecaoMultiplosArquivos;
         return openFileDialogTexto;
      }
      /// <summary>
      /// Same as the four-argument overload, but with the filter index fixed at 2.
      /// </summary>
      public static OpenFileDialog CriaOpenFileDialogTexto(EnumTextFormat enumFormatoTexto, string strTituloDlg, bool bSelecaoMultiplosArquivos)
      {
         OpenFileDialog openFileDialogTexto = new OpenFileDialog();
         string strFormatoTexto = CForm.dicFormatoTexto[enumFormatoTexto];
         openFileDialogTexto.Title = strTituloDlg.Equals(string.Empty) ?
                                      string.Format("Abrir Arquivo de Texto do Tipo {0}", strFormatoTexto) :
                                      strTituloDlg;
         openFileDialogTexto.DefaultExt = "." + strFormatoTexto;
         openFileDialogTexto.Filter = CForm.STRFiltroDLG_Texto(enumFormatoTexto);
         openFileDialogTexto.FilterIndex = 2;
         openFileDialogTexto.Multiselect = bSelecaoMultiplosArquivos;
         return openFileDialogTexto;
      }

      /// <summary>
      /// Shorthand overloads: both select filter index 2 and a single file; this one also uses the
      /// default title.
      /// </summary>
      public static OpenFileDialog CriaOpenFileDialogTexto(EnumTextFormat enumFormatoTexto)
      {
         return CriaOpenFileDialogTexto(enumFormatoTexto, string.Empty, 2, false);
      }

      public static OpenFileDialog CriaOpenFileDialogTexto(EnumTextFormat enumFormatoTexto, string strTituloDlg)
      {
         return CriaOpenFileDialogTexto(enumFormatoTexto, strTituloDlg, 2, false);
      }

      /// <summary>
      /// Uses a fixed title and preselects the second filter entry, as the open dialogs do.
      /// </summary>
      public static SaveFileDialog CriaSaveFileDialogTexto(EnumTextFormat enumFormatoTexto)
      {
         SaveFileDialog saveFileDialogTexto = new SaveFileDialog
         {
            Title = "Salvar Arquivo de Texto Como...",
            DefaultExt = "." + CForm.dicFormatoTexto[enumFormatoTexto],
            Filter = CForm.STRFiltroDLG_Texto(enumFormatoTexto),
            FilterIndex = 2
         };
         return saveFileDialogTexto;
      }

      /// <summary>
      /// The title is always replaced, even by an empty string; this overload has no fallback like
      /// the open dialog's.
      /// </summary>
      public static SaveFileDialog CriaSaveFileDialogTexto(EnumTextFormat enumFormatoTexto, string strTituloDlg)
      {
         SaveFileDialog saveFileDialogTexto = CriaSaveFileDialogTexto(enumFormatoTexto);
         saveFileDialogTexto.Title = strTituloDlg;
         return saveFileDialogTexto;
      }

      /// <summary>
      /// Counts elements that contain the text at least once, not total matches, so "abab" searched
      /// for "ab" adds 1.
      /// </summary>
      public static int StrContaOcorrencia(CListString listaString, string strProcurada)
      {
         int cont = 0;
         for (int i = 0; i < listaString.Count; i++)
            if (listaString[i].Contains(strProcurada))
               cont++;
         return cont;
      }

      /// <summary>
      /// Removes the first occurrence of strSubtraida. Take "abcXYdef" minus "XY": the index is 3,
      /// strAntes is "abc", str2 is "abcXY", and the remaining "def" is appended, giving "abcdef".
      /// When the text is absent, the exception is caught, its message is shown in a MessageBox,
      /// and null is returned.
      /// </summary>
      public static string StrSubtracao(string strCompleta, string strSubtraida)
      {
         string str = null;
         try
         {
            if (!strCompleta.Contains(strSubtraida))
               throw new Exception("A string subtraída não está contida na string completa!");
            int indiceIniSubtracao = strCompleta.IndexOf(strSubtraida);
            string strAntes = indiceIniSubtracao > 0 ? strCompleta.Substring(0, indiceIniSubtracao) : "";
            string str2 = strAntes + strSubtraida;
            str = str2.Equals(strCompleta) ? strAntes : strAntes + strCompleta.Substring(str2.Length, strCompleta.Length - str2.Length);
         } catch (Exception ex)
         {
            MessageBox.Show(ex.Message);
         }
         return str;
      }

      /// <summary>
      /// Concatenates the items with no separator, starting from element 0.
      /// </summary>
      public static string ToString(CListString listStrEntrada)
      {
         string strSaida = listStrEntrada[0];
         for (var i = 1; i < listStrEntrada.Count; i++)
            strSaida += listStrEntrada[i];
         return strSaida;
      }

      public static string ToString_Fn(TextBox textBoxNumerica, string strFormatoFn)
      {
         return CStringMistas.ToString_Fn(textBoxNumerica.Text, strFormatoFn);
      }
      /// <summary>
      /// Runs of spaces are collapsed before splitting, so empty words do not shift positions.
      /// First and last always exist because Split returns at least one element. The middle
      /// positions give string.Empty when there are too few words; for "a b c", Antipenultima gives
      /// "a".
      /// </summary>
      public static string ToString(string strEntrada, EnumPosicao0Array enumPosicao0Palavra, char c)
      {
         string[] strs = CStringMistas.StrComApenasUmEspaco(strEntrada).Split(c);
         int nPalavras = strs.Length;
         string strSaida = string.Empty;

         if (enumPosicao0Palavra == EnumPosicao0Array.Primeira) strSaida = strs[0];
         else if (enumPosicao0Palavra == EnumPosicao0Array.Ultima) strSaida = strs[nPalavras - 1];
         else
         {
            if (enumPosicao0Palavra == EnumPosicao0Array.Segunda && nPalavras >= 2) strSaida = strs[1];
            else if (enumPosicao0Palavra == EnumPosicao0Array.Terceira && nPalavras >= 3) strSaida = strs[2];
            else if (enumPosicao0Palavra == EnumPosicao0Array.Antipenultima && nPalavras >= 3) strSaida = strs[nPalavras - 3];
            else if (enumPosicao0Palavra == EnumPosicao0Array.Penultima && nPalavras >= 2) strSaida = strs[nPalavras - 2];
         }
         return strSaida;
      }

      /// <summary>
      /// Joins with no separator; an empty array throws IndexOutOfRangeException at index 0.
      /// </summary>
      public static string ToString(string[] strsEntrada)
      {
         string strSaida = strsEntrada[0];
         for (var i = 1; i < strsEntrada.Length; i++)
            strSaida += strsEntrada[i];

         return strSaida;
      }

      /// <summary>
      /// The terminator goes after every item except the last. When there is only one item it still
      /// gets a trailing terminator, because element 0 always carries one.
      /// </summary>
      public static string ToString(CListString listStrEntrada, string strFimDeLinha)
      {
         string strSaida = listStrEntrada[0] + strFimDeLinha;
         for (var i = 1; i < listStrEntrada.Count; i++)
         {
            strSaida += listStrEntrada[i];
            if (i < listStrEntrada.Count - 1)
               strSaida += strFimDeLinha;
         }
         return strSaida;
      }

      public static string ToString(EnumProjecaoDeImagem enumProj) { return enumProj.ToString(); }
      /// <summary>
      /// X and Y are formatted with the current culture, so c should differ from the culture's
      /// decimal separator.
      /// </summary>
      public static string ToString(System.Windows.Point ptr2d, char c) { return ptr2d.X.ToString() + c + ptr2d.Y.ToString(); }

      /// <summary>
      /// Joins with the separator between items; an empty array throws at index 0.
      /// </summary>
      public static string ToString(string[] strs, string strSeparador)
      {
         string strSaida = strs[0];
         for (int i = 1; i < strs.Length; i++)
            strSaida += string.Format("{0}{1}", strSeparador, strs[i]);
         return strSaida;
      }

      /// <summary>
      /// Returns only the first field obtained by splitting the first entry of fclf on its
      /// separator.
      /// </summary>
      public static string ToString(FormaCLF fclf)
      {
         string[] strs = ToArray1DString(fclf);
         return strs[0];
      }

      /// <summary>
      /// Lowercased names of the built-in ImageFormat instances, with "jpg" and "tif" added before
      /// "jpeg" and "tiff" so both spellings are present.
      /// </summary>
      public static string[] ToArray1DString_ImageFormat()
      {
         return new string[] { ImageFormat.Bmp.ToString().ToLower(), ImageFormat.Emf.ToString().ToLower(), "jpg", ImageFormat.Jpeg.ToString().ToLower(),
                                                              ImageFormat.Png.ToString().ToLower(), "tif", ImageFormat.Tiff.ToString().ToLower(), ImageFormat.Wmf.ToString().ToLower() };
      }

      public static string[] ToArray1DString(FormaCLF fclf)
      {
         return CStringMistas.ToArray1DString(fclf[0], fclf.cSeparador);
      }

      /// <summary>
      /// Formats the X and Y titles of one ChartAxisTitles with the same pattern.
      /// </summary>
      public static string[] ToArray1DString_Format(string strFormato, ChartAxisTitles szs2dFormatadas)
      {
         return CStringMistas.ToArray1DString_Format(strFormato, szs2dFormatadas.ToArray1DString());
      }

      /// <summary>
      /// Formats each ChartAxisTitles into one string, in array order.
      /// </summary>
      public static string[] ToArray1DString_Format(string strFormato, ChartAxisTitles[] vtSzs2dFormatadas)
      {
         string[] strs = new string[vtSzs2dFormatadas.Length];
         for (int i = 0; i < strs.Length; i++)
            strs[i] = vtSzs2dFormatadas[i].ToString_Format(strFormato);
         return strs;
      }

      /// <summary>
      /// The array size comes from the dictionary's Count, but it is filled in the order of the
      /// matching vtEnum array, so the two must list the same entries. A longer array overflows and
      /// a shorter one leaves trailing nulls. Any kind not listed returns null.
      /// </summary>
      public static string[] ToArray1DString(EnumTipoColecaoRadioButton enumEntrada)
      {
         string[] strsResultado = null;
         int iStr = 0;

         if (enumEntrada == EnumTipoColecaoRadioButton.MedidasTendencia)
         {
            strsResultado = new string[CEstatistica.dicionarioEnumMedidasTendencia.Count];
            foreach (var enumStr in CEstatistica.vtEnumMedidasTendencia)
               strsResultado[iStr++] = CEstatistica.dicionarioEnumMedidasTendencia[enumStr];
         } else if (enumEntrada == EnumTipoColecaoRadioButton.FDP)
         {
            strsResultado = new string[CEstatistica.dicionarioEnumFDP.Count];
            foreach (var enumStr in CEstatistica.vtEnumFDP)
               strsResultado[iStr++] = CEstatistica.dicionarioEnumFDP[enumStr];
         } else if (enumEntrada == EnumTipoColecaoRadioButton.FacesVoi)
         {
            strsResultado = new string[CEstatistica.dicionarioEnumFacesParalelepipedo.Count];
            foreach (var enumStr in CEstatistica.vtEnumFacesParalelepipedo)
               strsResultado[iStr++] = CEstatistica.dicionarioEnumFacesParalelepipedo[enumStr];
         } else if (enumEntrada == EnumTipoColecaoRadioButton.NomesDimensoesFantoma)
         {
            strsResultado = new string[CEstatistica.dicionarioEnumNomesDimensoesFantoma.Count];
            foreach (var enumStr in CEstatistica.vtEnumNomesDimensoesFantoma)
               strsResultado[iStr++] = CEstatistica.dicionarioEnumNomesDimensoesFantoma[enumStr];
         }

         return strsResultado;
      }
      /// <summary>
      /// Names come in the order GetEnumValues returns, which is by underlying value, not by
      /// declaration.
      /// </summary>
      public static string[] ToArray1DString_EnumMedidasTendencia()
      {
         Array enumEntrada = typeof(EnumMedidasTendencia).GetEnumValues();
         string[] strsSaida = new string[enumEntrada.Length];
         int kStr = 0;

         foreach (var myEnumMedidasTendencia in (EnumMedidasTendencia[])enumEntrada)
            strsSaida[kStr++] = myEnumMedidasTendencia.ToString();

         return strsSaida;
      }

      /// <summary>
      /// Starts from the description of PassaBaixaIdeal, so a value with no entry in the dictionary
      /// gets that text.
      /// </summary>
      public static string ToString_EnumFiltrosDominioFrequencias(EnumFiltrosDominioFrequencias enumFiltro)
      {
         EnumDescripionDictionary<EnumFiltrosDominioFrequencias>
             dicBilbliotecaRENVOTRA = new EnumDescripionDictionary<EnumFiltrosDominioFrequencias>();
         string strSaida = dicBilbliotecaRENVOTRA[EnumFiltrosDominioFrequencias.PassaBaixaIdeal];
         int iEnum = 1;
         foreach (var enumFiltrosDominioFrequencias in dicBilbliotecaRENVOTRA.Keys)
         {
            if (enumFiltro == enumFiltrosDominioFrequencias)
            {
               strSaida = dicBilbliotecaRENVOTRA[enumFiltrosDominioFrequencias];
               break;
            }
            iEnum++;
         }
         return strSaida;
      }
      /// <summary>
      /// The strings follow the dictionary's key order while the out array follows GetEnumValues.
      /// Callers that pair index i of both arrays rely on those two orders being the same.
      /// </summary>
      public static string[] ToArray1DString_EnumFiltrosDominioFrequencias(out EnumFiltrosDominioFrequencias[] vteFiltrosEspectrais)
      {
         EnumDescripionDictionary<EnumFiltrosDominioFrequencias>
             dicBilbliotecaRENVOTRA = new EnumDescripionDictionary<EnumFiltrosDominioFrequencias>();
         string[] strsSaida = new string[dicBilbliotecaRENVOTRA.Count];
         vteFiltrosEspectrais = (EnumFiltrosDominioFrequencias[])typeof(EnumFiltrosDominioFrequencias).GetEnumValues();
         int kStr = 0;
         foreach (var enumFiltrosDominioFrequencias in dicBilbliotecaRENVOTRA.Keys)
            strsSaida[kStr++] = dicBilbliotecaRENVOTRA[enumFiltrosDominioFrequencias];
         return strsSaida;
      }
      /// <summary>
      /// The wait cursor is set here but not restored; restoring it falls to the caller. The
      /// folder's files matching the selected file's extension are returned sorted with the default
      /// string comparison.
      /// </summary>
      public static string[] ToArray1DStringEntrada(CForm forma, OpenFileDialog dlgOpen)
      {
         forma.Update();
         forma.Cursor = Cursors.WaitCursor;
         string strPath = Path.GetDirectoryName(dlgOpen.FileName); //Caminho da pasta das imagens
         string strExtencao = CStringMistas.StrExtensaoComAsteriscoEPonto(dlgOpen.FileName);//Para pegar apenas as imagens da pasta com a extensão desejada
         string[] vtArquivosDiretorio = Directory.GetFiles(strPath, strExtencao);
         Array.Sort(vtArquivosDiretorio);
         return vtArquivosDiretorio;
      }

      /// <summary>
      /// Each file is loaded as a CBitmap only to compare its width and height with szProcura, so
      /// every candidate image is read from disk.
      /// </summary>
      public static string[] ToArray1DString(string[] strsMesmoNomeBaseImagens, Size szProcura)
      {
         CListString listaNomeImagensComMesmoNomeBase = new CListString();
         CBitmap cbitmap;
         for (int iNomeImagem = 0; iNomeImagem < strsMesmoNomeBaseImagens.Length; iNomeImagem++)
         {//Tem que verificar tmb se as imagens têm a mesma dimensão
            cbitmap = new CBitmap(strsMesmoNomeBaseImagens[iNomeImagem]);
            if (szProcura == cbitmap.Size)
               listaNomeImagensComMesmoNomeBase.Add(strsMesmoNomeBaseImagens[iNomeImagem]);
         }
         return CStringMistas.ToArray1DString(listaNomeImagensComMesmoNomeBase);
      }

      /// <summary>
      /// Only the RadioButtonWF kind is handled; any other kind returns an empty list. A control
      /// that is not a RadioButton gives null from the as cast and throws on .Text.
      /// </summary>
      public static CListString ToListString(System.Windows.Forms.Control.ControlCollection colecaoControles, EnumTipoColecaoControles enumTipoControleDaColecao)
      {
         CListString listStrSaida = new CListString();
         if (enumTipoControleDaColecao == EnumTipoColecaoControles.RadioButtonWF)
         {
            RadioButton radiobutton;
            for (int iControle = 0; iControle < colecaoControles.Count; iControle++)
            {
               radiobutton = colecaoControles[iControle] as RadioButton;
               listStrSaida.Add(radiobutton.Text);
            }
         }
         return listStrSaida;
      }

      /// <summary>
      /// Splits on the single character and wraps the pieces in a CListString.
      /// </summary>
      public static CListString ToListString(string strEntrada, char charSeparador) { return CListString.ToCListString(strEntrada.Split(charSeparador)); }

      public static CListString ToListString(string strNomeArquivoTxtEntrada, string strSeparadorDecimal, Point pti2dDadosNumericos_XMinYMax)
      {
         FileStream fileStreamArquivoEntrada = new FileStream(strNomeArquivoTxtEntrada, FileMode.Open, FileAccess.Read);
         StreamReader streamReaderEntrada = new StreamReader(fileStreamArquivoEntrada);
         CListString listStrConteudoArquivoTxtEntrada = new CListString();
         int iLinha = 0;
         while (true)
         {
            string Linha;
            Linha = streamReaderEntrada.ReadLine();
            if (Linha != null)
            {
               if (iLinha >= pti2dDadosNumericos_XMinYMax.X && iLinha <= pti2dDadosNumericos_XMinYMax.Y)
                  Linha = Linha.Replace(CStringMistas.strPonto, strSeparadorDecimal);
               listStrConteudoArquivoTxtEntrada.Add(Linha);
               iLinha++;
            } else
               break;
         }
         // The reader is closed first and then the underlying file stream, both only after the
         // loop reaches end of file.
         streamReaderEntrada.Close();
         fileStreamArquivoEntrada.Close();

         return listStrConteudoArquivoTxtEntrada;
      }
   }
}
