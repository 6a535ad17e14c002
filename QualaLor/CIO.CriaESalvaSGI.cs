/*
 * Turns image data picked through file dialogs into saved results: an SGI stack, EGSnrc *.data
 * files or a text file. Most overloads of Cria_E_SalvaSGI follow one sequence: keep the form
 * caption, load the input (usually through CFantoma.ToCFantomaEntrada), and hand it to a
 * caller-supplied delegate that builds the output CFantoma. They then release the inputs while
 * restoring the kept caption and pass the result to SalvaImagemSGI. The delegate type the caller
 * passes selects the overload and decides which extra arguments reach the algorithm.
 * Cria_E_SalvaMicroCTs instead cuts a stack into equal blocks and writes one fixed-width text file
 * per block.
 */
using System;
using System.IO;
using System.Windows;
using System.Xml.Serialization;
using System.Windows.Media.Media3D;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
namespace QualaLor
{
    //************************************************************
    // Programa:    CIO
    // Objetivo:    A classe CIO manipula as operações de Entrada e Saída.

    public partial class CIO
    {
        #region .: CriaESalvaSGI :.

        /// <summary>
        /// Converts the stack named in dlgOpenSGI into an EGSnrc *.data file, then asks whether to
        /// close the program, naming the folder in the message. Any exception from the steps in the
        /// try is shown in a message box, and the method then ends.
        /// </summary>
        public static void Cria_E_SalvaParaEGSnrc(Form forma, OpenFileDialog dlgOpenSGI)
        {
            CControles.AtualizaJanelaEFixaCursorEspera(forma);

            // The caption is read after AtualizaJanelaEFixaCursorEspera has run. It is handed back
            // to LiberaObjetoVoltaLegedaCursorPadroes once the conversion succeeds.
            string strJanela = forma.Text;

            try
            { 
                forma.Text = "Convertendo a Pilha SGI em um Arquivo *.data para o EGSnrc...";
                ConverteSalvaArquivoEGSnrc(dlgOpenSGI.FileName);
                
                // Folder text for the closing message: CString.StrSubtracao applied to the stack's
                // directory and CString.strBarraInclinadaEsquerda.
                string str = CString.StrSubtracao(Path.GetDirectoryName(dlgOpenSGI.FileName), CString.strBarraInclinadaEsquerda);

                // Release and caption restore happen before the closing question, so the window
                // shows its old caption while the user answers.
                LiberaObjetoVoltaLegedaCursorPadroes(forma, strJanela, dlgOpenSGI);

                CControles.FechaAplicativoWF(string.Format("O arquivo *.data foi salvo na pasta\n{0}.\nDeseja fechar o programa?", str), CControles.strMensagemBoxFim);
            }
            catch (Exception exp)
            {
                System.Windows.MessageBox.Show(exp.Message);
            }

            return;
        }
        

        /// <summary>
        /// Splits an SGI stack into equal blocks of szsX columns by szsY rows by szsZ slices and
        /// writes each block to its own *.data text file in the stack's folder. Two dialogs run in
        /// turn: block size first, then the bone Id used in the file names. Cancelling either one
        /// (bCalcular false) ends the method without writing.
        /// </summary>
        public static void Cria_E_SalvaMicroCTs(Form forma, OpenFileDialog dlgOpenSGI)
        {
            // Dialog defaults are 10 for each of the three block dimensions.
            FormaCLF fdimVoxelCT = new FormaCLF(forma.Icon, new CSzs3D[] { new CSzs3D("", "Dimensões dos Voxels na Pilha SGI (em Pixels)"), new CSzs3D("Colunas:", "Linhas:", "Fatias:"), new CSzs3D("10", "10", "10") });

            fdimVoxelCT.ShowDialog();

            if (fdimVoxelCT.bCalcular)
            { 
                // The stack is read before the try block, so a failure while loading it is not
                // caught by this method's catch.
                CFantoma fan = new CFantoma(dlgOpenSGI.FileName);
                
                try
                {
                    Point3D dimMicroCT = fdimVoxelCT.ToPoint3D();

                    // In the checks and loops below, Z pairs with slices, Y with rows and X with
                    // columns.
                    uint szsZ = (uint)dimMicroCT.Z;
                    uint szsY = (uint)dimMicroCT.Y;
                    uint szsX = (uint)dimMicroCT.X;

                    // Every stack dimension must divide exactly by its block size, so the blocks
                    // tile the stack with no remainder. A zero block size makes % throw
                    // DivideByZeroException, which also lands in the catch.
                    if (fan.Fatias % szsZ != 0 || fan.Linhas % szsY != 0 || fan.Colunas % szsX != 0)
                    {  
                        throw new Exception("Cada dimensão de voxel deve ser múltiplo da respectiva dimensão da pilha SGI!");
                    }
                    //Número de micro-CTs em cada direção
                    uint szsF = fan.Fatias / szsZ;
                    // Example: a stack of 100 slices, 200 rows and 300 columns with blocks of 10
                    // gives szsF = 10, szsL = 20 and szsC = 30.
                    uint szsL = fan.Linhas / szsY;
                    uint szsC = fan.Colunas / szsX;
                    
                    
                    // The second dialog asks for the bone Id. Its first value, fid[0], becomes
                    // part of every file name.
                    FormaCLF fid = new FormaCLF(forma.Icon, new CSzs3D("Dosimetria Óssea - Métodos das Micro-CT", "Id do Osso:", "10"));

                    fid.ShowDialog();

                    if (fid.bCalcular)
                    {                        
                        //Nome dos arquivos *.data
                        int iIndice = dlgOpenSGI.FileName.IndexOf(dlgOpenSGI.SafeFileName);

                        // IndexOf finds where the bare file name starts inside the full path, so
                        // this substring is the folder with its trailing separator.
                        string strNomeArq = dlgOpenSGI.FileName.Substring(0, iIndice);  //Pasta da pilha SGI
                        // Prefix example: the folder plus "micro" + Id + "_", so an Id of 10 gives
                        // ...\micro10_.
                        strNomeArq += "micro" + fid[0] + "_"; 

                        string strArquivoTemp;
                        // Total number of blocks, as text. Its length sets the zero-padding width
                        // of the file counter.
                        String strNumeroDeVoxels = (szsF * szsL * szsC).ToString();

                        // Example: 10 × 20 × 30 = 6000 blocks gives "6000", length 4 and format
                        // "D4". Files then run from micro10_0001.data to micro10_6000.data and
                        // sort in the order they were written.
                        string str = String.Format( "D{0}", strNumeroDeVoxels.Length );
                        byte byMaterial = 0;

                        // The counter starts at 1 and grows once per file. Columns advance
                        // fastest, then rows, then slices, which fixes which block gets which
                        // number.
                        uint nContadorVoxels = 1;
                        // f holds each block's first slice, l its first row and c its first
                        // column; each steps by one block size.
                        uint f=0, l=0, c;

                        //Varrer cada Fatia, linha e coluna
                        for (; f < fan.Fatias; f += szsZ)
                        {    
                            // l is reset for each slice block, and c likewise in the inner loop,
                            // so every row and column block is visited again for each slice block.
                            for (l = 0; l < fan.Linhas; l += szsY)
                            {   
                                for (c = 0; c < fan.Colunas; c += szsX)
                                {  
                                    //Cria o arquivo 
                                    strArquivoTemp = strNomeArq + nContadorVoxels.ToString(str) + ".data";
                                    // FileMode.Create replaces any file already at this name.
                                    FileStream fs = new FileStream(strArquivoTemp, FileMode.Create, FileAccess.Write);
                                    StreamWriter sw = new StreamWriter(fs);                                                                   
                                
                                    //Realiza as operações no micro CT cúbico - Salva em cada arquivo *.data
                                    //Cada linha de arquivo *.data corresponde a uma linha de cada plano fan.
                                    for (uint zt = 0; zt < szsZ; zt++)
                                    {
                                        // Inside a block, rows run inside slices and columns run
                                        // innermost, so the file lists the block slice by slice,
                                        // row by row.
                                        for (uint yT = 0; yT < szsY; yT++)
                                        {
                                            // Each value is written right-aligned in four
                                            // characters. The last column of a row ends the line,
                                            // so a file holds szsZ × szsY lines of szsX values,
                                            // e.g. "   1   2   1" for szsX = 3.
                                            for (uint xT = 0; xT < szsX; xT++)
                                            {
                                                //conversao da tonalidade do byte
                                                byMaterial = fan[f + zt, l + yT, c + xT];

                                                // Value mapping: 0 becomes 1, 255 becomes 2, and
                                                // every other byte is written unchanged.
                                                if (byMaterial == 0)
                                                    byMaterial = 1;
                                                else if (byMaterial == 255)
                                                    byMaterial = 2;

                                                //torna as colunas fixas como strings
                                                if (xT < (szsX - (uint)1))
                                                    sw.Write(String.Format("{0,4}", byMaterial.ToString() ));
                                                else
                                                    sw.WriteLine(String.Format("{0,4}", byMaterial.ToString() ));
                                            }
                                        }
                                    }

                                    // The writer is flushed and closed before the stream, so
                                    // buffered text reaches the file before the file is shut.
                                    sw.Flush(); sw.Close(); fs.Close();

                                    // The counter advances only after the file is closed, so the
                                    // next block gets the next padded number.
                                    nContadorVoxels += 1;
                                }
                            }
                        }


                        // Reports strNumeroDeVoxels, the block count computed before writing, as
                        // the number of files saved.
                        CControles.FechaAplicativoWF(String.Format("{0} arquivos *.data foram salvos.\nDeseja fechar o programa?", strNumeroDeVoxels), CControles.strMensagemBoxFim);
                    }
                }
                catch (Exception exp)
                {
                    // Any exception, including the failed size check above, is shown as a message
                    // and nothing more. Files already written stay on disk.
                    System.Windows.MessageBox.Show(exp.Message);
                }
            }

            return;
        }


        /// <summary>
        /// Runs a text-producing delegate on the chosen dialog under a temporary caption, restores
        /// the caption, then asks the closing question with strFim. Nothing is returned from fd or
        /// checked.
        /// </summary>
        public static void Cria_E_SalvaTXT(Form forma, string strInicio, string strFim, OpenFileDialog dlgOpenTXT, fdToVoid_Open fd)
        {
            string str = forma.Text;
            forma.Text = strInicio;  //"Gerando o *.txt de Calibração..." 
            // The caption is set before AtualizaJanelaEFixaCursorEspera, so strInicio is what the
            // window shows while fd runs.
            CControles.AtualizaJanelaEFixaCursorEspera(forma);

            fd(dlgOpenTXT);

            CControles.RestabeleceLegendaCursorPadroes(forma, str);

            CControles.FechaAplicativoWF(strFim, CControles.strMensagemBoxFim);

            return;
        }

        /// <summary>
        /// Same flow as the overload above, but the delegate also receives the form and the
        /// FormaCLF holding the user's parameters.
        /// </summary>
        public static void Cria_E_SalvaTXT(Form forma, string strInicio, string strFim, FormaCLF fclf, OpenFileDialog dlgOpenTXT, fdToVoid_FormFclfOpen fd)
        {
            string str = forma.Text;
            forma.Text = strInicio;  //"Gerando o *.txt de Calibração..." 
            CControles.AtualizaJanelaEFixaCursorEspera(forma);

            fd(forma, fclf, dlgOpenTXT);

            CControles.RestabeleceLegendaCursorPadroes(forma, str);

            CControles.FechaAplicativoWF(strFim, CControles.strMensagemBoxFim);

            return;
        }

        /// <summary>
        /// DICOM path: strInicio is passed straight to AtualizaJanelaEFixaCursorEspera, and fd
        /// builds the output from the dialog. The dialog is released before the result is saved
        /// with strFim.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, OpenFileDialog dlgOpenDICOM, fdToSgi_Open fd)
        {
            string str = forma.Text;
            CControles.AtualizaJanelaEFixaCursorEspera(forma, strInicio);

            CFantoma fanSaida = fd(dlgOpenDICOM);

            LiberaObjetoVoltaLegedaCursorPadroes(forma, str, dlgOpenDICOM);

            SalvaImagemSGI(strFim, fanSaida);

            return;
        }


        /// <summary>
        /// Common SGI-to-SGI flow: ToCFantomaEntrada loads the input stack under caption strInicio
        /// and fd returns a new stack. The input is then released, the caption restored and the
        /// output saved.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, OpenFileDialog dlgOpenSGI, fdToSgi_Sgi fd)
        {
            string strJanela = forma.Text;
            // strJanela is read before loading, so the caption restored later is the one from
            // before strInicio was shown.
            CFantoma fanEntrada = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);

            CFantoma fanSaida = fd(fanEntrada);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strJanela, fanEntrada);

            SalvaImagemSGI(strFim, fanSaida);

            return;
        }

        /// <summary>
        /// Colour-stack input: a CFantomaRGB is built directly from the file, with no caption
        /// change before fd runs, and strInicio is not used here.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, OpenFileDialog dlgOpenCSGI, fdToSgi_Csgi fd)
        {
            string str = forma.Text;
            CFantomaRGB fanEntradaRGB = new CFantomaRGB(dlgOpenCSGI.FileName);

            CFantoma fanSaida = fd(fanEntradaRGB);

            CFantomaRGB.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaRGB);

            SalvaImagemSGI(strFim, fanSaida);

            return;
        }

        #region .: Cria_E_SalvaSGI 0 :.

        /// <summary>
        /// Passes every user choice to fd along with the loaded stack: the FormaCLF values, the
        /// flag, the radio-button set and the selected label.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, bool boolValor, FormaCLF fclf, ColecaoRadioButton crb, string strLegSelecionada, OpenFileDialog dlgOpenSGI, fdToSgi_FclfBoolCrbStrSgi fd)
        {
            string str = forma.Text;
            CFantoma fanEntrada = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);

            CFantoma fanSaida = fd(fclf, boolValor, crb, strLegSelecionada, fanEntrada);
            
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntrada);

            SalvaImagemSGI(strFim, fanSaida);

            return;
        }

        /// <summary>
        /// enumMT goes to fd together with the loaded stack.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, EnumMedidasTendencia enumMT, OpenFileDialog dlgOpenSGI, fdToSgi_EnumSgi fd)
        {
            string str = forma.Text;
            CFantoma fanEntrada = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);

            CFantoma fanSaida = fd(enumMT, fanEntrada);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntrada);

            SalvaImagemSGI(strFim, fanSaida);

            return;
        }

        /// <summary>
        /// Builds a stack from a list of STL file names, with szs3Legs_InicioFim0.STRColunas
        /// supplying the working caption. The save message is formatted from the result's rows,
        /// columns and slices, in that order.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, CSzs3D szs3Legs_InicioFim0, List<string> listStrArquivoSTL, fdToSgi_ListStr fd)
        {
            string str = forma.Text;
            CControles.AtualizaJanelaEFixaCursorEspera(forma, szs3Legs_InicioFim0.STRColunas);

            CFantoma fanSaida = fd(listStrArquivoSTL);

            CControles.RestabeleceLegendaCursorPadroes(forma, str);

            SalvaImagemSGI(String.Format(CString.strFormatoCLFSaidaSGI, fanSaida.Linhas, fanSaida.Colunas, fanSaida.Fatias), fanSaida);

            return;
        }

        /// <summary>
        /// Reads a raw file whose dimensions come from fclf.ToPoint3D and saves it as SGI under
        /// CString.strLegendaSaidaSGI.
        /// </summary>
        public static void Cria_E_SalvaSGI_FclfPt3(Form forma, FormaCLF fclf, OpenFileDialog dlgOpenRAW)
        {
            CControles.AtualizaJanelaEFixaCursorEspera(forma);

            // The caption is read after AtualizaJanelaEFixaCursorEspera and restored once the raw
            // data has been read.
            string strlJanelaFormaCLF = forma.Text;

            Point3D dimRaw = fclf.ToPoint3D();

            CFantoma fanSaida = new CFantoma(dlgOpenRAW.FileName, dimRaw);

            LiberaObjetoVoltaLegedaCursorPadroes(forma, strlJanelaFormaCLF, dlgOpenRAW);

            SalvaImagemSGI(CString.strLegendaSaidaSGI, fanSaida);

            return;
        }

        /// <summary>
        /// Stacks image files into one SGI. Every file in the chosen file's folder whose path
        /// contains that file's extension is read at the size given by fclf, in sorted name order,
        /// and each becomes one matrix of the stack.
        /// </summary>
        public static void Cria_E_SalvaSGI_FclfPt(Form forma, FormaCLF fclf, OpenFileDialog dlgOpenTXT)
        {
            string str = forma.Text; 
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            System.Windows.Point ptDimImagensBMP = fclf.ToPointWPF();

            string strDiretorioBMP = Path.GetDirectoryName(dlgOpenTXT.FileName);
            string strExtensaoBMP = Path.GetExtension(dlgOpenTXT.FileName);
            // All files of the folder are listed, not only the selected one, so other files with
            // the same extension join the stack.
            string[] vtNomeDoArquivo = Directory.GetFiles(strDiretorioBMP);
            // Sorting the full paths with the default string comparison sets the slice order. For
            // example, img10 sorts before img2, so numbered names need equal padding to stay in
            // sequence.
            Array.Sort(vtNomeDoArquivo);

            List<System.Drawing.Bitmap> listBmps = new List<System.Drawing.Bitmap>();
            uint i=0;
            
            for (int v = 0; v < vtNomeDoArquivo.Length; v++)
            {
                // The match is a substring test on the whole path, not an equality test on the
                // extension.
                if (vtNomeDoArquivo[v].Contains(strExtensaoBMP))
                {
                    listBmps.Add(CPID.ToBitmap(ptDimImagensBMP, vtNomeDoArquivo[v]));
                    i++;

                    // i counts only matched files, while the total is the folder's whole file
                    // count. For example, 3 images among 5 files show "Adicionando 1 de 5" up to
                    // "3 de 5".
                    forma.Text = String.Format("Adicionando {0} de {1} matrizes...", i, vtNomeDoArquivo.Length);
                }
            }

            // The bitmaps are passed to CFantoma.ToCFantoma in list order, after all of them have
            // been read.
            CFantoma fanSaida = CFantoma.ToCFantoma(listBmps);

            LiberaObjetoVoltaLegedaCursorPadroes(forma, str, dlgOpenTXT);

            // The save question is asked with flag true and a fixed message about converted and
            // stacked matrices.
            SalvaImagemSGI(true, "As matrizes foram convertidas e empilhadas.\nDeseja salvar a pilha SGI?", fanSaida);

            return;
        }

        /// <summary>
        /// SID input: the file is read into a CFantomaSID and converted to a CFantoma. The SID
        /// object is released before the dialog and caption are.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, OpenFileDialog dlgOpenSID)
        {
            CControles.AtualizaJanelaEFixaCursorEspera(forma);

            string strJanela = forma.Text;

            CFantomaSID FanEntradaSID = new CFantomaSID(dlgOpenSID.FileName);

            CFantoma fanSaida = new CFantoma(FanEntradaSID);

            CFantomaSID.LiberaEAnula(FanEntradaSID);

            LiberaObjetoVoltaLegedaCursorPadroes(forma, strJanela, dlgOpenSID);

            SalvaImagemSGI(CString.strLegendaSaidaSGI, fanSaida);

            return;
        }
     
        /// <summary>
        /// BIT input: after loading, a save dialog is shown. Only on OK is the data converted,
        /// named with the chosen path and written with WriteSGI. The closing question follows
        /// whether or not the user confirmed.
        /// </summary>
        public static void Cria_E_SalvaSGI_BIT(Form forma, OpenFileDialog dlgOpenBIT)
        {
            CFantomaBin fanEntradaBit = CFantomaBin.ToCFantomaBitEntrada(forma, dlgOpenBIT);

            string strlJanelaBIT = forma.Text;

            SaveFileDialog dlgGeraSGI = CriaSaveFileDialogSGI();

            //Se OK, salva o arquivo SGI
            if (dlgGeraSGI.ShowDialog() == DialogResult.OK)
            {
                CFantoma fanSaida = CFantoma.ToCFantoma(fanEntradaBit);
                // Nome is set before WriteSGI, which receives only the stack, so the output path
                // has to be in Nome first.
                fanSaida.Nome = dlgGeraSGI.FileName; 
                WriteSGI(fanSaida);
                // The input is released only after the conversion and the write that use it.
                CFantomaBin.LiberaEAnula(fanEntradaBit);

                LiberaObjetoVoltaLegedaCursorPadroes(forma, strlJanelaBIT, dlgGeraSGI);
            }

            CControles.FechaAplicativoWF("O arquivo BIN foi salvo.\nDeseja fechar o programa?", CControles.strMensagemBoxFim);

            return;
        }


        #region .: SGI0 :.


        /// <summary>
        /// No input file: fd builds the stack from the FormaCLF values alone, between setting and
        /// restoring the caption.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, FormaCLF fclf, fdToSgi_Fclf fd)
        {
            string str = forma.Text;

            CControles.AtualizaJanelaEFixaCursorEspera(forma, strInicio);

            CFantoma fanSaida = fd(fclf);

            CControles.RestabeleceLegendaCursorPadroes(forma, str);

            SalvaImagemSGI(strFim, fanSaida);

            return;
        }

        /// <summary>
        /// Resampling across several files: fd receives all names from dlgOpenSGI.FileNames, not
        /// only the first.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf, OpenFileDialog dlgOpenSGI, fdToSgi_FormEnumFclfArray1DStr fd)
        {
            CControles.AtualizaJanelaEFixaCursorEspera(forma);

            string strlJanelaAux = forma.Text;

            CFantoma fanSaida = fd(forma, enumvalor, fclf, dlgOpenSGI.FileNames);

            LiberaObjetoVoltaLegedaCursorPadroes(forma, strlJanelaAux, dlgOpenSGI);

            // Flag false and a message built from the output's rows, columns and slices go to
            // SalvaImagemSGI.
            SalvaImagemSGI(false, String.Format(CString.strFormatoCLFSaidaSGI, fanSaida.Linhas, fanSaida.Colunas, fanSaida.Fatias), fanSaida);

            return;
        }

        public static void Cria_E_SalvaSGI(Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf, OpenFileDialog dlgOpenSGI, fdToSgi_EnumFclfSgi fd)
        {
            // Here the caption is read after ToCFantomaEntrada, so the value restored later is
            // whatever that call left in place.
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI);

            string str = forma.Text;

            forma.Text = CString.strExecutandoSGI;  // "Executando Algoritmo ..."  
            
            CFantoma fanSaida = fd(enumvalor, fclf, fanEntradaAux);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux);

            SalvaImagemSGI(false, String.Format(CString.strFormatoCLFSaidaSGI, fanSaida.Linhas, fanSaida.Colunas, fanSaida.Fatias), fanSaida);

            return;
        }


        /// <summary>
        /// fd may return null. The input is released and the caption restored first, and only a
        /// non-null result is saved.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, EnumTipoReamostragem enumvalor, CSzs3D szs3, OpenFileDialog dlgOpenSGI, fdToSgi_FormEnumSzs3Sgi fd)
        {
            string strlJanela = forma.Text;

            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI);

            CFantoma fanSaida = fd(forma, enumvalor, szs3, fanEntradaAux);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strlJanela, fanEntradaAux);

            // A null result ends the method without saving; formatting fanSaida.Linhas below needs
            // a stack.
            if (fanSaida == null)
                return;

            SalvaImagemSGI(false, String.Format(CString.strFormatoCLFSaidaSGI, fanSaida.Linhas, fanSaida.Colunas, fanSaida.Fatias), fanSaida);

            return;
        }


        /// <summary>
        /// Same null handling as the CSzs3D overload above, but with a FormaCLF for the parameters.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, EnumTipoReamostragem enumvalor, FormaCLF fclf, OpenFileDialog dlgOpenSGI, fdToSgi_FormEnumFclfSgi fd)
        {
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI);

            string str = forma.Text;

            CFantoma fanSaida = fd(forma, enumvalor, fclf, fanEntradaAux);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux);

            if (fanSaida == null)
                    return;
            
            SalvaImagemSGI(false, String.Format(CString.strFormatoCLFSaidaSGI, fanSaida.Linhas, fanSaida.Colunas, fanSaida.Fatias), fanSaida);

            return;
        }


        /// <summary>
        /// boolvalor and fclf reach fd unchanged, and the caption shows CString.strExecutandoSGI
        /// while it runs.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, bool boolvalor, FormaCLF fclf, OpenFileDialog dlgOpenSGI, fdToSgi_BoolFclfSgi fd)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI);

            forma.Text = CString.strExecutandoSGI;

            CFantoma fanSaida = fd(boolvalor, fclf, fanEntradaAux);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux);

            SalvaImagemSGI(false, String.Format(CString.strFormatoCLFSaidaSGI, fanSaida.Linhas, fanSaida.Colunas, fanSaida.Fatias), fanSaida);

            return;
        }

        /// <summary>
        /// Spreadsheet-driven variant: fd takes the Planilha and the stack, and the output is saved
        /// with the standard caption CString.strLegendaSaidaSGI.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, Planilha plh, OpenFileDialog dlgOpenSGI, fdToSgi_PlhSgi fd)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI);
            forma.Text = CString.strExecutandoSGI; //"Executando Algoritmo ..."  

            CFantoma fanSaida = fd(plh, fanEntradaAux);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux);

            SalvaImagemSGI(CString.strLegendaSaidaSGI, fanSaida);

            return;
        }

        /// <summary>
        /// Like the Planilha overload above, but fd also gets the form, and the captions come from
        /// the caller.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, Planilha plh, OpenFileDialog dlgOpenSGI, fdToSgi_FormPlhSgi fd)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);

            CFantoma fanSaida = fd(forma, plh, fanEntradaAux);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux);

            SalvaImagemSGI(strFim, fanSaida);

            return;
        }

        #endregion

        #endregion

        #region .: SGI Alterado : Plnr :.
	    
        /// <summary>
        /// Same flow as the overload taking fdToSgi_FormPlhSgi, except that fd does not receive the
        /// form.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, Planilha plh, OpenFileDialog dlgOpenSGI, fdToSgi_PlhSgi fd)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);           

            CFantoma fanSaida = fd(plh, fanEntradaAux);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux);

            SalvaImagemSGI(strFim, fanSaida);

            return;
        }

        
        /// <summary>
        /// fclf and plh both reach fd. The input is loaded without a start caption, then
        /// CString.strExecutandoSGI is shown.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, FormaCLF fclf, Planilha plh, OpenFileDialog dlgOpenSGI, fdToSgi_FclfPlhSgi fd)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI);
            forma.Text = CString.strExecutandoSGI; //"Executando Algoritmo ..."  

            CFantoma fanSaida = fd(fclf, plh, fanEntradaAux);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux);

            SalvaImagemSGI(CString.strLegendaSaidaSGI, fanSaida);

            return;
        }

        /// <summary>
        /// Writes a text file rather than a stack: fd gets the form, the spreadsheet, the loaded
        /// stack and the text file path, and returns nothing.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, Planilha plh, OpenFileDialog dlgOpenSGI, OpenFileDialog dlgOpenTXT, fdToVoid_FormPlhSgiStr fd)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);

            fd(forma, plh, fanEntradaAux, dlgOpenTXT.FileName);

            LiberaObjetoVoltaLegedaCursorPadroes(forma, str, dlgOpenTXT);

            CControles.FechaAplicativoWF(strFim, CControles.strMensagemBoxFim);

            return;
        }

        /// <summary>
        /// enumvalor and two separate FormaCLF objects go to fd together with the loaded stack.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, EnumMedidasTendenciaCentral enumvalor, FormaCLF fclf1, FormaCLF fclf2, OpenFileDialog dlgOpenSGI, fdToSgi_Enum2FclfSgi fd)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI);

            forma.Text = CString.strExecutandoSGI;
            CFantoma fanSaida = fd(enumvalor, fclf1, fclf2, fanEntradaAux);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux);

            SalvaImagemSGI(CString.strLegendaSaidaSGI, fanSaida);

            return;
        }
        #endregion
	    
        #region .: SGI Alterado : FclfL :.

        /// <summary>
        /// Takes a stack the caller already holds instead of opening one. It is still passed to
        /// LiberaObjetoVoltaLegedaCursorPadroes after fd returns.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, bool boolvalor, ArrayList listaEntrada, CFantoma fanEntrada, fdToSgi_BoolArrayListSgi fd)
        {
            string strJanela = forma.Text;

            CControles.AtualizaJanelaEFixaCursorEspera(forma);

            forma.Text = CString.strExecutandoSGI;  // "Executando Algoritmo ..."            

            CFantoma fanSaida = fd(boolvalor, listaEntrada, fanEntrada);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, strJanela, fanEntrada);

            // Flag true here, whereas the resampling overloads pass false.
            SalvaImagemSGI(true, String.Format(CString.strFormatoCLFSaidaSGI, fanSaida.Linhas, fanSaida.Colunas, fanSaida.Fatias), fanSaida);

            return;

        }

        /// <summary>
        /// ArrayList entries go to fd untouched; the delegate gives them their meaning.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strLegFormaInicio, ArrayList listaEntrada, OpenFileDialog dlgOpenSGI, fdToSgi_ArrayListSgi fd)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strLegFormaInicio);           

            CFantoma fanSaida = fd(listaEntrada, fanEntradaAux);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux);

            SalvaImagemSGI(true, String.Format(CString.strFormatoCLFSaidaSGI, fanSaida.Linhas, fanSaida.Colunas, fanSaida.Fatias) , fanSaida);

            return;

        }

        /// <summary>
        /// Combines the flag of the first FclfL overload with a stack loaded from the dialog under
        /// strLegFormaInicio.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, bool boolvalor, string strLegFormaInicio, ArrayList listaEntrada, OpenFileDialog dlgOpenSGI, fdToSgi_BoolArrayListSgi fd)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strLegFormaInicio);

            CFantoma fanSaida = fd(boolvalor, listaEntrada, fanEntradaAux);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux);

            SalvaImagemSGI(true, String.Format(CString.strFormatoCLFSaidaSGI, fanSaida.Linhas, fanSaida.Colunas, fanSaida.Fatias), fanSaida);

            return;
        }

        #endregion

        #region .: SGI Alterado : Outros :.

        /// <summary>
        /// Combines two stacks with overloaded operators: Soma uses +, Subtracao uses - and
        /// Multiplicacao uses *, while SomaSaturacao calls AdicaoPixelAPixelSaturada. Any other
        /// enum value returns at once with nothing saved.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, EnumTipoOperacaoMatematica enumOpMatematica, OpenFileDialog dlgOpenSGI1, OpenFileDialog dlgOpenSGI2)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI1, strInicio);
            // The second stack is loaded with ToCFantoma, without a caption argument.
            CFantoma fanEntradaSoma = CFantoma.ToCFantoma(dlgOpenSGI2);

            CFantoma fanSaida = null;

            if (enumOpMatematica == EnumTipoOperacaoMatematica.Soma)
                fanSaida = fanEntradaAux + fanEntradaSoma;
            
            else if (enumOpMatematica == EnumTipoOperacaoMatematica.SomaSaturacao)
                fanSaida = CFantoma.AdicaoPixelAPixelSaturada(fanEntradaAux, fanEntradaSoma);

            else if (enumOpMatematica == EnumTipoOperacaoMatematica.Subtracao)
                fanSaida = fanEntradaAux - fanEntradaSoma;

            else if (enumOpMatematica == EnumTipoOperacaoMatematica.Multiplicacao)
                fanSaida = fanEntradaAux * fanEntradaSoma;

            else
                return;

            // Both inputs are released together, after the result exists.
            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux, fanEntradaSoma);

            SalvaImagemSGI(strFim, fanSaida);

            return;
        }

        /// <summary>
        /// Stack from a multi-selection of image files: fd receives every selected name and returns
        /// a CFantomaSGI, which is saved directly. strInicio is not used.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, OpenFileDialog dlgOpenBMP, fdToSgi_Array1DStr fd)
        {
            string str = forma.Text;
            CFantomaSGI fanSaida = fd(dlgOpenBMP.FileNames);

            LiberaObjetoVoltaLegedaCursorPadroes(forma, str, dlgOpenBMP);

            SalvaImagemSGI(strFim, fanSaida);

            return;
        }

        /// <summary>
        /// Same as above but with FormaCLF parameters. strInicio is set as the caption before
        /// AtualizaJanelaEFixaCursorEspera.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, FormaCLF fclf, OpenFileDialog dlgOpenBMP, fdToSgi_FclfArray1DStr fd)
        {
            string str = forma.Text;

            forma.Text = strInicio;
            CControles.AtualizaJanelaEFixaCursorEspera(forma);

            CFantomaSGI fanSaida = fd(fclf, dlgOpenBMP.FileNames);

            LiberaObjetoVoltaLegedaCursorPadroes(forma, str, dlgOpenBMP);

            SalvaImagemSGI(strFim, fanSaida);

            return;
        }  
        
        /// <summary>
        /// boolvalor is handed to fd unchanged with the loaded stack.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, bool boolvalor, OpenFileDialog dlgOpenSGI, fdToSgi_BoolSgi fd)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);

            CFantoma fanSaida = fd(boolvalor, fanEntradaAux);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux);

            SalvaImagemSGI(strFim, fanSaida);

            return;
        }

        /// <summary>
        /// Like the previous overload, but the form and the FormaCLF parameters are also passed to
        /// fd.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, bool boolvalor, FormaCLF fclf, OpenFileDialog dlgOpenSGI, fdToSgi_FormBoolFclfSgi fd)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);

            CFantoma fanSaida = fd(forma, boolvalor, fclf, fanEntradaAux);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux);

            SalvaImagemSGI(strFim, fanSaida);

            return;
        }

        /// <summary>
        /// Two-stack variant in which fd, not this method, decides how the stacks combine.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, OpenFileDialog dlgOpenSGI1, OpenFileDialog dlgOpenSGI2, fdToSgi_2Sgi fd)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI1, strInicio);
            CFantoma fanEntradaSoma = CFantoma.ToCFantoma(dlgOpenSGI2);

            CFantoma fanSaida = fd(fanEntradaAux, fanEntradaSoma);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux, fanEntradaSoma);

            SalvaImagemSGI(strFim, fanSaida);

            return;
        }

        /// <summary>
        /// fde receives fdi as an argument, so the caller picks both the outer routine and the
        /// routine it calls.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, FormaCLF fclf, OpenFileDialog dlgOpenSGI, fdToSgi_FormFclfSgi_FDSGI fde, fdToSgi_RSgi fdi)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);

            CFantoma fanSaida = fde(forma, fclf, fanEntradaAux, fdi);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux);

            SalvaImagemSGI(strFim, fanSaida);

            return;
        }


        /// <summary>
        /// A bitmap from dlgOpenBMP, loaded through CPID.ToBitmap_DLGBMP, is given to fd with the
        /// stack. The bitmap is released along with the stack.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, OpenFileDialog dlgOpenSGI, OpenFileDialog dlgOpenBMP, fdToSgi_BmpSgi fd)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);
            System.Drawing.Bitmap bmpParaModificarOSGI = CPID.ToBitmap_DLGBMP(dlgOpenBMP);

            CFantoma fanSaida = fd(bmpParaModificarOSGI, fanEntradaAux);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux, bmpParaModificarOSGI);

            SalvaImagemSGI(strFim, fanSaida);

            return;
        }

        /// <summary>
        /// strFormatoFimExecucao is a format string filled with the output's slice count; for
        /// example, a 40-slice result puts 40 into placeholder {0}.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strFormatoFimExecucao, VetorDados vetor, OpenFileDialog dlgOpenSGI, fdToSgi_VDSgi fd)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI);

            CFantoma fanSaida = fd(vetor, fanEntradaAux);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux);

            SalvaImagemSGI(String.Format(strFormatoFimExecucao, fanSaida.Fatias), fanSaida);

            return;
        }

        /// <summary>
        /// The loading caption is fixed to CString.strExecutandoSGI, and the radio-button set goes
        /// to fd with the form.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, ColecaoRadioButton crb, OpenFileDialog dlgOpenSGI, fdToSgi_FormCrbSgi fd)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, CString.strExecutandoSGI);

            CFantoma fanSaida = fd(forma, crb, fanEntradaAux);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux);

            SalvaImagemSGI(false, String.Format(CString.strFormatoCLFSaidaSGI, fanSaida.Linhas, fanSaida.Colunas, fanSaida.Fatias), fanSaida);

            return;
        }

        /// <summary>
        /// The radio-button choice and two stacks go to fd, and both stacks are released after it
        /// returns.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, ColecaoRadioButton crb, OpenFileDialog dlgOpenSGI1, OpenFileDialog dlgOpenSGI2, fdToSgi_Crb2Sgi fd)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI1, strInicio);
            CFantoma fanEntradaCL2 = CFantoma.ToCFantoma(dlgOpenSGI2);

            CFantoma fanSaida = fd(crb, fanEntradaAux, fanEntradaCL2);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux, fanEntradaCL2);

            SalvaImagemSGI(strFim, fanSaida);

            return;
        }

        /// <summary>
        /// FormaCLF parameters plus two stacks; the second is loaded without a caption, as in the
        /// other two-stack overloads.
        /// </summary>
        public static void Cria_E_SalvaSGI(Form forma, string strInicio, string strFim, FormaCLF fclf, OpenFileDialog dlgOpenSGI1, OpenFileDialog dlgOpenSGI2, fdToSgi_Fclf2Sgi fd)
        {
            string str = forma.Text;
            CFantoma fanEntradaAux = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI1, strInicio);
            CFantoma fanEntradaSgi2 = CFantoma.ToCFantoma(dlgOpenSGI2);

            CFantoma fanSaida = fd(fclf, fanEntradaAux, fanEntradaSgi2);

            CFantoma.LiberaObjetoVoltaLegedaCursorPadroes(forma, str, fanEntradaAux, fanEntradaSgi2);

            SalvaImagemSGI(strFim, fanSaida);

            return;
        }

        #endregion

        #endregion
    }
}
