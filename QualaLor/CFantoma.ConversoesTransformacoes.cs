/*
 * Converts volumes of bytes (fantomas, indexed by slice, row and column) to and from other
 * sources, and transforms their values. The sources are ASCII STL triangle lists, bitmap stacks,
 * image files, object arrays, RGB and binary volumes. The transforms cover grey-level mappings
 * (negative, linear stretch, log, power, three-segment linear), slice deletion, reorientation and
 * label relabelling driven by neighbourhoods or bounding boxes. Form-facing overloads read their
 * parameters from a FormaCLF, ColecaoRadioButton or Planilha and forward to a private or public
 * worker overload. Most workers allocate a new output and never write into their input fantoma;
 * several catch exceptions, show them in a MessageBox and return null or a partial result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows;
using System.Windows.Media.Media3D;

using System.IO;

using Point = System.Windows.Point;

namespace QualaLor
{
    public partial class CFantoma
    {
        #region RÓTULOS::
        #region ROTULOS_Fantoma_Para_Fantoma::

        /// <summary>
        /// Marks, in a volume sized by the form's three values, each voxel that holds the
        /// barycentre of an STL facet. Facets are found by scanning lines for "vertex". Each
        /// facet's barycentre is mapped into slice, row and column indices using the model's
        /// min/max extents. The marked volume is passed through FantomaInvertido before it is
        /// returned.
        /// </summary>
        public static CFantoma ToCFantoma_STL(FormaCLF fclf, List<string> listaSTLEntrada)
        {
            // The X, Y and Z of this point act both as volume dimensions and as the upper ends of
            // the index mappings below, so they must be positive whole numbers.
            Point3D ptr3dIdEntrada = fclf.ToPoint3D();
            CFantoma fanS = new CFantoma(ptr3dIdEntrada, (byte)0);
            // Procedimentos preliminares obrigatórios ...
            var inicio = "vertex";
            var sep = CString.cEspacoBranco;
            // Min/max over all "vertex" lines: element 0 holds the minimum X, Y and Z, and element
            // 1 holds the maxima. These set the input side of each coordinate-to-index mapping.
            var vetMinMax = CEstatistica.ptMinMax3D(inicio, sep, listaSTLEntrada);
            // Each min point pairs a coordinate minimum with index 0, and the matching max point
            // pairs the maximum with the dimension size. Columns follow X, rows follow Y and
            // slices follow Z.
            var xMin = new Point(vetMinMax[0].X, 0);
            var yMin = new Point(vetMinMax[0].Y, 0);
            var zMin = new Point(vetMinMax[0].Z, 0);
            var xMax = new Point(vetMinMax[1].X, ptr3dIdEntrada.X);
            var yMax = new Point(vetMinMax[1].Y, ptr3dIdEntrada.Y);
            var zMax = new Point(vetMinMax[1].Z, ptr3dIdEntrada.Z);
            Point3D ptA = new Point3D(0, 0, 0);
            Point3D ptBariCur = new Point3D(0, 0, 0);
            Point3D ptBariN;
            Point3D[] vtpt3dFacet = new Point3D[3];
            int i = 0;
            int linha, coluna, fatia, iVertex;
            // Clamp limits are dimension minus one. The names are crossed against the axes they
            // clamp: iMaxY bounds columns (X extent), iMaxZ bounds rows (Y extent) and iMaxX
            // bounds slices (Z extent).
            int iMaxY = (int)(ptr3dIdEntrada.X - 1);
            int iMaxZ = (int)(ptr3dIdEntrada.Y - 1);
            int iMaxX = (int)(ptr3dIdEntrada.Z - 1);
            while (i < listaSTLEntrada.Count)
            {
                // Collapsing runs of spaces to one space keeps the Split below producing "vertex",
                // x, y, z as separate tokens.
                var lineS = CString.StrComApenasUmEspaco(listaSTLEntrada[i]);
                if (lineS.Contains(inicio))
                {
                    // Once a "vertex" line is found, it and the next two lines are read as the
                    // three corners of one facet, whatever those lines contain.
                    iVertex = 0;// ponteiro de vértices
                    do
                    {
                        // salva ptCur nos casos em que ele está sendo alocado pela 1a vez em ptA 
                        if (!(double.IsNaN(ptA.X) || double.IsNaN(ptA.Y) || double.IsNaN(ptA.Z))) ptBariCur = ptA;
                        // Atribui a ptCur as coordenadas de {x,y,z} conforme as linhas '{x,y,z}' com x, y e z virão conforme as cláusulas abaixo
                        var listaS = lineS.Split(sep);
                        // Token 0 is the keyword itself. Four or more tokens give a full point,
                        // three tokens reuse the previous Z, two reuse Y and Z, and one token
                        // leaves ptA unchanged.
                        if (listaS.Length >= 4) ptA = new Point3D(CConverte.ToDouble(listaS[1]), CConverte.ToDouble(listaS[2]), CConverte.ToDouble(listaS[3]));
                        else if (listaS.Length >= 3) ptA = new Point3D(CConverte.ToDouble(listaS[1]), CConverte.ToDouble(listaS[2]), ptBariCur.Z);
                        else if (listaS.Length >= 2) ptA = new Point3D(CConverte.ToDouble(listaS[1]), ptBariCur.Y, ptBariCur.Z);
                        vtpt3dFacet[iVertex++] = ptA;
                        // Advancing here means that, after the third vertex, i already points past
                        // the facet. The outer increment at the end of the while body then also
                        // steps over the line that follows the third vertex.
                        i++;
                        if (i < listaSTLEntrada.Count) lineS = CString.StrComApenasUmEspaco(listaSTLEntrada[i]);
                        else break;
                    } while (iVertex < vtpt3dFacet.Length);

                    // A NaN in any barycentre coordinate skips the facet entirely, so it marks no
                    // voxel.
                    ptBariN = CMatematica.BaricentroTriangulo(vtpt3dFacet);
                    if (!(double.IsNaN(ptBariN.X) || double.IsNaN(ptBariN.Y) || double.IsNaN(ptBariN.Z)))
                    {
                        // Adding 0.5 before the int cast rounds non-negative values to the nearest
                        // index (19.6 becomes 20.1 and then 20). A slightly negative value such as
                        // -0.3 truncates to 0, and the clamps catch anything outside
                        // 0..dimension-1.
                        linha = (int)(CMatematica.InterpolacaoLinear(ptBariN.Y, yMin, yMax) + 0.5f);
                        if (linha < 0) linha = 0; if (linha > iMaxZ) linha = iMaxZ;

                        coluna = (int)(CMatematica.InterpolacaoLinear(ptBariN.X, xMin, xMax) + 0.5f);
                        if (coluna < 0) coluna = 0; if (coluna > iMaxY) coluna = iMaxY;

                        fatia = (int)(CMatematica.InterpolacaoLinear(ptBariN.Z, zMin, zMax) + 0.5f);
                        if (fatia < 0) fatia = 0; if (fatia > iMaxX) fatia = iMaxX;


                        // Only empty voxels are set to 128. Several facets landing in the same
                        // voxel leave one mark, and a voxel that already holds a non-zero value is
                        // never overwritten.
                        if (fanS[fatia, linha, coluna] == 0) fanS[fatia, linha, coluna] = 128;
                    }
                }
                i++;
            }
            return FantomaInvertido(fanS);
        }
        #endregion

        #region ROTULOS_Sliced_Para_Fantoma::
        /// <summary>
        /// Builds a volume with one slice per bitmap. Slice height and width come from the first
        /// bitmap, so the list must not be empty. Adiciona writes each bitmap into the slice with
        /// its list index.
        /// </summary>
        public static CFantoma ToCFantoma(List<Bitmap> listaBitmapEntrada)
        {
            CFantoma fan = new CFantoma(listaBitmapEntrada.Count, listaBitmapEntrada[0].Height, listaBitmapEntrada[0].Width);
            for (int i = 0; i < listaBitmapEntrada.Count; i++) Adiciona((uint)i, listaBitmapEntrada[i], fan);
            return fan;
        }

        public static CFantoma ToCFantoma(FormaCLF fclf, string[] strsNomesArquivosImagensEntrada)
        {
            Point3D ptr3dIdFundoSzrSaida = fclf.ToPoint3D();
            return ToCFantoma(ptr3dIdFundoSzrSaida, strsNomesArquivosImagensEntrada);
        }

        /// <summary>
        /// Loads every file whose name contains the extension of the first name into successive
        /// slices of a volume. The slice size comes from the point's Y (width) and Z (height), and
        /// the slice count comes from StrContaArquivos.
        /// </summary>
        private static CFantoma ToCFantoma(Point3D ptr3dIdFundoSzrSaida, string[] strsNomesArquivosImagensEntrada)
        {
            System.Drawing.Size szEntradaOrigem = new System.Drawing.Size((int)ptr3dIdFundoSzrSaida.Y, (int)ptr3dIdFundoSzrSaida.Z);
            Bitmap bmpCur, bmpConvertido;
            // The first file's extension acts as the filter for all others. A name without that
            // text is skipped and consumes no slice.
            string strFiltro = Path.GetExtension(strsNomesArquivosImagensEntrada[0]);
            int nArquivos = CString.StrContaArquivos(strsNomesArquivosImagensEntrada, strFiltro);
            CFantoma fanSaida = new CFantoma(nArquivos, szEntradaOrigem.Height, szEntradaOrigem.Width);
            int nFatias = 0;
            for (int n = 0; n < strsNomesArquivosImagensEntrada.Length; n++)
                if (strsNomesArquivosImagensEntrada[n].Contains(strFiltro))
                {
                    bmpCur = CPID.ToBitmap(strsNomesArquivosImagensEntrada[n]);

                    // Bitmaps already at the target size are copied as they are. Any other size
                    // goes through AjustaCortandoOuReamostrando with the same three-value point so
                    // that it fits the slice.
                    bmpConvertido = szEntradaOrigem == bmpCur.Size ? CPID.Copia(bmpCur) :
                                                                   CPID.AjustaCortandoOuReamostrando(ptr3dIdFundoSzrSaida, bmpCur);
                    // GetPixel takes (x, y), so column j is passed first and row i second.
                    for (int i = 0; i < fanSaida.Linhas; i++)
                        for (int j = 0; j < fanSaida.Colunas; j++)
                        {
                            // The exception fires only when more names match the filter than
                            // slices were allocated. nFatias then reaches Fatias before the pixel
                            // loop starts.
                            if (nFatias < fanSaida.Fatias) fanSaida[nFatias, i, j] = CConverte.ToByte(bmpConvertido.GetPixel(j, i));
                            else throw new Exception(string.Format("A imagem selecionada na posição {0} não tem dimensões iguais as outras!!!", n + 1));
                        }
                    nFatias++;
                }
            return fanSaida;
        }
        #endregion
        #endregion


        #region CONVERSÕES::
        #region CONVERSÕES_fantoma_para_fantoma_:
        /// <summary>
        /// Rescales an object array linearly into bytes, with the minimum mapped to 0 and the
        /// maximum to 255. The array must have exactly one element per voxel of the requested size.
        /// Each element is parsed from its ToString text.
        /// </summary>
        public static CFantoma ToCFantoma(Object[] vtObjectEntrada, Szi3D sizei3dCLF)
        {
            CFantoma fanSaida = new CFantoma(sizei3dCLF);
            if (vtObjectEntrada.Length != fanSaida.NVoxels)
                throw new Exception("O vetor de entrada deve ter o mesmo nº de elementos do fantoma!!!");

            Point ptr2dMinMax = CEstatistica.Ptr2dMinMax_Obj(vtObjectEntrada);
            // A constant array has min equal to max. That would make dif zero, so it is rejected
            // with DivideByZeroException instead of producing a division by zero.
            if (ptr2dMinMax.X != ptr2dMinMax.Y)
            {
                double dif = ptr2dMinMax.Y - ptr2dMinMax.X;
                double dCur;
                for (uint i = 0; i < fanSaida.NVoxels; i++)
                {
                    dCur = CConverte.GetValue<double>(vtObjectEntrada[i].ToString());
                    // The cast truncates. With min 10 and max 60, a value of 35 gives 25 × 255 /
                    // 50 = 127.5, stored as 127; the maximum itself gives exactly 255.
                    fanSaida[i] = (byte)((dCur - ptr2dMinMax.X) * (double)byte.MaxValue / dif);
                }
            }
            else throw new System.DivideByZeroException("Denominador nulo na conversão de byte[] vt para fantoma");
            return fanSaida;
        }


        // Método usado para transformar o formato das projeções do xy original para yz ou para xz
        public static CFantoma ToCFantoma_TrocaOrientacoes(bool bCoronal, CFantoma fanEntradaTransversal)//cria fantoma de saída com as dims trocadas:
        {
            // For an input of 10 slices, 20 rows and 30 columns, the coronal output has 20 slices,
            // 10 rows and 30 columns. The other branch gives 30 slices, 10 rows and 20 columns.
            var sizei3dFanSaida = new Szi3D();
            if (bCoronal)
            {
                sizei3dFanSaida.Linhas = (int)fanEntradaTransversal.Fatias;
                sizei3dFanSaida.Colunas = (int)fanEntradaTransversal.Colunas;
                sizei3dFanSaida.Fatias = (int)fanEntradaTransversal.Linhas;
            }
            else
            {
                sizei3dFanSaida.Linhas = (int)fanEntradaTransversal.Fatias;
                sizei3dFanSaida.Colunas = (int)fanEntradaTransversal.Linhas;
                sizei3dFanSaida.Fatias = (int)fanEntradaTransversal.Colunas;
            }
            var fanSaida = new CFantoma(sizei3dFanSaida);
            uint nVxS, nVxEntrada;
            // The loops run over the output. Output voxel (n, i, j) reads input (i, n, j) in the
            // coronal case and (i, j, n) otherwise, so every index stays inside the input's
            // swapped dimension.
            for (uint n = 0; n < fanSaida.Fatias; n++)
                for (uint i = 0; i < fanSaida.Linhas; i++)
                    for (uint j = 0; j < fanSaida.Colunas; j++)
                    {
                        nVxS = fanSaida.VoxelAtual(n, i, j);
                        if (bCoronal) nVxEntrada = fanEntradaTransversal.VoxelAtual(i, n, j);
                        else nVxEntrada = fanEntradaTransversal.VoxelAtual(i, j, n);

                        //Atribuição 1D
                        fanSaida[nVxS] = fanEntradaTransversal[nVxEntrada];
                    }

            return fanSaida;
        }

        /// <summary>
        /// Reorients a transversal volume into sagittal or coronal order, voxel by voxel, through
        /// linear voxel indices. Any other projection type throws inside the try. The message is
        /// shown, and the freshly allocated output is returned with no input voxels copied.
        /// </summary>
        public static CFantoma ToCFantoma(EnumTipoProjecao enumTipoDeProjecao, CFantoma fanEntradaXY)
        {
            CFantoma fanS = null;
            // The constructor takes slices, rows, columns. The sagittal output therefore has
            // in.Linhas slices, in.Colunas rows and in.Fatias columns, while the coronal output
            // keeps the input's size.
            if (enumTipoDeProjecao == EnumTipoProjecao.SagitalYZ) fanS = new CFantoma(fanEntradaXY.Linhas, fanEntradaXY.Colunas, fanEntradaXY.Fatias);
            else
                fanS = new CFantoma(fanEntradaXY.Size);
            try
            {
                uint nVx_entrada, nVx_saida;
                for (uint n = 0; n < fanS.Fatias; n++)
                {
                    for (uint i = 0; i < fanS.Linhas; i++)
                    {
                        for (uint j = 0; j < fanS.Colunas; j++)
                        {
                            // Sagittal output (n, i, j) reads input slice j, row n, column i.
                            // Coronal output (n, i, j) reads input slice i, row n, column j.
                            if (enumTipoDeProjecao == EnumTipoProjecao.SagitalYZ) nVx_entrada = fanEntradaXY.VoxelAtual(j, n, i);
                            else if (enumTipoDeProjecao == EnumTipoProjecao.CoronalXZ) nVx_entrada = fanEntradaXY.VoxelAtual(i, n, j);
                            else throw new ArgumentException("Conversões válidas: 1 = transversal para sagital (YZ)\n2 = transversal para coronal (XZ)");
                            nVx_saida = fanS.VoxelAtual(n, i, j);
                            fanS[nVx_saida] = fanEntradaXY[nVx_entrada];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
            return fanS;
        }

        /// <summary>
        /// Round-trips every slice through a bitmap rendered in the chosen visual mode and writes
        /// it back into a new volume of the same size. The voxel values therefore become whatever
        /// that rendering and Adiciona produce.
        /// </summary>
        public static CFantoma ToCFantoma(EnumVisualBMP enumVisual, CFantoma fanEntrada)
        {
            CFantoma fanS = new CFantoma(fanEntrada.Size);
            Bitmap bmpSaida;
            for (uint n = 0; n < fanEntrada.Fatias; n++)
            {
                bmpSaida = CPID.ToBitmap(enumVisual, (int)n, fanEntrada);
                Adiciona(n, bmpSaida, fanS);
            }
            return fanS;
        }

        public static CFantoma ToCFantoma(EnumVisualBMP enumVisual, double anguloRotacaoBMP, CFantoma fanEntrada)
        {
            CFantoma fanS = null;
            // Only an angle of exactly zero takes the unrotated path. Any other value, however
            // small, rotates every slice bitmap and builds the volume from the list through the
            // List<Bitmap> constructor.
            if (anguloRotacaoBMP == 0) fanS = ToCFantoma(enumVisual, fanEntrada);
            else
            {
                List<Bitmap> listaBitmapeRotacionada = new List<Bitmap>();
                Bitmap bmpSaida;
                for (int n = 0; n < fanEntrada.Fatias; n++)
                {
                    bmpSaida = CPID.ToBitmap(enumVisual, n, fanEntrada);
                    listaBitmapeRotacionada.Add(CPID.Rotacao(anguloRotacaoBMP, bmpSaida));
                }
                fanS = new CFantoma(listaBitmapeRotacionada);
            }
            return fanS;
        }
        #endregion

        #region CONVERSÕES_fantoma_para_Matriz::
        /// <summary>
        /// Converts each RGB voxel to one byte with CConverte.ToByte, keeping the volume's size.
        /// Voxels are addressed by their linear index.
        /// </summary>
        public static CFantoma ToCFantoma(CFantomaRGB fanrgbEntrada)
        {
            CFantoma fanSaida = new CFantoma(fanrgbEntrada.Size);
            for (int i = 0; i < fanrgbEntrada.NVoxels; i++)
                fanSaida[i] = CConverte.ToByte(fanrgbEntrada[i]);
            return fanSaida;
        }

        /// <summary>
        /// Maps a binary volume to two labels: true voxels get idVerdadeiro and false voxels get
        /// idFalso. The name is copied only when it is non-empty, so an empty name leaves the new
        /// volume's default name.
        /// </summary>
        public static CFantoma ToCFantoma(byte idVerdadeiro, byte idFalso, CFantomaBin fanbit)
        {
            CFantoma fanSaida = new CFantoma(fanbit.Size);
            for (int i = 0; i < fanSaida.NVoxels; i++)
                fanSaida[i] = fanbit[i] ? idVerdadeiro : idFalso;
            if (!string.IsNullOrEmpty(fanbit.Nome)) fanSaida.Nome = fanbit.Nome;
            return fanSaida;
        }
        #endregion

        #region CONVERSÕES_fantomarbg_para_fantoma_hsv::
        /// <summary>
        /// Splits an RGB volume into three byte volumes of the same size. Element 0 holds R,
        /// element 1 holds G and element 2 holds B.
        /// </summary>
        public static CFantoma[] ToArray1DCFantoma(CFantomaRGB fanrgbEntrada)
        {
            CFantoma[] fanarrSaida = new CFantoma[3];
            for (int i = 0; i < fanarrSaida.Length; i++) fanarrSaida[i] = new CFantoma(fanrgbEntrada.Size);
            CRGB rgb;
            for (int i = 0; i < fanrgbEntrada.NVoxels; i++)
            {
                rgb = fanrgbEntrada[i];
                fanarrSaida[0][i] = rgb.R;
                fanarrSaida[1][i] = rgb.G;
                fanarrSaida[2][i] = rgb.B;
            }
            return fanarrSaida;
        }

        /// <summary>
        /// Splits an RGB volume into three byte volumes from CRGB.ToArray1DByte_HSI. Output k takes
        /// byte k of the returned array, which must therefore hold at least three bytes per voxel.
        /// </summary>
        public static CFantoma[] ToCFantoma_PilhasDeComponentesHSI(CFantomaRGB fanrgbEntrada)
        {
            CFantoma[] fanarrSaida = new CFantoma[3];
            for (int i = 0; i < fanarrSaida.Length; i++) fanarrSaida[i] = new CFantoma(fanrgbEntrada.Size);
            byte[] vtbHSV;
            for (int n = 0; n < fanrgbEntrada.Fatias; n++)
                for (int i = 0; i < fanrgbEntrada.Linhas; i++)
                    for (int j = 0; j < fanrgbEntrada.Colunas; j++)
                    {
                        vtbHSV = CRGB.ToArray1DByte_HSI(fanrgbEntrada[n, i, j]);
                        for (int k = 0; k < fanarrSaida.Length; k++)
                            fanarrSaida[k][n, i, j] = vtbHSV[k];
                    }
            return fanarrSaida;
        }
        #endregion

        #region CONVERSÕES_fantoma_para_Fantoma_1d::

        /// <summary>
        /// Filters a volume voxel by voxel. For each position, CortaMtb3d extracts a byte block
        /// around (k, i, j) shaped by the form's three values, and the delegate reduces that block
        /// to the output byte.
        /// </summary>
        public static CFantoma ToCFantoma_FclfPt3(FormaCLF fclf, CFantoma fanEntrada, fdToByte_Array3DByte fd)
        {
            Point3D ptr3dIdFundoSzrSaida = fclf.ToPoint3D();
            CFantoma fanSaida = new CFantoma(fanEntrada.Size);
            byte[,,] buff;

            for (int k = 0; k < fanSaida.Fatias; k++)
            {
                for (int i = 0; i < fanSaida.Linhas; i++)
                {
                    for (int j = 0; j < fanSaida.Colunas; j++)
                    {
                        // One block is extracted per voxel, so the cost grows with the number of
                        // voxels times the block size.
                        buff = fanEntrada.CortaMtb3d(k, i, j, ptr3dIdFundoSzrSaida);
                        fanSaida[k, i, j] = fd(buff);
                    }
                }
            }
            return fanSaida;
        }
        #endregion
        #endregion


        #region CONVERSÕES_fantoma_para_Fantoma_2d::
        #region Contrução de Fantomas
        /// <summary>
        /// Sets the wait cursor on the WPF window, loads a volume through the open-file dialog
        /// overload and then restores the window's cursor and caption.
        /// </summary>
        public static CFantoma ToCFantomaEntrada(System.Windows.Window formaWPF, System.Windows.Forms.OpenFileDialog dlgOpenSGI)
        {
            CControles.AtualizaJanelaEFixaCursorEspera(formaWPF);
            CFantoma fanEntrada = ToCFantoma(dlgOpenSGI);
            CControles.RestabeleceLegendaCursorPadroes(formaWPF);
            return fanEntrada;
        }

        /// <summary>
        /// Windows Forms variant: it sets the wait cursor and loads the volume, but has no restore
        /// call after loading.
        /// </summary>
        public static CFantoma ToCFantomaEntrada(System.Windows.Forms.Form forma, System.Windows.Forms.OpenFileDialog dlgOpenSGI)
        {
            CControles.AtualizaJanelaEFixaCursorEspera(forma);
            CFantoma fanEntrada = ToCFantoma(dlgOpenSGI);
            return fanEntrada;
        }

        /// <summary>
        /// Removes the slices whose indices are listed, copying the remaining slices in order into
        /// a volume that is shorter by the vector's length.
        /// </summary>
        public static CFantoma ToCFantoma(VetorDados vetorFatiasApagar, CFantoma fanEntrada)
        {
            CFantoma fanSaida = new CFantoma(fanEntrada.Fatias - (uint)vetorFatiasApagar.Length, fanEntrada.Linhas, fanEntrada.Colunas);
            uint nAtualFatiaSaida = 0;
            // Each input slice is checked against the whole delete list. A match sets bApagar and
            // skips the slice, and nAtualFatiaSaida advances only for kept slices.
            for (uint nAtualFatiaEntrada = 0; nAtualFatiaEntrada < fanEntrada.Fatias; nAtualFatiaEntrada++)
            {
                bool bApagar = false;
                for (int j = 0; j < vetorFatiasApagar.Length; j++)
                    if (nAtualFatiaEntrada == vetorFatiasApagar[j])
                    {
                        bApagar = true;
                        break;
                    }
                if (!bApagar)
                {
                    for (uint i = 0; i < fanEntrada.Linhas; i++)
                    {
                        for (uint k = 0; k < fanEntrada.Colunas; k++)
                            if (nAtualFatiaSaida < fanSaida.Fatias)
                                fanSaida[nAtualFatiaSaida, i, k] = fanEntrada[nAtualFatiaEntrada, i, k];
                            else break;
                    }
                    nAtualFatiaSaida++;
                }
            }

            return fanSaida;
        }
        #endregion

        #region CONVERSÕES_fantoma_para_fantoma_bin::
        /// <summary>
        /// Maps a binary volume to 255 for true voxels and 0 for false voxels.
        /// </summary>
        public static CFantoma ToCFantoma(CFantomaBin fanbitEntrada)
        {
            CFantoma fanSaida = new CFantoma(fanbitEntrada.Size);
            for (int i = 0; i < fanSaida.NVoxels; i++)
                fanSaida[i] = fanbitEntrada[i] ? byte.MaxValue : byte.MinValue;
            return fanSaida;
        }


        /// <summary>
        /// Construção de Fantomas
        /// </summary>
        /// <param name="forma">Janela que invoca esse método</param>
        /// <param name="dlgOpenSGI">Diálogo para abertura de arquivos</param>
        /// <param name="strLegendaExecucao">Legenda para exibição como Text da janela forma</param>
        /// <returns>Fantoma</returns>
        public static CFantoma ToCFantomaEntrada(System.Windows.Forms.Form forma, System.Windows.Forms.OpenFileDialog dlgOpenSGI, string strLegendaExecucao)
        {
            // The caption is set before loading so that the window shows it while the wait cursor
            // is active.
            forma.Text = strLegendaExecucao;
            return ToCFantomaEntrada(forma, dlgOpenSGI);
        }


        #endregion
        #endregion



        #region TRANSFORMAÇÕES::

        #region TRANSFORMAÇÕES_defantoma_para_fantoma
        /// <summary>
        /// Inverts each byte as 255 minus its value, for example 30 becomes 225 and 0 becomes 255.
        /// </summary>
        public static CFantoma Negativo(CFantoma fan)
        {
            CFantoma fanSaida = new CFantoma(fan.Size);
            for (uint i = 0; i < fan.NVoxels; i++)
                fanSaida[i] = (byte)(byte.MaxValue - fan[i]);
            return fanSaida;
        }

        public static CFantoma TransLinear(mtreal3D mtr3dRENVOTRA)
        {
            return TransLinear(mtr3dRENVOTRA.MTR3D);
        }
        /// <summary>
        /// Stretches a double volume into bytes, mapping the minimum to 0 and the maximum to 255.
        /// Dimensions 0, 1 and 2 of the array become slices, rows and columns. A constant array
        /// returns null.
        /// </summary>
        public static CFantoma TransLinear(double[,,] bufEntrada)
        {
            CFantoma fanSaida = new CFantoma((uint)bufEntrada.GetLength(0), (uint)bufEntrada.GetLength(1), (uint)bufEntrada.GetLength(2));
            uint nVxs;
            Point ptr2dMinMax = CEstatistica.Ptr2dMinMax(bufEntrada);
            if (ptr2dMinMax.X != ptr2dMinMax.Y)
            {
                for (uint n = 0; n < fanSaida.Fatias; n++)
                    for (uint i = 0; i < fanSaida.Linhas; i++)
                        for (uint j = 0; j < fanSaida.Colunas; j++)
                        {
                            nVxs = fanSaida.VoxelAtual(n, i, j);
                            // Convert.ToByte rounds to the nearest integer, with halves going to
                            // the even value. With min 10 and max 60, a value of 35 gives 127.5,
                            // stored as 128.
                            fanSaida[nVxs] = System.Convert.ToByte((double)byte.MaxValue * (bufEntrada[n, i, j] - ptr2dMinMax.X) / (ptr2dMinMax.Y - ptr2dMinMax.X));
                        }
            }
            else return null;
            return fanSaida;
        }

        /// <summary>
        /// Transformação linear de tons de cinza em 3D ou 2D
        /// </summary>
        /// <param name="b3D">True-> 3D; False-> 2D</param>
        /// <param name="fanEntrada">fantoma de entrada</param>
        /// <returns>Fantoma de saída</returns>
        public static CFantoma TransLinear(bool b3D, CFantoma fanEntrada)
        {
            // Linear grey-level stretch. In 3D, one min/max over the whole volume drives every
            // voxel; in 2D, each slice is stretched by its own min/max after rendering it to a
            // monochrome bitmap.
            CFantoma fanSaida = new CFantoma(fanEntrada.Size);
            try
            {
                uint Ivx;
                Point nctMinMax, nctIni, nctFim;
                if (b3D)//transformação em 3D:
                {
                    // The points (min, 0) and (max, 255) set the line used by InterpolacaoLinear,
                    // and the (byte) cast truncates its result.
                    nctMinMax = CEstatistica.Ptr2dMinMax(fanEntrada);
                    nctIni = new Point(nctMinMax.X, 0);
                    nctFim = new Point(nctMinMax.Y, byte.MaxValue);
                    if (nctMinMax.X != nctMinMax.Y)
                    {
                        for (Ivx = 0; Ivx < fanSaida.NVoxels; Ivx++)
                            fanSaida[Ivx] = (byte)CMatematica.InterpolacaoLinear(fanEntrada[Ivx], nctIni, nctFim);
                    }
                    else throw new DivideByZeroException("nctMin = nctMax, i.e., divisão por zero!!!");
                }
                else//transformação em 2D:
                {
                    Bitmap bmpAuxiliarArbitrario;
                    byte nCur;
                    for (int n = 0; n < fanSaida.Fatias; n++)
                    {
                        // The slice is read back from a bitmap rendering rather than from the
                        // volume directly, so the stretch applies to the rendered pixel bytes.
                        bmpAuxiliarArbitrario = CPID.ToBitmap(EnumVisualBMP.Monochromatic, n, fanEntrada);
                        nctMinMax = CEstatistica.Ptr2dMinMax(bmpAuxiliarArbitrario);
                        nctIni = new Point(nctMinMax.X, 0);
                        nctFim = new Point(nctMinMax.Y, byte.MaxValue);
                        // One constant slice aborts the loop, and null is returned after the
                        // message box.
                        if (nctMinMax.X != nctMinMax.Y)
                        {
                            for (int i = 0; i < bmpAuxiliarArbitrario.Height; i++)
                            {
                                for (int j = 0; j < bmpAuxiliarArbitrario.Width; j++)
                                {
                                    nCur = CConverte.ToByte(bmpAuxiliarArbitrario.GetPixel(j, i));
                                    fanSaida[n, i, j] = (byte)CMatematica.InterpolacaoLinear(nCur, nctIni, nctFim);
                                }
                            }
                        }
                        else throw new ArgumentException(string.Format("nctMin = nctMax na fatia {0}", n + 1));
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
                return null;
            }
            return fanSaida;
        }

        /// <summary>
        /// Logarithmic transform c·ln(1+v), with c read from the form. Radio button tag 0 forces
        /// rescaling onto 0..255; any other tag keeps raw log values unless the largest reaches
        /// 255. A constant volume returns null.
        /// </summary>
        public static CFantoma TransLog_Crb_FcR(FormaCLF fclf, ColecaoRadioButton crb, CFantoma fanEntrada)
        {
            bool b;
            if (crb.tagRadioButton == 0)
                b = true;
            else b = false;


            double dFator = fclf.ToDouble();
            CFantoma fanSaida = new CFantoma(fanEntrada.Size);
            byte nFinal;
            uint IVx;
            // Max and min are taken on the input voxels and then transformed. Because ln(1+v) is
            // increasing, these are the output extremes whenever c is positive.
            double dFinalMax = System.Convert.ToDouble(dFator * Math.Log(1 + CEstatistica.Maximo(fanEntrada)));
            double dFinalMin = System.Convert.ToDouble(dFator * Math.Log(1 + CEstatistica.Minimo(fanEntrada)));
            if (dFinalMax != dFinalMin)
            {
                Point nctIni = new Point(dFinalMin, 0);
                Point nctFim = new Point(dFinalMax, byte.MaxValue);
                for (IVx = 0; IVx < fanSaida.NVoxels; IVx++)
                {
                    double dcur = System.Convert.ToDouble(dFator * Math.Log(1 + fanEntrada[IVx]));

                    // Raw values are kept only when they all fit a byte. With c = 40 and a maximum
                    // voxel of 255, the top value is 40·ln 256 ≈ 221.8. A voxel of 9 then stays
                    // 40·ln 10 ≈ 92.1, stored as 92.
                    if (b || dFinalMax >= 255) nFinal = (byte)CMatematica.InterpolacaoLinear(dcur, nctIni, nctFim);
                    else
                        nFinal = ((byte)dcur);
                    fanSaida[IVx] = nFinal;
                }
            }
            else return null;
            return fanSaida;
        }

        /// <summary>
        /// Power transform c·v^γ. The form point supplies c as X and γ as Y. The results are
        /// rescaled to 0..255 by the object-array overload.
        /// </summary>
        public static CFantoma TransPotencial_FclfPt(FormaCLF fclf, CFantoma fanEntrada)
        {
            Point ptr2dIt_e_t = fclf.ToPointWPF();

            CFantoma fanS = null;
            var vtS = new object[fanEntrada.NVoxels];
            try
            {
                // With c = 1 and γ = 2, voxels 0, 10 and 20 give 0, 100 and 400. After rescaling
                // these become 0, 63 (100 × 255 / 400 = 63.75 truncated) and 255.
                for (uint n = 0; n < fanEntrada.NVoxels; n++) vtS[n] = ptr2dIt_e_t.X * Math.Pow(fanEntrada[n], ptr2dIt_e_t.Y);
                // A constant result makes the object-array overload throw DivideByZeroException.
                // The catch shows the message, and null is returned.
                fanS = ToCFantoma(vtS, fanEntrada.Size);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
            return fanS;
        }
        #endregion

        #region TRANSFORMAÇÕES_defantoma_para_fantoma_3linearesfixas
        /// <summary>
        /// Maps each byte through three line segments: (0,0) to r, r to s, and s to (255,255). Here
        /// r and s are the first two points of the collection. If r equals s, the input is copied
        /// unchanged.
        /// </summary>
        public static CFantoma Trans3FLinear(System.Windows.Media.PointCollection colecaoPtr2dLimites_Xr_Ys, CFantoma fanEntrada)
        {
            // 3 transformações lineares de tons de cinza: de 0 até r, de r até s e de s até 255
            Point ptr2dMinOut = colecaoPtr2dLimites_Xr_Ys[0], ptr2dMax_180 = colecaoPtr2dLimites_Xr_Ys[1];
            double nCurr, nCur_novo;
            CFantoma fanSaida = null;
            if (ptr2dMinOut.X == ptr2dMax_180.X && ptr2dMinOut.Y == ptr2dMax_180.Y) fanSaida = new CFantoma(fanEntrada);
            else
            {
                fanSaida = new CFantoma(fanEntrada.Size);
                try
                {
                    for (uint n = 0; n < fanSaida.NVoxels; n++)
                    {
                        // Input values below r.X use the first segment, values from r.X up to but
                        // not including s.X use the middle one, and values from s.X upward use the
                        // last.
                        nCurr = System.Convert.ToSingle(fanEntrada[n]);
                        if (nCurr < ptr2dMinOut.X)
                        {
                            Point ptr2dInicialOut = new Point(0, 0);
                            // The slope and intercept come from the two segment endpoints. With r
                            // = (50,20), a voxel of 25 maps to 0.4 × 25 + 0 = 10.
                            nCur_novo = CRegressaoLinear.CoefAngular(ptr2dInicialOut, ptr2dMinOut) * nCurr + CRegressaoLinear.CoefLinear(ptr2dInicialOut, ptr2dMinOut);
                        }
                        else if (nCurr >= ptr2dMinOut.X && nCurr < ptr2dMax_180.X)
                            nCur_novo = CRegressaoLinear.CoefAngular(ptr2dMinOut, ptr2dMax_180) * nCurr + CRegressaoLinear.CoefLinear(ptr2dMinOut, ptr2dMax_180);
                        else
                        {
                            Point ptr2dCurm = new Point(byte.MaxValue, byte.MaxValue);
                            // With r = (50,20) and s = (200,230), a voxel of 100 falls on the
                            // middle segment and gives 20 + 1.4 × 50 = 90. A voxel of 220 falls
                            // here and gives about 239.1, which Convert.ToByte rounds to 239.
                            nCur_novo = CRegressaoLinear.CoefAngular(ptr2dCurm, ptr2dMax_180) * nCurr + CRegressaoLinear.CoefLinear(ptr2dCurm, ptr2dMax_180);
                        }
                        // Convert.ToByte throws OverflowException for results outside 0..255. The
                        // catch then shows the message and returns the volume as filled up to that
                        // voxel.
                        fanSaida[n] = System.Convert.ToByte(nCur_novo);
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(ex.Message);
                }
            }
            return fanSaida;
        }

        /// <summary>
        /// Reads the segment points from the spreadsheet's output list and applies the
        /// three-segment mapping.
        /// </summary>
        public static CFantoma Trans3FLinear_PlhPointCollection(Planilha plh, CFantoma fanEntrada)
        {
            return Trans3FLinear(CConverte.ToPointCollection(plh.listaSaida), fanEntrada);
        }
        #endregion

        #endregion


        #region TRANSFERÊNCIA DE CONTEÚDO ENTRE RÓTULOS::

        /// <summary>
        /// Repeats linear stretches until the number of grey levels is at most r+1, with r read
        /// from the form. Each pass stretches the range between the second-lowest and
        /// second-highest levels, each trimmed by one, onto 0..255. The window caption reports
        /// progress.
        /// </summary>
        public static CFantoma Trans3FLinear_FclfR_PlhPointCollection(System.Windows.Forms.Form forma, FormaCLF fclf, Planilha plh, CFantoma fanEntrada)
        {
            int r = (int)fclf.ToDouble();
            System.Windows.Media.PointCollection colecaoPtr = CConverte.ToPointCollection(plh.listaSaida);
            System.Drawing.Point[] vtPt;
            byte nLimiteMin, nLimiteMax;
            CFantoma fanSaida, fanCopiaEntrada = new CFantoma(fanEntrada);
            fanSaida = new CFantoma(fanEntrada.Size);
            int c = 1;
            while (true)
            {
                // Update repaints the form so that the caption change from the previous cycle
                // becomes visible during the loop.
                forma.Update();
                fanSaida = Trans3FLinear(colecaoPtr, fanCopiaEntrada);
                // ContaVoxels returns one entry per grey level present, and its X is read as that
                // level. The array length is therefore the level count tested against r.
                vtPt = ContaVoxels(fanSaida);
                // The loop stops when the level count is at most r+1 or at most 2, or when the
                // trimmed limits meet or cross. The last stretched volume is returned in each
                // case.
                if (vtPt.Length > r + 1 && vtPt.Length > 2)
                {
                    // For example, with levels whose second entry is 3 and second-to-last is 249,
                    // the next pass maps 4 to 0 and 248 to 255.
                    nLimiteMin = (byte)(vtPt[1].X + 1);
                    nLimiteMax = (byte)(vtPt[vtPt.Length - 2].X - 1);
                    if (nLimiteMax <= nLimiteMin)
                        break;
                    fanCopiaEntrada = new CFantoma(fanSaida);
                    fanSaida = new CFantoma(fanCopiaEntrada.Size);
                    // The point collection is cleared and refilled, so later passes use a
                    // two-point line from (min, 0) to (max, 255) instead of the spreadsheet's
                    // points.
                    colecaoPtr.Clear();
                    colecaoPtr.Add(new Point(nLimiteMin, 0));
                    colecaoPtr.Add(new Point(nLimiteMax, byte.MaxValue));
                    forma.Text = string.Format("{0} tons de cinza no {1}º ciclo...", vtPt.Length, c++);
                }
                else
                {
                    break;
                }
            }
            return fanSaida;
        }

        /// <summary>
        /// Reads the label to transfer and, from text box 1, the space-separated receptor labels
        /// that may be overwritten. It then delegates to the filtered TransfereId.
        /// </summary>
        public static CFantoma TransfereId_FclfRStr(FormaCLF fclf, CFantoma fanReceptor, CFantoma fanDoador)
        {
            byte idNovoTransferido = fclf.ToByte();
            byte[] vtbIdsVelhosReceptor = fclf.ToArray1DByte_TextBox(1, CString.cEspacoBranco);
            return TransfereId(idNovoTransferido, vtbIdsVelhosReceptor, fanReceptor, fanDoador);
        }

        #region UPGRADE-DIA DA ECLIPSE: POR ORA LIMITAR O LOOP AOS LIMITES DO PARALELEPIPEDO PARA PODER BATER.
        /// <summary>
        /// Copies the donor's voxels that carry the given label into a copy of the receptor. The
        /// copy overwrites whatever the receptor held there. The scan is limited to the label's
        /// inclusive bounding box in the donor, and both volumes are indexed with the same
        /// coordinates.
        /// </summary>
        public static CFantoma TransfereId(byte idNovoTransferido, CFantoma fanReceptor, CFantoma fanDoador)
        {
            CFantoma fanSaida = new CFantoma(fanReceptor);

            // Grava id voxels nos seguintes limites nsd...nif, ncd...nic, nld...nls        
            int nCol_inicial, nCol_final, nLin_inicial, nLin_final, nSli_inicial, nSli_final;
            // The out values are inclusive bounds, which is why the loops below use <= on the
            // final index.
            paralelepipedo.LimitesInclusive(idNovoTransferido, fanDoador, out nCol_inicial,
                                                                            out nLin_inicial,
                                                                            out nSli_inicial,
                                                                            out nCol_final,
                                                                            out nLin_final,
                                                                            out nSli_final);

            for (int n = nSli_inicial; n <= nSli_final; n++)
                for (int i = nLin_inicial; i <= nLin_final; i++)
                    for (int j = nCol_inicial; j <= nCol_final; j++)
                        if (fanDoador[n, i, j] == idNovoTransferido)
                            fanSaida[n, i, j] = idNovoTransferido;

            return fanSaida;
        }
        #endregion

        /// <summary>
        /// Reads the label from the form and transfers it with no restriction on which receptor
        /// labels may be replaced.
        /// </summary>
        public static CFantoma TransfereId_FclfR(FormaCLF fclf, CFantoma fanReceptor, CFantoma fanDoador)
        {
            byte idNovoTransferido = fclf.ToByte();
            return TransfereId(idNovoTransferido, fanReceptor, fanDoador);
        }

        #region Grava Ids: Usa como referência de onde pode transferir para o fantoma receptor
        #region UPGRADE-DIA DA ECLIPSE: POR ORA LIMITAR O LOOP AOS LIMITES DO PARALELEPIPEDO PARA PODER BATER.
        /// <summary>
        /// Grava Ids: Usa como referência de onde pode transferir para o fantoma receptor.
        /// </summary>
        /// <param name="idNovoTransferido">O id que é transferido do fantoma doador para o fantoma de saída.</param>
        /// <param name="vtbIdsVelhosDoReceptor">O vetor de ids que determina quando trocar duas regiões</param>
        /// <param name="fanReceptor">Fantoma receptor, copiado para o fantoma de saída.</param>
        /// <param name="fanDoador">Fantoma de entrada com as variáveis de onde trocar as regiões.</param>
        /// <returns>Fantoma de saída ou fantoma receptor.</returns>
        public static CFantoma TransfereId(byte idNovoTransferido, byte[] vtbIdsVelhosDoReceptor, CFantoma fanReceptor, CFantoma fanDoador)
        {
            // Like the unfiltered transfer, but a voxel is relabelled only when the receptor's
            // original value there is in the list. An empty list leaves the copy unchanged.
            CFantoma fanSaida = new CFantoma(fanReceptor);

            // Grava id voxels nos seguintes limites nsd...nif, ncd...nic, nld...nls	
            int nCol_inicial, nCol_final, nLin_inicial, nLin_final, nSli_inicial, nSli_final;
            paralelepipedo.LimitesInclusive(idNovoTransferido, fanDoador, out nCol_inicial,
                                                                            out nLin_inicial,
                                                                            out nSli_inicial,
                                                                            out nCol_final,
                                                                            out nLin_final,
                                                                            out nSli_final);

            for (int n = nSli_inicial; n <= nSli_final; n++)
                for (int i = nLin_inicial; i <= nLin_final; i++)
                    for (int j = nCol_inicial; j <= nCol_final; j++)
                        if (fanDoador[n, i, j] == idNovoTransferido) // se achou params no fantoma_entrada
                            for (int k = 0; k < vtbIdsVelhosDoReceptor.Length; k++)// testa todos os receptores velhos no fantoma_saida para ver se bate algum
                                if (vtbIdsVelhosDoReceptor[k] == fanReceptor[n, i, j])
                                {
                                    fanSaida[n, i, j] = idNovoTransferido;
                                    break;   // quebra for k
                                }
            return fanSaida;// Retorna fanSaida         
        }
        #endregion

        #endregion

        #endregion

        #region TROCA DE CONTORNO::
        /// <summary>
        /// Reads old, new and reference labels from the form as X, Y and Z and relabels old voxels
        /// that touch the reference label.
        /// </summary>
        public static CFantoma TrocaContornoSgi(FormaCLF fclf, CFantoma fanEntrada)
        {
            Point3D ptr3dIDVelhoIDNovoIDVizinho = fclf.ToPoint3D();

            return TrocaContornoSgi(ptr3dIDVelhoIDNovoIDVizinho, fanEntrada);
        }

        public static CFantoma ConstroiPele_FclfPt2(FormaCLF fclf, CFantoma fanEntrada)
        {
            Point ptr2dIDVelhoIDNovo = fclf.ToPointWPF();

            return ConstroiPele(ptr2dIDVelhoIDNovo, fanEntrada);
        }

        /// <summary>
        /// Relabels old-label voxels to the new label when ContaVizinhosQuaisquer7 returns a
        /// non-zero count for them. Counts are taken on the unchanged input, so relabelled voxels
        /// never influence their neighbours.
        /// </summary>
        private static CFantoma ConstroiPele(Point ptr2dIDVelhoIDNovo, CFantoma fanEntrada)
        {
            CFantoma fanSaida = new CFantoma(fanEntrada);
            try
            {
                byte nIDVelhoFGCor = (byte)ptr2dIDVelhoIDNovo.X;// id do fgCor conhecido
                byte nIDNovoFGCor = (byte)ptr2dIDVelhoIDNovo.Y;// id do fgCor conhecido

                byte nCurr;
                int nVizinhos;
                for (int n = 0; n < fanSaida.Fatias; n++)
                {
                    for (int i = 0; i < fanSaida.Linhas; i++)
                    {
                        for (int j = 0; j < fanSaida.Colunas; j++)
                        {
                            nCurr = fanEntrada[n, i, j];
                            if (nCurr == nIDVelhoFGCor)
                            {
                                // The argument order is row, column, slice, unlike the [slice,
                                // row, column] indexer used on the volume.
                                nVizinhos = ContaVizinhosQuaisquer7(i, j, n, fanEntrada);

                                if (nVizinhos != 0)
                                    fanSaida[n, i, j] = nIDNovoFGCor;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
            return fanSaida;
        }

        /// <summary>
        /// For every reference-label voxel in the input, turns each old-label voxel in its 3×3×3
        /// neighbourhood into the new label. The reference voxel itself is included in that
        /// neighbourhood.
        /// </summary>
        private static CFantoma TrocaContornoSgi(Point3D ptr3dIDVelhoIDNovoIDVizinho, CFantoma fanEntrada)
        {
            CFantoma fanSaida = new CFantoma(fanEntrada);
            try
            {
                byte nIDVelho = (byte)ptr3dIDVelhoIDNovoIDVizinho.X;// id do fgCor conhecido
                byte nIDNovo = (byte)ptr3dIDVelhoIDNovoIDVizinho.Y;// id do fgCor conhecido
                byte nIDReferencia = (byte)ptr3dIDVelhoIDNovoIDVizinho.Z;// id do fgCor conhecido                
                for (int n = 0; n < fanSaida.Fatias; n++)
                    for (int i = 0; i < fanSaida.Linhas; i++)
                        for (int j = 0; j < fanSaida.Colunas; j++)
                            if (nIDReferencia == fanEntrada[n, i, j])
                                for (int n1 = n - 1; n1 <= n + 1; n1++)// -->Vai passear em torno do voxel de referência.
                                    for (int i1 = i - 1; i1 <= i + 1; i1++)
                                        for (int j1 = j - 1; j1 <= j + 1; j1++)
                                            if (n1 >= 0 && n1 < fanSaida.Fatias && i1 >= 0 && i1 < fanSaida.Linhas && j1 >= 0 && j1 < fanSaida.Colunas)
                                                if (nIDVelho == fanSaida[n1, i1, j1])
                                                    fanSaida[n1, i1, j1] = nIDNovo;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
            return fanSaida;
        }

        public static CFantoma TrocaContorno(CFantoma fanEntrada, Point3D ptr3dIDVelhoIDNovoIDVizinho)
        {
            return TrocaContornoSgi(ptr3dIDVelhoIDNovoIDVizinho, fanEntrada);
        }
        #endregion


        #region TROCAS DE RÓTULOS POR RADIO BUTTONS::

        /// <summary>
        /// Runs only when the legend matches the operation name stored for the tag; otherwise it
        /// returns null. Tags 2, 4, 8 and 9 relabel old voxels by neighbour counts, and any other
        /// tag returns an unchanged copy.
        /// </summary>
        public static CFantoma TrocaRadioButton(int tagBotaoMarcado, Point3D ptr3dIDVelhoIDNovoIDReferencia, CFantoma fanEntrada, string strLegendaButtonRadioMarcado)
        {

            byte nIDVelho = (byte)ptr3dIDVelhoIDNovoIDReferencia.X;// id do fgCor conhecido
            byte nIDNovo = (byte)ptr3dIDVelhoIDNovoIDReferencia.Y;// id do fgCor conhecido
            byte nIDReferencia = (byte)ptr3dIDVelhoIDNovoIDReferencia.Z;// id do fgCor conhecido
            CFantoma fanSaida = null;
            if (strLegendaButtonRadioMarcado.Equals(CPID.strsNomesOperacoesTroca[tagBotaoMarcado])) // Operações com um único fator:
            {
                fanSaida = new CFantoma(fanEntrada);
                int nVizinhos, nVizinantes;
                for (int n = 0; n < fanSaida.Fatias; n++)
                    for (int i = 0; i < fanSaida.Linhas; i++)
                        for (int j = 0; j < fanSaida.Colunas; j++)
                            if (fanSaida[n, i, j] == nIDVelho) // Encontra um voxel da 'cor velha'                        
                                if (tagBotaoMarcado == 2)
                                {
                                    // Tag 2: an old voxel becomes new if ContaVizinhos27 finds any
                                    // reference voxel around it. Counts read fanSaida, so voxels
                                    // changed earlier in the scan are already visible.
                                    nVizinhos = ContaVizinhos27(nIDReferencia, i, j, n, fanSaida);
                                    if (nVizinhos > 0)
                                        fanSaida[n, i, j] = nIDNovo;
                                }
                                else if (tagBotaoMarcado == 4)//Verifica se o voxel em questão é borda:
                                {
                                    nVizinhos = ContaVizinhos27(nIDReferencia, i, j, n, fanSaida);
                                    // Tag 4 also relabels any old voxel on the volume's outer
                                    // faces. The product n·i·j is zero exactly when one index is
                                    // 0, and the other three tests catch the last slice, row and
                                    // column.
                                    if (nVizinhos > 0 || n * i * j == 0 || n == fanSaida.Fatias - 1 || i == fanSaida.Linhas - 1 || j == fanSaida.Colunas - 1)
                                        fanSaida[n, i, j] = nIDNovo;//Pula com a cor em questão.                            
                                }
                                else if (tagBotaoMarcado == 8)
                                {
                                    nVizinhos = ContaVizinhos9(nIDReferencia, i, j, n, fanSaida);
                                    nVizinantes = ContaVizinhos9(nIDNovo, i, j, n, fanSaida);
                                    // Tag 8 counts reference and already-new neighbours with
                                    // ContaVizinhos9 and needs more than 4 together. Because it
                                    // reads the output, the new label can grow along the scan
                                    // order.
                                    if (nVizinhos + nVizinantes > 4)
                                        fanSaida[n, i, j] = nIDNovo;
                                }
                                else if (tagBotaoMarcado == 9)
                                {
                                    nVizinhos = ContaVizinhos27(nIDReferencia, i, j, n, fanSaida);
                                    nVizinantes = ContaVizinhos27(nIDNovo, i, j, n, fanSaida);
                                    // Tag 9 uses the 27-voxel counts and needs more than 13
                                    // reference plus new neighbours in total.
                                    if (nVizinhos + nVizinantes > 13)
                                        fanSaida[n, i, j] = nIDNovo;

                                }
            }
            return fanSaida;
        }

        /// <summary>
        /// Four-label variant: an old voxel becomes new if its 27-neighbourhood in the input holds
        /// either reference label. Tag 5 additionally relabels old voxels on the outer faces. A
        /// legend that does not match returns null.
        /// </summary>
        public static CFantoma TrocaRadioButton(int tagBotaoMarcado, Point4D ptr4dIDVelhoIDNovoIDRef1IDRef2, CFantoma fanEntrada, string strLegendaButtonRadioMarcado)
        {
            byte nIDVelho = (byte)ptr4dIDVelhoIDNovoIDRef1IDRef2.X;
            byte nIDNovo = (byte)ptr4dIDVelhoIDNovoIDRef1IDRef2.Y;
            byte nIDRef1 = (byte)ptr4dIDVelhoIDNovoIDRef1IDRef2.Z;
            byte nIDRef2 = (byte)ptr4dIDVelhoIDNovoIDRef1IDRef2.W;

            CFantoma fanSaida = null;
            if (strLegendaButtonRadioMarcado.Equals(CPID.strsNomesOperacoesTroca[tagBotaoMarcado])) // Operações com quatro fatores
            {
                fanSaida = new CFantoma(fanEntrada);
                int nVizinhos, nVizinhosFim;
                for (int n = 0; n < fanSaida.Fatias; n++)
                    for (int i = 0; i < fanSaida.Linhas; i++)
                        for (int j = 0; j < fanSaida.Colunas; j++)
                            if (fanSaida[n, i, j] == nIDVelho) // Encontra um voxel da 'cor velha'                            
                            {
                                // Neighbours are counted on fanEntrada here, so, unlike the
                                // three-label overload, relabelling in this pass does not feed
                                // later decisions.
                                nVizinhos = ContaVizinhos27(nIDRef1, i, j, n, fanEntrada);
                                nVizinhosFim = ContaVizinhos27(nIDRef2, i, j, n, fanEntrada);
                                if (nVizinhos > 0 || nVizinhosFim > 0)
                                    fanSaida[n, i, j] = nIDNovo;
                                else if (tagBotaoMarcado == 5)
                                {
                                    if (n * i * j == 0 || n == fanSaida.Fatias - 1 || i == fanSaida.Linhas - 1 || j == fanSaida.Colunas - 1)
                                        fanSaida[n, i, j] = nIDNovo;//Pula com a cor em questão.
                                }

                            }


            }
            return fanSaida;
        }

        #endregion
    }
}
