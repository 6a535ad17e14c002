/*
 * Saves images and text reports built from SGI voxel stacks, and runs the segmentation, seeding,
 * file-copy and id-replacement tools that go with them. Most instance methods start with
 * AtualizaJanelaEFixaCursorEspera and then use the form's Text as a progress line. The text
 * reports load an SGI or VOI source, derive an output path from the first input's folder and name,
 * write a header row, and then write one formatted row per volume of interest. Several steps read
 * their parameters from FormaCLF or Planilha dialogs. When such a dialog is cancelled, the step
 * returns null instead of a new stack.
 */
using ArquivosDeDados;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public partial class CForm : System.Windows.Forms.Form
    {
        #region SGI e SGI_Df BMP
        public static void SalvaImagem_ComponentesHSI(string strNomeCompletoSaida, CBitmap[] vtBitmapHSI)
        {
            string strExtensao = Path.GetExtension(strNomeCompletoSaida);
            // StrSubtracao gives the prefix that the suffix and the original extension are
            // appended to, so each channel file keeps the extension of the requested name.
            string strNomeCompletoPrefixo = CStringWF.StrSubtracao(strNomeCompletoSaida, strExtensao);
            vtBitmapHSI[0].Save(string.Format("{0}_H{1}", strNomeCompletoPrefixo, strExtensao));
            vtBitmapHSI[1].Save(string.Format("{0}_S{1}", strNomeCompletoPrefixo, strExtensao));
            vtBitmapHSI[2].Save(string.Format("{0}_I{1}", strNomeCompletoPrefixo, strExtensao));
        }
        /// <summary>
        /// Works the same way as the HSI version, but with four channels: the array needs at least
        /// four bitmaps, in C, M, Y, K order, saved as name_C, name_M, name_Y and name_K with the
        /// original extension.
        /// </summary>
        public static void SalvaImagem_ComponentesCMYK(string strNomeCompletoSaida, CBitmap[] vtBitmapCMYK)
        {
            string strExtensao = Path.GetExtension(strNomeCompletoSaida);
            string strNomeCompletoPrefixo = CStringWF.StrSubtracao(strNomeCompletoSaida, strExtensao);
            vtBitmapCMYK[0].Save(string.Format("{0}_C{1}", strNomeCompletoPrefixo, strExtensao));
            vtBitmapCMYK[1].Save(string.Format("{0}_M{1}", strNomeCompletoPrefixo, strExtensao));
            vtBitmapCMYK[2].Save(string.Format("{0}_Y{1}", strNomeCompletoPrefixo, strExtensao));
            vtBitmapCMYK[3].Save(string.Format("{0}_K{1}", strNomeCompletoPrefixo, strExtensao));
        }
        #endregion SGI e SGI_Df BMP

        #region Trocas
        #region Imagem de controle PNG/JPG através do método SaveBitmap ou do código do git hub...
        /// <summary>
        /// Renders the control to PNG through CControlesWPF and writes it to the file. Any
        /// exception is shown in a message box and turned into a false return instead of
        /// propagating.
        /// </summary>
        public static bool SalvaImagemDeControlePNG(object controlToConvert, string fileName)
        {
            try
            {
                // FileMode.Create creates or truncates the file before rendering, so a failure
                // during rendering can leave an empty or partial file behind. The using block
                // closes the stream in both cases.
                using (var stream = new FileStream(fileName, FileMode.Create))
                    CControlesWPF.GetImageFromControlPNG(controlToConvert).Save(stream);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Follows the same contract as the PNG overload: it returns true on success, and on
        /// failure shows the exception message and returns false. The only difference is that the
        /// encoding comes from GetImageFromControlJPG.
        /// </summary>
        public static bool SalvaImagemDeControleJPG(object controlToConvert, string fileName)
        {
            try
            {
                using (var stream = new FileStream(fileName, FileMode.Create))
                    CControlesWPF.GetImageFromControlJPG(controlToConvert).Save(stream);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                return false;
            }
            return true;
        }

        /// Prefira JPEG frente PNG se não for analisar HSI e CMYK após... PNG também salva transparências ...
        public static void SalvaImagemDeFrameworkElementPNG(System.Windows.FrameworkElement control, string filename)
        {
            // Exceptions are not caught here and reach the caller. The element is drawn into a
            // DrawingVisual through a VisualBrush, rasterised at 96 dpi, and encoded as a single
            // PNG frame.
            Rect bounds = VisualTreeHelper.GetDescendantBounds(control);
            DrawingVisual dv = new DrawingVisual();

            using (DrawingContext dc = dv.RenderOpen())
            {
                VisualBrush vb = new VisualBrush(control);
                // The brush fills a rectangle that starts at (0,0) and has the size of the
                // descendant bounds, so any offset of those bounds is dropped from the picture.
                dc.DrawRectangle(vb, null, new Rect(bounds.Size));
            }

            // The pixel size comes from ActualWidth/ActualHeight, not from the bounds, and the
            // cast truncates: an ActualWidth of 300.7 gives 300 pixels. Content beyond that size
            // is clipped.
            int iWidth = (int)control.ActualWidth;
            int iHeight = (int)control.ActualHeight;
            // At 96 dpi, one device-independent unit maps to one pixel, so the bitmap matches the
            // element's layout size.
            RenderTargetBitmap rtb = new RenderTargetBitmap(iWidth, iHeight, 96, 96, PixelFormats.Default);
            rtb.Render(dv);
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(rtb));

            // FileShare.None keeps other handles off the file while the encoder writes, and
            // FileMode.Create replaces any existing file.
            using (FileStream file = new FileStream(filename, FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
            {
                encoder.Save(file);
            }
        }
        /// Prefira JPEG frente PNG se não for analisar HSI e CMYK após... PNG também salva transparências ...
        public static bool SalvaImagemDeControlePNG(object controlToConvert)
        {
            // Asks for a PNG file name and delegates to the two-argument overload. It returns
            // false only when the dialog is not confirmed. Once a name is chosen it returns true,
            // and any save error has already been shown by the inner overload's message box.
            SaveFileDialog sfd = CBitmap.CriaSaveFileDialogBMP(EnumImageFormat.png, "Salvar Imagem PNG Como...");
            try
            {
                if (sfd.ShowDialog() == DialogResult.OK)
                    SalvaImagemDeControlePNG(controlToConvert, sfd.FileName);
                else
                    return false;
            }
            finally
            {
                // The finally block releases the dialog on every path, including the early false
                // return and any exception thrown while it is shown.
                LiberaEAnula(sfd);
            }
            return true;
        }
        /// Prefira JPEG frente PNG se não for analisar HSI e CMYK após... PNG também salva transparências ...
        public static bool SalvaImagemDeControleJPG(object controlToConvert)
        {
            // Follows the same flow as the PNG dialog overload. Here CriaSaveFileDialogBMP
            // receives only the title, and the chosen name goes to the JPEG writer.
            SaveFileDialog sfd = CBitmap.CriaSaveFileDialogBMP("Salvar Imagem JPEG Como...");
            try
            {
                if (sfd.ShowDialog() == DialogResult.OK)
                    SalvaImagemDeControleJPG(controlToConvert, sfd.FileName);
                else
                    return false;
            }
            finally
            {
                LiberaEAnula(sfd);
            }
            return true;
        }
        #endregion Imagem de controle PNG/JPG através do método SaveBitmap ou do código do git hub...
        #endregion Trocas

        #region SGI
        public static void SalvaListFanSGI(List<CFantomaSGI> listCFantomaSalvar)
        {
            // Writes each phantom with its own WriteSGI in list order. An empty list writes
            // nothing.
            for (int f = 0; f < listCFantomaSalvar.Count; f++)
                listCFantomaSalvar[f].WriteSGI();
        }
        #endregion SGI
        #region Texto SGI
        public void CriaSGIESalvaTextoIdContagemFrequencia_Str(bool bImprimirContagemNula, string strNomeCompletoArquivoEntradaSGI)
        {
            // The caption is saved in strFim before the progress text replaces it, so the closing
            // prompt can restore it.
            strFim = Text;
            AtualizaJanelaEFixaCursorEspera("Contando ids e imprimindo o arquivo TXT de saída...");
            CFantomaSGI cSGI = new CFantomaSGI(strNomeCompletoArquivoEntradaSGI);
            string strNomeArquivo = Path.GetFileNameWithoutExtension(strNomeCompletoArquivoEntradaSGI);
            // The report goes next to the input: "D:\f\fan.sgi" gives "D:\f\Ids_fan" followed by
            // the text extension from StrExtensaoComPontoTexto.
            string strNomeCompletoArquivoSaidaTXT = Path.GetDirectoryName(strNomeCompletoArquivoEntradaSGI) + "\\Ids_" + strNomeArquivo + CStringWF.StrExtensaoComPontoTexto(EnumTextFormat.txt);
            // The sum returned by the writer is only used in the closing message, where it is
            // shown as the sum of gray tones.
            int iSoma = cSGI.SalvaTextoIdContagemFrequencia(bImprimirContagemNula, strNomeCompletoArquivoSaidaTXT);

            // Releases the loaded stack before the blocking prompt, so the voxel data is not held
            // while the user decides whether to close the program.
            LiberaRestabelecePadrao(Text, cSGI);
            RestabelecePadraoFechaAplicativoWF(strFim, string.Format("Dados salvos em {0}.\n Soma dos tons de cinza = {1}.\nDeseja fechar o programa?", strNomeCompletoArquivoSaidaTXT, iSoma));
        }
        #endregion Texto SGI
        #region Texto XYZ dos Fantomas F6, FAX, FAXS
        #region XYZFreq
        /// <summary>
        /// Counts voxels around one id and writes the result to "FreqViz_&lt;name&gt;.txt" in the
        /// input's folder. Unlike the other reports, the ".txt" extension is a literal here.
        /// </summary>
        public void SalvaTextoIdContagem_XYZFreqVizMesmoId(FormaCLF fclf, string strNomeCompletoArquivoEntradaSGI)
        {
            AtualizaJanelaEFixaCursorEspera(strExecucao);
            // The id is read from the form as a byte. It is passed with the flag true to
            // SalvaTextoIdContagemFreqViz.
            byte iId = fclf.ToByte();
            CFantomaSGI cSGI = new CFantomaSGI(strNomeCompletoArquivoEntradaSGI);
            string strNomeArquivo = Path.GetFileNameWithoutExtension(strNomeCompletoArquivoEntradaSGI);
            string strNomeCompletoArquivoSaidaTXT = Path.GetDirectoryName(strNomeCompletoArquivoEntradaSGI) + "\\FreqViz_" + strNomeArquivo + ".txt";
            cSGI.SalvaTextoIdContagemFreqViz(true, iId, strNomeCompletoArquivoSaidaTXT);

            LiberaRestabelecePadrao(Text, cSGI);
            FechaAplicativoWF(string.Format("Dados salvos em {0}.\nDeseja fechar o programa?", strNomeCompletoArquivoSaidaTXT));
        }
        #endregion XYZFreq
        #region Volume

        public void SalvaTextoIdContagemVolumeLocalizacoesMinMax_Fclf(FormaCLF fclf, string strNomeCompletoArquivoEntradaSGI)
        {
            AtualizaJanelaEFixaCursorEspera(strExecucao);
            // A single edge length is applied to all three axes, so the voxels are treated as
            // cubes: 0.2 gives Point3D(0.2, 0.2, 0.2).
            double dDim = fclf.ToDouble();
            Point3D ptr3dDimensoes = new Point3D(dDim, dDim, dDim);
            CFantomaSGI cSGI = new CFantomaSGI(strNomeCompletoArquivoEntradaSGI);

            Text = "Obtendo os paralelepípedos que contêm os órgãos/tecidos e as contagens de voxels...";
            // ObtemVoisOrgaos receives this form. Each returned volume of interest supplies an id,
            // a voxel count and min/max corners.
            List<VolumeOfInterest> listCVoi = cSGI.ObtemVoisOrgaos(this);

            Text = "Calculando os volumes dos órgãos/tecidos (cm³)...";
            // The volumes array is built from the counts of the same list. The loop below pairs
            // vtdVolumes[i] with listCVoi[i], so ObtemContagens must keep the list's order.
            double[] vtdVolumes = CFantomaSGI.VolumesOrgaos(ptr3dDimensoes, VolumeOfInterest.ObtemContagens(listCVoi));

            Text = "Criando e salvando o arquivo TXT de saída...";
            string strNomeArquivo = Path.GetFileNameWithoutExtension(strNomeCompletoArquivoEntradaSGI);
            // The report is written beside the input as "ListaRotulosContagensVoisSGI_<name>" plus
            // the text extension, replacing any file of that name.
            string strNomeCompletoArquivoSaidaTXT = Path.GetDirectoryName(strNomeCompletoArquivoEntradaSGI) + "\\ListaRotulosContagensVoisSGI_" + strNomeArquivo + CStringWF.StrExtensaoComPontoTexto(EnumTextFormat.txt);
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaidaTXT);
            // Every column is left-aligned and tab-separated. The minimum widths are 3 for the id,
            // 10 for the count and volume, and 4 for each coordinate, so a value such as id 7 is
            // padded to "7  ".
            string strFormatada = "{0,-3}\t{1,-10}\t{2,-10}\t{3,-4}\t{4,-4}\t{5,-4}\t{6,-4}\t{7,-4}\t{8,-4}";
            //Título...
            sw.WriteLine(string.Format(strFormatada, "Id", "NVoxels", "Volume(cm³)", "Xmin", "Xmax", "Ymin", "Ymax", "Zmin", "Zmax"));
            //Dados...
            VolumeOfInterest cVoi;
            Point3D ptr3DLocalizacao, ptr3DMax;
            int iContagem;
            byte bId;
            for (int i = 0; i < listCVoi.Count; i++)
            {
                cVoi = listCVoi[i];
                bId = cVoi.VoiId;
                iContagem = cVoi.Contagem;
                ptr3DLocalizacao = cVoi.PTR3DLocalizacao;
                ptr3DMax = cVoi.PTR3DMax;
                // The count is formatted with ToString_Dn(10) and the volume with ToString_Fn(2).
                // The min coordinates come from PTR3DLocalizacao and the max coordinates from
                // PTR3DMax.
                sw.WriteLine(string.Format(strFormatada, bId, iContagem.ToString_Dn(10), vtdVolumes[i].ToString_Fn(2), ptr3DLocalizacao.X, ptr3DMax.X, ptr3DLocalizacao.Y, ptr3DMax.Y, ptr3DLocalizacao.Z, ptr3DMax.Z));
            }
            // The writer is closed without a using block, so the report is complete on disk only
            // after these two calls.
            sw.Flush();
            sw.Close();
        }
        /// <summary>
        /// Produces the same report as the single-file version, but from several SGI files merged
        /// by ObtemVoisEContagensEmSGIs. The array must hold at least one name, because the output
        /// path is derived from element 0.
        /// </summary>
        public void SalvaTextoIdContagemVolumeLocalizacoesMinMax_FclfSgi(FormaCLF fclf, string[] strsNomesCompletosArquivosEntradaSGI)
        {
            AtualizaJanelaEFixaCursorEspera(strExecucao);
            double dDim = fclf.ToDouble();
            Point3D ptr3dDimensoes = new Point3D(dDim, dDim, dDim);
            string strCabecalho;
            // Besides the merged list, the helper returns a header text, which is written as the
            // report's second line under the column titles.
            List<VolumeOfInterest> listCVoi = ObtemVoisEContagensEmSGIs(strsNomesCompletosArquivosEntradaSGI, out strCabecalho);
            VolumeOfInterest cVoi;
            double[] vtdVolumes = CFantomaSGI.VolumesOrgaos(ptr3dDimensoes, VolumeOfInterest.ObtemContagens(listCVoi));

            Text = "Criando e salvando o arquivo TXT de saída...";
            // The first file's name goes through StrRemoveNumeros, so the report is named after
            // the series rather than one numbered member of it.
            string strNomeArquivo = CStringMistas.StrRemoveNumeros(Path.GetFileNameWithoutExtension(strsNomesCompletosArquivosEntradaSGI[0]));
            string strNomeCompletoArquivoSaidaTXT = Path.GetDirectoryName(strsNomesCompletosArquivosEntradaSGI[0]) +
                "\\ListaRotulosContagensVoisSGI_" + strNomeArquivo + CStringWF.StrExtensaoComPontoTexto(EnumTextFormat.txt);
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaidaTXT);
            string strFormatada = "{0,-3}\t{1,-10}\t{2,-10}\t{3,-4}\t{4,-4}\t{5,-4}\t{6,-4}\t{7,-4}\t{8,-4}";
            //Título...
            sw.WriteLine(string.Format(strFormatada, "Id", "NVoxels", "Volume(cm³)", "Xmin", "Xmax", "Ymin", "Ymax", "Zmin", "Zmax"));
            sw.WriteLine(strCabecalho);
            //Dados...
            Point3D ptr3DLocalizacao, ptr3DMax;
            byte bId;
            int iContagem;
            for (int i = 0; i < listCVoi.Count; i++)
            {
                cVoi = listCVoi[i];
                bId = cVoi.VoiId;
                iContagem = cVoi.Contagem;
                ptr3DLocalizacao = cVoi.PTR3DLocalizacao;
                ptr3DMax = cVoi.PTR3DMax;
                sw.WriteLine(string.Format(strFormatada, bId, iContagem.ToString_Dn(10), vtdVolumes[i].ToString_Fn(2), ptr3DLocalizacao.X, ptr3DMax.X, ptr3DLocalizacao.Y, ptr3DMax.Y, ptr3DLocalizacao.Z, ptr3DMax.Z));
            }
            sw.Flush();
            sw.Close();
        }
        /// <summary>
        /// Mirrors the SGI multi-file report, but the input is read from VOI files through
        /// ObtemVoisEContagensEmVOIs, and the output prefix is "ListaRotulosContagensVoisVOI_".
        /// </summary>
        public void SalvaTextoIdContagemVolumeLocalizacoesMinMax_FclfVoi(FormaCLF fclf, string[] strsNomesCompletosArquivosEntradaVOI)
        {
            AtualizaJanelaEFixaCursorEspera(strExecucao);
            double dDim = fclf.ToDouble();
            Point3D ptr3dDimensoes = new Point3D(dDim, dDim, dDim);
            string strCabecalho;
            List<VolumeOfInterest> listCVoi = ObtemVoisEContagensEmVOIs(strsNomesCompletosArquivosEntradaVOI, out strCabecalho);
            VolumeOfInterest cVoi;
            double[] vtdVolumes = CFantomaSGI.VolumesOrgaos(ptr3dDimensoes, VolumeOfInterest.ObtemContagens(listCVoi));

            Text = "Criando e salvando o arquivo TXT de saída...";
            string strNomeArquivo = CStringMistas.StrRemoveNumeros(Path.GetFileNameWithoutExtension(strsNomesCompletosArquivosEntradaVOI[0]));
            string strNomeCompletoArquivoSaidaTXT = Path.GetDirectoryName(strsNomesCompletosArquivosEntradaVOI[0]) +
                "\\ListaRotulosContagensVoisVOI_" + strNomeArquivo + CStringWF.StrExtensaoComPontoTexto(EnumTextFormat.txt);
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaidaTXT);
            string strFormatada = "{0,-3}\t{1,-10}\t{2,-10}\t{3,-4}\t{4,-4}\t{5,-4}\t{6,-4}\t{7,-4}\t{8,-4}";
            //Título...
            sw.WriteLine(string.Format(strFormatada, "Id", "NVoxels", "Volume(cm³)", "Xmin", "Xmax", "Ymin", "Ymax", "Zmin", "Zmax"));
            // The header returned by the VOI reader goes right below the column titles, as in the
            // SGI variant.
            sw.WriteLine(strCabecalho);
            //Dados...
            Point3D ptr3DLocalizacao, ptr3DMax;
            byte bId;
            int iContagem;
            for (int i = 0; i < listCVoi.Count; i++)
            {
                cVoi = listCVoi[i];
                bId = cVoi.VoiId;
                iContagem = cVoi.Contagem;
                ptr3DLocalizacao = cVoi.PTR3DLocalizacao;
                ptr3DMax = cVoi.PTR3DMax;
                sw.WriteLine(string.Format(strFormatada, bId, iContagem.ToString_Dn(10), vtdVolumes[i].ToString_Fn(2), ptr3DLocalizacao.X, ptr3DMax.X, ptr3DLocalizacao.Y, ptr3DMax.Y, ptr3DLocalizacao.Z, ptr3DMax.Z));
            }
            sw.Flush();
            sw.Close();
        }
        #endregion Volume

        #region TraluceF6-Localizações
        /// <summary>
        /// 2019-12-25: Obtém os extremos (volume envolvente) dos órgãos/tecidos...
        /// </summary>
        public void SalvaTextoIdsContagensLocalizacoesMinMax(FormaCLF fclf, string strNomeCompletoArquivoEntradaSGI, string strNomeCompletoArquivoSaidaTXT)
        {
            AtualizaJanelaEFixaCursorEspera(strExecucao);
            // The ids come from the form's first text box. The same array drives both the voxel
            // count and the bounding-box search.
            byte[] vtbIds = fclf.ToArray1DByte_TextBox(0);
            CFantomaSGI cSGI = new CFantomaSGI(strNomeCompletoArquivoEntradaSGI);
            Text = "Obtendo a quantidade de voxels por órgão/tecido...";
            // Only the Y of each returned point is used below, as the voxel count of the id in the
            // same position.
            System.Drawing.Point[] vtpIVLC = cSGI.ContaVoxels(vtbIds);
            Text = "Obtendo os paralelepípedos que contêm os órgãos/tecidos...";
            // A SortedList returns its keys in ascending id order. The loop pairs the i-th key
            // with vtpIVLC[i], so the count array must follow the same ascending order and be at
            // least as long.
            SortedList<byte, VolumeOfInterest> listCVoi = cSGI.ObtemVois(vtbIds, 0);
            Text = "Criando e salvando o arquivo TXT de saída...";
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaidaTXT);
            // Unlike the volume reports, the columns here are right-aligned and separated by
            // spaces: 4 characters for the id, 10 for the count and 5 for each coordinate.
            string strFormatada = "{0,4} {1,10} {2,5} {3,5} {4,5} {5,5} {6,5} {7,5}";
            //Título...
            sw.WriteLine(string.Format(strFormatada, "Id", "NVoxels", "Xmin", "Xmax", "Ymin", "Ymax", "Zmin", "Zmax"));
            Point3D ptr3DLocInicial;
            for (int i = 0; i < listCVoi.Count; i++)
            {
                byte bId = listCVoi.Keys[i];
                // ObtemLocalizacoesInicialEFinal returns the starting corner and gives the final
                // corner through the out argument. Each row prints X, Y and Z as min/max pairs.
                ptr3DLocInicial = listCVoi[bId].ObtemLocalizacoesInicialEFinal(out Point3D ptr3DLocFinal);
                sw.WriteLine(string.Format(strFormatada, bId, vtpIVLC[i].Y, ptr3DLocInicial.X, ptr3DLocFinal.X, ptr3DLocInicial.Y, ptr3DLocFinal.Y, ptr3DLocInicial.Z, ptr3DLocFinal.Z));
            }
            sw.Flush();
            sw.Close();
        }
        #endregion TraluceF6-Localizações
        #endregion Texto XYZ

        #region Exemplos
        /// <summary>
        /// Element 1 of the labels array sets up the progress strings, and element 0 supplies the
        /// open-dialog columns. The chosen stack is split into eight outputs.
        /// </summary>
        public void SegmentacaoBit(AxisLabels3D[] vtszs3_DlgLeg00_JanExecucaoPadraoFim)
        {
            CriaLegsJan_strFormatadaExecucao(vtszs3_DlgLeg00_JanExecucaoPadraoFim[1]);
            string strNomeCompletoArquivoEntradaSGI = CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(vtszs3_DlgLeg00_JanExecucaoPadraoFim[0].STRColunas);
            AtualizaJanelaEFixaCursorEspera(strExecucao);
            string extension = Path.GetExtension(strNomeCompletoArquivoEntradaSGI);
            // The output names share the input path without its extension plus an underscore:
            // "D:\fan.sgi" gives "D:\fan_1.sgi" through "D:\fan_8.sgi".
            string strNomeArquivo = CStringWF.StrSubtracao(strNomeCompletoArquivoEntradaSGI, extension) + "_";
            CFantomaSGI cSGIEntrada = new CFantomaSGI(strNomeCompletoArquivoEntradaSGI);
            CFantomaSGI cSGISaida;
            for (int i = 0; i < 8; i++)
            {
                Text = string.Format(strFormatadaExecucao, (i + 1), 8);
                // SegmentacaoBit(i) is called for i from 0 to 7, and the result is written at once
                // under its 1-based name. Only one output stack is held at a time.
                cSGISaida = cSGIEntrada.SegmentacaoBit(i);
                cSGISaida.Nome = strNomeArquivo + (i + 1).ToString() + extension;
                cSGISaida.WriteSGI();
            }
            // The input stack is released only after all eight files have been written, and the
            // caption is restored from strPadrao/strFim.
            LiberaRestabelecePadraoFechaAplicativoWF(strPadrao, strFim, cSGIEntrada);
        }
        #region SegmentacaoLimiar (Chão do exemplo do livro Quantization ... )
        /// <summary>
        /// Finds a threshold so that the share of voxels equal to 255 after segmentation does not
        /// exceed the percentage read from the form. In 2D the search runs per slice and the
        /// thresholds are averaged. In 3D the whole stack is searched against a list of candidate
        /// thresholds, with a trimming fallback.
        /// </summary>
        public CFantomaSGI SegmentacaoLimiarSGI_Fclf(bool b3D, FormaCLF fclf, CFantomaSGI fanEntrada)
        {
            AtualizaJanelaEFixaCursorEspera(strExecucao);
            double dPercentual, dPercentualCorteProcurado = fclf.ToDouble();
            int iContagemVoxels, iLimiar;
            CFantomaSGI fanFiltrada;
            if (!b3D)
            {
                int iNVoxelsPorFatia = fanEntrada.NVoxelsPorFatia;
                double dPercentualMedio = 0;
                int iLimiarMedio = 0;
                fanFiltrada = new CFantomaSGI(fanEntrada.Size);
                for (int k = 0; k < fanEntrada.Fatias; k++)
                {
                    // Each slice is turned into a monochrome bitmap, and its threshold search
                    // starts again from 1.
                    CBitmap cBitmapSaida = fanEntrada.ToCBitmap(EnumVisualBMP.Monochromatic, k);
                    dPercentual = 100;
                    iLimiar = 1;
                    CBitmap cBitmapFiltrada = new CBitmap(cBitmapSaida.Size);
                    // Raises the threshold by one on each pass until the 255 share falls to the
                    // target or below. If the target is 100 or more, no pass runs and the blank
                    // bitmap created above is copied into the slice.
                    while (dPercentual > dPercentualCorteProcurado)
                    {
                        cBitmapFiltrada = cBitmapSaida.SegmentacaoLimiarBMP(iLimiar);
                        iContagemVoxels = cBitmapFiltrada.ContaCT(255);
                        dPercentual = CEstatistica.PercentualCorrespondenteAValor(iContagemVoxels, iNVoxelsPorFatia);
                        iLimiar++;
                    }
                    iLimiarMedio += iLimiar;
                    dPercentualMedio += dPercentual;
                    Text = string.Format("Resultado da imagem {0}: Limiar = {1}, Percentual = {2}% / {3}%", k + 1, iLimiar, dPercentual, dPercentualCorteProcurado);
                    // ToByte takes the column before the row, while the stack is indexed as
                    // [slice, row, column]. That is why j and i swap places here.
                    for (int i = 0; i < fanFiltrada.Linhas; i++)
                        for (int j = 0; j < fanFiltrada.Colunas; j++)
                            fanFiltrada[k, i, j] = cBitmapFiltrada.ToByte(j, i);
                }
                // Both averages divide by the slice count. The threshold average uses integer
                // division, so a sum of 257 over 10 slices shows as 25.
                Text = string.Format("A pilha SGI de imagens com limiar médio igual a {0}\ne percentual médio igual a {1}% foi criada.\nDeseja salvá-la?",
                    iLimiarMedio / fanFiltrada.Fatias, dPercentualMedio / fanFiltrada.Fatias);
            }
            else
            {
                int iNVoxels = fanEntrada.NVoxels;
                int iIndice = 0;
                // The X of each entry is tried as a threshold, in array order. Math.Max keeps each
                // candidate at least 1, so an X of 0 is tried as 1.
                System.Drawing.Point[] vtpIVLC = fanEntrada.ContaVoxels(false);
                do
                {
                    iLimiar = Math.Max(1, vtpIVLC[iIndice].X);
                    fanFiltrada = fanEntrada.SegmentacaoLimiarSGI(iLimiar);
                    iContagemVoxels = fanFiltrada.ContaCT(255);
                    dPercentual = CEstatistica.PercentualCorrespondenteAValor(iContagemVoxels, iNVoxels);
                    Text = string.Format("Resultado do {0}º ciclo: Limiar = {1}, Percentual = {2}% / {3}%", ++iIndice, iLimiar, dPercentual.ToString("F2"), dPercentualCorteProcurado);
                }
                while (dPercentual > dPercentualCorteProcurado && iIndice < vtpIVLC.Length);
                if (dPercentual > dPercentualCorteProcurado)
                {
                    // If every candidate leaves too many 255 voxels, ApagaAtePercentagem255 trims
                    // the last result down to the target. The percentage shown is then measured
                    // again from the trimmed stack.
                    fanFiltrada = fanFiltrada.ApagaAtePercentagem255(dPercentualCorteProcurado);
                    dPercentual = fanFiltrada.Percentual(255);
                }
                Text = string.Format("A pilha SGI de imagens com limiar igual a {0}\ne percentual igual a {1}% foi criada.", iLimiar, dPercentual.ToString("F2"));
            }
            return fanFiltrada;
        }
        #endregion SegmentacaoLimiar (Chão do exemplo do livro Quantization ... )
        public CFantomaSGI SementesMicroCT_Fclf(FormaCLF fclf, CFantomaSGI fanEntrada)
        {
            AtualizaJanelaEFixaCursorEspera(strExecucao);
            // The form's point packs three parameters: X is the seed percentage, Y the lowest
            // accepted tone and Z the highest. Y and Z are truncated to bytes, so 85.9 becomes 85.
            Point3D ptr3dEntrada = fclf.ToPoint3D();
            double dPercentualSementes = ptr3dEntrada.X;
            byte bLimiarMin = (byte)ptr3dEntrada.Y;
            byte bLimiarMax = (byte)ptr3dEntrada.Z;
            CFantomaSGI fanSementes = new CFantomaSGI(fanEntrada.Size);
            Random rd = RandomGenerator.randNativo;
            // The target seed count comes from the percentage of all voxels. iContadorWhile counts
            // random draws across both phases: phase one stops at 2 × NVoxels draws and phase two
            // at 4 × NVoxels in total. With 1000 voxels, the limits are 2000 and 4000 draws.
            int fat, lin, col, iContaVizinhosNaoNulos, iContadorWhile = 0, iValorProcurado = CEstatistica.ValorCorrespondenteAPercentual(dPercentualSementes, fanSementes.NVoxels), iContagem = 0, iContagemWhileMax = 4 * fanSementes.NVoxels;
            // Phase one places up to half of the target as isolated seeds. A draw is accepted only
            // if the input tone lies in [min, max] and EVoxelVizCompleta27 holds for it.
            while (iContagem < iValorProcurado /2)
            {
                byte bValadaFanEntrada;
                do
                {
                    fat = rd.Next(0, fanSementes.Linhas);
                    lin = rd.Next(0, fanSementes.Colunas);
                    col = rd.Next(0, fanSementes.Fatias);
                    iContadorWhile++;
                    bValadaFanEntrada = fanEntrada[col, fat, lin];
                }
                while (iContadorWhile < iContagemWhileMax / 2 && (bValadaFanEntrada < bLimiarMin || bValadaFanEntrada > bLimiarMax || !fanEntrada.EVoxelVizCompleta27(fat, lin, col)));
                // Leaving the inner loop with a failing draw means the draw limit was reached, so
                // phase one ends early.
                if (bValadaFanEntrada < bLimiarMin || bValadaFanEntrada > bLimiarMax || !fanEntrada.EVoxelVizCompleta27(fat, lin, col)) break;
                // Only empty voxels with no seeded neighbours get a seed, which keeps the
                // phase-one seeds apart. iContagem therefore counts distinct seeds.
                if (fanSementes[col, fat, lin] == 0)
                {
                    iContaVizinhosNaoNulos = fanSementes.ContaVizinhosNaoNulos27(fat, lin, col);
                    if (iContaVizinhosNaoNulos == 0)
                    {
                        fanSementes[col, fat, lin] = bValadaFanEntrada;
                        iContagem++;
                    }
                }
                if (iContadorWhile >= iContagemWhileMax / 2) break;
            }
            // Phase two fills the rest of the target. It uses the mode of the 3×3×3 neighbourhood
            // instead of the voxel's own tone, and places a seed only next to one or two existing
            // seeds, so it grows small clusters around the phase-one seeds.
            while (iContagem < iValorProcurado)
            {
                byte bModa;
                do
                {
                    fat = rd.Next(0, fanSementes.Linhas);
                    lin = rd.Next(0, fanSementes.Colunas);
                    col = rd.Next(0, fanSementes.Fatias);
                    iContadorWhile++;
                    bModa = fanEntrada.Moda(col, fat, lin, ConstantesRENVOTRA.ptr3dVizinhanca3x3x3);
                }
                while (iContadorWhile < iContagemWhileMax && (bModa < bLimiarMin || bModa > bLimiarMax));
                // A failing mode after the inner loop again means the shared draw limit was hit.
                // In that case the method returns fewer seeds than requested.
                if (bModa < bLimiarMin || bModa > bLimiarMax) break;
                if (fanSementes[col, fat, lin] == 0)
                {
                    iContaVizinhosNaoNulos = fanSementes.ContaVizinhosNaoNulos27(fat, lin, col);
                    if (iContaVizinhosNaoNulos > 0 && iContaVizinhosNaoNulos < 3)
                    {
                        fanSementes[col, fat, lin] = bModa;
                        iContagem++;
                    }
                }
                if (iContadorWhile >= iContagemWhileMax) break;
            }
            return fanSementes;
        }
        #region FormatoNomeArquivos
        /// <summary>
        /// Copies each input image to a new name built from the first file's folder, the text in
        /// fclf[0], the 1-based index and the first file's extension. The source files stay where
        /// they are.
        /// </summary>
        public void TrocaNomesArquivosBMP_Fclf(FormaCLF fclf, string[] strsNomesCompletosArquivosEntradaBMP)
        {
            AtualizaJanelaEFixaCursorEspera(strExecucao);
            int iLength = strsNomesCompletosArquivosEntradaBMP.Length;
            // StrDnMax(iLength) gives the integer format for the index, so the new names are built
            // from the number of files selected.
            string strFormatarInteiro = CStringMistas.StrDnMax(iLength);
            string strNomeArquivoMenosExtensao = CStringWF.ObtemNomeCompletoPastaComBarrasEExtensaoComPonto(strsNomesCompletosArquivosEntradaBMP[0], out string strExtensaoNomeBMP);
            string strNomeCompletoArquivoSaidaBMP = strNomeArquivoMenosExtensao + fclf[0];
            string strNovoNomeArquivoSaidaBMP;
            System.Drawing.Image image;
            for (int i = 0; i < iLength; i++)
            {
                strNovoNomeArquivoSaidaBMP = strNomeCompletoArquivoSaidaBMP + (i + 1).ToString(strFormatarInteiro) + strExtensaoNomeBMP;
                // Image.Save with only a path re-encodes the bitmap instead of copying its bytes,
                // and every output takes the first file's extension.
                image = System.Drawing.Image.FromFile(strsNomesCompletosArquivosEntradaBMP[i], true);
                image.Save(strNovoNomeArquivoSaidaBMP);
                // The image is released before the next iteration. Image.FromFile keeps its source
                // file locked until the image is disposed.
                CBitmap.LiberaEAnula(image);
            }
        }
        public void TrocaNomesArquivosTXT(string[] strsNomesCompletosArquivosEntradaTXT, string strNomeCompletoArquivoEntradaTXT)
        {
            AtualizaJanelaEFixaCursorEspera(strExecucao);
            #region 1ª Parte: Cria Variáveis...
            // The outputs go to a new "EnergyContinuousSpectra" folder derived from the reference
            // file. That file's extension is returned through the out argument and reused for
            // every output.
            string strNomeArquivoMenosExtensao = CStringWF.ObtemNomeCompletoNovaPastaComBarrasEExtensaoComPonto(strNomeCompletoArquivoEntradaTXT, "EnergyContinuousSpectra", out string strExtensaoNomeTXT);
            string[] vts = CStringMistas.Split(CStringMistas.cPonto, Path.GetFileNameWithoutExtension(strNomeCompletoArquivoEntradaTXT));
            int iStartIndex = 0;
            int iLength = 9;
            // The base is the first 9 characters of the reference name's first split piece, so
            // that piece needs at least 9 characters: "Spectrum_A1" gives "Spectrum_". The widths
            // 2, 3, 2 and 4 only pad, because all spaces are removed later.
            string strFormatadaBase = vts[0].Substring(iStartIndex, iLength) + "{0,2}{1,3}{2,2}{3,4}" + strExtensaoNomeTXT;
            char[] vtcSeparadoresKeV = new char[] { CStringMistas.cVirgula, CStringMistas.cPonto };
            string strNomeCortado, strEmissao, strForcaCorrente, strInformacoes, strNovoNomeArquivo, strkeV;
            #endregion 1ª Parte: Cria Variáveis...
            #region 2ª Parte: Monta e Testa cada nome e Troca no final de tudo!
            for (int i = 0; i < strsNomesCompletosArquivosEntradaTXT.Length; i++)
            {
                strInformacoes = Path.GetFileNameWithoutExtension(strsNomesCompletosArquivosEntradaTXT[i]);
                // Each input name must split into at least three comma pieces. The second piece
                // must have at least three characters, because its first three are taken as the
                // emission.
                vts = CStringMistas.Split(CStringMistas.cVirgula, strInformacoes);
                strNomeCortado = vts[0];
                strEmissao = CStringMistas.StrComApenasUmEspaco(vts[1].Substring(0, 3));
                strInformacoes = vts[2];
                vts = CStringMistas.Split(CStringMistas.cEspacoBranco, strInformacoes);
                // The third piece may list the energy before or after the current. If its first
                // word is a number, that word is the energy and the last word is the current.
                // Otherwise the first word is the current and the second is the energy.
                if (CConverteWF.ENumeroReal(vts[0]))
                {
                    strkeV = CConverteMistas.ToDouble(vts[0]).ToString(CStringMistas.StrFn(3));
                    strForcaCorrente = vts[vts.Length - 1];
                }
                else
                {
                    strForcaCorrente = vts[0];
                    strkeV = CConverteMistas.ToDouble(vts[1]).ToString(CStringMistas.StrFn(3));
                }
                // Commas and dots are stripped from the formatted energy, so the decimal separator
                // disappears whatever the culture.
                strkeV = CStringMistas.RemoveChars(strkeV, vtcSeparadoresKeV);
                strNovoNomeArquivo = strNomeArquivoMenosExtensao + string.Format(strFormatadaBase, strNomeCortado, strEmissao.ToString_Dn(CStringMistas.StrDn(3)), strForcaCorrente, strkeV);
                strNovoNomeArquivo = CStringMistas.RemoveChars(strNovoNomeArquivo, new char[] { CStringMistas.cEspacoBranco });
                // Nothing is renamed in place. Each file is copied to its new name, and the
                // original stays.
                TrocaNomeESalvaTXTEmTXT(strsNomesCompletosArquivosEntradaTXT[i], strNovoNomeArquivo);
            }
            #endregion 2ª Parte: Monta e Testa cada nome e Troca no final de tudo!
        }
        public void TrocaNomeESalvaTXTEmTXT(string strNomeCompletoArquivoEntradaTXT, string strNomeCompletoArquivoSaidaTXT)
        {
            // Copies the text line by line, so line breaks are rewritten by the writer and the
            // copy always ends with one. The source file is left untouched.
            StreamReader sr = CListString.CriaLeitorArquivoTexto(strNomeCompletoArquivoEntradaTXT);
            StreamWriter sw = CListString.CriaEscritorArquivoTexto(strNomeCompletoArquivoSaidaTXT);
            while (!sr.EndOfStream)
                sw.WriteLine(sr.ReadLine());
            sr.Close();
            sw.Flush();
            sw.Close();
        }
        #endregion FormatoNomeArquivos
        #endregion Exemplos
        #region Troca
        public CFantomaSGI Troca_Crb(ColecaoRadioButton crb, CFantomaSGI fanEntrada)
        {
            CFantomaSGI fanSaida = null;
            // The index of the selected radio button picks the operation. Values from 0 to 9 are
            // handled, and any other value throws.
            int iIndice = crb.tagRadioButton;
            if (iIndice == 0)//Extrema concentração (frequência de cor);
            {
                fanSaida = fanEntrada.Clone();
                // Slice 0 sets the reference: it records whether the count of entry 0 exceeds that
                // of entry 1.
                System.Windows.Point[] vtpIVLC = fanSaida.ContaVoxels(false, 0);
                bool bTonalidadePadraoFatiaZero = vtpIVLC[0].Y > vtpIVLC[1].Y;//Emissor abaixo do fundo...
                bool bTonalidadeGenericaKesimaFatia;
                int iCorAtual;
                for (int k = 1; k < fanSaida.Fatias; k++)
                {
                    vtpIVLC = fanSaida.ContaVoxels(false, k);
                    bTonalidadeGenericaKesimaFatia = vtpIVLC[0].Y > vtpIVLC[1].Y;
                    // In every later slice where that relation is reversed, each voxel equal to
                    // entry 0's tone is set to entry 1's tone, and every other voxel is set to
                    // entry 0's tone.
                    if (bTonalidadePadraoFatiaZero != bTonalidadeGenericaKesimaFatia)
                        for (int i = 0; i < fanSaida.Linhas; i++)
                            for (int j = 0; j < fanSaida.Colunas; j++)
                            {
                                iCorAtual = fanSaida.VoxelAtual(k, i, j);
                                if (fanSaida[iCorAtual] == vtpIVLC[0].X) fanSaida[iCorAtual] = (byte)vtpIVLC[1].X;
                                else fanSaida[iCorAtual] = (byte)vtpIVLC[0].X;
                            }
                }
            }
            else if (iIndice == 1)//Cilindro não vazio=>Ocos o ID máximo e guarda a granulosidade (cilindro, agora, pode ser heterogêneo!)...
            {
                // The defaults fill the spreadsheet shown to the user: old and new ids, a start
                // location, and dimensions in columns, rows and slices.
                ArrayList al = CConverteWF.ToArrayList(new string[,]{{"IDs (Velho, Novo, -)","0","3","-"},
                    {"Localização (Coluna, Linha, Fatia)","207","120","382"},{"Dimensões (Nº de Colunas, Linhas, Fatias)","14","35","20"}});
                Planilha plh = new Planilha(Icon, al, new AxisLabels3D(Text), new string[]{"","","",""}, new int[] { 40, 20, 20, 20 });
                try
                {
                    plh.ShowDialog();
                    // Without confirmation the method returns null. The finally block still
                    // releases the spreadsheet.
                    if (plh.bCalcular)
                        fanSaida = fanEntrada.Troca(plh.listaSaida);
                    else
                        return null;
                }
                finally
                {
                    LiberaEAnula(plh);
                }
            }
            else if (iIndice == 2 || iIndice == 4)//Tudo menor que que um limiar...
            {
                // Operations 2 and 4 read three ids from the form (old, new and reference, with
                // defaults 85, 255 and 0). strsNomesOperacoesTroca[iIndice] supplies the
                // operation's name.
                FormaCLF fclf = new FormaCLF(Icon, new AxisLabels3D[] { new AxisLabels3D("",Text), new AxisLabels3D("ID Velho:","ID Novo:","ID Referência:"), new AxisLabels3D("85","255","0") });
                fclf.ShowDialog();
                // If the form is not confirmed, fanSaida stays null and is returned as null, so
                // callers must check for it.
                if (fclf.bCalcular)
                    fanSaida = fanEntrada.TrocaRadioButton(iIndice, CPoint3DCollection.ToPoint3D(fclf), CBitmap.strsNomesOperacoesTroca[iIndice]);
                LiberaEAnula(fclf);
            }
            else if (iIndice == 3 || iIndice == 5)//Trocar IDs por outro fixo e guarda a granulosidade (JanFormCLFTXT6Linhas3Colunas)...
            {
                // Operations 3 and 5 read two rows, old/new and two reference ids, which ToPoint4D
                // packs into one point.
                Planilha plh = new Planilha(Icon, new string[,] { { "IDs (Velho, Novo)", "255", "170" }, { "IDs (Referência1, Referência2)", "85", "170" } }, new AxisLabels3D(Text), new string[] { "", "", "" }, new int[] { 40, 30, 30 });
                plh.ShowDialog();
                if (plh.bCalcular)
                    fanSaida = fanEntrada.TrocaRadioButton(iIndice, CConverteWPF.ToPoint4D(plh.listaSaida, 2, 3), CBitmap.strsNomesOperacoesTroca[iIndice]);
                LiberaEAnula(plh);
            }
            else if (iIndice == 6 || iIndice == 7)
            {
                // Operations 6 and 7 take two old ids, a new id and a reference id, and pass them
                // to TrocaDoisIdsRadioButton.
                Planilha plh = new Planilha(Icon, new string[,] { { "IDs (Velho 1, Velho 2)", "85", "170" }, { "IDs (Novo, Referência)", "255", "0" } }, new AxisLabels3D(Text), new string[] { "", "", "" }, new int[] { 40, 30, 30 });
                plh.ShowDialog();
                if (plh.bCalcular)
                    fanSaida = fanEntrada.TrocaDoisIdsRadioButton(iIndice, CConverteWPF.ToPoint4D(plh.listaSaida, 2, 3), CBitmap.strsNomesOperacoesTroca[iIndice]);
                LiberaEAnula(plh);
            }
            else if (iIndice == 8 || iIndice == 9)//Esfera => nunca foi usado...
            {
                // Operations 8 and 9 use the same form as 2 and 4, with the defaults 255, 170 and
                // 85.
                FormaCLF fclf = new FormaCLF(Icon, new AxisLabels3D[] { new AxisLabels3D("",Text), new AxisLabels3D("ID Velho:","ID Novo:","ID Referência:"), new AxisLabels3D("255","170","85") });
                fclf.ShowDialog();
                if (fclf.bCalcular)
                    fanSaida = fanEntrada.TrocaRadioButton(iIndice, CPoint3DCollection.ToPoint3D(fclf), CBitmap.strsNomesOperacoesTroca[iIndice]);
                LiberaEAnula(fclf);
            }
            else
                throw new Exception("Marque um botão de rádio!!!");
            return fanSaida;
        }
        public CFantomaSGI TrocaCilindro_Plh(Planilha plh, CFantomaSGI fanEntrada)
        {
            AtualizaJanelaEFixaCursorEspera(strExecucao);
            char cSeparador = CStringMistas.cEspacoBranco;
            // The spreadsheet rows are parsed into 4D points split on spaces, and at least four
            // rows are read. Rows 0 and 1 define the enclosing volume, row 2 the ids, and row 3
            // the cylinder size plus, in W, the averaging parameter.
            CListPoint4D listPtr4D = CListPoint4D.ToCListPoint4D(plh.listaSaida, 2, cSeparador);
            VolumeOfInterest morfEsferaLimite = fanEntrada.ObtemVolumeMaximo(listPtr4D[0], listPtr4D[1], out Point3D ptr3dCentro, out double extensaoVolEnv, out Point3D ptr3dCentroMorfologia, out double extensaoMorfologia);
            Point3D ptr3dSubstituicao = CPoint3DCollection.ToPoint3D(listPtr4D[2], 0, 1, 2);
            // b1 is the replacement id, and b2..b3 is the tone range to replace. The mean cut uses
            // integer division: 85 and 170 give 127.
            byte b1 = (byte)ptr3dSubstituicao.X, b2 = (byte)ptr3dSubstituicao.Y, b3 = (byte)ptr3dSubstituicao.Z, bMediaIdsEsperados = (byte)((b2 + b3) / 2);
            Point3D ptr3dCilindro = CPoint3DCollection.ToPoint3D(listPtr4D[3], 0, 1, 2);
            Size3D szi3dCilindro = new Size3D(ptr3dCilindro.X, ptr3dCilindro.Y, ptr3dCilindro.Z);
            int iMedia = (int)listPtr4D[3].W;
            // The output starts as a new stack of the input's size. Voxels outside the bounding
            // box or outside the per-slice circle keep their initial value.
            CFantomaSGI fanSaida = new CFantomaSGI(fanEntrada.Size), fanMedia = fanEntrada.Media(iMedia, szi3dCilindro, morfEsferaLimite);
            double dDistancia;
            System.Windows.Point pt;
            for (int f = morfEsferaLimite.Fmin; f < morfEsferaLimite.FmaxExclusivo; f++)
                for (int i = morfEsferaLimite.Lmin; i < morfEsferaLimite.LmaxExclusivo; i++)
                    for (int j = morfEsferaLimite.Cmin; j < morfEsferaLimite.CmaxExclusivo; j++)
                    {
                        // The column is used as x and the row as y, so the distance is measured in
                        // the slice plane.
                        pt = new System.Windows.Point(j, i);
                        // The centre and radius depend only on the slice f, and they are
                        // recomputed for every voxel of that slice.
                        fanEntrada.ObtemCentroERaioAtuais(ptr3dCentro, extensaoVolEnv, ptr3dCentroMorfologia, extensaoMorfologia, f, out System.Windows.Point centroAtual, out double extensaoAtual);
                        dDistancia = CMatematica.DistanciaEntreDoisPontos(pt, centroAtual);
                        if (dDistancia <= extensaoAtual)
                        {
                            fanSaida[f, i, j] = fanEntrada[f, i, j];
                            // Inside the circle the input tone is copied and then replaced by b1
                            // when it lies in [b2, b3] or when the local mean is at or below the
                            // mean cut.
                            if ((fanEntrada[f, i, j] >= b2 && fanEntrada[f, i, j] <= b3) || fanMedia[f, i, j] <= bMediaIdsEsperados) fanSaida[f, i, j] = b1;
                        }
                    }
            return fanSaida;
        }
        #endregion Troca

    }
}
