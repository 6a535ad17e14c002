using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Drawing;
using System.Drawing.Imaging;
using C1.WPF;
using C1.WPF.C1Chart;




namespace QualaLor
{
    public partial class CIO
    {
        /// <summary>
        /// Esta função cria e salva um fantoma no formato SGI, a partir de três entradas: um formulário, uma planilha e um arquivo SGI.
        /// 
        /// Esta função faz algumas alterações no formulário passado como argumento, com o título da janela, e o cursor do mouse.
        /// Cria primeiro o fantoma (FDMD...(arquivoE), abrindo um arquivo e criando outro), depois grava o fantoma criado no formato SGI.
        /// O processamento é identificado na barra de título da janela por uma de suas legendas.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="strInicio"></param>
        /// <param name="strFim"></param>
        /// <param name="plh"></param>
        /// <param name="dlgOpenSGI1"></param>
        /// <param name="dlgOpenSGI2"></param>
        /// <param name="fd"></param>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, Planilha plh,
                                            OpenFileDialog dlgOpenSGI1, OpenFileDialog dlgOpenSGI2,
                                            fdToSgi_Plh2Sgi fd)
        {

            // The caption is saved before ToCFantomaEntrada, which takes strInicio and changes the
            // window title and cursor, so LiberaObjetoVoltaLegedaCursorPadroes can restore it.
            string strLegendaAnterior = forma.Text;
            CFantoma oFantomaEntrada = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI1, strInicio);

            // The second file is read with ToCFantoma, not ToCFantomaEntrada, so only the first
            // load receives the start caption.
            CFantoma fantomaModelo = CFantoma.ToCFantoma(dlgOpenSGI2);

            // fd takes the spreadsheet, the input volume and the model volume. The output volume
            // comes only from fd.
            CFantoma fantomaSaida = fd(plh, oFantomaEntrada, fantomaModelo);
 
            // Both loaded volumes are passed here so they are released and the caption and cursor
            // are restored before the save dialog opens.
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaAnterior, oFantomaEntrada, fantomaModelo);
 
            // EXECUTANDO PASSO FINAL DO PROCESSAMENTO...
            SalvaImagemSGI(strFim, fantomaSaida);
        }

        /// <summary>
        /// Esta função cria e salva um fantoma no formato SGI, a partir de três entradas: um formulário, CLF, e um arquivo OBJ OU SGI.
        /// 
        /// Esta função faz algumas alterações no formulário passado como argumento, com o título da janela, e o cursor do mouse.
        /// 
        /// Cria primeiro o fantoma em FDMD...(arquivoE), depois grava o fantoma criado no formato SGI.
        ///
        /// O processamento é identificado na barra de título da janela por uma de suas legendas.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="strInicio"></param>
        /// <param name="strFim"></param>
        /// <param name="fclf"></param>
        /// <param name="dlgOpenOBJouSGI"></param>
        /// <param name="fd"></param>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, FormaCLF fclf,
                                            OpenFileDialog dlgOpenOBJouSGI, fdToSgi_FormFclfOpen fd)
        {
            // The caption is kept so the release call below can restore it after strFim has been
            // shown.
            string strLegendaAnterior = forma.Text;
            // This overload sets the caption and the wait cursor in one call. The spreadsheet
            // overload sets forma.Text first and then calls the one-argument form.
            CControles.AtualizaJanelaEFixaCursorEspera(forma, strInicio);
            // fd opens the OBJ or SGI file itself through the dialog, so no input volume is loaded
            // here.
            CFantoma fantomaSaida = fd(forma, fclf, dlgOpenOBJouSGI);
            // strFim stays in the title bar only until the release call below puts back the saved
            // caption.
            forma.Text = strFim;


            // LIBERA RECURSOS SE HOUVE CARREGAMENTO DE ARQUIVO OBJ:
            LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaAnterior, dlgOpenOBJouSGI);

            // EXECUTANDO PASSO FINAL DO PROCESSAMENTO...
            SalvaImagemSGI(string.Format(CString.strFormatoCLFSaidaSGI, fantomaSaida.Linhas, fantomaSaida.Colunas, fantomaSaida.Fatias),
                           fantomaSaida);
        }


        /// <summary>
        /// Esta função cria e salva um fantoma no formato SGI, a partir de três entradas: um formulário, uma planilha, e um arquivo OBJ.
        /// 
        /// Esta função faz algumas alterações no formulário passado como argumento, com o título da janela, e o cursor do mouse.
        /// 
        /// Cria primeiro o fantoma (FDMD...(arquivoE), abrindo um arquivo e criando outro), depois grava o fantoma criado no formato SGI.
        ///
        /// O processamento é identificado na barra de título da janela por uma de suas legendas.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="strInicio"></param>
        /// <param name="strFim"></param>
        /// <param name="plh"></param>
        /// <param name="dlgOpenOBJ"></param>
        /// <param name="fd"></param>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, Planilha plh,
                                            OpenFileDialog dlgOpenOBJ, fdToSgi_FormPlhOpen fd)
        {
            // The caption is kept so the release call below can restore it.
            string strLegendaAnterior = forma.Text;
            // The title is set before the wait cursor call so the refreshed window already shows
            // strInicio.
            forma.Text = strInicio;
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
   
            // fd reads the OBJ file through the dialog itself, so no input volume is loaded here.
            CFantoma fantomaSaida = fd(forma, plh, dlgOpenOBJ);
           
            forma.Text = strFim;


            // LIBERA RECURSOS SE HOUVE CARREGAMENTO DE ARQUIVO OBJ:
            LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaAnterior, dlgOpenOBJ);

 
            // EXECUTANDO PASSO FINAL DO PROCESSAMENTO...

            SalvaImagemSGI(false,
                            string.Format(CString.strFormatoCLFSaidaSGI, fantomaSaida.Linhas, fantomaSaida.Colunas, fantomaSaida.Fatias),
                            fantomaSaida);
        }

        /// <summary>
        /// Esta função cria e salva um fantoma no formato SGI, a partir de quatro entradas: um formulário, uma formaCLF, ColecaoRadioButton, 
        /// e um arquivo SGI.
        /// 
        /// Esta função faz algumas alterações no formulário passado como argumento, com o título da janela, e o cursor do mouse.
        /// 
        /// Cria primeiro o fantoma (FDMD...(arquivoE)), e depois grava o fantoma criado no formato SGI.
        ///
        /// O processamento é identificado na barra de título da janela por uma de suas legendas.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="strInicio"></param>
        /// <param name="strFim"></param>
        /// <param name="fclf"></param>
        /// <param name="crb"></param>
        /// <param name="dlgOpenSGI"></param>
        /// <param name="fd"></param>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, FormaCLF fclf, ColecaoRadioButton crb,
            OpenFileDialog dlgOpenSGI, fdToSgi_FclfCrbSgi fd)
        {
            // The caption is kept here and put back at the end, after the save.
            string strLegendaAnterior = forma.Text;

            // ToCFantomaEntrada also changes the title to strInicio and sets the wait cursor.
            CFantoma fantomaEntrada = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);
            
            // fd uses the form values and the radio-button choice. It does not use the form
            // itself.
            CFantoma fantomaSaida = fd(fclf, crb, fantomaEntrada);

            // LIBERA RECURSOS SE HOUVE CARREGAMENTO DE ARQUIVO OBJ:
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaAnterior, fantomaEntrada);


            // EXECUTANDO PASSO FINAL DO PROCESSAMENTO...
            SalvaImagemSGI(false, strFim, fantomaSaida);

            // The caption is set again after SalvaImagemSGI returns, so the title is the saved one
            // even if the save changed it.
            forma.Text = strLegendaAnterior;
        }

        /// <summary>
        /// Esta função cria e salva um fantoma no formato SGI, a partir de quatro entradas: um formulário, uma formaCLF, uma planilha, 
        /// e um arquivo SGI.
        /// 
        /// Esta função faz algumas alterações no formulário passado como argumento, com o título da janela, e o cursor do mouse.
        /// 
        /// Cria primeiro o fantoma (FDMD...(arquivoE)), e depois grava o fantoma criado no formato SGI.
        ///
        /// O processamento é identificado na barra de título da janela por uma de suas legendas.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="strInicio"></param>
        /// <param name="strFim"></param>
        /// <param name="fclf"></param>
        /// <param name="plh"></param>
        /// <param name="dlgOpenSGI"></param>
        /// <param name="fd"></param>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, FormaCLF fclf, Planilha plh,
                                           OpenFileDialog dlgOpenSGI, fdToSgi_FormFclfPlhSgi fd)
        {
            // The caption is kept here and written back only at the end. The release call below
            // receives strFim, not this value.
            string strLegendaAnterior = forma.Text;

            // ToCFantomaEntrada shows strInicio in the title and sets the wait cursor while the
            // SGI file loads.
            CFantoma fantomaEntrada = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);
            
            // fd receives the form, the form values, the spreadsheet and the loaded volume.
            CFantoma fantomaSaida = fd(forma, fclf, plh, fantomaEntrada);

            // LIBERA RECURSOS SE HOUVE CARREGAMENTO DE ARQUIVO OBJ:
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strFim, fantomaEntrada);

            // EXECUTANDO PASSO FINAL DO PROCESSAMENTO...
            SalvaImagemSGI(true, strFim, fantomaSaida);

            // This puts the caption saved at entry back in place. During the save the title holds
            // strFim, which was passed to the release call above.
            forma.Text = strLegendaAnterior;
        }

        /// <summary>
        /// Esta função cria e salva um fantoma no formato SGI, a partir de quatro entradas: um formulário, 
        /// uma formaCLF, um parâmetro tipo int, e um arquivo SGI.
        /// 
        /// Esta função faz algumas alterações no formulário passado como argumento, com o título da janela, e o cursor do mouse.
        /// 
        /// Cria primeiro o fantoma (FDMD...(arquivoE)), e depois grava o fantoma criado no formato SGI.
        ///
        /// O processamento é identificado na barra de título da janela por uma de suas legendas.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="fclf"></param>
        /// <param name="dlgOpenSGI"></param>
        /// <param name="fd"></param>
        public static void Cria_E_SalvaSGI(Form forma, FormaCLF fclf, OpenFileDialog dlgOpenSGI, fdToSgi_FclfSgi fd)
        {
            // The caption is kept so the release call can restore it.
            string strLegendaAnterior = forma.Text;

            // This overload has no start text, so CString.strExecutandoSGI is shown while the file
            // loads.
            CFantoma fantomaEntrada = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, CString.strExecutandoSGI);
            
            // fd only sees the form values and the input volume, not the window.
            CFantoma fantomaSaida = fd(fclf, fantomaEntrada);

            // LIBERA RECURSOS SE HOUVE CARREGAMENTO DE ARQUIVO OBJ:
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaAnterior, fantomaEntrada);

            // EXECUTANDO PASSO FINAL DO PROCESSAMENTO...
            SalvaImagemSGI(string.Format(CString.strFormatoCLFSaidaSGI,
                                         fantomaSaida.Linhas, fantomaSaida.Colunas, fantomaSaida.Fatias),
                           fantomaSaida);
        }

        /// <summary>
        /// Esta função cria e salva um fantoma no formato SGI, a partir de quatro entradas: um formulário, 
        /// uma formaCLF, um texto desejado (strFim), e um arquivo SGI.
        /// 
        /// Esta função faz algumas alterações no formulário passado como argumento, com o título da janela, e o cursor do mouse.
        /// 
        /// Cria primeiro o fantoma (FDMD...(arquivoE)), e depois grava o fantoma criado no formato SGI.
        ///
        /// O processamento é identificado na barra de título da janela por uma de suas legendas.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="strInicio"></param>
        /// <param name="strFim"></param>
        /// <param name="fclf"></param>
        /// <param name="dlgOpenSGI"></param>
        /// <param name="fd"></param>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, FormaCLF fclf,
                                           OpenFileDialog dlgOpenSGI, fdToSgi_FclfSgi fd)
        {
            // The caption is kept so the release call inside the try can restore it.
            string strLegendaAnterior = forma.Text;

            // The load happens outside the try, so a failure here is not caught by the handler
            // below.
            CFantoma fantomaEntrada = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);
            
            // Any exception from fd, the null check, the release or the save ends up in the
            // handler below. In that case nothing is saved.
            try
            {
                // fd may return null, so the result is checked before it is used.
                CFantoma fantomaSaida_B = fd(fclf, fantomaEntrada);
                // A null result becomes an exception so it follows the same error path as a
                // failure inside fd.
                if (fantomaSaida_B == null)
                    throw new Exception("O fantoma de saída não foi produzido!");

                // LIBERA RECURSOS SE HOUVE CARREGAMENTO DE ARQUIVO OBJ:
                CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaAnterior, fantomaEntrada);

                // EXECUTANDO PASSO FINAL DO PROCESSAMENTO...
                SalvaImagemSGI(strFim, fantomaSaida_B);
            }
            catch (Exception e)
            {
                // Only the message is shown. The caption is not restored on this path.
                System.Windows.Forms.MessageBox.Show(e.Message);
                // Only the cursor is reset here. The title bar keeps what the load set.
                forma.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Esta função cria e salva um fantoma no formato SGI, a partir de cinco entradas: um formulário, uma formaCLF, um arquivo SGI, 
        /// uma função que cria um long...e uma função que produz um byte[] a partir de um SGI.
        /// 
        /// Esta função faz algumas alterações no formulário passado como argumento, com o título da janela, e o cursor do mouse.
        /// 
        /// O processamento é identificado na barra de título da janela por uma de suas legendas.
        /// 
        /// Cria primeiro o fantoma (FDMD...(arquivoE)).
        /// 
        /// Primeiro processa o trecho do código que cria o fantoma com a função fdToSgi_FclfSgi_FDBYTE. Na sua execução, acessa a função
        /// fdToByte_Array1DRParSgi para criar o byte[].
        /// 
        /// Para finalizar, grava o fantoma criado no formato SGI.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="strInicio"></param>
        /// <param name="strFim"></param>
        /// <param name="fclf"></param>
        /// <param name="dlgOpenSGI"></param>
        /// <param name="fde"></param>
        /// <param name="fdi"></param>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, FormaCLF fclf, OpenFileDialog dlgOpenSGI,
                                            fdToSgi_FclfSgi_FDBYTE fde, fdToByte_Array1DRParSgi fdi)
        {
            // The caption is kept so the release call can restore it.
            string strLegendaAnterior = forma.Text;

            // ToCFantomaEntrada shows strInicio and sets the wait cursor while the SGI file loads.
            CFantoma fantomaEntrada = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);
            
            // fdi is not called here. It is passed to fde, which uses it to build the byte[].
            CFantoma fantomaSaida = fde(fclf, fantomaEntrada, fdi);
            
            // LIBERA RECURSOS SE HOUVE CARREGAMENTO DE ARQUIVO OBJ:
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaAnterior, fantomaEntrada);

            // EXECUTANDO PASSO FINAL DO PROCESSAMENTO...
            SalvaImagemSGI(strFim, fantomaSaida);
        }

        /// <summary>
        /// Esta função abre uma formaCLF com as legendas e valores passados no vetor de CSzs3D e, se o usuário confirmar o cálculo,
        /// cria o fantoma com a função fd e o grava no formato SGI.
        /// 
        /// O primeiro elemento do vetor traz a legenda de início (STRLinhas) e o texto do diálogo de salvamento (STRFatias).
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF"></param>
        /// <param name="fd"></param>
        public static void Cria_E_SalvaSGI(Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToSgi_FormFclf fd)
        {
            // Element 0 always holds the start caption (STRLinhas) and the save dialog text
            // (STRFatias). With exactly 2 elements, element 1 goes to FormaCLF as it is. Otherwise
            // element 0 is removed and the rest is passed, so a 4-element array gives the form 3
            // entries.
            FormaCLF fclf = (vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2)
                                ? new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1])
                                : new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0));
            // The form is modal, so bCalcular is read only after the user closes it.
            fclf.ShowDialog();

            // If the user does not confirm, nothing is built or saved, and the title and cursor
            // are left unchanged.
            if (fclf.bCalcular)
            {
                // The caption is kept only when a calculation will run.
                string strLegendaAnterior = forma.Text;
                // The title is set before the wait cursor call so the refreshed window shows the
                // start text from element 0.
                forma.Text = vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRLinhas;
                CControles.AtualizaJanelaEFixaCursorEspera(forma);

                // fd reads its values from the closed form.
                CFantoma fantomaSaida = fd(forma, fclf);

                // The caption and cursor are restored before the save dialog, so the user is not
                // left with a wait cursor while choosing a file.
                CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaAnterior);

                // EXECUTANDO PASSO FINAL DO PROCESSAMENTO...
                SalvaImagemSGI(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRFatias, fantomaSaida);
            }
        }

        /// <summary>
        /// Análoga à função anterior, porém repassa à função fd o parâmetro bColarDados.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="bColarDados"></param>
        /// <param name="vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF"></param>
        /// <param name="fd"></param>
        public static void Cria_E_SalvaSGI(Form forma, bool bColarDados, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF,
                                            fdToSgi_FormBoolFclf fd)
        {
            // This uses the same element-0 layout as the overload above: 2 elements pass element 1
            // as it is, and longer arrays drop element 0.
            FormaCLF fclf = (vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2)
                                ? new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1])
                                : new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0));
            // The modal form must close before bCalcular is read.
            fclf.ShowDialog();

            // Cancelling skips fd and the save entirely.
            if (fclf.bCalcular)
            {
                // The caption is kept only when a calculation will run.
                string strLegendaAnterior = forma.Text;
                // The start caption is taken from element 0.
                forma.Text = vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRLinhas;
                CControles.AtualizaJanelaEFixaCursorEspera(forma);

                // bColarDados is passed on unchanged. Only fd uses it.
                CFantoma fantomaSaida = fd(forma, bColarDados, fclf);

                // The caption and cursor are restored before the save dialog opens.
                CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaAnterior);

                // EXECUTANDO PASSO FINAL DO PROCESSAMENTO...
                SalvaImagemSGI(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRFatias, fantomaSaida);
            }
        }

        /// <summary>
        /// Esta função cria e salva um fantoma no formato SGI, a partir de três entradas: um formulário, uma formaCLF e um arquivo SGI.
        /// 
        /// Cria primeiro o fantoma com a função fd, e depois grava o fantoma criado no formato SGI.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="strInicio"></param>
        /// <param name="strFim"></param>
        /// <param name="fclf"></param>
        /// <param name="dlgOpenSGI"></param>
        /// <param name="fd"></param>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, FormaCLF fclf,
                                           OpenFileDialog dlgOpenSGI, fdToSgi_FormFclfSgi fd)
        {
            // The caption is kept so the release call can restore it.
            string strLegendaAnterior = forma.Text;

            // ToCFantomaEntrada shows strInicio and sets the wait cursor during the load.
            CFantoma fantomaEntrada = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);

            // fd receives the window as well as the values and the volume.
            CFantoma fantomaSaida = fd(forma, fclf, fantomaEntrada);

            // LIBERA RECURSOS SE HOUVE CARREGAMENTO DE ARQUIVO OBJ:
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaAnterior, fantomaEntrada);

            // EXECUTANDO PASSO FINAL DO PROCESSAMENTO...
            SalvaImagemSGI(strFim, fantomaSaida);
        }

        /// <summary>
        /// Análoga à função com fdToSgi_FclfSgi_FDBYTE, porém a função fdi produz um byte[,,].
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="strInicio"></param>
        /// <param name="strFim"></param>
        /// <param name="fclf"></param>
        /// <param name="dlgOpenSGI"></param>
        /// <param name="fde"></param>
        /// <param name="fdi"></param>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, FormaCLF fclf, OpenFileDialog dlgOpenSGI,
                                            fdToSgi_FclfSgi_FD3DBYTE fde, fdToByte_Array3DByte fdi)
        {
            // The caption is kept so the release call can restore it.
            string strLegendaAnterior = forma.Text;

            // ToCFantomaEntrada shows strInicio and sets the wait cursor during the load.
            CFantoma fantomaEntrada = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);

            // fdi is handed to fde, which uses it to produce the byte[,,].
            CFantoma fantomaSaida = fde(fclf, fantomaEntrada, fdi);

            // LIBERA RECURSOS SE HOUVE CARREGAMENTO DE ARQUIVO OBJ:
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaAnterior, fantomaEntrada);

            // EXECUTANDO PASSO FINAL DO PROCESSAMENTO...
            SalvaImagemSGI(strFim, fantomaSaida);
        }

        /// <summary>
        /// Esta função cria e salva um fantoma no formato SGI, a partir de quatro entradas: um formulário, uma formaCLF, um arquivo SGI, 
        /// e um texto qualquer.
        /// 
        /// Esta função faz algumas alterações no formulário passado como argumento, com o título da janela, e o cursor do mouse.
        /// 
        /// O processamento é identificado na barra de título da janela por uma de suas legendas.
        /// 
        /// Cria primeiro o fantoma (FDMD...(arquivoE)).
        /// 
        /// Na sua execução, chama a função CFantoma.ToCFantoma_STL para criar o fantoma.
        /// 
        /// Para finalizar, grava o fantoma criado no formato SGI.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="strInicio"></param>
        /// <param name="strFim"></param>
        /// <param name="fclf"></param>
        /// <param name="listaStr"></param>
        /// <param name="fd"></param>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, FormaCLF fclf, List<string> listaStr,
                                            fdToSgi_FclfListStr fd)
        {
            // The caption is kept so it can be restored before the save dialog.
            string strLegendaAnterior = forma.Text;
            // The title is set before the wait cursor call so the refresh shows strInicio.
            forma.Text = strInicio;
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            
            // The volume is built by CFantoma.ToCFantoma_STL from the form and the string list. fd
            // is not called in this overload.
            CFantoma fantomaSaida = CFantoma.ToCFantoma_STL(fclf, listaStr);
           
            // The caption and cursor are restored before the save dialog opens.
            CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaAnterior);
            
            // EXECUTANDO PASSO FINAL DO PROCESSAMENTO...
            SalvaImagemSGI(strFim, fantomaSaida);
        }
        
        /// <summary>
        /// Esta função cria e salva um fantoma no formato SGI, a partir de íqatro entradas: um formulário, duas formaCLF, e um arquivo SGI.
        /// 
        /// Esta função faz algumns atualizações no formulário passado como argumento, com o título da janela, e o cursor do mouse.
        /// 
        /// O processamento é identificado na barra de título da janela por uma de suas legendas.
        /// 
        /// Cria primeiro o fantoma (FDMD...(arquivoE)).
        /// 
        /// Para finalizar, grava o fantoma criado no formato SGI.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="strInicio"></param>
        /// <param name="strFim"></param>
        /// <param name="fclf1"></param>
        /// <param name="fclf2"></param>
        /// <param name="dlgOpenSGI"></param>
        /// <param name="fd"></param>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, FormaCLF fclf1, FormaCLF fclf2,
                                            OpenFileDialog dlgOpenSGI, fdToSgi_Form2FclfSgi fd)
        {
            // The caption is kept so the release call can restore it.
            string strLegendaAnterior = forma.Text;

            // ToCFantomaEntrada shows strInicio and sets the wait cursor during the load.
            CFantoma fantomaEntrada = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);

            // Both forms and the loaded volume go to fd together.
            CFantoma fantomaSaida = fd(forma, fclf1, fclf2, fantomaEntrada);

            // LIBERA RECURSOS SE HOUVE CARREGAMENTO DE ARQUIVO OBJ:
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaAnterior, fantomaEntrada);
           
            // EXECUTANDO PASSO FINAL DO PROCESSAMENTO...
            SalvaImagemSGI(strFim, fantomaSaida);
        }

       
        /// <summary>
        /// This matches the fdToSgi_FormFclfSgi overload with strInicio and strFim, but uses the
        /// fixed strExecutandoSGI caption and a file name built from the output size.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, FormaCLF fclf, OpenFileDialog dlgOpenSGI, fdToSgi_FormFclfSgi fd)
        {
            // The caption is kept so the release call can restore it.
            string strLegendaAnterior = forma.Text;

            // The fixed strExecutandoSGI text is shown while the file loads.
            CFantoma  fantomaEntrada = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, CString.strExecutandoSGI);
     
            // fd receives the window, the values and the input volume.
            CFantoma fantomaSaida = fd(forma, fclf, fantomaEntrada);

            // LIBERA RECURSOS SE HOUVE CARREGAMENTO DE ARQUIVO OBJ:
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaAnterior, fantomaEntrada);

            // EXECUTANDO PASSO FINAL DO PROCESSAMENTO...
            SalvaImagemSGI(string.Format(CString.strFormatoCLFSaidaSGI, fantomaSaida.Linhas, fantomaSaida.Colunas, fantomaSaida.Fatias),
                           fantomaSaida);
        }

        /// <summary>
        /// Esta função cria e salva um número indefinido de fantomas no formato SGI a partir separadamente de um número de arquivos SGI.
        /// 
        /// Esta função faz algumas alterações na forma, com o tìtulo e com o ponteiro do mouse.
        /// 
        /// Na execução a função abre uma série de arquivos SGI que vão compor as entradas da função fd, que é executa os passos 
        /// necessários para criar os fantomas de saída.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="strInicio"></param>
        /// <param name="strFim"></param>
        /// <param name="vtdlgOpenSGI"></param>
        /// <param name="fd"></param>
        public static void Cria_E_SalvaSGIs(Form forma, string strInicio, string strFim, OpenFileDialog[] vtdlgOpenSGI,
                                            fdToVoid_FormArray1DSgi fd)
        {
            // The caption is kept so the release call can restore it after fd.
            string strLegendaAnterior = forma.Text;

            // ABRE ARQUIVOS PARA SEREM UTILIZADOS NA REMONTAGEM DA IMAGEM...
            CFantoma[] vtFantoma_iSGI_FD = new CFantoma[vtdlgOpenSGI.Length];
            // Only the first file is loaded with ToCFantomaEntrada, which shows strInicio and the
            // wait cursor. The array must have at least one dialog, otherwise index 0 throws.
            vtFantoma_iSGI_FD[0] = CFantoma.ToCFantomaEntrada(forma, vtdlgOpenSGI[0], strInicio);

            // Files 1 onward are read without changing the caption. With a single dialog, this
            // loop does not run.
            for (int iCont = 1; iCont < vtdlgOpenSGI.Length; ++iCont)
                vtFantoma_iSGI_FD[iCont] = CFantoma.ToCFantoma(vtdlgOpenSGI[iCont]);

            // CHAMA A FUNÇÃO DE PROCESSAMENTO ESPECÍFICO DESTE PROCESSO:
            fd(forma, vtFantoma_iSGI_FD);

            // LIBERA RECURSOS SE HOUVE CARREGAMENTO DE ARQUIVO OBJ:
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaAnterior, vtFantoma_iSGI_FD);
        }

        /// <summary>
        /// Esta função cria e salva um número indefinido de fantomas no formato SGI a partir separadamente de duas entradas: 
        /// duas formaCLF que serão abertas através da função fde.
        /// 
        /// Esta função faz algumas alterações na forma, com o tìtulo e com o ponteiro do mouse.
        /// 
        /// Na execução a função abre uma série de arquivos SGI que vão compor as entradas da função fd, que é executa os passos 
        /// necessários para criar os fantomas de saída.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="strInicio"></param>
        /// <param name="strFim"></param>
        /// <param name="fclf1"></param>
        /// <param name="fclf2"></param>
        /// <param name="fde"></param>
        /// <param name="fdi"></param>
        public static void Cria_E_SalvaSGIs(Form forma, string strInicio, string strFim, FormaCLF fclf1, FormaCLF fclf2,
                                            fdToVoid_2Fclf_FDSGI fde, fdToSgi_Pt3RStr fdi)
        {
            // The caption is kept so it can be restored after fde.
            string strLegendaAnterior = forma.Text;

            // The caption and the wait cursor are set once, before fde opens its files.
            CControles.AtualizaJanelaEFixaCursorEspera(forma, strInicio);

            // ABRE ARQUIVOS PARA SEREM UTILIZADOS NA REMONTAGEM DA IMAGEM...
            fde (fclf1, fclf2, fdi);
  
            
            // ATUALIZA CURSOR E RESPEITA LEGENDA ORIGINAL:
            CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaAnterior);
           
            // EXECUTANDO PASSO FINAL DO PROCESSAMENTO:
            CControles.FechaAplicativoWF(strFim, CControles.strMensagemBoxFim);
        }

        /// <summary>
        /// Esta função cria e salva um número indefinido de fantomas no formato SGI a partir de três entradas: um CFCLF, um formulário, uma 
        /// planilha.
        /// 
        /// Esta função faz algumas alterações na forma, com o tìtulo e com o ponteiro do mouse.
        /// 
        /// Na execução a função acessa a função fde que produz os fantomas de saída a partir de seus argumentos.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="strInicio"></param>
        /// <param name="strFim"></param>
        /// <param name="fclf"></param>
        /// <param name="plh"></param>
        /// <param name="fde"></param>
        public static void Cria_E_SalvaSGIs(Form forma, string strInicio, string strFim, FormaCLF fclf, Planilha plh,
                                            fdToVoid_FormFclfPlh fde)
        {
            // The caption is kept so it can be restored after fde.
            string strLegendaAnterior = forma.Text;

            // The caption and the wait cursor are set before fde runs.
            CControles.AtualizaJanelaEFixaCursorEspera(forma, strInicio);

            //ABRE ARQUIVOS PARA SEREM UTILIZADOS NA REMONTAGEM DA IMAGEM:
            fde (forma, fclf, plh);
     
            // ATUALIZA CURSOR E RESPEITA LEGENDA ORIGINAL:
            CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaAnterior);
           
            // The final call gets strFim and CControles.strMensagemBoxFim only after the caption
            // and cursor have been restored.
            CControles.FechaAplicativoWF(strFim, CControles.strMensagemBoxFim);
        }

        /// <summary>
        /// Esta função cria e salva um número indefinido de fantomas no formato SGI a partir de três entradas: um dlgOpenFile, um 
        /// formulário, uma planilha.
        /// 
        /// Esta função faz algumas alterações na forma, com o tìtulo e com o ponteiro do mouse.
        /// 
        /// Na execução a função acessa a função fd que produz os fantomas de saída a partir de seus argumentos.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="strInicio"></param>
        /// <param name="strFim"></param>
        /// <param name="plh"></param>
        /// <param name="dlgOpenTXT"></param>
        /// <param name="fd"></param>
        public static void Cria_E_SalvaSGIs(Form forma, string strInicio, string strFim, 
                                            Planilha plh, OpenFileDialog dlgOpenTXT, fdToVoid_FormPlhOpen fd)
        {
            // The caption is kept so the release call can restore it.
            string strLegendaAnterior = forma.Text;
            // Only the title is changed here. The wait cursor is not set in this overload.
            forma.Text = strInicio;

            // fd opens the text file through the dialog and writes its outputs itself. Nothing is
            // saved here.
            fd(forma, plh, dlgOpenTXT);

            // This receives the dialog, not a volume, because fd did the loading.
            LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaAnterior, dlgOpenTXT);

            // The final call runs after the caption and cursor have been restored.
            CControles.FechaAplicativoWF(strFim, CControles.strMensagemBoxFim);
        }

        /// <summary>
        /// Esta função cria e salva um número indefinido de fantomas no formato SGI a partir separadamente de dois argumentos: 
        /// um formulário e um arquivo SGI.
        /// 
        /// Esta função faz algumas alterações na forma, com o tìtulo e com o ponteiro do mouse.
        /// 
        /// Na execução a função abre uma dlgOpenFile que será acessádos na função fde para a criação dos fantomas de saída.
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="strInicio"></param>
        /// <param name="strFim"></param>
        /// <param name="dlgOpenSGI"></param>
        /// <param name="fd"></param>
        public static void Cria_E_SalvaSGIs(Form forma, string strInicio, string strFim, 
                                            OpenFileDialog dlgOpenSGI, fdToVoid_FormOpen fd)
        {
            // The caption is kept so it can be restored after fd.
            string strLegendaAnterior = forma.Text;

            // ABRE ARQUIVO CRIADO ANTERIORMENTE COM RENUMERAÇÃO DE LABELS:
            CControles.AtualizaJanelaEFixaCursorEspera(forma, strInicio);

            // fd opens the file through the dialog and produces the outputs itself.
            fd(forma, dlgOpenSGI);

            // RESTABELECE LEGENDA ORIGINAL ANTES DE ALTERAÇÃO...
            CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaAnterior);
         
            // The final call runs after the caption and cursor have been restored.
            CControles.FechaAplicativoWF(strFim, CControles.strMensagemBoxFim);
        }


        /// <summary>
        /// Esta função salva e visualiza um bitmap que é passado como argumento. Utiliza uma classe auxiliar que chama a função
        /// CIO.SalvaImagem para uma imagem declarada como Bitmap bmp. Cria uma janela como saída para a imagem visualizada.
        /// </summary>
        /// <param name="icone"></param>
        /// <param name="bmp"></param>
        /// <param name="enumVisualBMP"></param>
        public static void SalvaVisualizaImagem(Icon icone, System.Drawing.Bitmap bmp, EnumVisualBMP enumVisualBMP)
        {
            // The format is read before the dialog so the default filter matches the source image,
            // and the same format is used to save.
            System.Drawing.Imaging.ImageFormat formatIni = bmp.RawFormat;
            SaveFileDialog sfdFileDialogBMP = CriaSaveFileDialogBMP(ToEnumImageFormat(formatIni));

            System.Drawing.Bitmap copyBmp;
            // On cancel, the method returns with the caller's bitmap neither disposed nor saved.
            if (sfdFileDialogBMP.ShowDialog() == DialogResult.OK)
            {
                // The clone is taken before bmp is released, because bmp cannot be used after
                // LiberaEAnula.
                copyBmp = bmp.Clone() as System.Drawing.Bitmap;
                CPID.LiberaEAnula(bmp);
                // The file is written from the clone, since the caller's bitmap was released on
                // the line above.
                copyBmp.Save(sfdFileDialogBMP.FileName, formatIni);
            }
            else
                return;

            // The viewer gets the file name, not a bitmap, so it shows what was written to disk.
            VisualizarBMP bmpViz = new VisualizarBMP(icone, sfdFileDialogBMP.FileName, enumVisualBMP);
            bmpViz.Show();
        }

        /// <summary>
        /// Esta função salva e visualiza um bitmap que é passado como argumento de saída. Utiliza uma classe auxiliar que chama a função
        /// CIO.SalvaImagem para uma imagem declarada como Bitmap bmp. Cria uma janela como saída para a imagem visualizada.
        /// </summary>
        /// <param name="icone"></param>
        /// <param name="strMensagem"></param>
        /// <param name="bmp"></param>
        /// <param name="enumVisualBMP"></param>
        public static void SalvaVisualizaImagem(Icon icone, string strMensagem, System.Drawing.Bitmap bmp, EnumVisualBMP enumVisualBMP)
        {
            // PEDE CONFIRMAÇÃO DE VISUALIZAÇÃO DE BMP - YES:
            DialogResult resultado = System.Windows.Forms.MessageBox.Show(strMensagem, CControles.strMensagemBoxFim, MessageBoxButtons.YesNo);
            // Any answer other than Yes returns without touching the bitmap.
            if (resultado == DialogResult.Yes)
                SalvaVisualizaImagem(icone, bmp, enumVisualBMP);
        }

        /// <summary>
        /// Esta função salva e visualiza um bitmap que é passado como argumento de saída. Utiliza uma classe auxiliar que chama a função
        /// CIO.SalvaImagem para uma imagem declarada como Bitmap bmp. Cria uma janela como saída para a imagem visualizada.
        /// </summary>
        /// <param name="icone"></param>
        /// <param name="bmp"></param>
        /// <param name="ptiLocalizacaoTelaSaida"></param>
        public static void SalvaVisualizaImagemTrueColor(Icon icone, System.Drawing.Bitmap bmp, System.Drawing.Point ptiLocalizacaoTelaSaida)
        {
            // 1. CRIO SALVA NOVA IMAGEM EM MEMÓRIA E LIBERO RECURSOS...
            System.Drawing.Imaging.ImageFormat formatIni = bmp.RawFormat;
            // The dialog filter follows the source image's own format.
            SaveFileDialog sfdFileDialogBMP = CriaSaveFileDialogBMP(ToEnumImageFormat(formatIni));

            // The copy is made before the dialog because bmp is disposed as soon as the user
            // confirms.
            System.Drawing.Bitmap copyBmp = new System.Drawing.Bitmap(bmp, bmp.Size);
            if (sfdFileDialogBMP.ShowDialog() == DialogResult.OK)
            {
                // Setting bmp to null only clears this parameter. The caller's variable still
                // refers to the disposed bitmap.
                bmp.Dispose();
                bmp = null;
                // The copy is saved in the format read from bmp before it was disposed.
                copyBmp.Save(sfdFileDialogBMP.FileName, formatIni);
            }
            else
                return;

            // 2. CRIANDO JANELA DE SAÍDA COM A IMAGEM SALVA...
            VisualizarBMP bmpViz = new VisualizarBMP(icone, sfdFileDialogBMP.FileName, ptiLocalizacaoTelaSaida, EnumVisualBMP.TrueColor, true);
            // The viewer loads the saved file and opens at ptiLocalizacaoTelaSaida.
            bmpViz.Show();

        }

        /// <summary>
        /// Esta função salva e visualiza um bitmap que é passado como argumento de saída, e suas características de formatação. 
        /// Utiliza uma classe auxiliar que chama a função CIO.SalvaImagem para uma imagem declarada como Bitmap bmp. 
        /// Cria uma janela como saída para a imagem visualizada.
        /// </summary>
        /// <param name="icone"></param>
        /// <param name="bmp"></param>
        /// <param name="ptiLocalizacaoTelaSaida"></param>
        /// <param name="enumFormatoImagem"></param>
        public static void SalvaVisualizaImagemTrueColor(Icon icone, System.Drawing.Bitmap bmp,
                                                        System.Drawing.Point ptiLocalizacaoTelaSaida, EnumImageFormat enumFormatoImagem)
        {
            // 1. CRIO SALVA NOVA IMAGEM EM MEMÓRIA E LIBERO RECURSOS...
            System.Drawing.Imaging.ImageFormat formatIni = CConverte.ToImageFormat(enumFormatoImagem);
            // Here the format comes from enumFormatoImagem, not from bmp.RawFormat, so the file
            // can be written in a different format than the source.
            SaveFileDialog sfdFileDialogBMP = CriaSaveFileDialogBMP(enumFormatoImagem);

            // The copy must exist before bmp is disposed below.
            System.Drawing.Bitmap copyBmp = new System.Drawing.Bitmap(bmp, bmp.Size);
            if (sfdFileDialogBMP.ShowDialog() == DialogResult.OK)
            {
                // This disposes the caller's bitmap. Only the local reference is set to null.
                bmp.Dispose();
                bmp = null;
                // The file uses the format converted from enumFormatoImagem, matching the dialog
                // filter.
                copyBmp.Save(sfdFileDialogBMP.FileName, formatIni);
            }
            else
                return;

            // The viewer reads the file that was just written.
            VisualizarBMP bmpViz = new VisualizarBMP(icone, sfdFileDialogBMP.FileName, ptiLocalizacaoTelaSaida, EnumVisualBMP.TrueColor, true);
            bmpViz.Show();
        }


        /// <summary>
        /// Esta função salva e visualiza um bitmap que é passado como argumento de saída. Utiliza uma classe auxiliar que chama a função
        /// CIO.SalvaImagem para uma imagem declarada como Bitmap bmp. Cria uma janela como saída para a imagem visualizada.
        /// 
        /// Tem um parâmetro de transição utilizado na caixa de diálogo.
        /// </summary>
        /// <param name="icone"></param>
        /// <param name="bmp"></param>
        /// <param name="ptiLocalizacaoTelaSaida"></param>
        /// <param name="enumFormatoImagem"></param>
        /// <param name="strMensagem"></param>
        public static void SalvaVisualizaImagemTrueColor(Icon icone, System.Drawing.Bitmap bmp,
                                                        System.Drawing.Point ptiLocalizacaoTelaSaida, EnumImageFormat enumFormatoImagem, string strMensagem)
        {
            // PEDE AUTORIZAÇÃO PARA SALVAR E VISUALIZAR A IMAGEM...
            DialogResult resultado = System.Windows.Forms.MessageBox.Show(strMensagem, CControles.strMensagemBoxFim, MessageBoxButtons.YesNo);
            // Any answer other than Yes skips the save and leaves bmp alive.
            if (resultado == DialogResult.Yes)
                SalvaVisualizaImagemTrueColor(icone, bmp, ptiLocalizacaoTelaSaida, enumFormatoImagem);
        }

        /// <summary>
        /// Esta função salva e visualiza um bitmap que é passado como argumento de saída. O salvamento é executado através 
        /// da classe auxilia CIO.SalvaImagem para uma imagem declarada como Bitmap bmp. A visualização é executado através 
        /// da criação de uma janela auxiliar.
        /// 
        /// O parâmetro posicaoInicialDaJanela define a posição inicial da janela visualizadora de imagens.
        /// </summary>
        /// <param name="icone"></param>
        /// <param name="bmp"></param>
        /// <param name="posicaoInicialDaJanela"></param>
        public static void SalvaVisualizaImagemTrueColor(Icon icone, System.Drawing.Bitmap bmp,
                                        FormStartPosition posicaoInicialDaJanela)
        {
            // 1. CRIO SALVA NOVA IMAGEM EM MEMÓRIA E LIBERO RECURSOS...
            System.Drawing.Imaging.ImageFormat formatIni = bmp.RawFormat;
            // The dialog filter follows bmp.RawFormat.
            SaveFileDialog sfdFileDialogBMP = CriaSaveFileDialogBMP(ToEnumImageFormat(formatIni));

            // The copy is made before the dialog because bmp is disposed once the user confirms.
            System.Drawing.Bitmap copyBmp = new System.Drawing.Bitmap(bmp, bmp.Size);
            // This stays null on cancel, but the method returns before the viewer uses it.
            string strNomeArquivoBmp = null;
            if (sfdFileDialogBMP.ShowDialog() == DialogResult.OK)
            {
                // Only the local reference to bmp is cleared. The caller still holds the disposed
                // object.
                bmp.Dispose();
                bmp = null;
                // The name is read before the dialog is disposed on the next line.
                strNomeArquivoBmp = sfdFileDialogBMP.FileName;
                sfdFileDialogBMP.Dispose();
                sfdFileDialogBMP = null;
                // This saves in the format bmp had before it was disposed.
                copyBmp.Save(strNomeArquivoBmp, formatIni);
            }
            else    // não salvo n visualizo
                return;

            // 2. CRIANDO JANELA DE SAÍDA COM A IMAGEM SALVA...
            VisualizarBMP bmpViz = new VisualizarBMP(icone, strNomeArquivoBmp, posicaoInicialDaJanela, EnumVisualBMP.TrueColor, true);
            // The viewer opens the saved file at posicaoInicialDaJanela.
            bmpViz.Show();
        }

        /// <summary>
        /// Esta função salva e visualiza um bitmap que é passado como argumento de saída. O salvamento é executado através 
        /// da classe auxilia CIO.SalvaImagem para uma imagem declarada como Bitmap bmp. A visualização é executado através 
        /// da criação de uma janela auxiliar.
        /// 
        /// O parâmetro posicaoInicialDaJanela define a posição inicial da janela visualizadora de imagens.
        /// </summary>
        /// <param name="icone"></param>
        /// <param name="bmp"></param>
        /// <param name="posicaoInicialDaJanela"></param>
        /// <param name="enumFormatoImagem"></param>
        public static void SalvaVisualizaImagemTrueColor(Icon icone, System.Drawing.Bitmap bmp,
                                        FormStartPosition posicaoInicialDaJanela, EnumImageFormat enumFormatoImagem)
        {
            // 1. CRIO SALVA NOVA IMAGEM EM MEMÓRIA E LIBERO RECURSOS...
            SaveFileDialog sfdFileDialogBMP = CriaSaveFileDialogBMP(enumFormatoImagem);

            // The copy is made first because bmp is disposed after confirmation.
            System.Drawing.Bitmap copyBmp = new System.Drawing.Bitmap(bmp, bmp.Size);
            string strNomeArquivoBmp = null;
            if (sfdFileDialogBMP.ShowDialog() == DialogResult.OK)
            {
                bmp.Dispose();
                bmp = null;

                // The name is taken before the dialog is disposed.
                strNomeArquivoBmp = sfdFileDialogBMP.FileName;
                sfdFileDialogBMP.Dispose();
                sfdFileDialogBMP = null;

                // The format comes from enumFormatoImagem, the same value that chose the dialog
                // filter.
                copyBmp.Save(strNomeArquivoBmp, CConverte.ToImageFormat(enumFormatoImagem));
            }
            else    // não salvo n visualizo
                return;

            // 2. CRIANDO JANELA DE SAÍDA COM A IMAGEM SALVA...
            VisualizarBMP bmpViz = new VisualizarBMP(icone, strNomeArquivoBmp, posicaoInicialDaJanela, EnumVisualBMP.TrueColor, true);
            // The viewer loads the file from disk at posicaoInicialDaJanela.
            bmpViz.Show();
        }


        /// <summary>
        /// Esta função salva e visualiza um bitmap que é passado como argumento de saída. O salvamento é executado através 
        /// da classe auxilia CIO.SalvaImagem para uma imagem declarada como Bitmap bmp. A visualização é executado através 
        /// da criação de uma janela auxiliar.
        /// 
        /// O parâmetro posicaoInicialDaJanela define a posição inicial da janela visualizadora de imagens.
        /// O parâmetro strMensagem é utilizado para a solicitação de autorização do salvamento da imagem visualizada no processo.
        /// </summary>
        /// <param name="icone"></param>
        /// <param name="bmp"></param>
        /// <param name="posicaoInicialDaJanela"></param>
        /// <param name="strMensagem"></param>
        public static void SalvaVisualizaImagemTrueColor(Icon icone, System.Drawing.Bitmap bmp,
                                    FormStartPosition posicaoInicialDaJanela, string strMensagem)
        {
            // PEDE AUTORIZAÇÃO PARA SALVAR E VISUALIZAR A IMAGEM...
            DialogResult resultado = System.Windows.Forms.MessageBox.Show(strMensagem, CControles.strMensagemBoxFim, MessageBoxButtons.YesNo);
            // Answering No leaves bmp undisposed and unsaved.
            if (resultado == DialogResult.Yes)
                SalvaVisualizaImagemTrueColor(icone, bmp, posicaoInicialDaJanela);
        }

        /// <summary>
        /// Esta função salva e visualiza um bitmap que é passado como argumento de saída. O salvamento é executado através 
        /// da classe auxilia CIO.SalvaImagem para uma imagem declarada como Bitmap bmp. A visualização é executado através 
        /// da criação de uma janela auxiliar.
        /// 
        /// O parâmetro posicaoInicialDaJanela define a posição inicial da janela visualizadora de imagens.
        /// O parâmetro strMensagem é utilizado para a solicitação de autorização do salvamento da imagem visualizada no processo.
        /// O parâmetro enumFormatoImagem define qual a extensão do arquivo a ser salvo.
        /// </summary>
        /// <param name="icone"></param>
        /// <param name="bmp"></param>
        /// <param name="posicaoInicialDaJanela"></param>
        /// <param name="strMensagem"></param>
        /// <param name="enumFormatoImagem"></param>
        public static void SalvaVisualizaImagemTrueColor(Icon icone, System.Drawing.Bitmap bmp,
                                    FormStartPosition posicaoInicialDaJanela, EnumImageFormat enumFormatoImagem, string strMensagem)
        {
            // The confirmation text is strMensagem. The caption is CControles.strMensagemBoxFim.
            DialogResult resultado = System.Windows.Forms.MessageBox.Show(strMensagem, CControles.strMensagemBoxFim, MessageBoxButtons.YesNo);
            // Only Yes leads to disposal and saving of bmp.
            if (resultado == DialogResult.Yes)
                SalvaVisualizaImagemTrueColor(icone, bmp, posicaoInicialDaJanela, enumFormatoImagem);

        }

        /// <summary>
        /// Esta função salva uma imagem na memória, em qualquer formato que seja permitido pela função SaveFileDialog.ShowDialog.
        /// </summary>
        /// <param name="bmp"></param>
        public static void SalvaImagem(System.Drawing.Bitmap bmp)
        {
            // The dialog starts on the jpg filter, but Save(string) without a format writes using
            // the image's own format, whatever extension the user types.
            SaveFileDialog sfdFileDialogBMP = CriaSaveFileDialogBMP(EnumImageFormat.jpg);
            if (sfdFileDialogBMP.ShowDialog() == DialogResult.OK)
                bmp.Save(sfdFileDialogBMP.FileName);
        }

        /// <summary>
        /// Each bitmap is written under the name at the same index, in the bitmap's own format.
        /// </summary>
        public static void SalvaImagens(string[] strsNomesArquivosBmp, System.Drawing.Bitmap[] vtBmpSaida)
        {
            // The lengths are checked before any write, so a mismatch saves nothing.
            if (strsNomesArquivosBmp.Length == vtBmpSaida.Length)
            {
                for (int iCont = 0; iCont < strsNomesArquivosBmp.Length; ++iCont)
                    vtBmpSaida[iCont].Save(strsNomesArquivosBmp[iCont]);
            }
            else
                throw new Exception("O vetor de strings e o de bitmaps devem ter o mesmo tamanho!");
        }

        /// <summary>
        /// Esta função chama a função CIO.SalvaImagem.
        /// 
        /// Salva uma imagem na memória, e precede a operação com a confirmação do usuário em uma caixa de diálogo. Reserva um parâmetro 
        /// de transição strMensagem para o usuário visualizada na caixa de diálogo.
        /// </summary>
        /// <param name="strMensagem"></param>
        /// <param name="bmp"></param>
        public static void SalvaImagem(string strMensagem, System.Drawing.Bitmap bmp)
        {
            // The confirmation text comes from the caller. Only Yes opens the save dialog.
            DialogResult resultado = System.Windows.Forms.MessageBox.Show(strMensagem, CControles.strMensagemBoxFim, MessageBoxButtons.YesNo);
            if (resultado == DialogResult.Yes)
                SalvaImagem(bmp);
        }

        /// <summary>
        /// The same enum sets both the dialog filter and the encoder, so the two always agree.
        /// </summary>
        public static void SalvaImagem(System.Drawing.Bitmap bmp, EnumImageFormat enumFormatoImagem)
        {
            SaveFileDialog sfdFileDialogBMP = CriaSaveFileDialogBMP(enumFormatoImagem);
            if (sfdFileDialogBMP.ShowDialog() == DialogResult.OK)
                bmp.Save(sfdFileDialogBMP.FileName, CConverte.ToImageFormat(enumFormatoImagem));
        }

        /// <summary>
        /// The chart draws itself to the chosen file in the format converted from the enum.
        /// </summary>
        public static void SalvaImagem(System.Windows.Forms.DataVisualization.Charting.Chart chartEntrada, 
                                        EnumImageFormat enumFormatoImagem)
        {
            SaveFileDialog sfdFileDialogBMP = CriaSaveFileDialogBMP(enumFormatoImagem);
            if (sfdFileDialogBMP.ShowDialog() == DialogResult.OK)
                chartEntrada.SaveImage(sfdFileDialogBMP.FileName, 
                                       CConverte.ToImageFormat(enumFormatoImagem));
        }

        /// <summary>
        /// strsSufixosContendoExt needs at least as many entries as there are charts. Each suffix
        /// must carry its own extension, since the extension typed by the user is taken off the
        /// base name.
        /// </summary>
        public static void SalvaImagens(System.Windows.Forms.DataVisualization.Charting.Chart[] vtChartEntrada,
                                              string[] strsSufixosContendoExt, EnumImageFormat enumFormatoImagem)
        {
            SaveFileDialog sfdFileDialogBMP = CriaSaveFileDialogBMP(enumFormatoImagem, "Nome-Base das Imagens Salvas...");
            if (sfdFileDialogBMP.ShowDialog() == DialogResult.OK)
            {
                // The extension is taken from the chosen name so it can be separated from the
                // base.
                string strExt = Path.GetExtension(sfdFileDialogBMP.FileName);
                // Every chart file starts with strBase, and its extension comes only from its
                // suffix.
                string strBase = CString.StrSubtracao(sfdFileDialogBMP.FileName, strExt);

                string strCompleto;
                // Charts and suffixes are paired by index. A shorter suffix array throws partway
                // through, after earlier files are already written.
                for (int iC = 0; iC < vtChartEntrada.Length; ++iC )
                {
                    strCompleto = strBase + strsSufixosContendoExt[iC];
                    vtChartEntrada[iC].SaveImage(strCompleto,
                                             CConverte.ToImageFormat(enumFormatoImagem));
                }
  
            }
            else { }
        }

        /// <summary>
        /// The array needs at least 3 bitmaps in R, G, B order. A base of "img" with strExt ".bmp"
        /// gives img_R.bmp, img_G.bmp and img_B.bmp.
        /// </summary>
        public static void SalvaImagem_ComponentesRGB(string strNomeBaseSaida, string strExt,
                                                        System.Drawing.Bitmap[] vtBitmapRGB)
        {
            // Save(string) encodes with the bitmap's own format. strExt only changes the file
            // name.
            vtBitmapRGB[0].Save(string.Format("{0}_R{1}", strNomeBaseSaida, strExt));
            vtBitmapRGB[1].Save(string.Format("{0}_G{1}", strNomeBaseSaida, strExt));
            vtBitmapRGB[2].Save(string.Format("{0}_B{1}", strNomeBaseSaida, strExt));
        }

        public static void SalvaImagem_ComponentesHSI(string strNomeBaseSaida, string strExt,
                                                        System.Drawing.Bitmap[] vtBitmapHSI)
        {
            vtBitmapHSI[0].Save(string.Format("{0}_H{1}", strNomeBaseSaida, strExt));
            vtBitmapHSI[1].Save(string.Format("{0}_S{1}", strNomeBaseSaida, strExt));
            vtBitmapHSI[2].Save(string.Format("{0}_I{1}", strNomeBaseSaida, strExt));
        }

        /// <summary>
        /// The array needs at least 4 bitmaps in C, M, Y, K order. Entry 3 is the K channel.
        /// </summary>
        public static void SalvaImagem_ComponentesCMYK(string strNomeBaseSaida, string strExt,
                                                        System.Drawing.Bitmap[] vtBitmapCMYK)
        {
            vtBitmapCMYK[0].Save(string.Format("{0}_C{1}", strNomeBaseSaida, strExt));
            vtBitmapCMYK[1].Save(string.Format("{0}_M{1}", strNomeBaseSaida, strExt));
            vtBitmapCMYK[2].Save(string.Format("{0}_Y{1}", strNomeBaseSaida, strExt));
            vtBitmapCMYK[3].Save(string.Format("{0}_K{1}", strNomeBaseSaida, strExt));
        }

        /// <summary>
        /// The array needs at least 3 bitmaps in RGB, HSI, CMY order. A base of "a" with ".png"
        /// gives a_RGB.png, a_HSI.png and a_CMY.png.
        /// </summary>
        public static void SalvaImagem_IntensidadesAjustadas_RGB_HSI_CMY(string strNomeBaseSaida, string strExt, 
                                                        System.Drawing.Bitmap[] vtBitmapAjusteIntendade_RGB_HSI_CMY)
        {
            vtBitmapAjusteIntendade_RGB_HSI_CMY[0].Save(string.Format("{0}_RGB{1}", 
                                                            strNomeBaseSaida, strExt));
            vtBitmapAjusteIntendade_RGB_HSI_CMY[1].Save(string.Format("{0}_HSI{1}", 
                                                            strNomeBaseSaida, strExt));
            vtBitmapAjusteIntendade_RGB_HSI_CMY[2].Save(string.Format("{0}_CMY{1}", 
                                                            strNomeBaseSaida, strExt));
        }

        /// <summary>
        /// fsi draws into the bitmap through kitGraficos. The bitmap is size.Width by size.Height.
        /// </summary>
        public static void SalvaImagem(System.Drawing.Size size, kitGraficos kitE, EnumImageFormat enumFormatoImagem,
                                        fdToVoid_kitGraficos fsi)
        {
            SaveFileDialog sfdFileDialogBMP = CriaSaveFileDialogBMP(enumFormatoImagem);
            // On cancel, nothing is created or drawn.
            if (sfdFileDialogBMP.ShowDialog() == DialogResult.OK)
            {
                // The bitmap takes its resolution from kitE.gr, so it must be created before gr is
                // replaced below.
                System.Drawing.Image imagem  = new System.Drawing.Bitmap(size.Width, size.Height, kitE.gr);

                // Drawing is sent to this Graphics so fsi paints into the image rather than the
                // screen.
                System.Drawing.Graphics grImagem = System.Drawing.Graphics.FromImage(imagem);
                
                kitGraficos kitFuncF = kitE;
                kitFuncF.gr = grImagem;
                // The drawing rectangle is moved to the origin so output starts at the image's
                // top-left corner.
                kitFuncF.retGraphics.Location =  new System.Drawing.Point(0, 0);

                // fsi must finish drawing before the image is saved.
                fsi(kitFuncF);
                // The image is written in the format chosen through enumFormatoImagem.
                imagem.Save(sfdFileDialogBMP.FileName, CConverte.ToImageFormat(enumFormatoImagem));
            }

        }


        /// <summary>
        /// This returns false and shows the message if creating the file or encoding fails. An
        /// existing file is overwritten.
        /// </summary>
        public static bool SalvaImagemDeControlePNG(object controlToConvert, string fileName)
        {
            try
            {
                // FileMode.Create truncates any existing file of the same name.
                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                {
                    CControles.GetImageFromControlPNG(controlToConvert).Save(stream);
                }
            }
            catch (Exception exception)
            {
                System.Windows.MessageBox.Show(exception.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike the PNG helpers, this does not catch exceptions. Errors reach the caller.
        /// </summary>
        public static void SalvaImagemDeC1Chart(C1Chart c1chart, string fileName, C1.WPF.C1Chart.Extended.ImageFormat formatoImagem)
        {
            // File.Create overwrites an existing file.
            using (FileStream stream = File.Create(fileName))
            {
                C1.WPF.C1Chart.Extended.Export.SaveImage(c1chart,
                                                        stream,
                                                        formatoImagem);
            }
        }

        /// <summary>
        /// This returns false after showing the error. It returns true only when the write
        /// completed.
        /// </summary>
        public static bool SalvaImagemDeC1ChartPNG(C1Chart c1chart, string fileName)
        {
            try
            {
                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                {
                    CControles.GetImageFromC1ChartPNG(c1chart).Save(stream);
                }
            }
            catch (Exception exception)
            {
                System.Windows.MessageBox.Show(exception.Message);
                return false;
            }
            return true;
        }

        public static void SalvaImagemDeCanvasPNG(Canvas canvas, string strCaminhoCompleto)
        {
            // The descendant bounds set the size of the painted rectangle. Canvas.Width and
            // Canvas.Height set the bitmap size.
            var bounds = VisualTreeHelper.GetDescendantBounds(canvas);
            // At 96 dpi one device-independent unit is one pixel, so a 400 by 300 canvas gives a
            // 400 by 300 image.
            int _96dpi = 96;

            // Convert.ToInt32 throws if Width or Height is NaN, which is their value when they
            // were never set.
            RenderTargetBitmap renderBitmap = new RenderTargetBitmap(Convert.ToInt32(canvas.Width),
                    Convert.ToInt32(canvas.Height),
                                                _96dpi,
                                                _96dpi,
                                                System.Windows.Media.PixelFormats.Pbgra32);
            // Drawing through a separate visual places the canvas at the origin, regardless of
            // where it sits in its parent.
            DrawingVisual dv = new DrawingVisual();
            using (DrawingContext dc = dv.RenderOpen())
            {
                VisualBrush vb = new VisualBrush(canvas);
                // The brush paints the canvas into a rectangle at (0,0), sized to its content
                // bounds.
                dc.DrawRectangle(vb, null,
                                 new System.Windows.Rect(new System.Windows.Point(), bounds.Size));
            }

            // The drawing context must be closed, at the end of the using block, before rendering.
            renderBitmap.Render(dv);

            // The rendered bitmap is encoded as a single PNG frame.
            PngBitmapEncoder pngEncoder = new PngBitmapEncoder();
            pngEncoder.Frames.Add(BitmapFrame.Create(renderBitmap));

            // File.Create overwrites an existing file. Errors are not caught here.
            using (Stream stream = File.Create(strCaminhoCompleto))
            {
                pngEncoder.Save(stream);
            }
        }

        /// <summary>
        /// This returns false and shows the error if the file cannot be written. An existing file
        /// is overwritten.
        /// </summary>
        public static bool SalvaImagemDeControleJPG(object controlToConvert, string fileName)
        {
            try
            {
                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                {
                    CControles.GetImageFromControlJPG(controlToConvert).Save(stream);
                }
            }
            catch (Exception exception)
            {
                System.Windows.MessageBox.Show(exception.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This returns false and shows the error on failure. An existing file is replaced.
        /// </summary>
        public static bool SalvaImagemDeXyChartJPG(C1Chart xyChart, string fileName)
        {
            try
            {
                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                {
                    CControles.GetImageFromXyChartJPG(xyChart).Save(stream);
                }
            }
            catch (Exception exception)
            {
                System.Windows.MessageBox.Show(exception.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This returns false only when the dialog is cancelled.
        /// </summary>
        public static bool SalvaImagemDeControlePNG(object controlToConvert)
        {
            // The dialog starts on the png filter and shows the given title.
            System.Windows.Forms.SaveFileDialog sfdFileDialog = CriaSaveFileDialogBMP(EnumImageFormat.png, 
                                                                                        "Salvar Imagem PNG Como...");

            if (sfdFileDialog.ShowDialog() == DialogResult.OK)
                CIO.SalvaImagemDeControlePNG(controlToConvert,
                                           sfdFileDialog.FileName);
            else
                return false;

            return true;
        }

        /// <summary>
        /// This returns false only when the dialog is cancelled.
        /// </summary>
        public static bool SalvaImagemDeControleJPG(object controlToConvert)
        {
            // This overload takes only the title. The filter is whatever
            // CriaSaveFileDialogBMP(string) sets.
            System.Windows.Forms.SaveFileDialog sfdFileDialog = CriaSaveFileDialogBMP("Salvar Imagem JPEG Como...");

            if (sfdFileDialog.ShowDialog() == DialogResult.OK)
                CIO.SalvaImagemDeControleJPG(controlToConvert,
                                           sfdFileDialog.FileName);
            else
                return false;

            return true;
        }
    }
}
