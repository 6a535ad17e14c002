/*
 * Relabels voxels of a CFantoma, a byte volume indexed as [fatia, linha, coluna], by several
 * rules: contact with a reference id, region growth from seeds, random growth up to a percentage
 * of an id's voxels, table lookups and keep-lists, neighbourhood mode filters, Monte Carlo hole
 * filling, contour marking and interior filling. Most methods build an output with new
 * CFantoma(fanEntrada), new CFantoma(size) or Clone, change it and return it.
 * TrocaIdsInternos_MTC_MC, TrocaIds_MTC_MC, TrocaZeroPorId, TrocaIDporZero and
 * PreencheConteudo1Orgao write into the volume they are given. Wrappers ending in _FclfR,
 * _FclfPt3, _FclfVti or _Plh read parameters from a FormaCLF or a Planilha and pass them to a core
 * method. Points carry coordinates as X = coluna, Y = linha, Z = fatia, while the ContaVizinhos
 * helpers take (id, linha, coluna, fatia).
 */
using System;
using System.Windows;
using System.Collections;
using System.Windows.Media.Media3D;
using System.Windows.Forms;
using System.Windows.Media;

namespace QualaLor
{
    public partial class CFantoma
    {
        /// <summary>
        /// For each voxel holding either old id, writes the new id when ContaVizinhos27 finds the
        /// reference id nearby. Otherwise tags 6 and 7 also relabel voxels on the volume's border.
        /// Unless strLegendaButtonRadioMarcado equals the operation name stored at
        /// CPID.strsNomesOperacoesTroca[tagBotaoMarcado], it changes nothing and returns null, so
        /// callers must test the result.
        /// </summary>
        public static CFantoma TrocaDoisIdsRadioButton(
            int tagBotaoMarcado, 
            Point4D ptr4dIDVelho1IDVelho2IDNovoIDReferencia,
            CFantoma fanEntrada, 
            string strLegendaButtonRadioMarcado)
        {
            // The Point4D packs four ids. X and Y are the two ids to replace, Z the replacement,
            // and W the reference id whose presence nearby allows a change. Each double is
            // truncated to byte, e.g. 3.9 becomes 3.
            byte byId1Velho = (byte)ptr4dIDVelho1IDVelho2IDNovoIDReferencia.X,
                 byId2Velho = (byte)ptr4dIDVelho1IDVelho2IDNovoIDReferencia.Y,
                 byIdNovo = (byte)ptr4dIDVelho1IDVelho2IDNovoIDReferencia.Z,
                 byIdReferencia = (byte)ptr4dIDVelho1IDVelho2IDNovoIDReferencia.W;
            CFantoma cFantomaSaida = null;
            int nAux;
            if (strLegendaButtonRadioMarcado.Equals(CPID.strsNomesOperacoesTroca[tagBotaoMarcado]) == true)
            {
                // Reads and writes go to the same output during one scan. When the new id equals
                // the reference id, a voxel relabelled early counts as a reference neighbour for
                // voxels visited later in slice, line, column order, so the change can spread
                // along the scan in a single call.
                cFantomaSaida = new CFantoma(fanEntrada);
                    for (int f = 0; f < cFantomaSaida.Fatias; f++)
                        for (int l = 0; l < cFantomaSaida.Linhas; l++)
                            for (int c = 0; c < cFantomaSaida.Colunas; c++)
                                if ((cFantomaSaida[f, l, c] == byId1Velho) || (cFantomaSaida[f, l, c] == byId2Velho))
                                {
                                    // The argument order here is (linha, coluna, fatia), unlike
                                    // the indexer's [fatia, linha, coluna].
                                    nAux = ContaVizinhos27(byIdReferencia, l, c, f, cFantomaSaida);
                                    if (nAux > 0)
                                        cFantomaSaida[f, l, c] = byIdNovo;
                                    else if (tagBotaoMarcado == 6)//2D nas faces
                                    {
                                        // Since l and c are never negative, l * c == 0 means l or
                                        // c is zero. With the last-line and last-column tests,
                                        // this picks the rectangular border of every slice,
                                        // whatever f is. For a 4x4 slice, (0,2) and (3,1) qualify
                                        // and (1,2) does not.
                                        if ((l * c == 0) || (l == cFantomaSaida.Linhas - 1) || (c == cFantomaSaida.Colunas - 1))
                                            cFantomaSaida[f, l, c] = byIdNovo;
                                    }
                                    else if (tagBotaoMarcado == 7)//3D nas faces
                                    {
                                        // Adding f to the product and the last-slice test covers
                                        // all six faces of the volume. Every voxel of the first
                                        // and last slices qualifies, while inner slices qualify
                                        // only on their edge rings.
                                        if ((f*l*c == 0) || (f == cFantomaSaida.Fatias - 1) || (l == cFantomaSaida.Linhas - 1) || (c == cFantomaSaida.Colunas - 1))
                                            cFantomaSaida[f, l, c] = byIdNovo;
                                    }
                                }

            }
            return cFantomaSaida;
        }


        /// <summary>
        /// Shows a spreadsheet dialog with one row for the old and new ids and one row per seed. If
        /// the dialog ends with bCalcular true, the values go to TrocaRegiaoAPartirDeSementes;
        /// otherwise the method returns null.
        /// </summary>
        public static CFantoma TrocaRegiaoAPartirDeSementes_FclfR(
            System.Windows.Forms.Form forma,
            bool bRegiao3D,
            FormaCLF fclf,
            CFantoma fanEntrada)
        {
            // The seed count is the form value truncated to int. It must be 0 to 4, since each
            // seed row takes its default from one of the four slice corners in ptrs.
            int nAux = (int)fclf.ToDouble();
            ArrayList alPlanilha = new ArrayList(nAux + 1);
            // Row 0 offers old id 0 and new id 200 as defaults, which the user may edit in the
            // dialog.
            alPlanilha.Add(new CLinhaWF(new string[] { "Id Velho, Id Novo, -)", "0", "200", "-" }));
            int nColunasMenosUm = (int)fanEntrada.Colunas - 1,
                nLinhasMenosUm = (int)fanEntrada.Linhas - 1;
            // These are the corners of a slice as (coluna, linha): top left, top right, bottom
            // left, bottom right.
            Point[] ptrs = { new Point(0, 0),
                         new Point(nColunasMenosUm, 0),
                         new Point(0, nLinhasMenosUm),
                         new Point(nColunasMenosUm, nLinhasMenosUm)};
            // Seed i defaults to corner i-1 on slice 0. With two seeds, the rows start at (0, 0,
            // 0) and (Colunas-1, 0, 0).
            for (int i = 1; i <= nAux; i++)
                alPlanilha.Add(new CLinhaWF(new string[] { $"Localização da {i}a Semente",
                                                ptrs[i - 1].X.ToString(),
                                                ptrs[i - 1].Y.ToString(), "0" }));
            Planilha plh = new Planilha(forma.Icon, alPlanilha, forma.Text, new string[] { "", "", "", "" }, Planilha.vtiLargurasColunas);
            plh.ShowDialog();
            Point3DCollection cPtr3dSementes = new Point3DCollection();
            PointCollection cPontosID = new PointCollection();
            if (plh.bCalcular == true)
            {
                ArrayList alEntrada = plh.listaSaida;
                // Each row becomes one Point from the two columns named here. Point 0 holds (old
                // id, new id) and point i holds seed i's (coluna, linha).
                cPontosID = CConverte.ToPointCollection(alEntrada, 2, 3);
                // The loop runs Count-1 times and offsets by one to skip the id row. Each seed's
                // slice is read from cell 3 of its own spreadsheet row.
                for (int i = 0; i < cPontosID.Count - 1; i++)
                {
                    CLinhaWF lwf = (CLinhaWF)alEntrada[i + 1];
                    cPtr3dSementes.Add( new Point3D(cPontosID[i+1].X, cPontosID[i+1].Y, Convert.ToDouble(lwf[3])));
                }
            }
            else
                return null;

            // cPontosID[0] carries the ids as X = old, Y = new.
            return TrocaRegiaoAPartirDeSementes(bRegiao3D, cPontosID[0], cPtr3dSementes, fanEntrada);
        }

        /// <summary>
        /// Paints each seed with the new id and grows it through neighbouring voxels of the old id,
        /// either in 3D or slice by slice. Seeds are Point3D with X = coluna, Y = linha, Z = fatia.
        /// Any exception, such as a seed outside the volume, is shown in a message box, and the
        /// partly filled output is still returned.
        /// </summary>
        public static CFantoma TrocaRegiaoAPartirDeSementes(bool bRegiao3D,
                                                            Point ptr2dIDVelhoIDNovo,
                                                            Point3DCollection colecaoPtr3dCLFPosicaoSemente,
                                                            CFantoma fanEntrada)
        {
            byte byIDVelho = (byte)ptr2dIDVelhoIDNovo.X,
                 byIDNovo = (byte)ptr2dIDVelhoIDNovo.Y;
            int nAux = 0;
            CFantoma cFantomaSaida = new CFantoma(fanEntrada);
            try
            {
                // In 3D mode, every pass after seeding rescans the whole volume. For each voxel
                // already holding the new id, it repeats the six-direction fill and calls
                // PreencheEmVoltaDaSemente7 when ContaVizinhos7 finds old-id neighbours.
                if (bRegiao3D == true)
                {
                    for (int p = 0; p < colecaoPtr3dCLFPosicaoSemente.Count; p++)
                        PreencheSementeNosSeisSentidos(ptr2dIDVelhoIDNovo, colecaoPtr3dCLFPosicaoSemente[p], cFantomaSaida);

                    bool bAdicionado = true;
                    // The loop stops after the first full pass in which no new-id voxel reports
                    // any old-id neighbour. Each pass costs a scan of the entire volume.
                    while (bAdicionado)
                    {
                        bAdicionado = false;
                        for (int f = 0; f < cFantomaSaida.Fatias; f++)
                            for (int l = 0; l < cFantomaSaida.Linhas; l++)
                                for (int c = 0; c < cFantomaSaida.Colunas; c++)
                                    if (byIDNovo == cFantomaSaida[f, l, c])
                                    {
                                        // The six-direction fill is called for every new-id voxel
                                        // on every pass, including seeds processed in earlier
                                        // passes.
                                        PreencheSementeNosSeisSentidos(
                                            ptr2dIDVelhoIDNovo,
                                            new Point3D(c, l, f),
                                            cFantomaSaida);
                                        nAux = ContaVizinhos7(byIDVelho, l, c, f, cFantomaSaida);
                                        if (nAux > 0)
                                        {
                                            PreencheEmVoltaDaSemente7(byIDVelho,
                                                                     byIDNovo,
                                                                     l, c, f,
                                                                     cFantomaSaida);
                                            bAdicionado = true;
                                        }
                                    }
                    }
                }
                else //pinta em um único corte 2D espalhado na fatia
                {
                    // In 2D mode, seeds are first spread with
                    // PreencheSementeEmDoisSentidos_Fatias. Each slice is then grown to its own
                    // fixed point before the next one, scanning only slice f and using
                    // ContaVizinhos5 and PreencheEmVoltaDaSemente5.
                    for (int p = 0; p < colecaoPtr3dCLFPosicaoSemente.Count; p++)
                        PreencheSementeEmDoisSentidos_Fatias(ptr2dIDVelhoIDNovo, colecaoPtr3dCLFPosicaoSemente[p], cFantomaSaida);

                    // There is one flag per slice, but only the entry for the current slice is in
                    // use at any time.
                    bool[] bAdicionado1 = new bool[cFantomaSaida.Fatias];
                    for (int f = 0; f < cFantomaSaida.Fatias; f++)
                    {
                        bAdicionado1[f] = true;
                        while (bAdicionado1[f] == true)
                        {
                            bAdicionado1[f] = false;
                            for (int l = 0; l < cFantomaSaida.Linhas; l++)
                                for (int c = 0; c < cFantomaSaida.Colunas; c++)
                                    if (byIDNovo == cFantomaSaida[f, l, c])
                                    {
                                        nAux = ContaVizinhos5(byIDVelho, l, c, f, cFantomaSaida);
                                        if (nAux > 0)
                                        {
                                            PreencheEmVoltaDaSemente5(byIDVelho,
                                                                     byIDNovo,
                                                                     l, c, f,
                                                                     cFantomaSaida);
                                            bAdicionado1[f] = true;
                                        }
                                    }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception text is shown; execution continues and returns the output in
                // its current state.
                System.Windows.MessageBox.Show(ex.Message);
            }
            return cFantomaSaida;
        }


        /// <summary>
        /// Grows a new-id region from one seed by converting old-id voxels next to randomly drawn
        /// region voxels, until a set percentage of the old id's voxels has been converted. In
        /// listaEntrada, row 0 gives (old id, new id, percent) and row 1 gives the seed as (coluna,
        /// linha, fatia).
        /// </summary>
        public static CFantoma TrocaRegiaoAPartirDePercentual(ArrayList listaEntrada, CFantoma fanEntrada)
        {
            Point3DCollection cPtr3dTudo = CConverte.ToPoint3DCollection(listaEntrada, 2, 3, 4);
            double dPercentual = cPtr3dTudo[0].Z;
            Point ptrIDVelhoIDNovo = new Point(cPtr3dTudo[0].X, cPtr3dTudo[0].Y);
            Point3D ptr3dCLFPosicaoSemente = cPtr3dTudo[1];
            byte byIDVelho = (byte)ptrIDVelhoIDNovo.X,
                    byIDNovo = (byte)ptrIDVelhoIDNovo.Y;
            
            CFantoma cFantomaSaida = new CFantoma(fanEntrada);
            try
            {
                // The seed is written before counting, so if it held the old id it is not counted.
                cFantomaSaida[(int)ptr3dCLFPosicaoSemente.Z, (int)ptr3dCLFPosicaoSemente.Y, (int)ptr3dCLFPosicaoSemente.X] = byIDNovo;

                // Target = old-id voxels × percent / 100, truncated, so 1000 voxels at 12.5 gives
                // 125. nDoisVezesNVoxels is the number of consecutive fruitless draws that ends
                // the loop.
                int nCincoPorNVoxel = (int)((ContaVoxels(byIDVelho, cFantomaSaida) * dPercentual)/100.0),
                    nDoisVezesNVoxels = 2 * (int)cFantomaSaida.NVoxels;
                int n, l, c;
                int nAux = 0, m = 0;

                // m counts draws since the last conversion, and each conversion resets it to 0.
                // The loop ends when 2 × NVoxels draws in a row convert nothing, or when the
                // target is reached.
                while (m < nDoisVezesNVoxels)
                {
                    // Random.Next upper bounds are exclusive, so each index covers 0 to size-1.
                    n = CGNA.randNativo.Next(0, (int)cFantomaSaida.Fatias);
                    l = CGNA.randNativo.Next(0, (int)cFantomaSaida.Linhas);
                    c = CGNA.randNativo.Next(0, (int)cFantomaSaida.Colunas);
                    // Only draws that land on the region can grow it; any other draw just advances
                    // m.
                    if (byIDNovo == cFantomaSaida[n, l, c])
                    {
                        // Scans the 3x3x3 block around the drawn voxel, skipping positions outside
                        // the volume. The centre holds the new id, so it never matches the old id.
                        for (int pd = n - 1; pd <= n + 1; pd++)
                            for (int ld = l - 1; ld <= l + 1; ld++)
                                for (int cd = c - 1; cd <= c + 1; cd++)
                                    if ((-1 < (pd)) && ((pd) < cFantomaSaida.Fatias) && 
                                        (-1 < (ld)) && ((ld) < cFantomaSaida.Linhas) &&
                                        (-1 < (cd)) && ((cd) < cFantomaSaida.Colunas))                                    
                                        if (byIDVelho == cFantomaSaida[pd, ld, cd])
                                        {
                                            // Once the target is reached, pushing ld and pd past
                                            // their limits and breaking out of the column loop
                                            // exits all three loops. Setting m to the limit then
                                            // ends the while loop after m++.
                                            if (nAux < nCincoPorNVoxel)
                                            {
                                                cFantomaSaida[pd, ld, cd] = byIDNovo;
                                                nAux++;
                                                m = 0;
                                            }
                                            else
                                            {
                                                ld = (int)cFantomaSaida.Linhas;
                                                pd = (int)cFantomaSaida.Fatias;
                                                m = nDoisVezesNVoxels;
                                                break;
                                            }
                                        }
                    }
                    m++;
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
            return cFantomaSaida;
        }



        /// <summary>
        /// Unpacks spreadsheet rows for the core TrocaParalelepipedo. Row 0 holds (old id, new id,
        /// third value) and row 1 the seed. With bParalelepipedoFornecido true, the third value is
        /// the percentage and rows 2 and 3 build the box. Otherwise the percentage comes from row
        /// 2's X, and row 0's third value goes to ToParalelepipedo, as other methods pass an organ
        /// id, to derive the box from the volume.
        /// </summary>
        public static CFantoma TrocaParalelepipedo(
            bool bParalelepipedoFornecido,
            ArrayList listaEntrada,
            CFantoma fanEntrada)
        {
            Point3DCollection cPtr3dTudo = CConverte.ToPoint3DCollection(listaEntrada, 2, 3, 4);
            double dPercentual = bParalelepipedoFornecido ? cPtr3dTudo[0].Z : cPtr3dTudo[2].X;
            Point ptrIDVelhoIDNovo = new Point(cPtr3dTudo[0].X, cPtr3dTudo[0].Y);
            Point3D ptr3dCLFPosicaoSemente = cPtr3dTudo[1];
            paralelepipedo cVolume = bParalelepipedoFornecido ?
                                        new paralelepipedo(cPtr3dTudo[2], cPtr3dTudo[3]) :
                                        paralelepipedo.ToParalelepipedo(cPtr3dTudo[0].Z, fanEntrada);
            return TrocaParalelepipedo(dPercentual, ptrIDVelhoIDNovo, cVolume, ptr3dCLFPosicaoSemente, fanEntrada);
        }

        /// <summary>
        /// Uses the same random growth as TrocaRegiaoAPartirDePercentual, but draws are restricted
        /// to the box. Each hit converts old-id voxels in a 5x5x5 block (nDis = 2) that may reach
        /// past the box but not past the volume. If no voxel in the box holds the new id, no draw
        /// can start growth, and the loop ends after 2 × NVoxels draws.
        /// </summary>
        public static CFantoma TrocaParalelepipedo(
            double percDeVoxelsTrocados,
            Point ptr2dIDVelhoIDNovo,
            paralelepipedo volume,
            Point3D ptr3dCLFPosicaoSemente,
            CFantoma fanEntrada)
        {
            byte byIDVelho = (byte)ptr2dIDVelhoIDNovo.X,
                 byIDNovo = (byte)ptr2dIDVelhoIDNovo.Y;
            CFantoma cFantomaSaida = new CFantoma(fanEntrada);
            try
            {
                // The seed coordinates reach the indexer in (fatia, linha, coluna) order: Z, Y, X.
                cFantomaSaida[ptr3dCLFPosicaoSemente.Z, ptr3dCLFPosicaoSemente.Y, ptr3dCLFPosicaoSemente.X] = byIDNovo;
                // The target is the old-id count × percentage / 100, truncated, counted over the
                // whole volume rather than the box.
                int nCincoPorNVoxel = (int)((ContaVoxels(byIDVelho, cFantomaSaida) * percDeVoxelsTrocados) / 100.0),
                    nDoisVezesNVoxels = 2 * (int)cFantomaSaida.NVoxels;
                int f, l, c, ptm = 0, m=0, nDis = 2;

                while (m < nDoisVezesNVoxels)
                {
                    // Each range is [location, location + size), so Z = 10 with 5 slices draws
                    // slices 10 to 14. The box is expected to lie inside the volume, since the
                    // drawn indexes reach the indexer unchecked.
                    f = CGNA.randNativo.Next((int)volume.PTR3DLocalizacao.Z, (int)(volume.PTR3DLocalizacao.Z + volume.SIZEI3D.Fatias));//Z é coordenada da fatia...
                    l = CGNA.randNativo.Next((int)volume.PTR3DLocalizacao.Y, (int)(volume.PTR3DLocalizacao.Y + volume.SIZEI3D.Linhas));//Y da coordenada da Linha
                    c = CGNA.randNativo.Next((int)volume.PTR3DLocalizacao.X, (int)(volume.PTR3DLocalizacao.X + volume.SIZEI3D.Colunas));//x da Coluna... tudo no paralelepípedo

                    if (byIDNovo == cFantomaSaida[f, l, c])
                    {
                        // The block spans -2 to +2 on each axis and is bounds-checked against the
                        // volume, not the box.
                        for (int pd = f-nDis; pd <= f+nDis; pd++)
                            for (int ld = l-nDis; ld <= l+nDis; ld++)
                                for (int cd = c-nDis; cd <= c+nDis; cd++)
                                    if ((-1 < (pd)) && ((pd) < cFantomaSaida.Fatias) &&
                                        (-1 < (ld)) && ((ld) < cFantomaSaida.Linhas) &&
                                        (-1 < (cd)) && ((cd) < cFantomaSaida.Colunas))
                                        if (byIDVelho == cFantomaSaida[pd, ld, cd])
                                        {
                                            // Reaching the target ends all loops the same way as
                                            // in TrocaRegiaoAPartirDePercentual.
                                            if (ptm < nCincoPorNVoxel)
                                            {
                                                cFantomaSaida[pd, ld,cd] = byIDNovo;
                                                ptm++;
                                                m = 0;
                                            }
                                            else
                                            {
                                                ld = (int)cFantomaSaida.Linhas;
                                                pd = (int)cFantomaSaida.Fatias;
                                                m = nDoisVezesNVoxels;
                                                break;
                                            }
                                        }
                    }
                    m++;
                }
            }
            catch (Exception ex)                
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
            return cFantomaSaida;
        }


        /// <summary>
        /// Applies a lookup table of (old id, new id) pairs from the spreadsheet to every voxel by
        /// linear index. For each voxel, the first pair whose old id matches wins and the break
        /// skips the rest, so chains are not followed. With pairs (1→2) and (2→3), a voxel holding
        /// 1 ends as 2, not 3.
        /// </summary>
        public static CFantoma Troca_PlhPointCollection(Planilha plh, CFantoma fanEntrada)
        {
            PointCollection pointsCIdVelhoIdNovo = CConverte.ToPointCollection(plh.listaSaida, 1, 2);
            CFantoma cFantomaSaida = new CFantoma(fanEntrada); 
            for (uint l = 0; l < cFantomaSaida.NVoxels; l++)
            {
                for (int k = 0; k < pointsCIdVelhoIdNovo.Count; k++)
                    if ((byte)(pointsCIdVelhoIdNovo[k].X) == cFantomaSaida[l])
                    {
                        cFantomaSaida[l] = (byte)(pointsCIdVelhoIdNovo[k].Y);
                        break;
                    }
            }

            return cFantomaSaida;
        }

        /// <summary>
        /// Keeps voxels whose id is in the list from the form's first field and sets every other
        /// voxel to the id in the second field. With list {1, 4} and new id 0, a voxel holding 4
        /// stays and one holding 7 becomes 0. With an empty list, the inner loop never runs and
        /// nothing changes.
        /// </summary>
        public static CFantoma MantemIntervaloIDs_FclfVti(FormaCLF fclf, CFantoma fanEntrada)
        {
            int[] inteiros = fclf.ToArray1DInt_TextBox(0);
            byte byNovoId = CConverte.ToByte(fclf[1]);
            CFantoma cFantomaSaida = new CFantoma(fanEntrada);
            for (uint l = 0; l < cFantomaSaida.NVoxels; l++)
                if (cFantomaSaida[l] != byNovoId)
                {
                    for (int k = 0; k < inteiros.Length; k++)
                    {
                        if (inteiros[k] == cFantomaSaida[l])
                            break;

                        // This point is reached only when no entry matched, because a match breaks
                        // out first.
                        if (k == inteiros.Length - 1)
                            cFantomaSaida[l] = byNovoId;
                    }
                }
            return cFantomaSaida;
        }

        //De 1 em 1 voxel
        public static CFantoma TrocaPorModa_FclfPt3(
            FormaCLF fclf,
            CFantoma fanEntrada)
        {
            // The form gives the mask edge for each axis. Each edge, truncated to int, must be odd
            // so the mask has a centre voxel: 3 or 5 pass, while 4 throws.
            Point3D ptr3dVizinhanca = fclf.ToPoint3D();
            if (((int)ptr3dVizinhanca.X % 2 == 0) ||
                ((int)ptr3dVizinhanca.Y % 2 == 0) ||
                ((int)ptr3dVizinhanca.Z % 2 == 0))
            {
                throw new Exception("A aresta da máscara para a MODA deve ser ímpar!!!");
            }
            return TrocaIds_Moda(ptr3dVizinhanca, fanEntrada);
        }

        //De 1 em 1 voxel
        public static CFantoma TrocaIds_Moda(Point3D ptr3dVizinhanca, CFantoma fanEntrada)
        {
            // The output is built from the input's size only. Each voxel receives the mode of its
            // neighbourhood in fanEntrada, which is never written, so results do not depend on
            // scan order.
            CFantoma cFantomaSaida = new CFantoma(fanEntrada.Size);
            byte byModa;
            for (int f = 0; f < cFantomaSaida.Fatias; f++)
                for (int l = 0; l < cFantomaSaida.Linhas; l++)
                    for (int c = 0; c < cFantomaSaida.Colunas; c++)
                    {
                        byModa = fanEntrada.CortaMtByte3d_ObtemModa(f, l, c, ptr3dVizinhanca);
                        // Writing only when the value differs still leaves every output voxel
                        // equal to its mode.
                        if (
                            (byModa != cFantomaSaida[f, l, c])
                            )
                        {
                            cFantomaSaida[f, l, c] = byModa;
                        }
                    }
            return cFantomaSaida;
        }


        /// <summary>
        /// Form value X is the hole id to fill, Y the stop threshold and Z the number of cycles.
        /// Cycle k uses threshold nVoxels / k in integer division, e.g. 1000 with 3 cycles gives
        /// 1000, 500 and 333, so later cycles keep making passes at lower yields. The callee writes
        /// into cFantomaSaida directly, and zero cycles return it as built.
        /// </summary>
        public static CFantoma TrocaIdsInternos_Moda_MC_FclfPt3(
            Form forma,
            FormaCLF fclf,
            CFantoma fanEntrada)
        {
            Point3D ptr3dParametros = fclf.ToPoint3D();
            byte byIdDoOrgao = (byte)ptr3dParametros.X;
            int nVoxels = (int)ptr3dParametros.Y;
            int nNumeroDeCiclos = (int)ptr3dParametros.Z;

            CFantoma cFantomaSaida = new CFantoma(fanEntrada);

            int nCicloAtual = 0;
            while (nCicloAtual < nNumeroDeCiclos)
            {
                nCicloAtual++;
                forma.Text = $"Adicionando voxels com o auxílio da função estatística MODA de regiões 3x3x3... {nCicloAtual} de {nNumeroDeCiclos} ciclos";
                TrocaIdsInternos_MTC_MC(forma, byIdDoOrgao, nVoxels / nCicloAtual, nCicloAtual, nNumeroDeCiclos,
                                        EnumMedidasTendenciaCentral.Moda,
                                        cFantomaSaida);
            }
            return cFantomaSaida;
        }

        /// <summary>
        /// Only the Moda option does anything; other values of enumMTCFuncao leave the volume
        /// alone. Randomly drawn hole voxels of fanEntrada take the 3x3x3 mode read from
        /// cFantomaSaida when that mode is not the hole id. Changes go straight into fanEntrada.
        /// cFantomaSaida is used only for reading and is released by LiberaEAnula at the end.
        /// </summary>
        public static void TrocaIdsInternos_MTC_MC(System.Windows.Forms.Form forma,
                                            byte idBuracoVelho,
                                            int NVoxelsParar, int nCicloAtual, int NCiclosMC,
                                            EnumMedidasTendenciaCentral enumMTCFuncao,
                                            CFantoma fanEntrada)
        {
            CFantoma cFantomaSaida = new CFantoma(fanEntrada);

            if (enumMTCFuncao == EnumMedidasTendenciaCentral.Moda)
            {
                byte byModa;
                int nDeVoxels = int.MaxValue;
                int l, c, f;
                long nDeTentativas = 0;
                int nMaximoDeTentativas = 214748;
                int nCicloMonteCarlo = int.MaxValue;
                int maxC = (int)fanEntrada.Colunas,
                    maxl = (int)fanEntrada.Linhas,
                    maxf = (int)fanEntrada.Fatias;

                // Each outer pass makes nMaximoDeTentativas random draws and stops once a pass
                // fills fewer than NVoxelsParar voxels. nCicloMonteCarlo is int.MaxValue, so the
                // attempt count ends the loop only after about 10,000 passes.
                while ((nDeTentativas < nCicloMonteCarlo) && (nDeVoxels >= NVoxelsParar))
                {
                    nDeVoxels = 0;
                    for (int m = 0; m < nMaximoDeTentativas; m++)
                    {
                        l = CGNA.randNativo.Next(0, maxl);
                        c = CGNA.randNativo.Next(0, maxC);
                        f = CGNA.randNativo.Next(0, maxf);

                        // The hole test reads fanEntrada, so a voxel filled earlier in this call
                        // no longer passes it.
                        if (fanEntrada[f, l, c] == idBuracoVelho)
                        {
                            byModa = cFantomaSaida.CortaMtByte3d_ObtemModa(f, l, c, ConstantesRENVOTRA.ptr3dVizinhanca3x3x3);
                            if (byModa != idBuracoVelho)
                            {
                                fanEntrada[f, l, c] = byModa;
                                nDeVoxels++;
                            }
                        }
                        nDeTentativas++;
                    }

                    // The title shows the count of the pass just finished, the same value the
                    // while condition tests against NVoxelsParar.
                    forma.Text = $"No ciclo {nCicloAtual} / {NCiclosMC} foram adicionados {nDeVoxels} voxels";
                }

                LiberaEAnula(cFantomaSaida);
            }
        }

        /// <summary>
        /// Inside a box taken from the spreadsheet, every voxel holding the id from row 2, cell 1
        /// gets the value CEstatistica.VizinhoMaisFrequenteDifIdAtual returns for its position.
        /// LimitesInclusive gives inclusive bounds, hence the &lt;= loops. Replacements are written
        /// into the clone during the scan, so voxels visited later see earlier replacements as
        /// neighbours.
        /// </summary>
        public static CFantoma TrocaIdModaRegiao3D_Plh(Planilha plh, CFantoma fanEntrada)
        {
            ArrayList alEntrada = plh.listaSaida;

            Point3D p3din = CConverte.ToPoint3D(alEntrada, 1, 2, 3, 4);
            Szi3D szHW = CConverte.ToSzi3D(alEntrada, 2, 2, 3, 4);
            paralelepipedo volume = new paralelepipedo(p3din, szHW);
            int nColunaInicial, nColunaFinal, nLinhaInicial, nLinhaFinal, nFatiaInicial, nFatiaFinal;
            paralelepipedo.LimitesInclusive(volume,
                                            out nColunaInicial,
                                            out nLinhaInicial,
                                            out nFatiaInicial,
                                            out nColunaFinal,
                                            out nLinhaFinal,
                                            out nFatiaFinal);
            

            CLinhaWF lwfIdDoOrgaoEhNovoId = alEntrada[2] as CLinhaWF;
            byte byNovoId = CConverte.ToByte(lwfIdDoOrgaoEhNovoId, 1);

            CFantoma cFantomaSaida = fanEntrada.Clone();
            for (int f = nFatiaInicial; f <= nFatiaFinal; f++)
            {
                for (int l = nLinhaInicial; l <= nLinhaFinal; l++)
                {
                    for (int c = nColunaInicial; c <= nColunaFinal; c++)
                        if (cFantomaSaida[f, l, c]==byNovoId)
                            cFantomaSaida[f, l, c] = CEstatistica.VizinhoMaisFrequenteDifIdAtual(f, l, c, cFantomaSaida);
                }
            }

            return cFantomaSaida;
        }

        /// <summary>
        /// Form value X is the id to replace, Y the organ id and Z the stop threshold. Draws are
        /// limited to the organ id's box, whose exclusive upper bounds match what Random.Next
        /// expects. A drawn voxel holding the id to replace takes the 3x3x3 mode when that differs.
        /// Otherwise it takes the organ id when more than 3 of the 27 block voxels hold it.
        /// </summary>
        public static CFantoma TrocaIdsModa_MC_FclfPt3(System.Windows.Forms.Form forma, FormaCLF fclf, CFantoma fanEntrada)
        {
            Point3D ptr3dParametros = fclf.ToPoint3D();
            byte byIdNovo = (byte)ptr3dParametros.X;
            byte byIdOrgao = (byte)ptr3dParametros.Y;
            int nVoxels = (int)ptr3dParametros.Z;

            int ci, li, fi, cf, lf, ff;
            paralelepipedo.LimitesExclusivoSuperior(byIdOrgao, fanEntrada,
                                                    out ci, out li, out fi,
                                                    out cf, out lf, out ff);

            CFantoma cFantomaSaida = new CFantoma(fanEntrada);

            byte byModa;
            int f, l, c;
            // nBlocos = int.MaxValue / 1000 = 2147483 draws per pass. After 1000 passes nCt is
            // 2,147,483,000, still below int.MaxValue, so at most 1001 passes run.
            int nAux = int.MaxValue, nAux1 = 0,
                nCtL1 = 1000,
                nBlocos = int.MaxValue / nCtL1,
                mmCt = 0,
                nTotal = int.MaxValue;
            long nCt = 0;
            byte[, ,] msc;
            while ((nCt < nTotal)  && (nAux >= nVoxels))
            {
                mmCt++;
                nAux = 0;
                for (nAux1 = 0; nAux1 < nBlocos; nAux1++)
                {
                    l = CGNA.randNativo.Next(li, lf);
                    c = CGNA.randNativo.Next(ci, cf);
                    f = CGNA.randNativo.Next(fi, ff);
                    // fanEntrada is never written here, so every pass tests the same input. Each
                    // pass counts any voxel it rewrites, including ones rewritten in an earlier
                    // pass.
                    if (fanEntrada[f, l, c] == byIdNovo)
                    {
                        msc = fanEntrada.CortaMtb3d(f, l, c, ConstantesRENVOTRA.ptr3dVizinhanca3x3x3);
                        byModa = CEstatistica.Moda(msc);
                        if (byModa != byIdNovo)
                        {
                            cFantomaSaida[f, l, c] = byModa;
                            nAux++;
                        }
                        else
                        {
                            // The count covers the whole 3x3x3 block, centre included.
                            int nAuxContaOcorrenciaId = CMatematica.ContaOcorrencias(byIdOrgao, msc);
                            if (nAuxContaOcorrenciaId > 3)
                            {
                                cFantomaSaida[f, l, c] = byIdOrgao;
                                nAux++;
                            }

                        }
                    }
                    nCt++;
                }
                forma.Text = $"Nº de ciclos atual: {mmCt} de {nCtL1}... Neste foram adicionados {nAux} voxels";
            }

            return cFantomaSaida;
        }

        /// <summary>
        /// Scans each voxel of the organ's box once. A voxel holding the old id becomes the organ
        /// id when its cube's mode is another id, or when the organ id fills more than a third of
        /// the cube. Reads come from fanEntrada and writes go to the output, so scan order does not
        /// matter.
        /// </summary>
        public static CFantoma TrocaIdsModa_FclfPt3(System.Windows.Forms.Form forma, FormaCLF fclf, CFantoma fanEntrada)
        {
            Point3D ptr3dParametros = fclf.ToPoint3D();
            byte byIdVelho = (byte)ptr3dParametros.X;
            byte byIdOrgao = (byte)ptr3dParametros.Y;
            double dArestaDoCubo = ptr3dParametros.Z;
            if (dArestaDoCubo%2 == 0) throw new Exception("A aresta da máscara para a MODA deve ser ímpar!!!");

            Point3D ptr3dMascara = new Point3D(dArestaDoCubo, dArestaDoCubo, dArestaDoCubo);
            // Limit = edge³ / 3, truncated: edge 3 gives 9 and edge 5 gives 41 (125 / 3).
            int nLimiteParaZerosVizinhos = (int)(Math.Pow(dArestaDoCubo, 3) / 3);
            CFantoma cFantomaSaida = new CFantoma(fanEntrada);

            int ci, li, fi, cf, lf, ff;
            forma.Text = $"Obtendo o paralelepípedo que contém o órgão com id = {byIdOrgao}";
            paralelepipedo.LimitesExclusivoSuperior(byIdOrgao, fanEntrada,
                                                    out ci, out li, out fi,
                                                    out cf, out lf, out ff);
            forma.Text = $"Preenchendo buracos...";

            byte[,,] msc;
            int zeros, nAux1 = 0;
            for (int f = fi; f < ff; f++)
                for (int l = li; l < lf; l++)
                    for (int c = ci; c < cf; c++)
                    {
                        if (fanEntrada[f,l,c]==byIdVelho)
                        {
                            msc = fanEntrada.CortaMtb3d(f, l, c, ptr3dMascara);
                            byte byModa = CEstatistica.Moda(msc);
                            if (byModa != byIdVelho)
                            {
                                // Both branches write the organ id, not the mode itself.
                                cFantomaSaida[f, l, c] = byIdOrgao;
                                nAux1++;
                            }
                            else
                            {
                                zeros = CMatematica.ContaOcorrencias(byIdOrgao, msc);
                                if (zeros > nLimiteParaZerosVizinhos)
                                {
                                    cFantomaSaida[f, l, c] = byIdOrgao;
                                    nAux1++;
                                }

                            }
                        }
                        
                    }

            forma.Text = $"Foram adicionados {nAux1} voxels";
            // Pauses the calling thread for ten seconds after the count is put on the title.
            System.Threading.Thread.Sleep(10000);
            return cFantomaSaida;
        }


        /// <summary>
        /// Works like TrocaIdsInternos_MTC_MC, but draws within mtiMinMaxOrgao. Its row 0 holds
        /// minima and row 1 maxima as (coluna, linha, fatia), with maxima exclusive. When the mode
        /// is the hole id, the voxel still becomes idOrgao if more than 2 of the 27 block voxels
        /// hold it. Writes go into fanEntrada; cFantomaSaida is only read and is released at the
        /// end.
        /// </summary>
        public static void TrocaIds_MTC_MC(System.Windows.Forms.Form forma,
                                            byte idBuracoVelho, byte idOrgao,
                                            int NVoxelsParar, int nCicloAtual, int NCiclosMC,
                                            EnumMedidasTendenciaCentral enumMTCFuncao,
                                            int[,] mtiMinMaxOrgao,
                                            CFantoma fanEntrada)
        {
            CFantoma cFantomaSaida = new CFantoma(fanEntrada);

            if (enumMTCFuncao == EnumMedidasTendenciaCentral.Moda)
            {
                byte byModa;
                int nDeVoxels = int.MaxValue, m = 0;
                int l, c, f;
                long nDeTentativas = 0;
                // With 2147483 draws per pass, nDeTentativas reaches int.MaxValue after at most
                // 1001 passes.
                int nMaximoDeTentativas = 2147483;
                int nCicloMonteCarlo = int.MaxValue; 

                int minC = mtiMinMaxOrgao[0, 0],
                    minl = mtiMinMaxOrgao[0, 1],
                    minf = mtiMinMaxOrgao[0, 2],
                    maxC = mtiMinMaxOrgao[1, 0],
                    maxl = mtiMinMaxOrgao[1, 1],
                    maxf = mtiMinMaxOrgao[1, 2];

                byte[,,] msc;
                while ((nDeTentativas < nCicloMonteCarlo) && (nDeVoxels >= NVoxelsParar))
                {
                    nDeVoxels = 0;
                    for (m = 0; m < nMaximoDeTentativas; m++)
                    {
                        l = CGNA.randNativo.Next(minl, maxl);
                        c = CGNA.randNativo.Next(minC, maxC);
                        f = CGNA.randNativo.Next(minf, maxf);

                        if (fanEntrada[f, l, c] == idBuracoVelho)
                        {
                            msc = cFantomaSaida.CortaMtb3d(f, l, c, ConstantesRENVOTRA.ptr3dVizinhanca3x3x3);
                            byModa = CEstatistica.Moda(msc);
                            if (byModa != idBuracoVelho)
                            {
                                fanEntrada[f, l, c] = byModa;
                                nDeVoxels++;
                            }
                            else
                            {
                                int zeros = CMatematica.ContaOcorrencias(idOrgao, msc);
                                if (zeros > 2)
                                {
                                    fanEntrada[f, l, c] = idOrgao;
                                    nDeVoxels++;
                                }

                            }
                        }
                        nDeTentativas++;
                    }

                    forma.Text = $"No ciclo {nCicloAtual} / {NCiclosMC} foram adicionados {nDeVoxels} voxels";
                }

                LiberaEAnula(cFantomaSaida);
            }
        }

        
        /// <summary>
        /// Fills zero voxels of the output with the nonzero 3x3x3 mode of fanEntrada at random
        /// positions across the whole volume. Filling stops when a pass adds fewer than
        /// NVoxelsParar voxels. This fill runs once for each id returned by ObtemIds, with counters
        /// reset each time. Modes come from fanEntrada, so filled voxels never feed later modes.
        /// </summary>
        public static CFantoma TrocaZerosInternos_Moda_MC(System.Windows.Forms.Form forma,
                                            int NVoxelsParar, int nCicloAtual, int nTotalCiclos,
                                            CFantoma fanEntrada)
        {
            CFantoma cFantomaSaida = new CFantoma(fanEntrada);
            System.Collections.Generic.List<byte> cIds = ObtemIds(false, cFantomaSaida);
            foreach (byte byId in cIds)
            {
                paralelepipedo volume = paralelepipedo.ToParalelepipedo(byId, fanEntrada);
                byte byModa;
                int nDeVoxels = int.MaxValue;
                int l, c, f;
                long nDeTentativas = 0;
                int nMaximoDeTentativas = 214748;
                int nCicloMonteCarlo = int.MaxValue;
                int nAux;
                int maxC = (int)cFantomaSaida.Colunas,
                    maxl = (int)cFantomaSaida.Linhas,
                    maxf = (int)cFantomaSaida.Fatias;

                while ((nDeTentativas < nCicloMonteCarlo) && (nDeVoxels >= NVoxelsParar))
                {
                    nDeVoxels = 0;
                    for (nAux = 0; nAux < nMaximoDeTentativas; nAux++)
                    {
                        l = CGNA.randNativo.Next(0, maxl);
                        c = CGNA.randNativo.Next(0, maxC);
                        f = CGNA.randNativo.Next(0, maxf);

                        // The zero test reads the output, so a voxel filled in any earlier pass or
                        // run is skipped.
                        if (cFantomaSaida[f, l, c] == 0)
                        {
                            byModa = fanEntrada.CortaMtByte3d_ObtemModa(f, l, c, ConstantesRENVOTRA.ptr3dVizinhanca3x3x3);
                            if (byModa != 0)
                            {
                                cFantomaSaida[f, l, c] = byModa;
                                nDeVoxels++;
                            }
                        }
                        nDeTentativas++;
                    }

                    forma.Text = $"No ciclo {nCicloAtual} / {nTotalCiclos} foram adicionados {nDeVoxels} voxels";
                }
            }
            return cFantomaSaida;
        }

        /// <summary>
        /// Rounds each coordinate by adding 0.5 and truncating, so 2.4 gives 2 and 2.5 gives 3, and
        /// clamps indexes above the last one. It then writes id only where the voxel holds 0 and
        /// reports whether it did.
        /// </summary>
        public static bool TrocaZeroPorId(int id, Point3D ptr3dPosicao0, CFantoma fan)
        {
            bool bSucesso = false;
            uint c = (uint)(ptr3dPosicao0.X + 0.5),
                 l = (uint)(ptr3dPosicao0.Y + 0.5),
                 f = (uint)(ptr3dPosicao0.Z + 0.5);
            
            if (l < 0) l = 0;
            // For example, with 100 lines, Y = 120.3 becomes 99.
            if (l > fan.Linhas-1) l = fan.Linhas-1;
            if (c < 0) c = 0;
            if (c > fan.Colunas-1) c = fan.Colunas-1;
            if (f < 0) f = 0;
            if (f > fan.Fatias-1) f = fan.Fatias-1;

            if (fan[f, l, c] == 0)
            {
                fan[f, l, c] = (byte)id; 
                bSucesso = true;
            }
            return bSucesso;
        }

        /// <summary>
        /// Uses the same rounding, clamping and zero-only write as TrocaZeroPorId. idPosicaoAtual
        /// returns the value at the position afterwards: (byte)id on success, or the existing
        /// nonzero value otherwise.
        /// </summary>
        public static bool TrocaIDporZero(int id, Point3D ptr3dPosicao0, CFantoma fan, out byte idPosicaoAtual)
        {
            bool bSucesso = false;
            uint c = (uint)(ptr3dPosicao0.X + 0.5),
                 l = (uint)(ptr3dPosicao0.Y + 0.5),
                 f = (uint)(ptr3dPosicao0.Z + 0.5);
            
            if (l < 0) l = 0;
            if (l > fan.Linhas-1) l = fan.Linhas-1;
            if (c < 0) c = 0;
            if (c > fan.Colunas-1) c = fan.Colunas-1;
            if (f < 0) f = 0;
            if (f > fan.Fatias-1) f = fan.Fatias-1;

            if (fan[f, l, c] == 0)
            {
                fan[f, l, c] = (byte)id;
                bSucesso = true;
            }
            idPosicaoAtual = fan[f, l, c];
            return bSucesso;
        }


        /// <summary>
        /// Form value X is the interior id, Y the contour id and Z the repetition count. Each
        /// repetition recomputes the interior's box on the output. Every interior voxel with a face
        /// neighbour in fanEntrada that is not the interior id becomes the contour id. Positions
        /// outside the volume count as 0, so for a nonzero interior id, voxels on the volume's
        /// faces become contour.
        /// </summary>
        public static CFantoma ConstrucaoContorno_FclfPt3(FormaCLF fclf, CFantoma fanEntrada)
        {
            Point3D ptr3dParametros = fclf.ToPoint3D();
            byte byIdInterno = (byte)ptr3dParametros.X,
                    byContorno = (byte)ptr3dParametros.Y;
            int nVezes = (int)ptr3dParametros.Z;

            int ci, li, fi, cf, lf, ff;
            CFantoma cFantomaSaida = fanEntrada.Clone();
            byte n, n1, n2, n3, n4, n5;
            for (int nAux = 0; nAux < nVezes; nAux++)
            {
                paralelepipedo.LimitesExclusivoSuperior(byIdInterno, cFantomaSaida,
                                                        out ci, out li, out fi,
                                                        out cf, out lf, out ff);
                for (int f = fi; f < ff; f++)
                    for (int l = li; l < lf; l++)
                        for (int c = ci; c < cf; c++)
                            if (cFantomaSaida[f, l, c] == byIdInterno)
                            {
                                n = n1 = n2 = n3 = n4 = n5 = 0;
                                // Neighbours come from fanEntrada, which is never written here, so
                                // each voxel gets the same answer in every repetition.
                                if(f > 0) n = fanEntrada[f - 1, l, c];
                                if(f < cFantomaSaida.Fatias-1) n1 = fanEntrada[f+1,l,c];
                                if(c > 0) n2 = fanEntrada[f,l,c-1];
                                if(c < cFantomaSaida.Colunas - 1) n3 = fanEntrada[f,l,c+1];
                                if(l > 0) n4 = fanEntrada[f,l-1,c];
                                if(l < cFantomaSaida.Linhas - 1) n5 = fanEntrada[f,l+1,c];                                
                                if(n != byIdInterno || n1 != byIdInterno || n2 != byIdInterno || n3 != byIdInterno || n4 != byIdInterno || n5 != byIdInterno)                                
                                        cFantomaSaida[f,l,c]= byContorno;                                
                            }
            }
            return cFantomaSaida;
        }


        /// <summary>
        /// Form value X is the new content id, Y the contour id and Z the temporary background id;
        /// the fixed background passed on is 0. The box is taken around the contour id.
        /// </summary>
        public static CFantoma PreencheConteudo1Orgao_FclfPt3(FormaCLF fclf, CFantoma fanEntrada)
        {
            Point3D ptr3dParametros = fclf.ToPoint3D();
            byte byIdDoConteudo = (byte)ptr3dParametros.X;
            byte byIdContorno = (byte)ptr3dParametros.Y;
            byte byIdFundoFixo = (byte)ptr3dParametros.Z;

            paralelepipedo paraOrgao = paralelepipedo.ToParalelepipedo(byIdContorno, fanEntrada);
            return PreencheConteudo1Orgao(byIdDoConteudo, byIdContorno, byIdFundoFixo, 0, 
                                            paraOrgao,
                                            fanEntrada);
        }
        
        /// <summary>
        /// Form values X and Y are the content and contour ids. The box is taken around the contour
        /// id, and CriaConteudo1Orgao does the work.
        /// </summary>
        public static CFantoma CriaConteudo1Orgao_FclfPt3(FormaCLF fclf, CFantoma fanEntrada)
        {
            Point ptr2pParametros = fclf.ToPointWPF();
            byte byIdDoConteudo = (byte)ptr2pParametros.X;
            byte byIdContorno = (byte)ptr2pParametros.Y;
            paralelepipedo paraOrgao = paralelepipedo.ToParalelepipedo(byIdContorno, fanEntrada);
            return CriaConteudo1Orgao(byIdDoConteudo, byIdContorno, 
                                        paraOrgao,
                                        fanEntrada);
        }

        /// <summary>
        /// Works within the organ's box. The fixed background is swapped for idFundoTemp when the
        /// two differ, every voxel that is neither temporary background, contour nor content
        /// becomes content, and the background is swapped back. A repeated pass then turns content
        /// voxels that touch the fixed background into contour or background, and the contour id is
        /// restored last. Writes go into fanEntrada or into the volumes that TrocaFundo and TrocaID
        /// return.
        /// </summary>
        public static CFantoma PreencheConteudo1Orgao(
                byte idConteudoNovo, byte idContornoFixo, byte idFundoTemp, byte idFundoFixo,
                                                paralelepipedo volumeOrgao, CFantoma fanEntrada)
        {
            paralelepipedo.LimitesExclusivoSuperior(volumeOrgao,
                                                out int ci, out int li, out int fi,
                                                out int cf, out int lf, out int ff);

            //troca temporário dos fundos pelo idDeFundoTemp
            if (idFundoTemp != idFundoFixo)
                fanEntrada = TrocaFundo(idFundoFixo, idFundoTemp,
                               ci, li, fi,
                               cf, lf, ff,
                               fanEntrada);

            // A null from TrocaFundo skips every later step, and null is returned.
            if (fanEntrada != null)
            {
                byte idAntiContornoFixo = idContornoFixo;
                // When content and contour share an id, the contour first moves to a temporary
                // random id so the fill below can tell them apart.
                if (idConteudoNovo == idContornoFixo)
                {
                    // The temporary id must differ from the contour and both background ids; since
                    // idConteudoNovo equals the contour here, it also differs from the content.
                    // Next(0, 256) draws 0 to 255, and with at most three reserved values each
                    // draw succeeds with probability at least 253/256.
                    byte[] vetIdsReservados = new byte[]{idContornoFixo, idFundoFixo, idFundoTemp};
                    byte bRand;
                    bool bAchou;
                    while(true)
                    {
                        bRand = (byte)CGNA.randNativo.Next(0, 256);
                        bAchou = false;
                        for(int z=0; z<vetIdsReservados.Length; z++)
                            if(bRand == vetIdsReservados[z])
                            {
                                bAchou = true;
                                break;
                            }
                        if(bAchou == false)
                        {
                            idAntiContornoFixo = bRand;
                            break;
                        }
                    }                

                    //extrair o IdDoContorno
                    fanEntrada = TrocaID(idContornoFixo, idAntiContornoFixo,
                                    ci, li, fi,
                                    cf, lf, ff, fanEntrada);
                }
                //passe para todos os voxels trocando para idConteudoNovo onde não for contorno, idFundo e idConteudoNovo
                for (int f = fi; f < ff; f++)
                    for (int l = li; l < lf; l++)
                        for (int c = ci; c < cf; c++)
                            if (fanEntrada[f, l, c] != idFundoTemp &&
                                fanEntrada[f, l, c] != idAntiContornoFixo &&
                                fanEntrada[f, l, c] != idConteudoNovo)
                                fanEntrada[f, l, c] = idConteudoNovo;
                //set back
                if (idFundoTemp != idFundoFixo)
                    fanEntrada = TrocaID(idFundoTemp, idFundoFixo,
                                    ci, li, fi,
                                    cf, lf, ff, fanEntrada);

                // Repeats until a pass changes nothing. In each pass, a content voxel with any
                // fixed-background neighbour (per ContaVizinhos7) takes the contour id when at
                // least as many neighbours are contour, otherwise the background. Counts of 2 and
                // 2 give contour; 3 background and 1 contour give background.
                bool bTrocou = false;
                while (true)
                {
                    bTrocou = false;
                    for (int f = fi; f < ff; f++)
                        for (int l = li; l < lf; l++)
                            for (int c = ci; c < cf; c++)
                                if (fanEntrada[f, l, c] == idConteudoNovo)
                                {
                                    int aux1 = ContaVizinhos7(idFundoFixo, l, c, f, fanEntrada);
                                    if (aux1 > 0)
                                    {
                                        int aux2 = ContaVizinhos7(idAntiContornoFixo, l, c, f, fanEntrada);
                                        fanEntrada[f, l, c] = aux2 >= aux1 ? idAntiContornoFixo : idFundoFixo;
                                        bTrocou = true;
                                    }
                                }
                    if(bTrocou == false)
                    {
                        break;
                    }
                }
                //set back
                if (idAntiContornoFixo != idContornoFixo)
                    fanEntrada = TrocaID(idAntiContornoFixo, idContornoFixo,
                                    ci, li, fi,
                                    cf, lf, ff, fanEntrada);
            }
            return fanEntrada;
        }
    }
}
