/*
 * Converts an OBJ surface file, a folder of DICOM slices, a double volume or bitmap files into
 * CFantoma voxel volumes. Each OBJ converter reads the file twice. The first pass counts the model
 * blocks (lines containing descrVert_ini) and finds the coordinate box over their vertex lines,
 * which sets the grid size. The second pass parses each block, draws its surface with the id it
 * was given, and either merges the ids into one volume or saves one SGI file per id. The image
 * converters copy each slice's pixels into the matching fatia as bytes.
 */
using System;
using System.IO;
using System.Windows.Media.Media3D;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows;

namespace QualaLor
{
    public partial class CFantoma
    {
        #region Conversões OBJ para SGIs
        /// <summary>
        /// Builds one volume holding the filled interiors of the requested ids. plh.listaSaida
        /// supplies five fields: the target length of the longest box side, the three line markers,
        /// and the space-separated list of ids to keep. Returns null as soon as a fill returns
        /// null.
        /// </summary>
        public static CFantoma ToCFantoma_OBJSGI_Conteudos_PlhArrayList5(Form forma, Planilha plh, OpenFileDialog dlgOpenTXT)
        {
            // Fields are read by position, so listaSaida must yield at least five strings in the
            // order used below.
            string[] strsListaEntrada = CString.ToArray1DString(plh.listaSaida, 2);
            // The target length is parsed as double and truncated to uint, so a value like 399.8
            // becomes 399.
            uint desejavelLoNparalalelepipedo = (uint)CConverte.ToDouble(strsListaEntrada[0]);
            string descrVert_ini = strsListaEntrada[1];
            string descrFace_ini = strsListaEntrada[2];
            string descrUltSecRet = strsListaEntrada[3];
            string descrIds = strsListaEntrada[4];

            string strNomeArq = dlgOpenTXT.FileName;
            FileStream fileStream = new FileStream(strNomeArq, FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(fileStream);

            char sep = CString.cEspacoBranco;

            forma.Text = "Obtendo o nº de órgãos/tecidos e as dimensões do paralelepípedo que o contém...";

            // Extremes start at the opposite limits so the first vertex read replaces both min and
            // max on each axis.
            double xMin, yMin, zMin, xMax, yMax, zMax;
            xMin = yMin = zMin = double.MaxValue;
            xMax = yMax = zMax = double.MinValue;
            Point3D max = new Point3D(xMax, yMax, zMax), min = new Point3D(xMin, yMin, zMin);
            Point3D pto;
            string linha = reader.ReadLine();
            string[] vt;
            int nOrgaoTecidos = 0;
            // This first pass stops at the first empty line, while the second pass below steps
            // over empty lines, so the box covers only the blocks before the first blank line.
            while (!reader.EndOfStream)
            {
                if (!string.IsNullOrEmpty(linha))
                {
                    // Each line containing the vertex marker opens one organ/tissue block, and
                    // nOrgaoTecidos counts them.
                    if (linha.Contains(descrVert_ini))
                    {
                        nOrgaoTecidos++;
                        while (true)
                        {
                            // CIO.ToArray1DStr reads the next line into linha and returns its
                            // tokens; a null result ends the run.
                            vt = CIO.ToArray1DStr(sep, reader, out linha);
                            if (vt != null && vt[0].Equals(descrFace_ini))
                            {
                                // Coordinates come from the token positions 2, 3 and 4 as
                                // CConverte.ToPoint3D receives them.
                                pto = CConverte.ToPoint3D(linha, sep, 2, 3, 4);
                                xMin = Math.Min(pto.X, xMin); yMin = Math.Min(pto.Y, yMin); zMin = Math.Min(pto.Z, zMin);
                                xMax = Math.Max(pto.X, xMax); yMax = Math.Max(pto.Y, yMax); zMax = Math.Max(pto.Z, zMax);
                            }
                            else
                                break;
                        }
                        // min and max are rebuilt after each block, so after the loop they span
                        // every block read.
                        min = new Point3D(xMin, yMin, zMin);
                        max = new Point3D(xMax, yMax, zMax);
                    }
                }
                else
                    break;

                linha = reader.ReadLine();
            }
            reader.Close();
            fileStream.Close();

            forma.Text = "Criando o fantoma SGI e preenchendo-o com voxels obtidos nas informações sobre vértices e faces quadriláteras/triangulares do arquivo OBJ ...";
            // The longest side of the box is scaled to the target length and the other sides keep
            // their proportions. For example, with extents dx = 200, dy = 100 and dz = 50 and a
            // target of 400, the factor is 2, giving 400 colunas, 200 linhas and 100 fatias.
            double dx = max.X - min.X, dy = max.Y - min.Y, dz = max.Z - min.Z;
            double maxd = CEstatistica.Maximo(dx, dy, dz);
            double fEscalaRedimensionamento = desejavelLoNparalalelepipedo / maxd;
            // The uint casts truncate, so a side of 49.9 voxels becomes 49.
            uint nFatias = (uint)(fEscalaRedimensionamento * dz);
            uint nLinhas = (uint)(fEscalaRedimensionamento * dy);
            uint nColunas = (uint)(fEscalaRedimensionamento * dx);
            byte backg = 0x00;

            CFantoma flc = new CFantoma(new Point3D(nColunas, nLinhas, nFatias), backg);
            int lastColIdx = (int)flc.Colunas - 1, lastRowIdx = (int)flc.Linhas - 1, lastSliceIdx = (int)flc.Fatias - 1;
            // The six points pair each axis's model extreme with a voxel index: min with 0 and max
            // with the last index, in X, Y, Z order. The surface routines receive them as one
            // array.
            Point ptSeqX = new Point(min.X, 0), ptSeqX2 = new Point(max.X, lastColIdx), ptSeqY = new Point(min.Y, 0), ptSeqY2 = new Point(max.Y, lastRowIdx),
                ptSeqZ = new Point(min.Z, 0), ptSeqZ2 = new Point(max.Z, lastSliceIdx);
            Point[] vtptsMinMaxSeqXsSeqYsSeqZs_Pln6 = new Point[] { ptSeqX, ptSeqX2, ptSeqY, ptSeqY2, ptSeqZ, ptSeqZ2 };

            Point3DCollection vtVertsSuperficieModelo;
            List<string> lststrIndsVts_Reta3D;
            // A second reader reopens the file from the start for the parsing pass; the first
            // stream is already closed.
            reader = new StreamReader(new FileStream(strNomeArq, FileMode.Open, FileAccess.Read));
            linha = reader.ReadLine();
            // Sorting the wanted ids lets them be matched in one forward sweep, because block ids
            // are handed out in increasing order from 1.
            byte[] vtIdsOrdem = CConverte.ToArray1DByte(descrIds, CString.cEspacoBranco);
            Array.Sort(vtIdsOrdem);
            int indVtIdsOrdem = 0;
            // indId is the id given to the current block. It counts 1, 2, … 254 and then wraps
            // back to 1 (see the step at 129).
            byte indId = 1;
            // pos is the global 1-based number of the current block's first vertex. The
            // face/segment lines reference vertices by this global numbering, so it must grow by
            // each block's vertex count even when the block is skipped.
            int pos = 1;
            bool boProcessar;
            CFantoma flcExternoTodoSeccIDK_NAO_BURACOINTERNO_PreenchidoT = null;
            // Upper id bound handed to the fill. It is one more than the block count, capped at
            // 255 so the byte cast cannot wrap; for example, 12 blocks give 13.
            byte maxIndId = (byte)Math.Min(nOrgaoTecidos + 1, 255);
            double fator = 0.12;
            do
            {
                // Empty lines and lines without the vertex marker fall through to the read at 134.
                if (!string.IsNullOrEmpty(linha) && linha.Contains(descrVert_ini))
                {
                    // Parses one block from the reader's current position into its vertices and
                    // the list of index lines that describe segments. linha is not updated by this
                    // call.
                    CIO.ListStrPorModelo_VerticesFaces_OBJ(sep, descrVert_ini, descrFace_ini, descrUltSecRet, pos, reader, out vtVertsSuperficieModelo, out lststrIndsVts_Reta3D);
                    // A block is drawn only when its running id equals the next wanted id. For
                    // example, with ids "5 2" sorted to {2, 5}, blocks 2 and 5 are drawn and all
                    // others are only parsed.
                    boProcessar = indId == vtIdsOrdem[indVtIdsOrdem];
                    if (boProcessar)
                    {
                        // Each wanted organ is drawn into its own empty volume of the grid size,
                        // so its fill cannot touch other organs.
                        CFantoma flAux = new CFantoma(flc.Size);
                        forma.Text = string.Format("Adicionando voxels com id = {0} na superfície...", vtIdsOrdem[indVtIdsOrdem]);
                        // Vertices are placed first; segments are drawn only when the block has
                        // index lines.
                        AdicionaSuperficieModeloOBJ_Vertices(vtIdsOrdem[indVtIdsOrdem], vtVertsSuperficieModelo, vtptsMinMaxSeqXsSeqYsSeqZs_Pln6, flAux);
                        if (lststrIndsVts_Reta3D.Count != 0)
                            AdicionaSuperficieModeloOBJ_SegmentosRetasPlanares(sep, vtIdsOrdem[indVtIdsOrdem], pos, fator, vtVertsSuperficieModelo, lststrIndsVts_Reta3D, vtptsMinMaxSeqXsSeqYsSeqZs_Pln6, flAux);
                        forma.Text = string.Format("Preenchedo o interior do órgão com Id = {0}", indId);
                        // The box enclosing the voxels of indId bounds the interior fill that
                        // follows.
                        paralelepipedo par = paralelepipedo.ToParalelepipedo(indId, flAux);
                        // The fill receives indId as both ids plus maxIndId and the background
                        // value. A null result makes the whole conversion return null.
                        flAux = PreencheConteudo1Orgao(indId, indId, maxIndId, backg, par, flAux);
                        if (flAux != null)
                        {
                            // The first kept organ becomes the start of the merged volume as a
                            // clone. Later organs are merged into it with
                            // AdicionaOrgaoSemRestricoes, whose result replaces the merged volume.
                            if (indVtIdsOrdem == 0)
                                flcExternoTodoSeccIDK_NAO_BURACOINTERNO_PreenchidoT = flAux.Clone();
                            else
                                flcExternoTodoSeccIDK_NAO_BURACOINTERNO_PreenchidoT = AdicionaOrgaoSemRestricoes(indId, flAux, par, flcExternoTodoSeccIDK_NAO_BURACOINTERNO_PreenchidoT);
                            // Once every wanted id has been drawn, the loop stops without reading
                            // the rest of the file.
                            indVtIdsOrdem++;
                            if (indVtIdsOrdem >= vtIdsOrdem.Length)
                                break;
                        }
                        else
                            return null;
                    }

                    // The vertex count of the block just parsed advances the global vertex
                    // numbering for the next block.
                    pos += vtVertsSuperficieModelo.Count;
                    if (indId < 254)
                        indId++;
                    else
                        indId = 1;
                }
                // While linha still holds a marker line, nothing is read. The next iteration then
                // hands the reader straight back to the block parser, which continues from
                // wherever the previous call left the reader.
                if (!linha.Contains(descrVert_ini))
                    linha = reader.ReadLine();
            }
            while (!reader.EndOfStream);

            // Closing the reader also closes the second FileStream it wraps.
            reader.Close();
            fileStream.Close();

            forma.Text = "Transformações (inversão, transversal --> coronal --> nova inversão)";
            // Inverts the volume, swaps its orientation with ToCFantoma_TrocaOrientacoes(true, …)
            // and inverts again, disposing each intermediate volume after use. This assumes at
            // least one id was drawn, because the merged volume starts as null.
            CFantoma fcTranspostoInverso = FantomaInvertido(flcExternoTodoSeccIDK_NAO_BURACOINTERNO_PreenchidoT);
            flcExternoTodoSeccIDK_NAO_BURACOINTERNO_PreenchidoT.Dispose();
            CFantoma fcTranspostoCoronal = ToCFantoma_TrocaOrientacoes(true, fcTranspostoInverso);
            fcTranspostoInverso.Dispose();
            CFantoma fcRet = FantomaInvertido(fcTranspostoCoronal);
            fcTranspostoCoronal.Dispose();

            return fcRet;
        }

        /// <summary>
        /// Same two passes and id selection as the method above, but only the drawn surfaces are
        /// merged; no interior is filled. Because nothing can fail here, the method never returns
        /// null.
        /// </summary>
        public static CFantoma ToCFantoma_OBJSGI_Contornos_PlhArrayList5(Form forma, Planilha plh, OpenFileDialog dlgOpenTXT)
        {
            // Expects the same five fields as the contents variant: target length, three markers
            // and the id list.
            string[] strsListaEntrada = CString.ToArray1DString(plh.listaSaida, 2);
            uint desejavelLoNparalalelepipedo = (uint)CConverte.ToDouble(strsListaEntrada[0]);
            string descrVert_ini = strsListaEntrada[1];
            string descrFace_ini = strsListaEntrada[2];
            string descrUltSecRet = strsListaEntrada[3];
            string descrIds = strsListaEntrada[4];

            string strNomeArq = dlgOpenTXT.FileName;
            FileStream fileStream = new FileStream(strNomeArq, FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(fileStream);

            char sep = CString.cEspacoBranco;

            forma.Text = "Obtendo o nº de órgãos/tecidos e as dimensões do paralelepípedo que o contém...";

            double xMin, yMin, zMin, xMax, yMax, zMax;
            xMin = yMin = zMin = double.MaxValue;
            xMax = yMax = zMax = double.MinValue;
            Point3D max = new Point3D(xMax, yMax, zMax), min = new Point3D(xMin, yMin, zMin);
            Point3D pto;
            string linha = reader.ReadLine();
            string[] vt;
            int nOrgaoTecidos = 0;
            // Bounding-box pass identical to the contents variant; it also stops at the first
            // empty line.
            while (!reader.EndOfStream)
            {
                if (!string.IsNullOrEmpty(linha))
                {
                    if (linha.Contains(descrVert_ini))
                    {
                        nOrgaoTecidos++;
                        while (true)
                        {
                            vt = CIO.ToArray1DStr(sep, reader, out linha);
                            if (vt != null && vt[0].Equals(descrFace_ini))
                            {
                                pto = CConverte.ToPoint3D(linha, sep, 2, 3, 4);
                                xMin = Math.Min(pto.X, xMin); yMin = Math.Min(pto.Y, yMin); zMin = Math.Min(pto.Z, zMin);
                                xMax = Math.Max(pto.X, xMax); yMax = Math.Max(pto.Y, yMax); zMax = Math.Max(pto.Z, zMax);
                            }
                            else
                                break;
                        }
                        min = new Point3D(xMin, yMin, zMin);
                        max = new Point3D(xMax, yMax, zMax);
                    }
                }
                else
                    break;

                linha = reader.ReadLine();
            }
            reader.Close();
            fileStream.Close();

            forma.Text = "Criando o fantoma SGI e preenchendo-o com voxels obtidos nas informações sobre vértices e faces quadriláteras/triangulares do arquivo OBJ ...";
            // Scaling example: extents 10, 20 and 40 with a target of 200 give a factor of 5, so
            // the grid has 50 colunas, 100 linhas and 200 fatias.
            double dx = max.X - min.X, dy = max.Y - min.Y, dz = max.Z - min.Z;
            double maxd = CEstatistica.Maximo(dx, dy, dz);
            double fEscalaRedimensionamento = desejavelLoNparalalelepipedo / maxd;
            uint nFatias = (uint)(fEscalaRedimensionamento * dz);
            uint nLinhas = (uint)(fEscalaRedimensionamento * dy);
            uint nColunas = (uint)(fEscalaRedimensionamento * dx);
            byte backg = 0x00;

            CFantoma flc = new CFantoma(new Point3D(nColunas, nLinhas, nFatias), backg);
            int lastColIdx = (int)flc.Colunas - 1, lastRowIdx = (int)flc.Linhas - 1, lastSliceIdx = (int)flc.Fatias - 1;
            // The six points pair each axis's extremes with its first and last voxel index, in X,
            // Y, Z order.
            Point ptSeqX = new Point(min.X, 0), ptSeqX2 = new Point(max.X, lastColIdx), ptSeqY = new Point(min.Y, 0), ptSeqY2 = new Point(max.Y, lastRowIdx),
                ptSeqZ = new Point(min.Z, 0), ptSeqZ2 = new Point(max.Z, lastSliceIdx);
            Point[] vtptsMinMaxSeqXsSeqYsSeqZs_Pln6 = new Point[] { ptSeqX, ptSeqX2, ptSeqY, ptSeqY2, ptSeqZ, ptSeqZ2 };

            Point3DCollection vtVertsSuperficieModelo;
            List<string> lststrIndsVts_Reta3D;
            reader = new StreamReader(new FileStream(strNomeArq, FileMode.Open, FileAccess.Read));
            linha = reader.ReadLine();
            // The wanted ids are sorted so each can be matched once, in the order the blocks are
            // numbered.
            byte[] vtIdsOrdem = CConverte.ToArray1DByte(descrIds, CString.cEspacoBranco);
            Array.Sort(vtIdsOrdem);
            int indVtIdsOrdem = 0;
            byte indId = 1;
            int pos = 1;
            bool boProcessar;
            CFantoma flcExternoTodoSeccIDK_NAO_BURACOINTERNO_PreenchidoT = null;
            double fator = 0.12;
            do
            {
                if (!string.IsNullOrEmpty(linha) && linha.Contains(descrVert_ini))
                {
                    CIO.ListStrPorModelo_VerticesFaces_OBJ(sep, descrVert_ini, descrFace_ini, descrUltSecRet, pos, reader, out vtVertsSuperficieModelo, out lststrIndsVts_Reta3D);
                    // As in the contents variant, only blocks whose running id equals the next
                    // wanted id are drawn.
                    boProcessar = indId == vtIdsOrdem[indVtIdsOrdem];
                    if (boProcessar)
                    {
                        CFantoma flAux = new CFantoma(flc.Size);
                        forma.Text = string.Format("Adicionando voxels com id = {0} na superfície...", vtIdsOrdem[indVtIdsOrdem]);
                        AdicionaSuperficieModeloOBJ_Vertices(vtIdsOrdem[indVtIdsOrdem], vtVertsSuperficieModelo, vtptsMinMaxSeqXsSeqYsSeqZs_Pln6, flAux);
                        if (lststrIndsVts_Reta3D.Count != 0)
                            AdicionaSuperficieModeloOBJ_SegmentosRetasPlanares(sep, vtIdsOrdem[indVtIdsOrdem], pos, fator, vtVertsSuperficieModelo, lststrIndsVts_Reta3D, vtptsMinMaxSeqXsSeqYsSeqZs_Pln6, flAux);
                        // The first kept surface seeds the merged volume. Later ones compute their
                        // box here, only because AdicionaOrgaoSemRestricoes needs it.
                        if (indVtIdsOrdem == 0)
                            flcExternoTodoSeccIDK_NAO_BURACOINTERNO_PreenchidoT = flAux.Clone();
                        else
                        {
                            paralelepipedo par = paralelepipedo.ToParalelepipedo(indId, flAux);
                            flcExternoTodoSeccIDK_NAO_BURACOINTERNO_PreenchidoT = AdicionaOrgaoSemRestricoes(indId, flAux, par, flcExternoTodoSeccIDK_NAO_BURACOINTERNO_PreenchidoT);
                        }
                        // Advancing past the last wanted id ends the parse early.
                        indVtIdsOrdem++;
                        if (indVtIdsOrdem >= vtIdsOrdem.Length)
                            break;
                    }

                    // The global vertex offset grows for every block, drawn or not, so index lines
                    // of later blocks still resolve.
                    pos += vtVertsSuperficieModelo.Count;
                    if (indId < 254)
                        indId++;
                    else
                        indId = 1;
                }
                // linha is only advanced when it does not already hold a marker; see the same step
                // in the contents variant.
                if (!linha.Contains(descrVert_ini))
                    linha = reader.ReadLine();
            }
            while (!reader.EndOfStream);

            reader.Close();
            fileStream.Close();

            forma.Text = "Transformações (inversão, transversal --> coronal --> nova inversão)";
            // Same inversion, orientation swap and inversion sequence, with each intermediate
            // volume disposed.
            CFantoma fcInverso = FantomaInvertido(flcExternoTodoSeccIDK_NAO_BURACOINTERNO_PreenchidoT);
            flcExternoTodoSeccIDK_NAO_BURACOINTERNO_PreenchidoT.Dispose();
            CFantoma fcTranspostoCoronal = ToCFantoma_TrocaOrientacoes(true, fcInverso);
            fcInverso.Dispose();
            CFantoma fcRet = FantomaInvertido(fcTranspostoCoronal);
            fcTranspostoCoronal.Dispose();

            return fcRet;
        }
        
        /// <summary>
        /// Writes one SGI file per block instead of returning a volume. It uses four fields: target
        /// length and three markers. Every block gets the next id, with no selection.
        /// </summary>
        public static void ToCFantoma_OBJSGIs_PlhArrayList4(Form forma, Planilha plh, OpenFileDialog dlgOpenTXT)
        {
            // Only the first four fields are read here; there is no id list.
            string[] strsListaEntrada = CString.ToArray1DString(plh.listaSaida, 2);
            uint desejavelLoNparalalelepipedo = (uint)CConverte.ToDouble(strsListaEntrada[0]);
            string descrVert_ini = strsListaEntrada[1];
            string descrFace_ini = strsListaEntrada[2];
            string descrUltSecRet = strsListaEntrada[3];

            string strNomeArq = dlgOpenTXT.FileName;
            FileStream fileStream = new FileStream(strNomeArq, FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(fileStream);

            char sep = CString.cEspacoBranco;

            forma.Text = "Obtendo o nº de órgãos/tecidos e as dimensões do paralelepípedo que o contém...";

            double xMin, yMin, zMin, xMax, yMax, zMax;
            xMin = yMin = zMin = double.MaxValue;
            xMax = yMax = zMax = double.MinValue;
            Point3D max = new Point3D(xMax, yMax, zMax), min = new Point3D(xMin, yMin, zMin);
            Point3D pto;
            string linha = reader.ReadLine();
            string[] vt;
            int nOrgaoTecidos = 0;
            // Same first pass: counts blocks and finds the vertex box, stopping at the first empty
            // line.
            while (!reader.EndOfStream)
            {
                if (!string.IsNullOrEmpty(linha))
                {
                    if (linha.Contains(descrVert_ini))
                    {
                        nOrgaoTecidos++;
                        while (true)
                        {
                            vt = CIO.ToArray1DStr(sep, reader, out linha);
                            if (vt != null && vt[0].Equals(descrFace_ini))
                            {
                                pto = CConverte.ToPoint3D(linha, sep, 2, 3, 4);
                                xMin = Math.Min(pto.X, xMin); yMin = Math.Min(pto.Y, yMin); zMin = Math.Min(pto.Z, zMin);
                                xMax = Math.Max(pto.X, xMax); yMax = Math.Max(pto.Y, yMax); zMax = Math.Max(pto.Z, zMax);
                            }
                            else
                                break;
                        }
                        min = new Point3D(xMin, yMin, zMin);
                        max = new Point3D(xMax, yMax, zMax);
                    }
                }
                else
                    break;

                linha = reader.ReadLine();
            }
            reader.Close();
            fileStream.Close();

            forma.Text = "Criando os fantomas SGI e preenchendo cada um com voxels obtidos nas informações sobre vértices e faces quadriláteras/triangulares do arquivo OBJ ...";
            // The block count sets the digit format used for the ids in file names, so the names
            // share one width.
            string strNumDigits = CString.StrFormato(nOrgaoTecidos);
            string extensao = ".sgi";
            // Output names reuse the input path without its extension. For example, with input
            // "model.obj", id 7 and a two-digit format such as "00", the name would be
            // "model07.sgi".
            string strSemExt = CString.StrSubtracao(strNomeArq, Path.GetExtension(strNomeArq));
            string strAux = string.Empty;
            double dx = max.X - min.X, dy = max.Y - min.Y, dz = max.Z - min.Z;
            double maxd = CEstatistica.Maximo(dx, dy, dz);
            double fEscalaRedimensionamento = desejavelLoNparalalelepipedo / maxd;
            uint nFatias = (uint)(fEscalaRedimensionamento * dz);
            uint nLinhas = (uint)(fEscalaRedimensionamento * dy);
            uint nColunas = (uint)(fEscalaRedimensionamento * dx);
            // Every per-organ volume uses this same size, so all saved files share one grid.
            Point3D fcSize = new Point3D((double)nColunas, (double)nLinhas, (double)nFatias);
            int lastColIdx = (int)nColunas - 1, lastRowIdx = (int)nLinhas - 1, lastSliceIdx = (int)nFatias - 1;
            Point ptSeqX = new Point(min.X, 0), ptSeqX2 = new Point(max.X, lastColIdx), ptSeqY = new Point(min.Y, 0), ptSeqY2 = new Point(max.Y, lastRowIdx),
                ptSeqZ = new Point(min.Z, 0), ptSeqZ2 = new Point(max.Z, lastSliceIdx);
            Point[] vtptsMinMaxSeqXsSeqYsSeqZs_Pln6 = new Point[] { ptSeqX, ptSeqX2, ptSeqY, ptSeqY2, ptSeqZ, ptSeqZ2 };

            Point3DCollection vtVertsSuperficieModelo;
            List<string> lststrIndsVts_Reta3D;
            reader = new StreamReader(new FileStream(strNomeArq, FileMode.Open, FileAccess.Read));
            linha = reader.ReadLine();
            byte indId = 1;
            byte backg = 0x00;
            int pos = 1;
            double fator = 0.12;
            // Same cap as in the contents variant: the block count plus one, limited to 255.
            byte maxIndId = (byte)Math.Min(nOrgaoTecidos + 1, 255);
            do
            {
                if (!string.IsNullOrEmpty(linha) && linha.Contains(descrVert_ini))
                {
                    // Parses the block at the reader's position into its vertices and segment
                    // index lines.
                    CIO.ListStrPorModelo_VerticesFaces_OBJ(sep, descrVert_ini, descrFace_ini, descrUltSecRet, pos, reader, out vtVertsSuperficieModelo, out lststrIndsVts_Reta3D);
                    forma.Text = string.Format("Criando e salvando o fantoma do órgão com o id = {0}...", indId);
                    // A fresh volume per block holds only that block's surface, drawn with indId.
                    CFantoma fl = new CFantoma(fcSize, backg);
                    AdicionaSuperficieModeloOBJ_Vertices(indId, vtVertsSuperficieModelo, vtptsMinMaxSeqXsSeqYsSeqZs_Pln6, fl);
                    if (lststrIndsVts_Reta3D.Count != 0)
                        AdicionaSuperficieModeloOBJ_SegmentosRetasPlanares(sep, indId, pos, fator, vtVertsSuperficieModelo, lststrIndsVts_Reta3D, vtptsMinMaxSeqXsSeqYsSeqZs_Pln6, fl);
                    // The offset is advanced right after drawing, since the segment routine above
                    // needed the block's starting number.
                    pos += vtVertsSuperficieModelo.Count;
                    forma.Text = string.Format("Transformações finais (inversão, transversal --> coronal --> nova inversão) - Id = {0}", indId);
                    // Here the orientation transforms run before the fill, unlike the contents
                    // variant, so the fill box is taken in the transformed orientation.
                    fl = FantomaInvertido(fl);
                    fl = ToCFantoma_TrocaOrientacoes(true, fl);
                    fl = FantomaInvertido(fl);

                    forma.Text = string.Format("Preenchedo o interior do órgão com Id = {0}", indId);
                    // The box of indId voxels in the transformed volume limits the fill.
                    paralelepipedo par = paralelepipedo.ToParalelepipedo(indId, fl);
                    fl = PreencheConteudo1Orgao(indId, indId, maxIndId, backg, par, fl);

                    // The file name joins the base path, the formatted id and the ".sgi"
                    // extension.
                    fl.Nome = string.Format("{0}{1}{2}", strSemExt, indId.ToString(strNumDigits), extensao);
                    // Each organ is written and released before the next block, so only one
                    // per-organ volume is alive at a time.
                    CIO.WriteSGI(fl);
                    LiberaEAnula(fl);
                    // Ids run 1 to 254 and then restart at 1, so files for blocks beyond the 254th
                    // reuse earlier ids in their names.
                    if (indId < 254)
                        indId++;
                    else
                        indId = 1;
                }
                // A marker line left in linha is handed back to the block parser on the next
                // iteration instead of being reread.
                if (!linha.Contains(descrVert_ini))
                    linha = reader.ReadLine();
            }
            while (!reader.EndOfStream);

            reader.Close();
            fileStream.Close();
        }

        /// <summary>
        /// Writes one SGI file for each block whose number falls in a range. The fifth field holds
        /// the first and last id separated by a space, and the interior is filled with
        /// PreencheBuracosInternosExternos1Orgao_FclfPt3.
        /// </summary>
        public static void ToCFantoma_OBJSGIs_PlhArrayList5(Form forma, Planilha plh, OpenFileDialog dlgOpenTXT)
        {
            string[] strsListaEntrada = CString.ToArray1DString(plh.listaSaida, 2);
            uint desejavelLoNparalalelepipedo = (uint)CConverte.ToDouble(strsListaEntrada[0]);
            string descrVert_ini = strsListaEntrada[1];
            string descrFace_ini = strsListaEntrada[2];
            string descrUltSecRet = strsListaEntrada[3];
            // The range is parsed as a point whose X is the first id and whose Y is the last, each
            // truncated to a byte.
            Point ptMinMaxIDs = CConverte.ToPointWPF(strsListaEntrada[4], CString.cEspacoBranco);
            byte indId = (byte)ptMinMaxIDs.X;
            byte maxId = (byte)ptMinMaxIDs.Y;
            string strNomeArq = dlgOpenTXT.FileName;
            FileStream fileStream = new FileStream(strNomeArq, FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(fileStream);

            char sep = CString.cEspacoBranco;

            forma.Text = "Obtendo o nº de órgãos/tecidos e as dimensões do paralelepípedo que o contém...";

            double xMin, yMin, zMin, xMax, yMax, zMax;
            xMin = yMin = zMin = double.MaxValue;
            xMax = yMax = zMax = double.MinValue;
            Point3D max = new Point3D(xMax, yMax, zMax), min = new Point3D(xMin, yMin, zMin);
            Point3D pto;
            string linha = reader.ReadLine();
            string[] vt;
            int nOrgaoTecidos = 0;
            // Same first pass; the box is shared by every output file so they all have the same
            // size.
            while (!reader.EndOfStream)
            {
                if (!string.IsNullOrEmpty(linha))
                {
                    if (linha.Contains(descrVert_ini))
                    {
                        nOrgaoTecidos++;
                        while (true)
                        {
                            vt = CIO.ToArray1DStr(sep, reader, out linha);
                            if (vt != null && vt[0].Equals(descrFace_ini))
                            {
                                pto = CConverte.ToPoint3D(linha, sep, 2, 3, 4);
                                xMin = Math.Min(pto.X, xMin); yMin = Math.Min(pto.Y, yMin); zMin = Math.Min(pto.Z, zMin);
                                xMax = Math.Max(pto.X, xMax); yMax = Math.Max(pto.Y, yMax); zMax = Math.Max(pto.Z, zMax);
                            }
                            else
                                break;
                        }
                        min = new Point3D(xMin, yMin, zMin);
                        max = new Point3D(xMax, yMax, zMax);
                    }
                }
                else
                    break;

                linha = reader.ReadLine();
            }
            reader.Close();
            fileStream.Close();

            forma.Text = "Criando os fantomas SGI e preenchendo cada um com voxels obtidos nas informações sobre vértices, normais e faces quidriláteras/triangulares do arquivo OBJ ...";
            // Digit width for the ids in file names comes from the total block count, not from the
            // range.
            string strNumDigits = CString.StrFormato(nOrgaoTecidos);
            string extensao = ".sgi";
            string strSemExt = CString.StrSubtracao(strNomeArq, Path.GetExtension(strNomeArq));
            string strAux = string.Empty;
            double dx = max.X - min.X, dy = max.Y - min.Y, dz = max.Z - min.Z;
            double maxd = CEstatistica.Maximo(dx, dy, dz);
            double fEscalaRedimensionamento = desejavelLoNparalalelepipedo / maxd;
            uint nFatias = (uint)(fEscalaRedimensionamento * dz);
            uint nLinhas = (uint)(fEscalaRedimensionamento * dy);
            uint nColunas = (uint)(fEscalaRedimensionamento * dx);
            // All per-organ volumes share this size.
            Point3D fcSize = new Point3D(nColunas, nLinhas, nFatias);
            int lastColIdx = (int)nColunas - 1, lastRowIdx = (int)nLinhas- 1, lastSliceIdx = (int)nFatias - 1;
            Point ptSeqX = new Point(min.X, 0), ptSeqX2 = new Point(max.X, lastColIdx), ptSeqY = new Point(min.Y, 0), ptSeqY2 = new Point(max.Y, lastRowIdx),
                ptSeqZ = new Point(min.Z, 0), ptSeqZ2 = new Point(max.Z, lastSliceIdx);
            Point[] vtptsMinMaxSeqXsSeqYsSeqZs_Pln6 = new Point[] { ptSeqX, ptSeqX2, ptSeqY, ptSeqY2, ptSeqZ, ptSeqZ2 };

            Point3DCollection vtVertsSuperficieModelo;
            List<string> lststrIndsVts_Reta3D;
            reader = new StreamReader(new FileStream(strNomeArq, FileMode.Open, FileAccess.Read));
            linha = reader.ReadLine();
            // contaId is the number of the block being parsed, starting at 1; idAtual is the next
            // id to write.
            byte contaId = 1;
            byte idAtual = indId;
            byte backg = 0x00;
            int pos = 1;
            double fator = 0.12;
            do
            {
                if (!string.IsNullOrEmpty(linha) && linha.Contains(descrVert_ini))
                {
                    CIO.ListStrPorModelo_VerticesFaces_OBJ(sep, descrVert_ini, descrFace_ini, descrUltSecRet, pos, reader, out vtVertsSuperficieModelo, out lststrIndsVts_Reta3D);
                    // Blocks numbered below the first id are only parsed. For example, with the
                    // range "3 5", blocks 1 and 2 are skipped, blocks 3, 4 and 5 are written as
                    // ids 3, 4 and 5, and the loop then stops.
                    if (contaId >= idAtual)
                    {
                        forma.Text = string.Format("Criando e salvando o fantoma do órgão com o id = {0}...", idAtual);
                        CFantoma fl = new CFantoma(fcSize, backg);
                        AdicionaSuperficieModeloOBJ_Vertices(idAtual, vtVertsSuperficieModelo, vtptsMinMaxSeqXsSeqYsSeqZs_Pln6, fl);
                        if (lststrIndsVts_Reta3D.Count != 0)
                            AdicionaSuperficieModeloOBJ_SegmentosRetasPlanares(sep, idAtual, pos, fator, vtVertsSuperficieModelo, lststrIndsVts_Reta3D, vtptsMinMaxSeqXsSeqYsSeqZs_Pln6, fl);
                        forma.Text = string.Format("Transformações finais (inversão, transversal --> coronal --> nova inversão) - Id = {0}", idAtual);
                        // Transforms run before the fill, as in the four-field variant.
                        fl = FantomaInvertido(fl);
                        fl = ToCFantoma_TrocaOrientacoes(true, fl);
                        fl = FantomaInvertido(fl);
                        forma.Text = string.Format("Preenchedo o interior do órgão com Id = {0}", idAtual);
                        paralelepipedo par = paralelepipedo.ToParalelepipedo(idAtual, fl);
                        // The fill receives the function ObtemIdVoxel_ContornoInternoOuExterno_3D
                        // as the rule for each voxel, together with the id and the box.
                        fl = CFantoma.PreencheBuracosInternosExternos1Orgao_FclfPt3(idAtual, idAtual, backg, par, fl, ObtemIdVoxel_ContornoInternoOuExterno_3D);
                        fl.Nome = string.Format("{0}{1}{2}", strSemExt, idAtual.ToString(strNumDigits), extensao);
                        CIO.WriteSGI(fl);
                        LiberaEAnula(fl);
                        // After the last id in the range is written, the loop ends without reading
                        // further.
                        if (idAtual < maxId)
                            idAtual++;
                        else
                            break;
                    }
                    // The vertex offset advances for skipped blocks too, because later index lines
                    // use global numbering.
                    pos += vtVertsSuperficieModelo.Count;
                    // contaId counts up to 254. Finishing the 254th block without having reached
                    // maxId throws, so inputs needing a range past that block stop here.
                    if (contaId < 254)
                        contaId++;
                    else
                        throw new Exception("Há mais de 255 órgão/tecidos no fantoma!!!");
                }
                // As in the other OBJ loops, a marker line still in linha is not reread.
                if (!linha.Contains(descrVert_ini))
                    linha = reader.ReadLine();
            }
            while (!reader.EndOfStream);
            reader.Close();
            fileStream.Close();
        }
        #endregion

        #region Conversões imagens para SGIs
        /// <summary>
        /// Builds a volume from every file in the chosen file's folder that has the same extension,
        /// one fatia per file in name order.
        /// </summary>
        public static CFantoma ToCFantoma_DLGDICOM(OpenFileDialog dlgOpenDICOM)
        {
            string folderName = Path.GetDirectoryName(dlgOpenDICOM.FileName);
            string extension = CString.StrExtensaoSemPonto(dlgOpenDICOM.FileName);// dcm
            string strExt = CString.StrExtensaoComAsteriscoEPonto(dlgOpenDICOM.FileName);
            // Only the top folder is searched; the name sort fixes the slice order, so names must
            // sort in acquisition order.
            string[] vtStr = Directory.GetFiles(folderName, strExt);
            Array.Sort(vtStr);
            // The first file sets the row and column counts for every slice.
            IOD dicomRead = new IOD(vtStr[0]);
            CTSliceInfo ctSlice = new CTSliceInfo(dicomRead.XDocument, dicomRead.FileName);
            System.Drawing.Bitmap bmp = CPID.ToBitmap((System.Windows.Media.Imaging.BitmapSource)ctSlice.GetPixelBufferAsBitmap());
            // The constructor is given slices, then rows (bitmap height), then columns (bitmap
            // width).
            CFantoma flc = new CFantoma(vtStr.Length, bmp.Height, bmp.Width);
            byte[] buffer;
            int buf, indice, vermelho, verde, azul;
            for (int i = 0; i < flc.Fatias; i++)
            {
                dicomRead = new IOD(vtStr[i]);
                ctSlice = new CTSliceInfo(dicomRead.XDocument, dicomRead.FileName);
                // The pixel buffer is read as 4 bytes per pixel in row-major order.
                buffer = ctSlice.GetPixelBuffer();
                for (int j = 0; j < flc.Linhas; j++)
                    for (int k = 0; k < flc.Colunas; k++)
                    {
                        // For example, in a 512-wide slice the pixel at row 2, column 3 is at
                        // index 2·512 + 3 = 1027, and its first three bytes are at 4108, 4109 and
                        // 4110.
                        indice = (int)(j * flc.Colunas + k);
                        vermelho = buffer[4 * indice];
                        verde = buffer[4 * indice + 1];
                        azul = buffer[4 * indice + 2];
                        // The voxel is the integer mean of the first three bytes of the pixel; the
                        // fourth byte is ignored.
                        buf = (vermelho + verde + azul) / 3;
                        if (buf > 255)
                            buf = 255;
                        else if (buf < 0)
                            buf = 0;
                        flc[i, j, k] = (byte)buf;
                    }
            }
            return flc;
        }

        /// <summary>
        /// Builds a volume from files with the chosen extension, searching the folder and all its
        /// subfolders. CPID.ReadDicomFileAndCreateBmp decodes each file and Adiciona stores it into
        /// a fatia.
        /// </summary>
        public static CFantoma ToCFantoma_DLGDICOM_HarshaEtAl2013(OpenFileDialog dlgOpenDICOM)
        {
            string folderName = Path.GetDirectoryName(dlgOpenDICOM.FileName);
            string extension = CString.StrExtensaoSemPonto(dlgOpenDICOM.FileName);// dcm
            string strExt = CString.StrExtensaoComAsteriscoEPonto(dlgOpenDICOM.FileName);
            // The full paths are sorted, so files from different subfolders are ordered by folder
            // name first.
            string[] vtStr = Directory.GetFiles(folderName, strExt, SearchOption.AllDirectories);
            Array.Sort(vtStr);
            // The first file is decoded once to size the volume and is then stored as slice 0.
            System.Drawing.Bitmap bmp = CPID.ReadDicomFileAndCreateBmp(vtStr[0]);
            CFantoma flc = new CFantoma(vtStr.Length, bmp.Height, bmp.Width);
            Adiciona(0, bmp, flc);
            // Each later bitmap is disposed right after Adiciona copies it into slice i.
            for (uint i = 1; i < vtStr.Length; i++)
            {
                bmp = CPID.ReadDicomFileAndCreateBmp(vtStr[i]);
                Adiciona(i, bmp, flc);
                bmp.Dispose();
            }
            return flc;
        }
        #endregion

        #region Construtores de "CFantoma"
        /// <summary>
        /// Rescales a double volume to bytes. The first dimension is fatias, the second linhas and
        /// the third colunas.
        /// </summary>
        public static CFantoma ToCFantoma(double[,,] bufrFLCEntrada)
        {
            // pt.X and pt.Y are the low and high ends of the range CEstatistica.Ptr2dMinMax
            // returns.
            Point pt = CEstatistica.Ptr2dMinMax(bufrFLCEntrada);
            // The two points pair pt.X with 0 and pt.Y with 255 as endpoints for the
            // interpolation.
            Point ptDestino = new Point(pt.X, 0), pt2Destino = new Point(pt.Y, 255);
            CFantoma flcRet = new CFantoma(bufrFLCEntrada.GetLength(0), bufrFLCEntrada.GetLength(1), bufrFLCEntrada.GetLength(2));
            for (int k = 0; k < flcRet.Fatias; k++)
                for (int i = 0; i < flcRet.Linhas; i++)
                    for (int j = 0; j < flcRet.Colunas; j++)
                        if (pt.X != pt.Y)
                            flcRet[k, i, j] = (byte)CMatematica.InterpolacaoLinear(bufrFLCEntrada[k, i, j], ptDestino, pt2Destino);
            return flcRet;
        }

        /// <summary>
        /// Loads a volume from the SGI file picked in the dialog, then releases the dialog through
        /// CIO.LiberaEAnula.
        /// </summary>
        public static CFantoma ToCFantoma(OpenFileDialog dlgOpenSGI)
        {
            CFantoma flcRet = new CFantoma(dlgOpenSGI.FileName);
            CIO.LiberaEAnula(dlgOpenSGI);
            return flcRet;
        }

        /// <summary>
        /// Stacks bitmaps as fatias. Every bitmap must be at least as large as the first, which
        /// sets the rows and columns.
        /// </summary>
        private static CFantoma ToCFantoma(System.Drawing.Bitmap[] vtBmpEntrada)
        {
            CFantoma fcRet = new CFantoma(vtBmpEntrada.Length, vtBmpEntrada[0].Height, vtBmpEntrada[0].Width);
            for (uint i = 0; i < fcRet.Fatias; i++)
                for (uint j = 0; j < fcRet.Linhas; j++)
                    for (uint k = 0; k < fcRet.Colunas; k++)
                        fcRet[i, j, k] = CConverte.ToByte(vtBmpEntrada[i].GetPixel((int)k, (int)j));
            return fcRet;
        }

        /// <summary>
        /// Stacks image files as fatias in array order; the first file sets the rows and columns.
        /// </summary>
        public static CFantoma ToCFantoma(string[] strsNomesArquivosImagensEntrada)
        {
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(strsNomesArquivosImagensEntrada[0]);
            CFantoma fcRet = new CFantoma(strsNomesArquivosImagensEntrada.Length, bmp.Height, bmp.Width);
            for (uint i = 0; i < fcRet.Fatias; i++)
            {
                // Each slice bitmap is opened, copied pixel by pixel through CConverte.ToByte, and
                // released before the next one.
                bmp = new System.Drawing.Bitmap(strsNomesArquivosImagensEntrada[i]);
                for (uint j = 0; j < fcRet.Linhas; j++)
                    for (uint k = 0; k < fcRet.Colunas; k++)
                        fcRet[i, j, k] = CConverte.ToByte(bmp.GetPixel((int)k, (int)j));
                CPID.LiberaEAnula(bmp);
            }
            return fcRet;
        }

        /// <summary>
        /// Fills a volume whose size comes from szi3dCLF. The array must hold at least one file per
        /// fatia, each file at least as large as the row and column counts.
        /// </summary>
        public static CFantoma ToCFantoma(Szi3D szi3dCLF, string[] strsNomesArquivosImagensEntrada)
        {
            CFantoma flcRet = new CFantoma(szi3dCLF);
            for (uint i = 0; i < flcRet.Fatias; i++)
            {
                System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(strsNomesArquivosImagensEntrada[i]);
                for (uint j = 0; j < flcRet.Linhas; j++)
                    for (uint k = 0; k < flcRet.Colunas; k++)
                        flcRet[i, j, k] = CConverte.ToByte(bmp.GetPixel((int)k, (int)j));
                // Each slice bitmap is released after its pixels are copied.
                CPID.LiberaEAnula(bmp);
            }
            return flcRet;
        }
        #endregion Construtores de "CFantoma"
    }
}
