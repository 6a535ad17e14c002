/*
 * Turns image stacks and bitmaps picked in open dialogs into new files, such as numbered slice
 * images, tiled mosaics, polished binary images, combined images and colour stacks. Each public
 * method follows the same pattern: keep the form caption, switch to the wait cursor, read
 * parameters from the FormaCLF text boxes, loop over inputs while showing progress in the caption,
 * save the results, then restore caption and cursor. Many methods end by calling
 * CControles.FechaAplicativoWF with a message. The overloads near the end pass the real image work
 * to a delegate and handle only loading, cleanup and saving.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using WForms = System.Windows.Forms;

namespace QualaLor
{
    public partial class CIO
    {
        //Salva imagens sequêncais a partir do primeiro arquivo
        public static void Cria_E_SalvaBMPs_FclfStr(WForms.Form forma, EnumVisualBMP enumVisual, FormaCLF fclf, WForms.OpenFileDialog dlgOpenSGI)
        {
            // The caption is kept before any progress text replaces it, so
            // CFantoma.LiberaObjetoVoltaLegedaCursorPadroes can restore it at the end.
            string strFormaTextoInicial = forma.Text;
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            // fclf[0] is the output name prefix. The output path is the folder of the first
            // selected stack plus this prefix.
            string str2 = fclf[0];
            string[] fileNames = dlgOpenSGI.FileNames;
            CFantoma sgi = null;
            //  Encontra o número total de imagens
            int nTotalImagens = 0;
            // This first pass opens every stack only to add up slice counts. Every stack is opened
            // again in the save loop, so each file is read twice.
            for (int ifns = 0; ifns < fileNames.Length; ifns++)
            {
                sgi = new CFantoma(fileNames[ifns]);
                nTotalImagens += (int)sgi.Fatias;
            }
            // The same format string numbers both the caption and the file names, so its width is
            // set by the total number of slices across all stacks.
            string strFormatoNumero = CString.StrFormato(nTotalImagens);
            string str = Path.GetDirectoryName(fileNames[0]);
            string str3 = string.Format("{0}\\{1}", str, str2);
            vtCores tabelaSistema = CRGB.TabelaCoresSistema();
            // The single reusable bitmap takes its size from the last stack opened in the counting
            // loop. Every slice of every stack is drawn into this one buffer and saved before the
            // next slice overwrites it.
            Bitmap bitmap2 = new Bitmap((int)sgi.Colunas, (int)sgi.Linhas);
            // n counts slices across stacks and does not reset per stack. For example, stacks with
            // 3 and 2 slices give files _1 to _5 (zero-padded by the format), in dialog order.
            int n = 0;
            switch (enumVisual)
            {
                // In grey mode each voxel byte b becomes the pixel (b, b, b), so 0 is black and
                // 255 is white.
                case EnumVisualBMP.Monochromatic:
                    {
                        for (int j = 0; j < fileNames.Length; j++)
                        {
                            sgi = new CFantoma(fileNames[j]);
                            for (int i = 0; i < sgi.Fatias; i++)
                            {
                                forma.Text = string.Format("Salvando imagem nº {0} de {1}...", (++n).ToString(strFormatoNumero), nTotalImagens);
                                for (int k = 0; k < bitmap2.Height; k++)
                                {
                                    for (int m = 0; m < bitmap2.Width; m++)
                                    {
                                        // The indexer is read as slice i, row k, column m.
                                        // SetPixel takes x then y, which is why m comes first on
                                        // the next line.
                                        byte num8 = sgi[i, k, m];
                                        bitmap2.SetPixel(m, k, System.Drawing.Color.FromArgb((int)num8, (int)num8, (int)num8));
                                    }
                                }
                                // The file name is the prefix, an underscore, the running number
                                // and ".jpg". For example, prefix "corte" and n = 7 give
                                // "corte_007.jpg" when the format pads to three digits.
                                string fn = string.Format("{0}_{1}.jpg", str3, n.ToString(strFormatoNumero));
                                bitmap2.Save(fn);
                            }
                        }
                        break;
                    }
                // In this mode the voxel byte indexes the system colour table built above, so a
                // segmented label maps to a fixed colour and not to a grey level.
                case EnumVisualBMP.SystemColorTable:
                    for (int j = 0; j < fileNames.Length; j++)
                    {
                        sgi = new CFantoma(fileNames[j]);
                        for (int i = 0; i < sgi.Fatias; i++)
                        {
                            forma.Text = string.Format("Salvando imagem nº {0} de {1}...", (++n).ToString(strFormatoNumero), nTotalImagens);
                            for (int k = 0; k < bitmap2.Height; k++)
                            {
                                for (int m = 0; m < bitmap2.Width; m++)
                                {
                                    byte num9 = sgi[i, k, m];
                                    bitmap2.SetPixel(m, k, tabelaSistema[num9]);
                                }
                            }
                            string strNomeCorrente = string.Format("{0}_{1}.jpg", str3, n.ToString(strFormatoNumero));
                            bitmap2.Save(strNomeCorrente);
                        }
                    }
                    break;
                // Any other visual mode is rejected before any file is written.
                default: throw new System.Exception("As pilhas SGI são apenas de imagens monocromáticas ou segmentadas!!!");
            }
            // Receives the caption saved at the start and the last opened stack, for release.
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strFormaTextoInicial, sgi);
            CControles.FechaAplicativoWF("As imagens JPEG foram salvas na mesma pasta das pilhas SGI.\n" + "Deseja fechar o programa?", CControles.strMensagemBoxFim);
        }

        /// <summary>
        /// Writes fclf[1] numbered copies of the selected images. It cycles through the inputs when
        /// more outputs than inputs are asked for, and every output keeps the extension of the
        /// dialog's FileName.
        /// </summary>
        public static void Cria_E_SalvaBMPs_Fcl(WForms.Form forma, FormaCLF fclf, WForms.OpenFileDialog dlgOpenBMP)
        {
            // Here the wait cursor is set before the caption is read. The saved caption is the
            // same either way, since only the cursor changes.
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            string strFormaTextoInicial = forma.Text;
            //Define os dados dos arquivos de saída
            string str9 = Path.GetDirectoryName(dlgOpenBMP.FileName);
            // The output name is the input folder, a backslash separator, fclf[0], then the number
            // and the extension, with no underscore. For example, prefix "a" and image 5 of 120
            // give "a005.bmp".
            string str10 = str9 + CString.strBarraInclinadaEsquerda + fclf[0];
            string strExtImagem = Path.GetExtension(dlgOpenBMP.FileName);
            // The file names and extension are copied out before LiberaEAnula releases the dialog.
            // The dialog cannot be read after that call.
            string[] fileNames = dlgOpenBMP.FileNames;
            LiberaEAnula(dlgOpenBMP);

            int nTotalSdImagens = Convert.ToInt32(fclf[1]);
            // The digit count of the total sets zero padding through a "D" format. For example, a
            // total of 120 gives "D3", so image 1 is written as "001".
            int nAlgarismosNTotalSdImagens = Convert.ToString(nTotalSdImagens).Length;
            string strFormatoNumero = string.Format("D{0}", nAlgarismosNTotalSdImagens);
            int nTotalEntradas = fileNames.Length;
            int i = 0;            
            for (int j = 0; j < nTotalSdImagens; j++)
            {
                // The caption is refreshed only on every tenth image, at j + 1 = 10, 20 and so on,
                // so the UI is not redrawn for every file.
                if ((j + 1) % 10 == 0) 
                    forma.Text = string.Format("Salvando a imagem nº {0} de {1}...", (j + 1).ToString(strFormatoNumero), nTotalSdImagens);
                string str14 = str10 + (j + 1).ToString(strFormatoNumero) + strExtImagem;
                // fileNames[i] is the input used for output j. It does not follow j once the
                // outputs outnumber the inputs.
                Bitmap bitmap = CPID.ToBitmap(fileNames[i]);
                bitmap.Save(str14);
                
                // Wraparound of the input index: with 3 inputs and 7 outputs, inputs 0,1,2,0,1,2,0
                // are used in turn.
                if(i != nTotalEntradas - 1) 
                    i++;
                else
                    i = 0;

                // Each bitmap is released inside the loop, so only one input image is held in
                // memory at a time.
                CPID.LiberaEAnula(bitmap);
            }
            CControles.RestabeleceLegendaCursorPadroes(forma, strFormaTextoInicial);
            CControles.FechaAplicativoWF(string.Format("{0} arquivos JPG foram salvos\nDeseja FECHAR O PROGRAMA?", nTotalSdImagens), CControles.strMensagemBoxFim);
        }

        /// <summary>
        /// Builds one image of the size asked for by repeating the selected tile images in a grid.
        /// When the grid is larger than that size, it crops the middle of the grid.
        /// </summary>
        public static void Cria_E_SalvaImagemLadrilhadaModa_FclVtiStr(WForms.Form forma, EnumVisualBMP enumVisual, FormaCLF fclf, WForms.OpenFileDialog dlgOpenBMP)
        {
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            string strFormaTextoInicial = forma.Text;
            //Obtém os textos de entrada
                //  Converte a string array em um array 1d int
                int[] arrStrEntrada1dInt = fclf.ToArray1DInt_TextBox(0);
                // The first text box holds width then height of the output image, parsed as
                // integers by ToArray1DInt_TextBox.
                int nLargImg = arrStrEntrada1dInt[0];
                int nAlturaImg = arrStrEntrada1dInt[1];

            //Obtém as imagens ladrilhos em bitmap
                System.Drawing.Bitmap bmpLadrilho = CPID.ToBitmap(dlgOpenBMP.FileNames[0]);
                int nLargLadrilho = bmpLadrilho.Width;
                int nAlturaLadrilho = bmpLadrilho.Height;
                string strDiretorioSaida = System.IO.Path.GetDirectoryName(dlgOpenBMP.FileNames[0]) + "\\";
                string strNomeArquivoSaida = fclf[1];
                string strExtensao = System.IO.Path.GetExtension(dlgOpenBMP.FileNames[0]);
                // The output is the input folder plus fclf[1] plus the first input's extension.
                string path = strDiretorioSaida + strNomeArquivoSaida + strExtensao;
            
            //Define as quantidades de ladrilhos em X e Y
                //  Encontra o nº de ladrilhos em X
                int nQntLadX = 1;
                int dimTotalX = nLargLadrilho;
                // Finds the fewest tiles whose total width reaches the target. For example, width
                // 100 with 30-pixel tiles gives 30, 60, 90, 120, so 4 tiles and dimTotalX = 120.
                // At least one tile is always counted, even if the target is smaller than one
                // tile.
                while (dimTotalX < nLargImg) 
                { 
                    dimTotalX += nLargLadrilho;
                    nQntLadX += 1; 
                }

                //  Encontra o nº de ladrilhos em Y
                int nQntLadY = 1;
                int dimTotalY = nAlturaLadrilho;
                // Same count for rows. For example, height 50 with 25-pixel tiles stops at exactly
                // 50, giving 2 tiles and no excess.
                while (dimTotalY < nAlturaImg) 
                { 
                    dimTotalY += nAlturaLadrilho; 
                    nQntLadY += 1; 
                }

            //Salva a imagem ladrilhada
                string[] arrNomesArquivo = dlgOpenBMP.FileNames;
                LiberaEAnula(dlgOpenBMP);
                // The grid is indexed [row, column], and ToBitmapLadrilhado receives it in that
                // layout.
                System.Drawing.Bitmap[,] bmpLadrilhos = new System.Drawing.Bitmap[nQntLadY, nQntLadX];
                int cont = 0;
                for (int j = 0; j < nQntLadY; j++)
                {
                    for (int i = 0; i < nQntLadX; i++) 
                    {
                        // Cells are filled in row-major order, taking files in turn and starting
                        // over when they run out. With 3 files and a 2x2 grid the files used are
                        // 0,1,2,0. cont is reset once it reaches the count, so this test always
                        // holds once any file was selected.
                        if (cont < arrNomesArquivo.Length)
                        {
                            bmpLadrilhos[j,i] = new System.Drawing.Bitmap(arrNomesArquivo[cont]); 
                            cont++;
                            if (cont == arrNomesArquivo.Length) cont = 0;
                        }
                    }
                }

            // The tiled bitmap is dimTotalX by dimTotalY, which can be wider or taller than the
            // target.
            System.Drawing.Bitmap bmp = CPID.ToBitmapLadrilhado(bmpLadrilhos);
            
            //............Corta a img caso seja maior que a entrada...............
                //Define a origem
                    System.Drawing.Point ptoOrigem = new System.Drawing.Point((dimTotalX - nLargImg) / 2, (dimTotalY - nAlturaImg) / 2);
                
                //Define o tamanho
                    System.Drawing.Size size = new System.Drawing.Size(nLargImg, nAlturaImg);

                //Define a área
                    System.Drawing.Rectangle rect = new System.Drawing.Rectangle(ptoOrigem, size);
                
                //Cria o buffer       
                    System.Drawing.Bitmap bufferBmp = ptoOrigem == new System.Drawing.Point(0, 0) ?
                                                      new System.Drawing.Bitmap(bmp) :
                                                      CPID.CortaArea(rect, bmp);                

                bufferBmp.Save(path);
            CControles.RestabeleceLegendaCursorPadroes(forma, strFormaTextoInicial);
            CControles.FechaAplicativoWF("A imagem ladrilhada foi salva.\nna mesma pasta das imagens de entrada.\n" +
                                        "Deseja fechar o programa?", CControles.strMensagemBoxFim);
        }

        /// <summary>
        /// Smooths one binary image in repeated cycles. Each cycle applies the chosen measure of
        /// central tendency over blocks, then trims the object's pixel count to a threshold that
        /// rises cycle by cycle.
        /// </summary>
        public static void Cria_E_SalvaImagemBinariaPolidaEstatistica_FclVtiStr(WForms.Form forma, EnumVisualBMP enumVisual, EnumMedidasTendencia enumMTSelecionada, FormaCLF fclf, WForms.OpenFileDialog dlgOpenBMP)
        {
            // Only monochromatic input is accepted. Binary content is checked again after the
            // image is loaded.
            if (enumVisual != EnumVisualBMP.Monochromatic)
                throw new System.Exception("A imagem não é monocromática!!!");

            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            string strFormaTextoInicial = forma.Text;
            //Obtém os textos de entrada
                //  Converte a string array em um array 1d int
                int[] arrStrEntrada1dInt = fclf.ToArray1DInt_TextBox(0);
                // The first text box gives block width, block height and the number of polishing
                // cycles, in that order.
                int nLargBloco = arrStrEntrada1dInt[0];
                int nAlturaBloco = arrStrEntrada1dInt[1];
                int nTotalCiclos = arrStrEntrada1dInt[2];
                // A WPF Point is used here only as a width/height pair for the block.
                System.Windows.Point bloco = new System.Windows.Point(nLargBloco, nAlturaBloco);
                string strDiretorioSaida = System.IO.Path.GetDirectoryName(dlgOpenBMP.FileNames[0]) + "\\";
                string strNomeArquivoSaida = fclf[1];
                string strExtensao = System.IO.Path.GetExtension(dlgOpenBMP.FileNames[0]);
                string path = strDiretorioSaida + strNomeArquivoSaida + strExtensao;
                //  Obtém o bitmap
                System.Drawing.Bitmap bmpBinaria = new System.Drawing.Bitmap(dlgOpenBMP.FileName);
                // The check comes before LiberaEAnula, so a non-binary image stops the method
                // while the dialog still exists.
                if (!CPID.EImagemBinaria(bmpBinaria)) throw new System.Exception("A imagem não é binária!!!");
                    LiberaEAnula(dlgOpenBMP);

                    System.Drawing.Bitmap bmpPolidaBuffer = CPID.ToBitmap(bmpBinaria.Size);
                    byte id0 = 0;
                    // idBordaX is the nonzero grey value of the binary image, taken as the object.
                    // id0 = 0 is the background.
                    byte idBordaX = CPID.ObtemIdNaoNuloImagemMonocromaticaBinaria(bmpBinaria);
                    
                    //  Encontra o nº de ids a que corresponde o objeto            
                    int nIdsObjeto = CPID.ContaId(idBordaX, bmpBinaria);
                    double nIdsObjeto10PorCento = (1.0 * nIdsObjeto) / 10;
                    double nIdsObjeto90PorCento = (9.0 * nIdsObjeto) / 10;

                    //  Fixa limiar para garantir a quantidade mínima de ids a que corresponde o objeto
                    for (int ciclo = 0; ciclo < nTotalCiclos; ciclo++)
                    {
                        forma.Text = string.Format("Polimento da Imagem Monocromática: Ciclo {0} de {1}...", ciclo + 1, nTotalCiclos);
                        
                        // Each cycle polishes the image from the previous cycle, because
                        // bmpBinaria is replaced at the end of the loop.
                        bmpPolidaBuffer = CPID.PolimentoImagemBinaria_MedidaTendencia(enumMTSelecionada, id0, idBordaX, bmpBinaria, bloco);
                        
                        // The target count rises in a line from 90 percent on the first cycle to
                        // 100 percent on the last. For example, 1000 object pixels and 3 cycles
                        // give 900, 950, 1000. With one cycle, the 10 percent term is added whole,
                        // so the target is 1000. The division is skipped in that case because it
                        // would be by zero.
                        int nIds = (int)((nTotalCiclos > 1 ? nIdsObjeto10PorCento * ciclo / (nTotalCiclos - 1) : nIdsObjeto10PorCento) + nIdsObjeto90PorCento);
                        // Trims the polished result toward nIds object pixels before it feeds the
                        // next cycle.
                        bmpPolidaBuffer = CPID.AjustaIdsApagandoExtremos_MC(bmpPolidaBuffer, idBordaX, nIds);
                        
                        // A new Bitmap copy becomes the next cycle's input, so bmpBinaria and
                        // bmpPolidaBuffer are separate objects when the next cycle overwrites the
                        // buffer.
                        bmpBinaria = new System.Drawing.Bitmap(bmpPolidaBuffer);                        
                    }

                    //  Join    
                    forma.Text = "Ajuste Final da Imagem Monocromática...";                    
                    // After all cycles, the two ApagaId passes run in this order: first the call
                    // named for 255, then the one named for 0, each on the previous result.
                    bmpPolidaBuffer = CPID.ApagaId255Viz5Decrescente(bmpBinaria, idBordaX);
                    bmpPolidaBuffer = CPID.ApagaId0Viz5Decrescente(bmpPolidaBuffer, idBordaX);

                    //  Salvando a imagem.
                    bmpPolidaBuffer.Save(path);
                    // Restores the caption saved at the start before the final message.
                    CControles.RestabeleceLegendaCursorPadroes(forma, strFormaTextoInicial);
                    CControles.FechaAplicativoWF("A imagem polida e ajusta foi salva na mesma pasta da imagem de entrada.\n" +
                                                "Deseja fechar o programa?", CControles.strMensagemBoxFim);
        }

        /// <summary>
        /// Polishes a numbered series of binary images as one 3D volume. Each slice is replaced by
        /// a per-voxel measure of central tendency over a block that also reaches into neighbouring
        /// slices. Slices are written in order, so later blocks read the slices already polished.
        /// </summary>
        public static void Cria_E_SalvaImagensBinariasPolidasEstatistica_FclVtiStr(WForms.Form forma, EnumVisualBMP enumVisual, EnumMedidasTendencia enumMTSelecionada, FormaCLF fclf, WForms.OpenFileDialog dlgOpenBMPs)
        {
            if (enumVisual != EnumVisualBMP.Monochromatic)
                throw new System.Exception("As imagens devem ser monocromáticas!!!");
            
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            string strFormaTextoInicial = forma.Text;
            //Obtém os textos de entrada
                //  Converte a string array em um array 1d int
                int[] arrStrEntrada1dInt = fclf.ToArray1DInt_TextBox(0);
                int nColsBloco = arrStrEntrada1dInt[0];
                int nLinsBloco = arrStrEntrada1dInt[1];
                // The first text box gives block columns, rows and slices. Only the slice count
                // also sets the window of files loaded per step.
                int nFatsBloco = arrStrEntrada1dInt[2];
                Szi3D szi3dBloco = new Szi3D(nColsBloco, nLinsBloco, nFatsBloco);

                //Encontra os nomes dos arquivos de entrada e de saída
                string[] arrNomeEntradaNumerados = CString.ObtemNomesArquivosNumerados(dlgOpenBMPs);
                int nTotalImgs = arrNomeEntradaNumerados.Length;
                string strDiretorioSaida = System.IO.Path.GetDirectoryName(dlgOpenBMPs.FileName);
                string strPrefixoDiretorioSaida = strDiretorioSaida + CString.strBarraInclinadaEsquerda;
                string strPrefixoNomeArquivoSaida = fclf[1];
                string strSaidaAlgarNumeros = CString.StrFormato(nTotalImgs);

                //Obtendo a extensão da imagem de entrada
                string strExtImagemEntrada = Path.GetExtension(dlgOpenBMPs.FileName);

                //Encontra o tamanho da imagem de entrada                
                Bitmap bmpEntrada = new Bitmap(dlgOpenBMPs.FileName);
                forma.Text = "Verificando se a imagem selecionda é binária...";
                if (CPID.EImagemBinaria(bmpEntrada))
                {
                    System.Drawing.Size sizeBmp = bmpEntrada.Size;
                    // The test image is released as soon as its size is known, so it is not held
                    // during the long loop.
                    CPID.LiberaEAnula(bmpEntrada);
                    forma.Text = "Verificando se a imagem selecionada é binária... OK";

                    string[] arrNomeSaidaNumerados = new string[nTotalImgs];
                    for (int j = 0; j < nTotalImgs; j++)
                        arrNomeSaidaNumerados[j] = strPrefixoDiretorioSaida + strPrefixoNomeArquivoSaida + (j + 1).ToString(strSaidaAlgarNumeros) + strExtImagemEntrada;
                    
                    // Sorting puts the slices in name order, so index i in the input and output
                    // arrays refers to the same slice.
                    System.Array.Sort(arrNomeEntradaNumerados);
                    LiberaEAnula(dlgOpenBMPs);
                    
                    byte corId0 = 0;
                    // The object grey value is found over all inputs before the dialog is
                    // released, and it is passed to every block computation.
                    byte corObjeto = CPID.ObtemIdNaoNuloImagensMonocromaticasBinarias(arrNomeEntradaNumerados);
                    int nFatsBlocoDividido2 = nFatsBloco / 2;
                    int nContaBlocos = 0;
                    int nIniFat = 0; int nFimFat = 0; int nFat = 0;
                    byte[,,] sgiGC = null;
                    CFantoma sgiBuffer = null;
                    // nIniFat is still 0 here, so the loop visits every slice from the first.
                    for (int i = nIniFat; i < nTotalImgs; i++)
                    {
                        // nFat is where the current slice sits inside the loaded window. It starts
                        // at half the block depth and shrinks when the window is clipped at the
                        // start.
                        nFat = nFatsBlocoDividido2;
                        nIniFat = i - nFatsBlocoDividido2;
                        nFimFat = i + nFatsBlocoDividido2;
                        
                        // Clipping at the start: with half-depth 2 and i = 1, nIniFat goes from -1
                        // to 0 and nFat from 2 to 1, so slice 1 is still the one at index nFat.
                        // Clipping at the end only pulls nFimFat back and leaves nFat alone.
                        while (nIniFat < 0)
                        {
                            nIniFat += 1;
                            nFat -= 1;
                        }
                        while (nFimFat >= nTotalImgs) nFimFat -= 1;

                        forma.Text = string.Format("Polimento de {0} Imagens Binárias: {1}º bloco com {2} imagens...", nTotalImgs, ++nContaBlocos, nFimFat - nIniFat + 1);
                                
                        // Window size after clipping. For example, 10 slices, half-depth 2 and i =
                        // 9 give slices 7 to 9, so 3 slices.
                        int nFatsBlocoCorrente = nFimFat - nIniFat + 1;

                        string[] arrNomeBuffer = new string[nFatsBlocoCorrente];
                        for (int j = 0; j < nFatsBlocoCorrente; j++)
                        {
                            int k = nIniFat + j;
                            if (k < arrNomeEntradaNumerados.Length)
                            {
                                // Slices before the current one are read from the output files
                                // already written, so earlier polishing affects later slices. The
                                // current and later slices come from the inputs.
                                if (j < nFat && nFimFat > nFatsBlocoDividido2)
                                    arrNomeBuffer[j] = arrNomeSaidaNumerados[k];
                                else
                                    arrNomeBuffer[j] = arrNomeEntradaNumerados[k];
                            }
                        }

                        //Calcula o bloco de trabalho
                        sgiBuffer = CFantoma.ToCFantoma(new Szi3D(sizeBmp.Width, sizeBmp.Height, nFatsBlocoCorrente), arrNomeBuffer);
                        for (int j = 0; j < sgiBuffer.Linhas; j++)
                        {
                            for (int k = 0; k < sgiBuffer.Colunas; k++)
                            {
                                // Each voxel of the current slice gets its block from
                                // CortaMtByte3d, called with the current slice index, row j,
                                // column k and the block size.
                                sgiGC = sgiBuffer.CortaMtByte3d(nFat, j, k, szi3dBloco);
                                byte mediana = CEstatistica.MedidaTendencia_ImagensBinarias(enumMTSelecionada, corId0, corObjeto, sgiGC);
                                // The result is written into sgiBuffer itself, so blocks read for
                                // later pixels in the same slice include values already replaced.
                                if (!(sgiBuffer[nFat, j, k] == mediana))
                                    sgiBuffer[nFat, j, k] = mediana;
                                sgiGC = null;
                            }
                        }
                        
                        // Only slice nFat is turned into a bitmap and saved under output name i.
                        // The rest of the window is discarded when sgiBuffer is released.
                        Bitmap bmpBuffer = CPID.ToBitmap(nFat, sgiBuffer);
                        bmpBuffer.Save(arrNomeSaidaNumerados[i]);
                        
                        CPID.LiberaEAnula(bmpBuffer);
                        CFantoma.LiberaEAnula(sgiBuffer);
                    }
                    CControles.RestabeleceLegendaCursorPadroes(forma, strFormaTextoInicial);
                    CControles.FechaAplicativoWF("As imagens polidas e ajustadas foram salvas na mesma pasta da imagem de entrada.\n" +
                                                "Deseja fechar o programa?", CControles.strMensagemBoxFim);
                }
                else throw new System.Exception("As imagens devem ser binárias!!!");
        }

        /// <summary>
        /// Builds numbered output images by placing the first slices of the selected stacks side by
        /// side in a grid. Once the tile stacks run out of slices, the rest of the outputs repeat
        /// images already written.
        /// </summary>
        public static void Cria_E_SalvaLadrilhosBMPs_FclVtiStr(WForms.Form forma, EnumVisualBMP enumVisual, FormaCLF fclf, WForms.OpenFileDialog dlgOpenSGIs)
        {            
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            string strFormaTextoInicial = forma.Text;
            //Obtém os textos de entrada
                //  Converte a string array em um array 1d int
                int[] arrStrEntrada1dInt = fclf.ToArray1DInt_TextBox(0);
                // The first text box gives output width, height and number of output images.
                int nLargImgSaida = arrStrEntrada1dInt[0];
                int nAltImgSaida = arrStrEntrada1dInt[1];
                int nFatImgSaida = arrStrEntrada1dInt[2];

                //Encontra os nomes dos arquivos de entrada e de saída
                CFantoma sgiLadrilho = new CFantoma(dlgOpenSGIs.FileName);
                int nColsLadrilho = (int)sgiLadrilho.Colunas;
                int nLinsLadrilho = (int)sgiLadrilho.Linhas;
                int nFatsLadrilho = (int)sgiLadrilho.Fatias;
                string strFormato = CString.StrFormato(nFatImgSaida);

                string strDir = System.IO.Path.GetDirectoryName(dlgOpenSGIs.FileNames[0]);
                // Output files are the folder of the first stack plus fclf[1], then an underscore,
                // the number and ".jpg".
                string strPath = string.Format("{0}\\{1}", strDir, fclf[1]);
                try
                {
                    //Verifica se as dimensões de saída são múltiplas das de ladrilho
                    if (nLargImgSaida % nColsLadrilho != 0 || nAltImgSaida % nLinsLadrilho != 0)
                        throw new System.Exception("A largura (altura) da imagem de saída deve ser um múltiplo de largura (altura) do ladrilho!!!");
                                        
                    int nQntLadX = nLargImgSaida / nColsLadrilho;
                    int nQntLadY = nAltImgSaida / nLinsLadrilho;
                    // For example, a 300x200 output with 100x100 tiles gives 3 tiles across, 2
                    // down and 6 in all.
                    int nQntLad = nQntLadX * nQntLadY;

                    string[] nomesEntrada = CString.ObtemNomesArquivosNumerados(dlgOpenSGIs);
                    LiberaEAnula(dlgOpenSGIs);
                    
                    int iSgi = 0, jSgi;
                    int iImg, jImg;
                    int iSgiCorreto = 0;
                    int iImgSaida = 0;
                    int nSgiCorreto = nomesEntrada.Length;
                    List<string> outImg = new List<string>();
                    //Salva as imagens
                        //  Salva as imagens obtidas dos ladrilhos
                    string strN;
                    // This one bitmap is reused and fully overwritten for every output slice that
                    // has tile data, because the grid covers it exactly.
                    Bitmap bmpResult = new Bitmap(nLargImgSaida, nAltImgSaida);
                    for (int k = 0; k < nFatImgSaida; k++)
                    {
                        if (k < nFatsLadrilho)
                        {
                            // The stack index restarts for each output slice, so every slice
                            // places the same stacks in the same cells.
                            iSgiCorreto = 0;
                            for (int i = 0; i < nQntLad; i++)
                            {
                                // The stack file is opened again for every tile and every slice,
                                // and slice k is converted with the visual mode.
                                Bitmap bmpBuffer = CPID.ToBitmap(enumVisual, k, new CFantoma(nomesEntrada[iSgiCorreto]));
                                //Pondo os dados da imagem ladrilho na imagem de saída
                                iImg = i / nQntLadX;
                                jImg = i - (iImg * nQntLadX);
                                for (int j = 0; j < nLinsLadrilho; j++)
                                    for (int l = 0; l < nColsLadrilho; l++)
                                    {
                                        // jSgi is the output row and iSgi the output column,
                                        // despite the names. They are checked against Height and
                                        // Width.
                                        jSgi = iImg * nLinsLadrilho + j;
                                        iSgi = jImg * nColsLadrilho + l;
                                        if (jSgi < bmpResult.Height && iSgi < bmpResult.Width)
                                            bmpResult.SetPixel(iSgi, jSgi, bmpBuffer.GetPixel(l, j));
                                    }

                                // Stacks are reused in turn when the grid has more cells than
                                // stacks selected. With 2 stacks and 6 cells the order is
                                // 0,1,0,1,0,1.
                                if (iSgiCorreto == nSgiCorreto - 1)
                                    iSgiCorreto = 0;
                                else
                                    iSgiCorreto++;

                                bmpBuffer.Dispose();
                            }
                        }
                        else
                        {
                            // Beyond the tile stack's depth, a saved output is reloaded in turn.
                            // For example, with 3 tile slices and 5 outputs, output 4 repeats
                            // output 1 and output 5 repeats output 2.
                            bmpResult = new Bitmap(outImg[iImgSaida]);
                            if (iImgSaida == nFatsLadrilho - 1) iImgSaida = 0;
                            else iImgSaida++;
                        }
                        
                        forma.Text = string.Format("Salvando imagem nº {0} de {1}...", (k + 1).ToString(strFormato), nFatImgSaida);
                        strN = string.Format("{0}_{1}.jpg", strPath, (k + 1).ToString(strFormato));
                        bmpResult.Save(strN);
                        // Every saved path is recorded, because the repeating branch above reloads
                        // files from this list by position.
                        outImg.Add(strN);
                        // Only reloaded images are disposed here. The shared mosaic bitmap is kept
                        // for the next slice with tile data.
                        if (k >= nFatsLadrilho) bmpResult.Dispose(); 
                    }
                    
                    CControles.RestabeleceLegendaCursorPadroes(forma, strFormaTextoInicial);
                    CControles.FechaAplicativoWF("As imagens JPEG foram salvas na mesma pasta das pilhas SGI.\n" + "Deseja fechar o programa?", CControles.strMensagemBoxFim);
                }
                catch (System.Exception ex){ System.Windows.MessageBox.Show(ex.Message);}
        }

        /// <summary>
        /// Combines a series of A images with a series of B images pixel by pixel and writes one
        /// output per A image. B images are reused in turn when fewer are given.
        /// </summary>
        public static void Cria_E_SalvaTrabeculasBMPs_FclfR(WForms.Form forma, FormaCLF fclf, WForms.SaveFileDialog dlgSaveBMP, WForms.OpenFileDialog dlgOpenBMP_A, WForms.OpenFileDialog dlgOpenBMP_B)
        {
            try
            {
                //1.- Obtém os dados de entada diretamente dos objetos formas.
                    double valor = fclf.ToDouble();                                 
                    CControles.AtualizaJanelaEFixaCursorEspera(forma);
                    string strFormaTextoInicial = forma.Text;
                    // The extension of the first A image is used for every output name, and it is
                    // also stripped from the save dialog's name to form the prefix.
                    string strExtImg = CString.StrExtensaoComPonto(dlgOpenBMP_A.FileName);

                //2.- Define o diretório de saída dos ladrilhos.
                    //Ler os arquivos de entrada A e de entrada B
                    string[] nomesEntradaA = CString.ObtemNomesArquivosNumerados(dlgOpenBMP_A);
                    int nTamEntradaA = nomesEntradaA.Length;
                    string[] nomesEntradaB = CString.ObtemNomesArquivosNumerados(dlgOpenBMP_B);
                    int nTamEntradaB = nomesEntradaB.Length;

                    // Every A image must have an output, so there must be at least as many A
                    // images as B images.
                    if (nTamEntradaA < nTamEntradaB)
                        throw new System.Exception("O nº de imagens do tipo A deve ser maior ou igual ao do tipo B!");
                    int nSaidaLargAlt = nTamEntradaA;

                    byte corThr = (byte)valor;
                    
                    string strDirSaida = System.IO.Path.GetDirectoryName(dlgSaveBMP.FileName);
                    string strSaidaPrefixo = CString.StrSubtracao(dlgSaveBMP.FileName, strExtImg);
                    string strFormato = CString.StrFormato(nSaidaLargAlt);
                
                //3.- Obtém a ladrilho a partir de um mosaico com quantidade menor ou igual de ladrilhos
                    int iBmpB = 0;
                    Bitmap bmpA = CPID.ToBitmap(nomesEntradaA[0]);
                    Bitmap bmpB;
                    Color corA, corB;
                    Color cor0 = Color.FromArgb(0, 0, 0);
                    for (int i = 0; i < nSaidaLargAlt; i++)
                    {
                        forma.Text = string.Format("Salvando imagem nº {0} de {1}...", (i + 1).ToString(strFormato), nSaidaLargAlt);
                        string strN = string.Format("{0}_{1}{2}", strSaidaPrefixo, (i + 1).ToString(strFormato), strExtImg);

                        // The A image is loaded again for each index. The load of nomesEntradaA[0]
                        // above is replaced by this call on the first pass.
                        bmpA = CPID.ToBitmap(nomesEntradaA[i]);
                        bmpB = CPID.ToBitmap(nomesEntradaB[iBmpB]);
                        Bitmap bmpC = CPID.ToBitmap(bmpA.Size);

                        //3.- Percorre cada localização de pixel dos ladrilhos A e B.
                        for (int j = 0; j < bmpC.Height; j++)
                        {
                            for (int k = 0; k < bmpC.Width; k++)
                            {
                                // Each pixel starts black. When A is black, it stays black
                                // whatever B is.
                                bmpC.SetPixel(k, j, cor0);
                                corA = bmpA.GetPixel(k, j);
                                corB = bmpB.GetPixel(k, j);
                                // When A is not black and B is black, the pixel gets the threshold
                                // grey. When both are not black, A's colour is kept.
                                if (!corA.Equals(cor0))
                                    if (corB.Equals(cor0)) bmpC.SetPixel(k, j, Color.FromArgb(corThr, corThr, corThr));
                                    else bmpC.SetPixel(k, j, corA);
                            }
                        }

                        // Saved as prefix, underscore, number and the A extension. For example,
                        // "saida_03.bmp" when the format pads to two digits.
                        bmpC.Save(strN);
                        CPID.LiberaEAnula(new Bitmap[] { bmpA, bmpB, bmpC });

                        iBmpB++;
                        // B wraps around: with 5 A and 2 B images, B indices 0,1,0,1,0 are used.
                        if (iBmpB >= nTamEntradaB) iBmpB = 0;
                    }
                    CControles.RestabeleceLegendaCursorPadroes(forma, strFormaTextoInicial);
                    CControles.FechaAplicativoWF(string.Format("As imagens das trabéculas foram salvas na pasta\n{0}" + "\nDeseja fechar o programa?", strDirSaida), CControles.strMensagemBoxFim);
                }
                catch (System.Exception ex)
                {
                    System.Windows.MessageBox.Show(ex.Message);
                }
        }

        /// <summary>
        /// Converts the selected image to 24-bit RGB, then passes it with the form's parameters to
        /// the delegate, which makes the output image.
        /// </summary>
        public static void Cria_E_SalvaBMP_RGB(WForms.Form forma, string strInicio, string strFim, FormaCLF fclf, WForms.OpenFileDialog dlgOpenBMP, fdToBmp_FclfBmp fd)
        {
            string strFormaTextoInicial = forma.Text;
            forma.Text = strInicio;
            Bitmap bmpEntrada = CPID.Cria_E_FixaFormat24bppRgb(dlgOpenBMP.FileName);
            Bitmap bmpSaida = fd.Invoke(fclf, bmpEntrada);
            // The input is released and the caption restored before the result is saved and shown.
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strFormaTextoInicial, bmpEntrada);
            SalvaVisualizaImagemTrueColor(forma.Icon, bmpSaida, System.Windows.Forms.FormStartPosition.CenterScreen, strFim);
        }

        /// <summary>
        /// Three-image form of the RGB operation. Only the first load updates the caption and
        /// cursor through ToBitmapEntrada, and the other two are plain loads.
        /// </summary>
        public static void Cria_E_SalvaBMP_RGB(WForms.Form forma, string strInicio, string strFim, WForms.OpenFileDialog dlgOpenBMP1, 
                                               WForms.OpenFileDialog dlgOpenBMP2, WForms.OpenFileDialog dlgOpenBMP3, fdToBmp_3Bmp fd)
        {
            //Obtém os dados das imagens de entrada
                string strFormaTextoInicial = forma.Text;
                Bitmap bmp1 = CPID.ToBitmapEntrada(forma, dlgOpenBMP1, strInicio);
                Bitmap bmp2 = CPID.ToBitmap_DLGBMP(dlgOpenBMP2);
                Bitmap bmp3 = CPID.ToBitmap_DLGBMP(dlgOpenBMP3);

            //Aplicando a operação e salvando o resultado
                Bitmap bmpSaida = fd.Invoke(bmp1, bmp2, bmp3);
                // All three inputs are released together after the delegate has built the output.
                CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strFormaTextoInicial, new Bitmap[] { bmp1, bmp2, bmp3 });
                SalvaVisualizaImagemTrueColor(forma.Icon, bmpSaida, System.Windows.Forms.FormStartPosition.CenterScreen, strFim);
        }
        
        /// <summary>
        /// Same as the three-image form, except a boolean option is passed to the delegate ahead of
        /// the images.
        /// </summary>
        public static void Cria_E_SalvaBMP_RGB(WForms.Form forma, string strInicio, string strFim, bool boolvalor, WForms.OpenFileDialog dlgOpenBMP1,
                                               WForms.OpenFileDialog dlgOpenBMP2, WForms.OpenFileDialog dlgOpenBMP3, fdToBmp_Bool3Bmp fd)
        {
            //Obtém os dados das imagens de entrada
                string strFormaTextoInicial = forma.Text;
                Bitmap bmp1 = CPID.ToBitmapEntrada(forma, dlgOpenBMP1, strInicio);
                Bitmap bmp2 = CPID.ToBitmap_DLGBMP(dlgOpenBMP2);
                Bitmap bmp3 = CPID.ToBitmap_DLGBMP(dlgOpenBMP3);

            //Aplicando a operação e salvando o resultado
                Bitmap bmpSaida = fd.Invoke(boolvalor, bmp1, bmp2, bmp3);
                CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strFormaTextoInicial, new Bitmap[] { bmp1, bmp2, bmp3 });
                SalvaVisualizaImagemTrueColor(forma.Icon, bmpSaida, System.Windows.Forms.FormStartPosition.CenterScreen, strFim);
        }

        /// <summary>
        /// Works out an RGB triple from one image and shows it in the final message instead of
        /// saving an image.
        /// </summary>
        public static void Cria_E_SalvaInfo(WForms.Form forma, string strInicio, string strFim3r, FormaCLF fclf, 
                                            ColecaoRadioButton crb, WForms.OpenFileDialog dlgOpenBMP, fdToCRGB_FclfCrbBmp fd)
        {
            //Obtém os dados das imagens de entrada
            string strFormaTextoInicial = forma.Text;
            Bitmap bmp = CPID.ToBitmapEntrada(forma, dlgOpenBMP, strInicio);

            //Aplicando a operação e salvando o resultado
            CRGB crgb = fd.Invoke(fclf, crb, new CBitmap(bmp));
            CPID.LiberaObjetoVoltaLegedaCursorPadroes(forma, strFormaTextoInicial, bmp);
            // strFim3r is a format string with three slots filled by R, G and B, in that order.
            CControles.FechaAplicativoWF(string.Format(strFim3r, crgb.R, crgb.G, crgb.B), CControles.strMensagemBoxFim);
        }

        /// <summary>
        /// The three strings of szs3_LegsDlgInicioFim are used as dialog setting, working caption
        /// and closing-message format, not as sizes. STRColunas picks the dialog overload,
        /// STRLinhas is shown while saving, and STRFatias gets the output folder as {0}.
        /// </summary>
        public static void Cria_E_SalvaCSGI(WForms.Form forma, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Str fd)
        {
            //  Cria o SaveFileDialog
            SaveFileDialog dlgSaveCSGI = string.IsNullOrEmpty(szs3_LegsDlgInicioFim.STRColunas) ?
                                         CriaSaveFileDialogCSGI() :
                                         CriaSaveFileDialogCSGI(szs3_LegsDlgInicioFim.STRColunas);
            
            // If the dialog is cancelled, nothing is written and the caption and cursor are left
            // unchanged.
            if (dlgSaveCSGI.ShowDialog() == DialogResult.OK)
            {
                //Salva a imagem
                string strFormaTextoInicial = forma.Text;
                forma.Text = szs3_LegsDlgInicioFim.STRLinhas;
                CControles.AtualizaJanelaEFixaCursorEspera(forma);
                string str = Path.GetDirectoryName(dlgSaveCSGI.FileName);
                // The delegate gets only the chosen path and does all the work of building and
                // writing the file.
                fd.Invoke(dlgSaveCSGI.FileName);
                LiberaObjetoVoltaLegedaCursorPadroes(forma, strFormaTextoInicial, dlgSaveCSGI);
                //  Mensagem de que foi salvo com sucesso.
                CControles.FechaAplicativoWF(string.Format(szs3_LegsDlgInicioFim.STRFatias, str),
                                                CControles.strMensagemBoxFim);
            }
        }

        /// <summary>
        /// The delegate builds one colour stack from all the selected file names. It is then saved
        /// through SalvaImagemCSGI, which receives strFim.
        /// </summary>
        public static void Cria_E_SalvaCSGI(WForms.Form forma, string strInicio, string strFim, WForms.OpenFileDialog dlgOpenCSGI, fdToCsgi_Array1DStr fd)
        {
            string strFormaTextoInicial = forma.Text;
            forma.Text = strInicio;
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            CFantomaRGB csgiSaida = fd.Invoke(dlgOpenCSGI.FileNames);
            LiberaObjetoVoltaLegedaCursorPadroes(forma, strFormaTextoInicial, dlgOpenCSGI);
            SalvaImagemCSGI(strFim, csgiSaida);
        }

        public static void Cria_E_SalvaCSGI(WForms.Form forma, string strInicio, string strFim, WForms.OpenFileDialog dlgOpenSGI, fdToCsgi_Sgi fd)
        {
            // ToCFantomaEntrada loads the stack and shows strInicio.
            CFantoma sgiEntrada = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);
            CFantomaRGB csgiSaida = fd.Invoke(sgiEntrada);
            // The release call gets strFim here, not a saved caption, so the caption left after
            // release comes from strFim.
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strFim, sgiEntrada);
            SalvaImagemCSGI(strFim, csgiSaida);
        }                

        /// <summary>
        /// Same as the file-name overload, with the form parameters also passed to the delegate.
        /// </summary>
        public static void Cria_E_SalvaCSGI(WForms.Form forma, string strInicio, string strFim, FormaCLF fclf, WForms.OpenFileDialog dlgOpenCSGI,
                                            fdToCsgi_FclfArray1DStr fd)
        {
            string strFormaTextoInicial = forma.Text;
            forma.Text = strInicio;
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            CFantomaRGB csgiSaida = fd.Invoke(fclf, dlgOpenCSGI.FileNames);
            LiberaObjetoVoltaLegedaCursorPadroes(forma, strFormaTextoInicial, dlgOpenCSGI);
            SalvaImagemCSGI(strFim, csgiSaida);
        }

        /// <summary>
        /// Loads one colour stack, then passes it with the form parameters to the delegate. The
        /// input is released before the result is saved.
        /// </summary>
        public static void Cria_E_SalvaCSGI(WForms.Form forma, string strInicio, string strFim, FormaCLF fclf, WForms.OpenFileDialog dlgOpenCSGI, fdToCsgi_FclfCsgi fd)
        {
            string strFormaTextoInicial = forma.Text;
            CFantomaRGB cfantomagbEntrada = CFantomaRGB.ToCFantomaRGBEntrada(forma, dlgOpenCSGI, strInicio);
            CFantomaRGB csgiSaida = fd.Invoke(fclf, cfantomagbEntrada);
            CFantomaRGB.LiberaObjetoVoltaLegedaCursorPadroes(forma, strFormaTextoInicial, cfantomagbEntrada);
            SalvaImagemCSGI(strFim, csgiSaida);
        }

        /// <summary>
        /// Same pattern as the previous overload, with a Planilha object passed to the delegate
        /// instead of the form parameters.
        /// </summary>
        public static void Cria_E_SalvaCSGI(WForms.Form forma, string strInicio, string strFim, Planilha plh, WForms.OpenFileDialog dlgOpenCSGI, fdToCsgi_PlhCsgi fd)
        {
            string strFormaTextoInicial = forma.Text;
            CFantomaRGB cfantomagbEntrada = CFantomaRGB.ToCFantomaRGBEntrada(forma, dlgOpenCSGI, strInicio);
            CFantomaRGB csgiSaida = fd.Invoke(plh, cfantomagbEntrada);
            CFantomaRGB.LiberaObjetoVoltaLegedaCursorPadroes(forma, strFormaTextoInicial, cfantomagbEntrada);
            SalvaImagemCSGI(strFim, csgiSaida);
        }

        /// <summary>
        /// Passes a colour stack and a bitmap to the delegate. Both inputs are released in one call
        /// before saving.
        /// </summary>
        public static void Cria_E_SalvaCSGI(WForms.Form forma, string strInicio, string strFim, WForms.OpenFileDialog dlgOpenCSGI1,
                                    WForms.OpenFileDialog dlgOpenBMP, fdToCsgi_CsgiBmp fd)
        {
            string strFormaTextoInicial = forma.Text;
            CFantomaRGB cfantomagbEntrada = CFantomaRGB.ToCFantomaRGBEntrada(forma, dlgOpenCSGI1, strInicio);
            Bitmap bmp = CPID.ToBitmap_DLGBMP(dlgOpenBMP);
            CFantomaRGB csgiSaida = fd.Invoke(cfantomagbEntrada, bmp);
            CFantomaRGB.LiberaObjetoVoltaLegedaCursorPadroes(forma, strFormaTextoInicial, cfantomagbEntrada, bmp);
            SalvaImagemCSGI(strFim, csgiSaida);
        }

        /// <summary>
        /// Only the first stack goes through the Entrada loader, which handles the caption and
        /// cursor. The second is a plain load.
        /// </summary>
        public static void Cria_E_SalvaCSGI(WForms.Form forma, string strInicio, string strFim, WForms.OpenFileDialog dlgOpenCSGI1,
                                            WForms.OpenFileDialog dlgOpenCSGI2, fdToCsgi_2Csgi fd)
        {
            string strFormaTextoInicial = forma.Text;
            CFantomaRGB cfantomagbEntrada = CFantomaRGB.ToCFantomaRGBEntrada(forma, dlgOpenCSGI1, strInicio);
            CFantomaRGB csgi2Entrada = CFantomaRGB.ToCFantomaRGB(dlgOpenCSGI2);
            CFantomaRGB csgiSaida = fd.Invoke(cfantomagbEntrada, csgi2Entrada);
            CFantomaRGB.LiberaObjetoVoltaLegedaCursorPadroes(forma, strFormaTextoInicial, cfantomagbEntrada, csgi2Entrada);
            SalvaImagemCSGI(strFim, csgiSaida);
        }

        /// <summary>
        /// Splits one colour stack into an array of grey stacks, one per channel, and saves them as
        /// components.
        /// </summary>
        public static void Cria_E_SalvaCSGIs(WForms.Form forma, string strInicio, string strFim, WForms.OpenFileDialog dlgOpenCSGI)
        {
            CFantomaRGB cfantomagbEntrada = CFantomaRGB.ToCFantomaRGBEntrada(forma, dlgOpenCSGI, strInicio);
            CFantoma[] sgiSaida = CFantoma.ToArray1DCFantoma(cfantomagbEntrada);
            SalvaImagemSGI_ComponentesRGB(strFim, sgiSaida);
        }

        /// <summary>
        /// The inner delegate reads or builds a colour stack from the save path, and the outer
        /// delegate then writes or handles it. This order is fixed by the nesting.
        /// </summary>
        public static void Cria_E_SalvaCSGIs(WForms.Form forma, string strInicio, string strFim, WForms.SaveFileDialog dlgSaveCSGI, fdToVoid_Csgi fde, fdToCsgi_Str fdi)
        {
            string strFormaTextoInicial = forma.Text;
            forma.Text = strInicio;
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            // Only the folder is kept for the message. strFim must have a {0} slot for it.
            string str = Path.GetDirectoryName(dlgSaveCSGI.FileName);
            fde.Invoke(fdi.Invoke(dlgSaveCSGI.FileName));
            LiberaObjetoVoltaLegedaCursorPadroes(forma, strFormaTextoInicial, dlgSaveCSGI);
            //  Mensagem de que foi salvo com sucesso.
            CControles.FechaAplicativoWF(string.Format(strFim, str),
                                                CControles.strMensagemBoxFim);
        }

        /// <summary>
        /// Loads a stack and passes it to SalvaImagemSID, whose prompt asks whether to save it. The
        /// true flag is passed along with the stack.
        /// </summary>
        public static void Cria_E_SalvaSID(WForms.Form forma, WForms.OpenFileDialog dlgOpenSGI)
        {
            //Obtenção da imagem
            CFantoma sgiGC = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI);

            //Salvando a imagem e a visualiza caso SalvarImagem == true
            SalvaImagemSID("A pilha SID vai ser criada.\nDeseja salvá-la", "Atenção", sgiGC, true);
            // The current caption is passed back in, so this call resets the cursor but keeps
            // whatever text the form shows now.
            CControles.RestabeleceLegendaCursorPadroes(forma, forma.Text);
        }

        /// <summary>
        /// Writes a loaded stack as a RAW (DAT) file under the name chosen in a save dialog.
        /// </summary>
        public static void Cria_E_SalvaRAW(WForms.Form forma, WForms.OpenFileDialog dlgOpenSGI)
        {
            CFantoma sgiGC = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI);
            string strFormaTextoInicial = forma.Text;
            SaveFileDialog dlg = CriaSaveFileDialogDATRAW();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // WriteRAW reads the output path from the stack's Nome, so it must be set before
                // the write.
                sgiGC.Nome = dlg.FileName;
                WriteRAW(sgiGC);
                CFantoma.LiberaEAnula(sgiGC);
                LiberaObjetoVoltaLegedaCursorPadroes(forma, strFormaTextoInicial, dlg);
                CControles.FechaAplicativoWF("O arquivo RAW (DAT) foi salvo.\nDeseja fechar o programa?", CControles.strMensagemBoxFim);
            }
            else
            {
                // On cancel the stack and dialog are still released and the caption restored. Only
                // the write and the closing prompt are skipped.
                CFantoma.LiberaEAnula(sgiGC);
                LiberaObjetoVoltaLegedaCursorPadroes(forma, strFormaTextoInicial, dlg);
            }
        }
    }
}
