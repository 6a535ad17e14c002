using System;
using System.IO;                    // Path
using System.Windows.Forms;         // Form, OpenFileDialog
using System.Windows.Media.Media3D; // Point3D
using System.Drawing;               // Size, Bitmap

namespace QualaLor
{
    public partial class CIO
    {


        #region Métodos/Funções de Cria_Salva

        /// <summary>
        /// Abre a imagem BMP selecionada e a salva/visualiza em TrueColor.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="dlgOpenBMP">Dialog para abertura do arquivo BMP</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma, System.Windows.Forms.OpenFileDialog dlgOpenBMP)
        {
            string strMensagemFormaOriginal = forma.Text;
            // The bitmap loaded here is the one shown and saved. No processing step is applied.
            System.Drawing.Bitmap oBmp = CPID.ToBitmapEntrada(forma, dlgOpenBMP);
            LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, dlgOpenBMP);
            // No end message is passed, so the default text of SalvaVisualizaImagemTrueColor is
            // used.
            SalvaVisualizaImagemTrueColor(forma.Icon, oBmp, System.Windows.Forms.FormStartPosition.CenterScreen);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2 )


        /// <summary>
        /// Para usar junto ao método/função fpBmpToSgi_Cfantoma.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="dlgOpenSGI">Dialog para abertura do arquivo com extensão strSgiPesquisa que será convertido em BMP</param>
        /// <param name="fd"></param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma, string strInicio, string strFim, System.Windows.Forms.OpenFileDialog dlgOpenSGI, fdToBmp_Sgi fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            CFantoma CFSgiDentro = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);
            // fd receives the loaded volume. The volume is released only after fd returns, so fd
            // must not keep it.
            System.Drawing.Bitmap oBMPSaida = fd(CFSgiDentro);
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, CFSgiDentro);
            SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen, strFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4 )             CONFERIDO EM 04.06.2017


        /// <summary>
        /// Para usar junto ao método/função fpBmpToSgi_Cfantoma.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="dlgOpenBMP">Dialog para abertura do arquivo BMP que será convertido em SGI</param>
        /// <param name="fd">Função do tipo Bitmap fd(string[] arrBmp) que será acionada após a abertura dos arquivos</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma, string strInicio, string strFim, System.Windows.Forms.OpenFileDialog dlgOpenBMP, fdToBmp_Array1DStr fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            // The caption is set and the window refreshed before fd runs, so the wait message
            // shows during the processing.
            forma.Text = strInicio;
            CControles.AtualizaJanelaEFixaCursorEspera(forma);           // Atualiza a janela e fixa o cursor como mensagem de espera
            // fd gets the raw list of selected names and opens the files itself. No bitmap is
            // loaded here.
            System.Drawing.Bitmap oBMPSaida = fd(dlgOpenBMP.FileNames);
            LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, dlgOpenBMP);
            CIO.SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen, strFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4 )


        /// <summary>
        /// Para usar junto ao método/função fpPlh_CFantomaToBmp.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="plh">Planilha a ser aplicada em CFantoma.MultBit(CFantoma, Planilha) dentro do método/função fd</param>
        /// <param name="dlgOpenSGI">Dialog para abertura do arquivo SGI que será processado na função fpBmp_CFantomaPlh</param>
        /// <param name="fd">Função do tipo Bitmap fd(Planilha plh, CFantoma CFSgiDentro)</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma, string strInicio, string strFim, Planilha plh, System.Windows.Forms.OpenFileDialog dlgOpenSGI, fdToBmp_PlhSgi fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            CFantoma CFSgiDentro = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);
            System.Drawing.Bitmap oBMPSaida = fd(plh, CFSgiDentro);
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, CFSgiDentro);
            SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen, strFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5 )          CONFERIDO EM 04.06.2017


        /// <summary>
        /// Para usar junto ao método/função fp_Fclf_CFantomaToBmp
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="fclf">Formato de OxOyOz que será aplicado em CFantoma.MultBit(CFantoma, FormaCLF) do método/função fd</param>
        /// <param name="dlgOpenSGI">Diálogo para abertura do arquivo SGI que será processado na função fp_Fclf_CFantomaToBmp</param>
        /// <param name="fd">Função local fd(FormaCLF fclf, CFantoma CFSgiDentro) para acionar fp_Fclf_CFantomaToBmp</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma, string strInicio, string strFim, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpenSGI, fdToBmp_FclfSgi fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            CFantoma CFSgiDentro = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);
            System.Drawing.Bitmap oBMPSaida = fd(fclf, CFSgiDentro);
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, CFSgiDentro);
            SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen, strFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5_FP6 FP5, FP7 FP7 )  CONFORME 04.06.2017


        /// <summary>
        /// Para usar junto ao método/função fp_Bool_Plh_MaxCalBmp(bool bool, Planilha plh, Bitmap oBmpEntrada)
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="boolvalor">Valor booleano para acionar fp_Bool_Plh_MaxCalBmp</param>
        /// <param name="plh">Planilha a ser aplicada em fp_Bool_Plh_MaxCalBmp(bool bool, Planilha plh, Bitmap oBmpEntrada)</param>
        /// <param name="dlgOpenBMP">Dialog para abertura do arquivo BMP que será processado na função fp_Bool_Plh_MaxCalBmp</param>
        /// <param name="fd">Função do tipo Bitamp fd(bool boolValor, Planilha plh, Bitmap oBmpEntrada) que será acionada ao longo deste método/função</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma,
                                                                     string strInicio, string strFim,
                                                                     bool boolvalor, Planilha plh,
                                                                     System.Windows.Forms.OpenFileDialog dlgOpenBMP,
                                                                     fdToBmp_BoolPlhBmp fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            // The format is taken from the selected file before loading, so the result is saved in
            // the same format as the input.
            EnumImageFormat enumFormato = ToEnumImageFormat(ToImageFormat(dlgOpenBMP));
            // The loader sets the caption to strInicio, which is why the original caption is saved
            // first.
            System.Drawing.Bitmap oBMPDentro = CPID.ToBitmapEntrada(forma, dlgOpenBMP, strInicio);
            System.Drawing.Bitmap oBMPSaida = fd(boolvalor, plh, oBMPDentro);
            // The input bitmap is released only after fd has finished with it. The output bitmap
            // is a separate object handed on for display.
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, oBMPDentro);
            SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen, enumFormato, strFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5, FP6 FP6, FP7 FP7 )        CONFERIDO EM 28.02.2016


        /// <summary>
        /// Para usar junto ao método/função fpPlh_Open_BMP.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="plh">Planilha a ser aplicada em fp_Bool_Plh_MaxCalBmp(bool bool, Planilha plh, Bitmap oBmpEntrada)</param>
        /// <param name="dlgOpenBMP">Dialog para abertura do arquivo BMP que será processado na função fp_Bool_Plh_MaxCalBmp</param>
        /// <param name="fd">Função do tipo void fd(Form forma, Planilha plh, OpenFileDialog dlgOpen) que será acionada ao longo deste método</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma,
                                                                     string strInicio, string strFim,
                                                                     Planilha plh,
                                                                     System.Windows.Forms.OpenFileDialog dlgOpenBMP,
                                                                     fdToVoid_FormPlhOpen fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            forma.Text = strInicio;
            // fd loads, processes and saves by itself. Nothing is shown here, and the user is only
            // asked whether to close.
            fd(forma, plh, dlgOpenBMP);
            LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, dlgOpenBMP);
            CControles.FechaAplicativoWF(strFim, CControles.strMensagemBoxFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5, FP6 FP6, FP7 FP7 )        CONFERIDO EM 28.02.2016


        /// <summary>
        /// Para usar junto ao método/função fp_Plh_CFantomaToBmp.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="plh">Planilha a ser aplicada em fp_Plh_CFantomaToBmp(Planilha plh, CFantoma CFSgiDentro)</param>
        /// <param name="dlgOpenBMP">Dialog para abertura do arquivo BMP que será processado na função fp_Plh_CFantomaToBmp</param>
        /// <param name="fd">Função do tipo Bitmap fd(Planilha plh, Bitmap oBMPDentro)  que será acionada ao longo deste método/função</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma, string strInicio, string strFim, Planilha plh, System.Windows.Forms.OpenFileDialog dlgOpenBMP, fdToBmp_PlhBmp fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            System.Drawing.Bitmap oBMPDentro = CPID.ToBitmapEntrada(forma, dlgOpenBMP, strInicio);
            System.Drawing.Bitmap oBMPSaida = fd(plh, oBMPDentro);
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, oBMPDentro);
            SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen, strFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5, FP6 FP6 )      CONFERIDO EM 28.02.2016


        /// <summary>
        /// Para usar junto ao método/função fpBmp_CFantoma.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="dlgOpenBMP">Dialog para abertura do arquivo BMP que será processado na função fd</param>
        /// <param name="fd">Função do tipo Bitmap fd(Bitmap oBMPDentro)  que será acionada ao longo deste método/função</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma, string strInicio, string strFim, System.Windows.Forms.OpenFileDialog dlgOpenBMP, fdToBmp_Bmp fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            System.Drawing.Bitmap oBMPDentro = CPID.ToBitmapEntrada(forma, dlgOpenBMP, strInicio);
            System.Drawing.Bitmap oBMPSaida = fd(oBMPDentro);
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, oBMPDentro);
            SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen, strFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5 )        CONFERIDO EM 28.02.2016


        /// <summary>
        /// Para usar junto ao método/função fp_BmpToGrayBmp.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="dlgOpenBMP">Dialog para abertura do arquivo BMP que será processado na função fd</param>
        /// <param name="fd">Função do tipo Bitmap fd(Form forma, Bitmap oBMPDentro)  que será acionada ao longo deste método/função</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma, string strInicio, string strFim, System.Windows.Forms.OpenFileDialog dlgOpenBMP, fdToBmp_FormBmp fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            System.Drawing.Bitmap oBMPDentro = CPID.ToBitmapEntrada(forma, dlgOpenBMP, strInicio);
            System.Drawing.Bitmap oBMPSaida = fd(forma, oBMPDentro);
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, oBMPDentro);
            SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen, strFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5 )        CONFERIDO EM 04.06.2017


        /// <summary>
        /// Para usar junto ao método/função fp_Fclf_BmpToGrayBmp.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="fclf">FormaCLF que conterá os valores OxOyOz que serão aplicados em cada imagem BMP do método fd</param>
        /// <param name="dlgOpenBMP">Dialog para abertura do arquivo BMP que será processado na função fp_Fclf_BmpToGrayBmp</param>
        /// <param name="fd">Função do tipo Bitmap fd(Form forma, FormaCLF fclf, Bitmap oBMPDentro)  que será acionada ao longo deste método/função</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma, string strInicio, string strFim, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpenBMP, fdToBmp_FormFclfBmp fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            System.Drawing.Bitmap oBMPDentro = CPID.ToBitmapEntrada(forma, dlgOpenBMP, strInicio);
            System.Drawing.Bitmap oBMPSaida = fd(forma, fclf, oBMPDentro);
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, oBMPDentro);
            SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen, strFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5, FP6 FP6 )        CONFERIDO EM 04.06.2017


        /// <summary>
        /// Abre os arquivos selecionados e aciona fde, que aplicará fdi1 e fdi2 sobre as imagens.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="dlgOpenBMP">Dialog para abertura dos arquivos BMP que serão processados</param>
        /// <param name="fde">Função externa que receberá o dialog e as funções internas</param>
        /// <param name="fdi1">Função interna do tipo Bitmap[] fd(Bitmap oBMPEntrada)</param>
        /// <param name="fdi2">Função interna que salvará as imagens geradas</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma, string strInicio, string strFim,
                                                                     System.Windows.Forms.OpenFileDialog dlgOpenBMP,
                                                                     fdToVoid_Open_FDARRAY1DBMP fde, fdToArray1DBmp_Bmp fdi1, fdToVoid_2StrArray1DBmp fdi2)
        {
            string strMensagemFormaOriginal = forma.Text;
            // The wait cursor and strInicio stay in place for the whole of fde. fde receives fdi1
            // to process each image and fdi2 to save the results.
            CControles.AtualizaJanelaEFixaCursorEspera(forma, strInicio);
            fde(dlgOpenBMP, fdi1, fdi2);
            // Only the caption and cursor are restored. The dialog is not released in this
            // overload.
            CControles.RestabeleceLegendaCursorPadroes(forma, strMensagemFormaOriginal);
            CControles.FechaAplicativoWF(strFim, CControles.strMensagemBoxFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5, FP6 FP6, FP7 FP7 )


        /// <summary>
        /// Abre os arquivos selecionados e aciona fde com a FormaCLF, que aplicará fdi1 e fdi2 sobre as imagens.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="fclf">FormaCLF que conterá os valores OxOyOz</param>
        /// <param name="dlgOpenBMP">Dialog para abertura dos arquivos BMP que serão processados</param>
        /// <param name="fde">Função externa que receberá a FormaCLF, o dialog e as funções internas</param>
        /// <param name="fdi1">Função interna do tipo Bitmap[] fd(FormaCLF fclf, Bitmap oBMPEntrada)</param>
        /// <param name="fdi2">Função interna que salvará as imagens geradas</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma, string strInicio, string strFim, FormaCLF fclf,
                                                                     System.Windows.Forms.OpenFileDialog dlgOpenBMP,
                                                                     fdToVoid_FclfOpen_FDARRAY1DBMP fde, fdToArray1DBmp_FclfBmp fdi1, fdToVoid_2StrArray1DBmp fdi2)
        {
            string strMensagemFormaOriginal = forma.Text;
            CControles.AtualizaJanelaEFixaCursorEspera(forma, strInicio);
            // Same as the overload without fclf, except that fclf is passed on to fde.
            fde(fclf, dlgOpenBMP, fdi1, fdi2);
            CControles.RestabeleceLegendaCursorPadroes(forma, strMensagemFormaOriginal);
            CControles.FechaAplicativoWF(strFim, CControles.strMensagemBoxFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5, FP6 FP6, FP7 FP7, FP8 FP8 )


        /// <summary>
        /// Para usar junto às funções de reamostragem de imagem.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="enumReamostragem">Tipo de reamostragem que será aplicado na imagem</param>
        /// <param name="fclf">FormaCLF que conterá os valores que serão aplicados na imagem BMP do método fd</param>
        /// <param name="dlgOpenBMP">Dialog para abertura do arquivo BMP que será processado na função fd</param>
        /// <param name="fd">Função do tipo Bitmap fd(EnumTipoReamostragem enumReamostragem, FormaCLF fclf, Bitmap oBMPEntrada)</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma, EnumTipoReamostragem enumReamostragem, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpenBMP, fdToBmp_EnumFclfBmp fd)
        {
            // Here the caption is read after loading, so the text restored later is whatever the
            // loader left in place.
            System.Drawing.Bitmap oBMPEntrada = CPID.ToBitmapEntrada(forma, dlgOpenBMP);
            string strMensagemFormaOriginal = forma.Text;
            System.Drawing.Bitmap oBMPSaida = fd(enumReamostragem, fclf, oBMPEntrada);
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, oBMPEntrada);
            SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5 )


        /// <summary>
        /// Para usar junto às funções de projeção de imagem de um CFantoma.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="enumProjecaoCorFundo">Tipo de projeção e cor de fundo</param>
        /// <param name="fclf">FormaCLF que conterá os valores que serão aplicados no método fd</param>
        /// <param name="vetor">VetorDados que será aplicado no método fd</param>
        /// <param name="dlgOpenSGI">Dialog para abertura do arquivo SGI que será processado na função fd</param>
        /// <param name="fd">Função do tipo Bitmap fd(EnumProjecaoDeImagem enumProjecaoCorFundo, FormaCLF fclf, VetorDados vetor, CFantoma CFSgiDentro)</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma, string strInicio, string strFim,
                                                                     EnumProjecaoDeImagem enumProjecaoCorFundo, FormaCLF fclf, VetorDados vetor,
                                                                     System.Windows.Forms.OpenFileDialog dlgOpenSGI,
                                                                     fdToBmp_EnumFclfVDSgi fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            CFantoma CFSgiDentro = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);
            System.Drawing.Bitmap oBMPSaida = fd(enumProjecaoCorFundo, fclf, vetor, CFSgiDentro);
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, CFSgiDentro);
            SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen, strFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5, FP6 FP6, FP7 FP7, FP8 FP8 )


        /// <summary>
        /// Para usar com duas imagens BMP, aplicando fd1 sobre as duas e fd2 sobre o resultado.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="dlgOpenBMP1">Dialog para abertura do primeiro arquivo BMP</param>
        /// <param name="dlgOpenBMP2">Dialog para abertura do segundo arquivo BMP</param>
        /// <param name="fd1">Função do tipo Bitmap fd(Bitmap oBMP1, Bitmap oBMP2)</param>
        /// <param name="fd2">Função do tipo Bitmap fd(Bitmap oBMP) aplicada ao resultado de fd1</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma, string strInicio,
                                                                     System.Windows.Forms.OpenFileDialog dlgOpenBMP1, System.Windows.Forms.OpenFileDialog dlgOpenBMP2,
                                                                     fdToBmp_2Bmp fd1, fdToBmp_Bmp fd2)
        {
            string strMensagemFormaOriginal = forma.Text;
            System.Drawing.Bitmap oBMPEntrada1 = CPID.ToBitmapEntrada(forma, dlgOpenBMP1, strInicio);
            // The second image is loaded without changing the caption. Both inputs stay alive
            // until fd1 and fd2 have run.
            System.Drawing.Bitmap oBMPEntrada2 = CPID.ToBitmap_DLGBMP(dlgOpenBMP2);
            System.Drawing.Bitmap oBMPSaida = fd1(oBMPEntrada1, oBMPEntrada2);
            // fd2 works on the result of fd1, and only its output is shown.
            oBMPSaida = fd2(oBMPSaida);
            // Both inputs are released together after processing.
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, oBMPEntrada1, oBMPEntrada2);
            SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5, FP6 FP6 )


        /// <summary>
        /// Para usar com duas imagens BMP processadas pela função fd.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="dlgOpenBMP1">Dialog para abertura do primeiro arquivo BMP</param>
        /// <param name="dlgOpenBMP2">Dialog para abertura do segundo arquivo BMP</param>
        /// <param name="fd">Função do tipo Bitmap fd(Bitmap oBMP1, Bitmap oBMP2)</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma, string strInicio, string strFim,
                                                                     System.Windows.Forms.OpenFileDialog dlgOpenBMP1, System.Windows.Forms.OpenFileDialog dlgOpenBMP2,
                                                                     fdToBmp_2Bmp fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            System.Drawing.Bitmap oBMPEntrada1 = CPID.ToBitmapEntrada(forma, dlgOpenBMP1, strInicio);
            System.Drawing.Bitmap oBMPEntrada2 = CPID.ToBitmap_DLGBMP(dlgOpenBMP2);
            // Both inputs are passed in the order of the dialogs. fd decides how they are
            // combined.
            System.Drawing.Bitmap oBMPSaida = fd(oBMPEntrada1, oBMPEntrada2);
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, oBMPEntrada1, oBMPEntrada2);
            SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen, strFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5, FP6 FP6 )


        /// <summary>
        /// Para usar com duas imagens BMP e uma FormaCLF processadas pela função fd.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="fclf">FormaCLF que conterá os valores que serão aplicados no método fd</param>
        /// <param name="dlgOpenBMP1">Dialog para abertura do primeiro arquivo BMP</param>
        /// <param name="dlgOpenBMP2">Dialog para abertura do segundo arquivo BMP</param>
        /// <param name="fd">Função do tipo Bitmap fd(FormaCLF fclf, Bitmap oBMP1, Bitmap oBMP2)</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma, FormaCLF fclf,
                                                                     System.Windows.Forms.OpenFileDialog dlgOpenBMP1, System.Windows.Forms.OpenFileDialog dlgOpenBMP2,
                                                                     fdToBmp_Fclf2Bmp fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            // Without strInicio, the library's default start text is used for the caption.
            System.Drawing.Bitmap oBMPEntrada1 = CPID.ToBitmapEntrada(forma, dlgOpenBMP1, CPID.strPadraoIncioBMP);
            System.Drawing.Bitmap oBMPEntrada2 = CPID.ToBitmap_DLGBMP(dlgOpenBMP2);
            System.Drawing.Bitmap oBMPSaida = fd(fclf, oBMPEntrada1, oBMPEntrada2);
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, oBMPEntrada1, oBMPEntrada2);
            SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5 )


        /// <summary>
        /// Para usar junto ao método/função fpBmp_FclfPlhBmp.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="fclf">FormaCLF que conterá os valores OxOyOz que serão aplicados em cada imagem BMP do método fd</param>
        /// <param name="plh">Planilha que será aplicada nas imagens BMP do metodo/função fd</param>
        /// <param name="dlgOpenBMP">Dialog para abertura do arquivo BMP que será processado na função fpBmp_FclfPlhBmp</param>
        /// <param name="fd">Função do tipo Bitmap fd(FormaCLF fclf, Planilha plh, Bitmap oBMPDentro)  que será acionada ao longo deste método/função</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma, string strInicio, string strFim, FormaCLF fclf, Planilha plh, System.Windows.Forms.OpenFileDialog dlgOpenBMP, fdToBmp_FclfPlhBmp fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            System.Drawing.Bitmap oBMPDentro = CPID.ToBitmapEntrada(forma, dlgOpenBMP, strInicio);
            System.Drawing.Bitmap oBMPSaida = fd(fclf, plh, oBMPDentro);
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, oBMPDentro);
            SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen, strFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5, FP6 FP6, FP7 FP7 )        CONFERIDO EM 04.06.2017


        /// <summary>
        /// Para usar junto ao método/função fpBmp_FclfBmp.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="fclf">FormaCLF que conterá os valores OxOyOz que serão aplicados em cada imagem BMP do método fd</param>
        /// <param name="dlgOpenBMP">Dialog para abertura do arquivo BMP que será processado na função fd</param>
        /// <param name="fd">Função do tipo Bitmap fd(FormaCLF fclf, Bitmap oBMPDentro)  que será acionada ao longo deste método/função</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpenBMP, fdToBmp_FclfBmp fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            System.Drawing.Bitmap oBMPDentro = CPID.ToBitmapEntrada(forma, dlgOpenBMP, CPID.strPadraoIncioBMP);
            System.Drawing.Bitmap oBMPSaida = fd(fclf, oBMPDentro);
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, oBMPDentro);
            SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4 )             CONFERIDO EM 04.06.2017


        /// <summary>
        /// Para usar junto ao método/função fpFclf_CrbOpen_GNABmp.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="fclf">FormaCLF que conterá os valores OxOyOz que serão aplicados em cada imagem BMP do método fd</param>
        /// <param name="crb">ColecaoRadioButton que será aplicados em cada imagem BMP do método fd</param>
        /// <param name="dlgOpenBMP">Dialog para abertura do arquivo BMP que será processado na função fpFclf_CrbOpen_GNABmp</param>
        /// <param name="fd">Função do tipo Bitmap fd(FormaCLF fclf, ColecaoRadioButton crb, OpenFileDialog dlgOpenBMP)  que será acionada ao longo deste método/função</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma,
                                                                     string strInicio, string strFim,
                                                                     FormaCLF fclf, ColecaoRadioButton crb,
                                                                     System.Windows.Forms.OpenFileDialog dlgOpenBMP,
                                                                     fdToBmp_FclfCrbOpen fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            forma.Text = strInicio;
            // fd opens the file from the dialog itself. Only the caption is set beforehand.
            System.Drawing.Bitmap oBMPSaida = fd(fclf, crb, dlgOpenBMP);
            CIO.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, dlgOpenBMP);
            CIO.SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen, strFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5, FP6 FP6, FP7 FP7 )        CONFERIDO EM 04.06.2017


        /// <summary>
        /// Para usar junto ao método/função fpBmp_FclfCrbBmp.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="fclf">FormaCLF que conterá os valores OxOyOz que serão aplicados em cada imagem BMP do método fd</param>
        /// <param name="crb">ColecaoRadioButton que será aplicados em cada imagem BMP do método fd</param>
        /// <param name="dlgOpenBMP">Dialog para abertura do arquivo BMP que será processado na função fpBmp_FclfCrbBmp</param>
        /// <param name="fd">Função do tipo Bitmap fd(FormaCLF fclf, ColecaoRadioButton crb, Bitmap oBMPEntrada)  que será acionada ao longo deste método/função</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma,
                                                                     string strInicio, string strFim,
                                                                     FormaCLF fclf, ColecaoRadioButton crb,
                                                                     System.Windows.Forms.OpenFileDialog dlgOpenBMP,
                                                                     fdToBmp_FclfCrbBmp fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            System.Drawing.Bitmap oBMPEntrada = CPID.ToBitmapEntrada(forma, dlgOpenBMP, strInicio);
            System.Drawing.Bitmap oBMPSaida = fd(fclf, crb, oBMPEntrada);
            // This overload releases the dialog, not the loaded input bitmap.
            CIO.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, dlgOpenBMP);
            CIO.SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen, strFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5, FP6 FP6, FP7 FP7 )        CONFERIDO EM 04.06.2017


        /// <summary>
        /// Para usar junto ao método/função fpBmp_FclfBoolCrbBmp.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="boolValor">Valor booleano que será aplicado em fpBmp_FclfBoolCrbBmp</param>
        /// <param name="fclf">FormaCLF que conterá os valores OxOyOz que serão aplicados em cada imagem BMP do método fd</param>
        /// <param name="crb">ColecaoRadioButton que será aplicados em cada imagem BMP do método fd</param>
        /// <param name="dlgOpenBMP">Dialog para abertura do arquivo BMP que será processado na função fpBmp_FclfBoolCrbBmp</param>
        /// <param name="fd">Função do tipo Bitmap fd(FormaCLF fclf, bool boolValor, ColecaoRadioButton crb, Bitmap oBMPEntrada) que será acionada ao longo deste método</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma,
                                                                     string strInicio, string strFim,
                                                                     bool boolValor, FormaCLF fclf, ColecaoRadioButton crb,
                                                                     System.Windows.Forms.OpenFileDialog dlgOpenBMP,
                                                                     fdToBmp_FclfBoolCrbBmp fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            System.Drawing.Bitmap oBMPEntrada = CPID.ToBitmapEntrada(forma, dlgOpenBMP, strInicio);
            System.Drawing.Bitmap oBMPSaida = fd(fclf, boolValor, crb, oBMPEntrada);
            // This overload also releases the dialog rather than the input bitmap.
            CIO.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, dlgOpenBMP);
            CIO.SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen, strFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5, FP6 FP6, FP7 FP7 )    


        /// <summary>
        /// Para usar junto ao método/função fpFormBoolFclfCrbBmb.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="bCubo">Valor booleano que será aplicado em fpFormBoolFclfCrbBmb</param>
        /// <param name="fclf">FormaCLF que conterá os valores OxOyOz que serão aplicados em cada imagem BMP do método fd</param>
        /// <param name="crb">ColecaoRadioButton que será aplicados em cada imagem BMP do método fd</param>
        /// <param name="dlgOpenBMP">Dialog para abertura do arquivo BMP que será processado na função fpFormBoolFclfCrbBmb</param>
        /// <param name="fd">Função do tipo Bitmap fd(Form forma, bool booValor, FormaCLF fclf, ColecaoRadioButton crb, Bitmap oBMPEntrada) que será acionada ao longo deste método</param>
        public static void Cria_E_SalvaBMP(System.Windows.Forms.Form forma,
                                                                     string strInicio, string strFim,
                                                                     bool bCubo, FormaCLF fclf, ColecaoRadioButton crb,
                                                                     System.Windows.Forms.OpenFileDialog dlgOpenBMP,
                                                                     fdToBmp_FormBoolFclfCrbBmp fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            System.Drawing.Bitmap oBMPEntrada = CPID.ToBitmapEntrada(forma, dlgOpenBMP, strInicio);
            // The form is passed to fd so that it can update the caption while it works.
            System.Drawing.Bitmap oBMPSaida = fd(forma, bCubo, fclf, crb, oBMPEntrada);
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, oBMPEntrada);
            CIO.SalvaVisualizaImagemTrueColor(forma.Icon, oBMPSaida, System.Windows.Forms.FormStartPosition.CenterScreen, strFim);
        }   // FIM public static void Cria_E_SalvaBMP( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5, FP6 FP6, FP7 FP7 )   


        /// <summary>
        /// Para usar junto ao método/função fpArray1DBmp_Bmp.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="dlgOpenBMP">Dialog para abertura do arquivo BMP que será processado na função fd</param>
        /// <param name="fd">Função do tipo Bitmap[] fd(Bitmap oBMPEntrada) que será acionada ao longo deste método</param>
        public static void Cria_E_SalvaBMPs(System.Windows.Forms.Form forma,
                                                                  System.Windows.Forms.OpenFileDialog dlgOpenBMP,
                                                                  fdToArray1DBmp_Bmp fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            // The folder is read before the bitmap is loaded, while the dialog still holds the
            // selected file name.
            string strPasta = Path.GetDirectoryName(dlgOpenBMP.FileName);
            System.Drawing.Bitmap oBMPEntrada = CPID.ToBitmapEntrada(forma, dlgOpenBMP);
            System.Drawing.Bitmap[] arrBMPSaida = fd(oBMPEntrada);
            // fd must return at least three bitmaps, in the order H, S, I. They are saved as JPEG
            // in the folder of the input file, and any earlier files with the same names are
            // overwritten.
            arrBMPSaida[0].Save(String.Format("{0}\\ImagemH.jpg", strPasta));
            arrBMPSaida[1].Save(String.Format("{0}\\ImagemS.jpg", strPasta));
            arrBMPSaida[2].Save(String.Format("{0}\\ImagemI.jpg", strPasta));
            CControles.RestabeleceLegendaCursorPadroes(forma, strMensagemFormaOriginal);
            CControles.FechaAplicativoWF(String.Format("As imagens das componentes HSI foram salvas em\n{0}\nDeseja FECHAR O PROGRAMA?", strPasta), CControles.strMensagemBoxFim);
        }   // FIM public static void Cria_E_SalvaBMPs( FORMAP FP1, FP2 FP2, FP3 FP3 )        CONFERIDO EM 04.06.2017


        /// <summary>
        /// Para usar junto ao método/função fp_Riten_Fclf_BmpOpen.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="fclf">FormaCLF que conterá os valores de OxOyOz</param>
        /// <param name="dlgOpenBMPs">Dialog para abertura do arquivos que serão processados na função fp_Riten_Fclf_BmpOpen</param>
        public static void Cria_E_SalvaImagensBinariasAjustadas_MC_Fclf2RStr(System.Windows.Forms.Form forma,
                                                                     FormaCLF fclf,
                                                                     System.Windows.Forms.OpenFileDialog dlgOpenBMPs)
        {
            // fclf[0] is the target share of nonzero voxels in percent, and fclf[1] is the allowed
            // deviation in percent.
            double dblMenosVoxelsEmPorcentoTotal = CConverte.ToDouble(fclf[0]);
            double dblMaisVoxelsEmPorcentoTotal = CConverte.ToDouble(fclf[1]);
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            string strMensagemFormaOriginal = forma.Text;
            string strExtensaoDLG = CString.StrExtensaoComPonto(dlgOpenBMPs.FileName);
            string strPasta = Path.GetDirectoryName(dlgOpenBMPs.FileName);
            string strExtensaoSemEspacoZerosESemPonto = CString.StrExtensaoComAsteriscoEPonto(dlgOpenBMPs.FileName);
            // Only the numbered file names are kept. Their count sets zLength, and with it the
            // number of output files and the total voxel count.
            string[] arrFileNames = CString.ObtemNomesArquivosNumerados(dlgOpenBMPs);
            // The stack order is the sorted file-name order. Numbered names must have the same
            // width, or slice 10 would sort before slice 2.
            System.Array.Sort(arrFileNames);
            int zLength = arrFileNames.Length;
            string strPastaAjustadas = strPasta + CString.strBarraInclinadaEsquerda;
            string strName = fclf[2];
            // Format string for the counter width, derived from the number of files.
            string strContadorArquivo = CString.StrFormato(zLength);
            forma.Text = "Verificando se a imagem selecionada é binária...";
            // The whole routine needs a binary stack. Otherwise nothing is written and an
            // exception is thrown.
            if (CPID.EImagemBinaria(dlgOpenBMPs))
            {
                // Every slice is taken to have the size of the selected image. The total count and
                // each block volume are built from this one size.
                Size szi2DInicial = CConverte.ToSizeWF(dlgOpenBMPs);
                // The dialog is released here. After this point only the names already copied into
                // arrFileNames and the size read above are used.
                LiberaEAnula(dlgOpenBMPs);
                forma.Text = "Verificando se a imagem selecionada é binária... OK";
                string[] arrAuxiliar = new string[zLength];
                int z = 0;
                // Output names are the folder, the base name from fclf[2], a 1-based counter
                // formatted for zLength digits, and the extension of the input. They land in the
                // input folder, so a base name that matches the input names would overwrite the
                // inputs.
                for (; z < zLength; z++) arrAuxiliar[z] = strPastaAjustadas + strName + (z + 1).ToString(strContadorArquivo) + strExtensaoDLG;
                // Background value of the binary stack. It is the second value of the pair that
                // the smoothing and adjustment swap between.
                byte bValorId1 = (byte)0;
                // The nonzero value is read from the images themselves and is not assumed to be
                // 255. Every later count and swap uses this value.
                byte bValorId255 = CPID.ObtemIdNaoNuloImagensMonocromaticasBinarias(arrFileNames);
                forma.Text = "Realizando a contagem inicial de voxels...";
                int nCountId1Ajuntado = CPID.ContaId_BMPs(bValorId255, arrFileNames);
                // Total voxel count of the stack. For example, 10 slices of 100 x 100 give 100000.
                int nCountIdTotal = zLength * szi2DInicial.Height * szi2DInicial.Width;
                // The target count of bValorId255 voxels as a percentage of the total. With
                // fclf[0] = 30 and 100000 voxels, the target is 30000. The cast truncates toward
                // zero.
                int nCountId1Inicial = (int)((dblMenosVoxelsEmPorcentoTotal * nCountIdTotal) / 100.0D);
                // The tolerance as a percentage of the total. With fclf[1] = 0.5 and 100000
                // voxels, the tolerance is 500. The final adjustment runs only when the difference
                // is larger than this.
                int nDeltaId1 = (int)((dblMaisVoxelsEmPorcentoTotal * nCountIdTotal) / 100.0D);
                int i = 1, nBloco = 0, nIndiceAtual = 0, nNumeroImagens = 0, nIndiceInicial = 0, nIndiceFinal = 0;
                int nTamanhoBlocoFnc;
                string[] arrAuxiliar2;
                while (nIndiceAtual < zLength)
                {
                    // Builds a window of i slices on each side of the current slice. With i = 1
                    // and 10 slices, slice 5 gives the block 4..6 (3 images) and the current slice
                    // at local position 1. Slice 0 gives -1..1, which becomes 0..1 after clamping,
                    // with the current slice at local position 0. Slice 9 gives 8..10, which
                    // becomes 8..9.
                    nIndiceInicial = nIndiceAtual - i; nIndiceFinal = nIndiceAtual + i; nNumeroImagens = i;
                    // Each step that moves the start up to 0 also lowers nNumeroImagens. That
                    // keeps it equal to the current slice's position inside the block, which
                    // ToBitmap needs further down.
                    while (nIndiceInicial < 0) { nIndiceInicial = nIndiceInicial + 1; nNumeroImagens = nNumeroImagens - 1; }
                    while (!(nIndiceFinal < zLength)) nIndiceFinal = nIndiceFinal - 1;
                    nTamanhoBlocoFnc = nIndiceFinal - nIndiceInicial + 1;
                    forma.Text = String.Format("Polimento de {0} Imagens Binárias: {1}º bloco com {2} imagens...", zLength, (nBloco = nBloco + 1), nTamanhoBlocoFnc);
                    arrAuxiliar2 = new string[nTamanhoBlocoFnc];
                    z = 0;
                    for (; z < nTamanhoBlocoFnc; z++)
                    {
                        int z2 = nIndiceInicial + z;
                        // Guard on the input index. The clamping above already keeps z2 below
                        // zLength.
                        if (z2 < arrFileNames.Length)
                        {
                            // Only slot 0 of a block is taken from the smoothed output, and only
                            // when the block reaches past index i (i = 1). For the current slice 1
                            // the block is 0..2, so slice 0 is read back from arrAuxiliar[0],
                            // which the previous pass has already written. For the current slice 0
                            // the block is 0..1 and nIndiceFinal is not above 1, so the original
                            // file is used. This depends on the slices being processed in
                            // ascending order.
                            if ((z < i) & (nIndiceFinal > i)) arrAuxiliar2[z] = arrAuxiliar[z2];
                            else arrAuxiliar2[z] = arrFileNames[z2];
                        }
                    }
                    CFantoma CFgiDentro = CFantoma.ToCFantoma(new Szi3D(szi2DInicial.Width, szi2DInicial.Height, nTamanhoBlocoFnc), arrAuxiliar2);
                    // First pass: isolated voxels of value bValorId255 are turned into bValorId1.
                    // The same parameters 0 and 14 are used in both passes.
                    CFantoma CFgvSaidaScaleMenos1 = CFantoma.ApagaVoxelsSoltos(bValorId255, bValorId1, 0, 14, CFgiDentro);
                    // The block volume is released straight after the first pass so that only one
                    // extra volume is held at a time for each block.
                    CFantoma.LiberaEAnula(CFgiDentro);

                    // Second pass with the two values swapped, run on the result of the first
                    // pass. Swapping the order of the two passes would change which isolated
                    // voxels survive.
                    CFantoma CFgvSaidaScaleMenos1AdicionaVoxelUnidade = CFantoma.ApagaVoxelsSoltos(bValorId1, bValorId255, 0, 14, CFgvSaidaScaleMenos1);
                    // Takes only the slice at local position nNumeroImagens, which is the current
                    // slice. The neighbouring slices serve only as 3D context for the smoothing
                    // and are not written here.
                    System.Drawing.Bitmap oImagemCortadaAjustada = CPID.ToBitmap(nNumeroImagens, CFgvSaidaScaleMenos1AdicionaVoxelUnidade);
                    // Output goes to the name at the same index in arrAuxiliar. Slice k of the
                    // input is always saved as number k+1 under the new base name.
                    oImagemCortadaAjustada.Save(arrAuxiliar[nIndiceAtual]);
                    CPID.LiberaEAnula(oImagemCortadaAjustada);
                    CFantoma.LiberaEAnula(CFgvSaidaScaleMenos1AdicionaVoxelUnidade);
                    nIndiceAtual++;
                }
                forma.Text = "Realizando a contagem de voxels para o ajuste final...";
                // The count is done again on the smoothed files, because the smoothing passes
                // change the number of voxels. The first count is not used after this point.
                nCountId1Ajuntado = CPID.ContaId_BMPs(bValorId255, arrAuxiliar);
                // Positive means the smoothed stack has fewer bValorId255 voxels than the target;
                // negative means it has more. For example, a target of 30000 with 28800 counted
                // gives +1200.
                int nCountId1Final = nCountId1Inicial - nCountId1Ajuntado;
                // A difference equal to the tolerance counts as close enough, and the files are
                // left as smoothed.
                if (System.Math.Abs(nCountId1Final) > nDeltaId1)
                {
                    forma.Text = "Finalizando o ajuste de voxels...";
                    // The sign picks the direction of the swap, and the magnitude is the number of
                    // voxels to change. Both calls work on the adjusted files, never on the
                    // originals.
                    if (nCountId1Final > 0) CFantoma.ApagaVoxels_MC_BMPs(bValorId1, bValorId255, nCountId1Final, arrAuxiliar);
                    else CFantoma.ApagaVoxels_MC_BMPs(bValorId255, bValorId1, -nCountId1Final, arrAuxiliar);
                }
                CControles.RestabeleceLegendaCursorPadroes(forma, strMensagemFormaOriginal);
                CControles.FechaAplicativoWF("As imagens polidas e ajustadas foram salvas na mesma pasta da imagem de entrada.\nDeseja fechar o programa?", CControles.strMensagemBoxFim);
            }   // FIM if( CPID.EImagemBinaria(dlgOpenBMPs) )    
            else throw new System.Exception("As imagens devem ser binárias!!!");
        }   // FIM public static void Cria_E_SalvaImagensBinariasAjustadas_MC_Fclf2RStr( FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpenBMPs ) - CONFERIDO EM 04.08.2018


        /// <summary>
        /// Para usar junto ao método/função fpSGIIntegerToBMPs.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="enumVisual">Enumerador indicando se a imagem JPEG será de cor do SO ou monocromatico</param>
        /// <param name="dlgOpenSGI">Dialog para abertura do arquivo que será processado na função</param>
        public static void Cria_E_SalvaBMPs(System.Windows.Forms.Form forma, EnumVisualBMP enumVisual,
                                                                 System.Windows.Forms.OpenFileDialog dlgOpenSGI)
        {
            CFantoma CFgiEntrada = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI);
            string strMensagemFormaOriginal = forma.Text;
            // Counter format for the slice count, used for every file name and progress caption.
            string strFatias = CString.StrFormato((int)CFgiEntrada.Fatias);
            string strDLGSgiEntrada = CString.StrExtensaoComPonto(CFgiEntrada.Nome);
            string strNomeBase = CString.StrNomeBase(CFgiEntrada.Nome);
            string strPastaDLG = Path.GetDirectoryName(CFgiEntrada.Nome);
            string strPastaNome = strPastaDLG + CString.strBarraInclinadaEsquerda + strNomeBase;
            System.Drawing.Bitmap oBmp = null;
            byte byteCorFinal = 0;
            string strNomeFile = String.Empty;
            if (enumVisual == EnumVisualBMP.SystemColorTable)
            {
                for (int z = 0; z < CFgiEntrada.Fatias; z++)
                {
                    oBmp = new System.Drawing.Bitmap((int)CFgiEntrada.Colunas, (int)CFgiEntrada.Linhas);
                    forma.Text = String.Format("Salvando imagem pseudocolorida nº {0} de {1}...", (z + 1).ToString(strFatias), CFgiEntrada.Fatias);
                    // The system colour table is indexed by the voxel byte, so it needs one entry
                    // for each value from 0 to 255.
                    vtCores systemColorTable = CRGB.TabelaCoresSistema();
                    for (int i = 0; i < oBmp.Height; i++)
                        for (int j = 0; j < oBmp.Width; j++)
                        {
                            // The volume is indexed as [slice, row, column], while SetPixel takes
                            // (x, y). That is why j and i appear in reverse order.
                            byteCorFinal = CFgiEntrada[z, i, j];
                            oBmp.SetPixel(j, i, systemColorTable[byteCorFinal]);
                        }
                    // The slice number is 1-based and padded to the width of the slice count. For
                    // example, with 120 slices, slice 1 becomes base_001.jpg. Files are written
                    // next to the SGI file.
                    strNomeFile = String.Format("{0}_{1}.jpg", strPastaNome, (z + 1).ToString(strFatias));
                    oBmp.Save(strNomeFile);
                    CPID.LiberaEAnula(oBmp);
                }
            }
            else if (enumVisual == EnumVisualBMP.Monochromatic)     // A DIFERENÇA ESTÁ NA VISUALIZAÇÃO
            {
                for (int z = 0; z < CFgiEntrada.Fatias; z++)
                {
                    oBmp = new System.Drawing.Bitmap((int)CFgiEntrada.Colunas, (int)CFgiEntrada.Linhas);
                    forma.Text = String.Format("Salvando imagem monocromática nº {0} de {1}...", (z + 1).ToString(strFatias), CFgiEntrada.Fatias);
                    for (int i = 0; i < oBmp.Height; i++)
                        for (int j = 0; j < oBmp.Width; j++)
                        {
                            byteCorFinal = CFgiEntrada[z, i, j];
                            // Equal R, G and B give a grey level equal to the voxel value.
                            oBmp.SetPixel(j, i, System.Drawing.Color.FromArgb(byteCorFinal, byteCorFinal, byteCorFinal));
                        }
                    strNomeFile = String.Format("{0}_{1}.jpg", strPastaNome, (z + 1).ToString(strFatias));
                    oBmp.Save(strNomeFile);
                    CPID.LiberaEAnula(oBmp);
                }
            }
            else
                return;
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, CFgiEntrada);
            CControles.FechaAplicativoWF("As imagens JPEG foram salvas na mesma pasta da pilha SGI.\nDeseja fechar o programa?", CControles.strMensagemBoxFim);
        }       // FIM public static void Cria_E_SalvaBMPs( System.Windows.Forms.Form forma, EnumVisualBMP enumVisual, System.Windows.Forms.OpenFileDialog dlgOpenSGI ) - CONFERIDO EM 03.05.2020


        /// <summary>
        /// Para usar junto ao método/função fpdfGeraBMPdoRectangle.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="ret">Rectangle que será aplicado em cada imagem BMP do método fd</param>
        /// <param name="dlgOpenBMP">Dialog para abertura do arquivo BMP que será processado na função fd</param>
        /// <param name="fd">Função do tipo void fd(Rectangle ret, string[] arrImagensOpen) que será acionada ao longo deste método</param>
        public static void Cria_E_SalvaBMPs(System.Windows.Forms.Form forma, string strInicio,System.Drawing.Rectangle ret,
                                                                            System.Windows.Forms.OpenFileDialog dlgOpenBMP,
                                                                            fdToVoid_RetArray1DStr  fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            // The names are read through the helper that also sets the start caption. The count of
            // names becomes the number shown in the closing message.
            string[] arrImagensOpen = CString.ToArray1DStringEntrada(forma, dlgOpenBMP, strInicio);
            // fd crops and saves each file with the same rectangle. Nothing is returned here.
            fd(ret, arrImagensOpen);
            CControles.RestabeleceLegendaCursorPadroes(forma, strMensagemFormaOriginal);
            CControles.FechaAplicativoWF(String.Format("{0} imagens cortadas foram salvas\nDeseja FECHAR O PROGRAMA?", arrImagensOpen.Length), CControles.strMensagemBoxFim);
        }       // FIM public static void Cria_E_SalvaBMPs( System.Windows.Forms.Form forma, string strInicio,System.Drawing.Rectangle ret,   - CONFERIDO EM 06.09.2021


        /// <summary>
        /// Para usar junto ao método/função fpFormArray1DDLG_Open_Dicom.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="dlgOpenDICOM">Dialog para abertura do arquivo DICOM que será processado na função fpdfBitmapToFloatEntrada</param>
        /// <param name="fd">Função do tipo void fd(System.Windows.Forms.OpenFileDialog dlgOpenDICOM) que será acionada ao longo deste método</param>
        public static void Cria_E_SalvaBMPs(System.Windows.Forms.Form forma,
                                                                     string strInicio, string strFim,
                                                                     System.Windows.Forms.OpenFileDialog dlgOpenDICOM,
                                                                     fdToVoid_Open fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            forma.Text = strInicio;
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            // fd reads and writes the files itself, so the end text comes only from strFim.
            fd(dlgOpenDICOM);
            LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, dlgOpenDICOM);
            CControles.FechaAplicativoWF(strFim, CControles.strMensagemBoxFim);
        }       // FIM public static void Cria_E_SalvaBMPs(FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4 )             CONFERIDO EM 06.09.2021


        /// <summary>
        /// Para usar junto ao método/função fpFclf_Riten_BmpOpen.
        /// </summary>
        /// <param name="forma">Referência do formulário que conterá o botão que chamará este método/função</param>
        /// <param name="strInicio">String que será colocado na Forma durante a varredura do método/função</param>
        /// <param name="strFim">String que será colocado na MessageBox de fim do método/função</param>
        /// <param name="fclf">FormaCLF que conterá os valores OxOyOz</param>
        /// <param name="dlgOpenBMP">Dialog para abertura dos arquivos BMPs que será processados na função fp_Riten_Fclf_BmpOpen</param>
        /// <param name="fd">Função local fd(FormaCLF fclf, Dialog dlgOpen) para acionar fp_Fclf_Select_BMPs</param>
        public static void Cria_E_SalvaBMPs(System.Windows.Forms.Form forma, string strInicio, string strFim, FormaCLF fclf, System.Windows.Forms.OpenFileDialog dlgOpenBMP, fdToVoid_FclfOpen fd)
        {
            string strMensagemFormaOriginal = forma.Text;
            forma.Text = strInicio;
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            // fd gets fclf and the dialog and does all file output itself.
            fd(fclf, dlgOpenBMP);
            LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, dlgOpenBMP);
            CControles.FechaAplicativoWF(strFim, CControles.strMensagemBoxFim);
        }   // FIM public static void Cria_E_SalvaBMPs( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5_FP6 FP5 )           CONFERIDO EM 04.06.2017


        /// <summary>
        /// PARA SEREM USADOS EM CONJUNTO COM OS MÉTODOS/FUNÇÕES  fp_Riten_FCLF_StrToFclfCortadosBmpsSalvos E fp_Riten_FCLF_VetoresToFCLF 
        /// </summary>
        /// <param name="strInicio">String de início da Janela</param>
        /// <param name="strFim">String de saída da Janela</param>
        /// <param name="fclf">FormaCLF</param>
        /// <param name="crb">ColecaoRadioButton</param>
        /// <param name="dlgOpenBMP">Dialog do tipo OpenFileDialog de retorno</param>
        public static void Cria_E_SalvaBMPs_FclfCrb(System.Windows.Forms.Form forma, string strInicio, string strFim, FormaCLF fclf, ColecaoRadioButton crb, System.Windows.Forms.OpenFileDialog dlgOpenBMP)
        {
            string strMensagemFormaOriginal = forma.Text;
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            forma.Text = strInicio;
            string strPastaSaida = Path.GetDirectoryName(dlgOpenBMP.FileName) + CString.strBarraInclinadaEsquerda;
            string[] arrFileName = dlgOpenBMP.FileNames;
            string strExtensao = Path.GetExtension(dlgOpenBMP.FileName);
            // nFatias counts only the files with the extension. It is the divisor for the step
            // size, so it must be above zero.
            int nFatias = CString.StrContaArquivos(arrFileName, strExtensao);
            // From fclf: X is the old value, Y the new value and Z the target count. X and Y are
            // cast to byte, so they are meant to lie in 0..255.
            Point3D pt3d = fclf.ToPoint3D();
            byte bAntigo = (byte)pt3d.X;
            byte bNovo = (byte)pt3d.Y;
            int nInt = (int)pt3d.Z;
            int nCountRemove, nCounterAdd = 0;
            for (int z = 0; z < arrFileName.Length; z++)
            {
                if (arrFileName[z].Contains(strExtensao))
                {
                    // Only files whose names contain the extension are counted, so the total
                    // covers the same files that the loop below may change.
                    nCounterAdd += CPID.ContaId_BMP(bNovo, arrFileName[z]);
                    forma.Text = String.Format("Contando o id {0} na {1}a imagem / {2}...", bNovo, z + 1, nFatias);
                }
            }
            // The target count comes from fclf, and the correction is the difference between that
            // target and the current total. A correction of 0 skips all file writes.
            int nCorrecao = nInt - nCounterAdd;
            // Fazendo o processo ao contrário se o valor é negativo
            string strMensagemFim = strFim;  // O default é vai sair do programa - Mensagem de saída
            if (nCorrecao != 0)
            {
                System.Drawing.Bitmap oPgm;
                System.Drawing.Bitmap bmpTrocaMCId = null;
                // A positive correction means there are too few bNovo voxels. Voxels of value
                // bNovo are then the ones counted as added, and the pair of values is swapped
                // relative to a negative correction.
                byte bValorAntigo = (nCorrecao > 0) ? bNovo : bAntigo;
                byte bValorNovo = (nCorrecao > 0) ? bAntigo : bNovo;
                int nCorrecaoArredondada = System.Math.Abs(nCorrecao);
                // Swaps are done in steps when the correction is large. With a correction of 5230
                // and 10 slices, 5230 / 100 = 52, so each swap changes 52 voxels. A quotient of 0
                // or 1 gives single-voxel steps.
                int nIncremento = ((nCorrecaoArredondada / (10 * nFatias)) > 1) ? (nCorrecaoArredondada / (10 * nFatias)) : 1;
                // Point after which the step drops back to 1. In the example, 10 * 10 * 52 = 5200.
                // The counter then reaches 5230 through 30 single steps, which lets the equality
                // test below hit the exact total.
                int nCountVarrePesquisas = (nIncremento > 1) ? (10 * nFatias * nIncremento) : 0;
                int nCountContando = 0;
                while (true)
                {
                    // A random file is picked on each pass, so the changed voxels spread over the
                    // slices. The same file can be picked more than once.
                    nCountRemove = CGNA.randNativo.Next(0, arrFileName.Length);
                    // Names without the extension are skipped without advancing the counter, so
                    // the draw is repeated.
                    if (arrFileName[nCountRemove].Contains(strExtensao))
                    {
                        forma.Text = String.Format("Adicionando {0} / {1} id {2} na {3}a imagem...", nCountContando, nCorrecaoArredondada, bValorAntigo, nCountRemove + 1);
                        oPgm = new System.Drawing.Bitmap(new MemoryStream(File.ReadAllBytes(arrFileName[nCountRemove])));
                        // Step swaps change nIncremento voxels per call. The other overload is
                        // used for single-voxel changes.
                        if (nIncremento > 1) bmpTrocaMCId = CPID.TrocaMCRadioButton(bValorNovo, bValorAntigo, nIncremento, oPgm, crb.strLegendaRadioButton);
                        else bmpTrocaMCId = CPID.TrocaMCRadioButton(bValorNovo, bValorAntigo, oPgm, crb.strLegendaRadioButton);
                        // Each change is saved over the source file at once. The next pick of the
                        // same file reads the updated image.
                        bmpTrocaMCId.Save(arrFileName[nCountRemove]);
                        bmpTrocaMCId.Dispose();
                        oPgm.Dispose();
                        nCountContando += nIncremento;
                        // nCountContando advances only in multiples of nIncremento until it
                        // reaches nCountVarrePesquisas, so this equality is reached exactly before
                        // the switch to single steps.
                        if (nCountVarrePesquisas != 0 && (nCountContando == nCountVarrePesquisas)) nIncremento = 1;
                        // The loop ends only on an exact match. The step arithmetic above keeps
                        // the counter from jumping past nCorrecaoArredondada.
                        if (nCountContando == nCorrecaoArredondada)
                        {
                            break;
                        }
                    }
                }
            }
            else strMensagemFim = "As imagens JÁ estão ajustadas.\nDeseja fechar o aplicativo?";
            LiberaObjetoVoltaLegedaCursorPadroes(forma, strMensagemFormaOriginal, dlgOpenBMP);
            CControles.FechaAplicativoWF(strMensagemFim, CControles.strMensagemBoxFim);
        }       // FIM public static void Cria_E_SalvaBMPs_FclfCrb( FORMAP FP1, FP2 FP2, FP3 FP3, FP4 FP4, FP5 FP5, FP6 FP6 )      CONFERIDO EM 04.06.2017
        #endregion
    }   // FIM public partial class CIO
}   // FIM namespace QualaLor
