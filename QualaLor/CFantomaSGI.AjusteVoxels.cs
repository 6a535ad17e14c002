/*
 * Reshapes labelled voxel volumes, where each voxel holds a byte id, by moving a chosen number of
 * voxels between ids. Deterministic layer sweeps shift a contour/interior border, and random
 * sampling grows or shrinks an id until a target count is met, guided by neighbour counts. Every
 * edit goes through the phantom's indexers, either [slice, row, column] or linear. Several methods
 * return an edited clone, while the Mediana and form-driven sampling helpers edit the instance
 * they are called on. The neighbour counters (in-plane 4 and 8, face 6, full 26, any odd window)
 * drive those choices, and two static builders make synthetic phantoms.
 */
using System;
using System.Drawing;
using System.Windows.Media.Media3D;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace QualaLor
{
    public partial class CFantomaSGI : CFantomaBASE
    {
        #region Métodos Públicos

        /// <summary>
        /// Este método troca para o id do interior NVoxelsSubtrairDoContorno voxels do contorno vizinhos ao interior.
        /// </summary>
        public CFantomaSGI SubtraiVoxelsContorno_Det_MC(int NVoxelsSubtrairDoContorno, byte[] vtbIdContornoIdInterior, VolumeOfInterest volumeIdContorno)
        {
            // Two identical copies are made: fansgiInterno takes the edits, and fansgi is a
            // snapshot of the previous pass so neighbour tests see only last pass's labels;
            // without it, a voxel flipped early in a sweep would let its neighbours flip in the
            // same sweep and erode more than one layer per pass.
            CFantomaSGI fansgiInterno, fansgi;
            CloneDuplo(out fansgiInterno, out fansgi);

            // vtbIdContornoIdInterior needs at least two entries: index 0 is the contour id and
            // index 1 the interior id.
            byte idContorno = vtbIdContornoIdInterior[0];
            byte idInterior = vtbIdContornoIdInterior[1];
            int nVizinhos;
            // Running total across all passes; it is never reset, so each pass keeps counting from
            // where the previous one stopped.
            int NSubstituicoesEmContornoLocalizado = 0;

            // flag que indica que o numero alvo de substituicoes foi atingido.
            bool bSubstituicoesEmContornoLocalizado;

            bool termina = false;
            // Each pass flips one layer of contour voxels, and the loop ends only when a pass
            // carries the running total up to NVoxelsSubtrairDoContorno, so contour voxels must
            // keep touching the interior on every pass for it to finish.
            while (!termina)
            {
                bSubstituicoesEmContornoLocalizado = false;
                // lista dos pontos de sugestao de erode
                int iF, iRanu, j, k, i;
                // Holds only this pass's flips, so any trimming below undoes voxels of the last
                // layer and leaves earlier layers whole.
                List<Point3D> ls3dSugestaoErode = new List<Point3D>();
                // The scan covers only the volume of interest, using its exclusive upper bounds on
                // slices, rows and columns.
                for (iF = volumeIdContorno.Fmin; iF < volumeIdContorno.FmaxExclusivo; iF++)
                    for (int jL = volumeIdContorno.Lmin; jL < volumeIdContorno.LmaxExclusivo; jL++)
                        for (iRanu = volumeIdContorno.Cmin; iRanu < volumeIdContorno.CmaxExclusivo; iRanu++)
                            if (fansgiInterno[iF, jL, iRanu] == idContorno)
                            {
                                // Face neighbours (6-connectivity) are read from the snapshot, not
                                // from fansgiInterno, which is being edited.
                                nVizinhos = fansgi.ContaVizinhos7(idInterior, jL, iRanu, iF);
                                if (nVizinhos > 0)
                                {
                                    // The point is stored as (column, row, slice) in X, Y, Z,
                                    // matching how it is unpacked below.
                                    fansgiInterno[iF, jL, iRanu] = idInterior;
                                    NSubstituicoesEmContornoLocalizado++;
                                    ls3dSugestaoErode.Add(new Point3D(iRanu, jL, iF));
                                    // The total rises by one at a time and so passes through the
                                    // target exactly once; equality is enough to mark this pass as
                                    // the last, even when more voxels flip after it.
                                    if (NSubstituicoesEmContornoLocalizado == NVoxelsSubtrairDoContorno)
                                        bSubstituicoesEmContornoLocalizado = true;
                                }
                            }

                if (bSubstituicoesEmContornoLocalizado)
                {
                    // neste caso, algum Fantoma interno do processo deveria chegar à condição if abaixo!
                    termina = true;
                    // Overshoot is removed at random. Example: target 10, total 6 after pass one
                    // and 13 after pass two, so three random flips of pass two return to the
                    // contour id, leaving 10.
                    while (NSubstituicoesEmContornoLocalizado > NVoxelsSubtrairDoContorno)
                    {
                        // Ranu picks an index into this pass's list of flipped points.
                        i = (int)(RandomGenerator.Ranu(0, ls3dSugestaoErode.Count));
                        k = (int)(ls3dSugestaoErode[i].X);
                        j = (int)(ls3dSugestaoErode[i].Y);
                        iF = (int)(ls3dSugestaoErode[i].Z);
                        // A point drawn again after being reverted already holds the contour id
                        // and is skipped, so each reversal lowers the total by exactly one
                        // distinct voxel.
                        if (fansgiInterno[iF, j, k] == idInterior)
                        {
                            fansgiInterno[iF, j, k] = idContorno;
                            NSubstituicoesEmContornoLocalizado--;
                            if (NSubstituicoesEmContornoLocalizado == NVoxelsSubtrairDoContorno)
                            {
                                termina = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Target not reached yet: the snapshot is refreshed with this pass's result,
                    // so the next pass works from the new border.
                    fansgi = fansgiInterno.Clone();
                }
            }

            return fansgiInterno;
        }




        /// <summary>
        /// Este método troca para o id do contorno NVoxelsAdicionarContorno voxels do interior vizinhos ao contorno.
        /// </summary>
        public CFantomaSGI AdicionaVoxelsContorno_Det_MC(int NVoxelsAdicionarContorno, byte[] vtbIdContornoIdInterior, VolumeOfInterest volumeIdContorno)
        {
            // Mirror of SubtraiVoxelsContorno_Det_MC with the roles swapped: interior voxels
            // touching the contour become contour, so the contour grows inward one layer per pass,
            // using the same snapshot pair and running total.
            CFantomaSGI fansgiInterno, fansgi;
            CloneDuplo(out fansgiInterno, out fansgi);

            byte idContorno = vtbIdContornoIdInterior[0];
            byte idInterior = vtbIdContornoIdInterior[1];
            int nVizinhos;
            int NSubstituicoesEmContornoLocalizado = 0;

            // flag que indica que o numero alvo de substituicoes foi atingido.
            bool bSubstituicoesEmContornoLocalizado;

            bool termina = false;
            while (!termina)
            {
                bSubstituicoesEmContornoLocalizado = false;
                // lista dos pontos de sugestao de erode
                int iF, iRanu, j, k, i;
                List<Point3D> ls3dSugestaoErode = new List<Point3D>();
                for (iF = volumeIdContorno.Fmin; iF < volumeIdContorno.FmaxExclusivo; iF++)
                    for (int jL = volumeIdContorno.Lmin; jL < volumeIdContorno.LmaxExclusivo; jL++)
                        for (iRanu = volumeIdContorno.Cmin; iRanu < volumeIdContorno.CmaxExclusivo; iRanu++)
                            if (fansgiInterno[iF, jL, iRanu] == idInterior)
                            {
                                // Uses the 6-connected contour neighbours in the snapshot, so a
                                // voxel converts only if it bordered the contour before this pass
                                // began.
                                nVizinhos = fansgi.ContaVizinhos7(idContorno, jL, iRanu, iF);
                                if (nVizinhos > 0)
                                {
                                    fansgiInterno[iF, jL, iRanu] = idContorno;
                                    NSubstituicoesEmContornoLocalizado++;
                                    ls3dSugestaoErode.Add(new Point3D(iRanu, jL, iF));
                                    // Equality is met once on the way up, which marks this pass as
                                    // the final one.
                                    if (NSubstituicoesEmContornoLocalizado == NVoxelsAdicionarContorno)
                                        bSubstituicoesEmContornoLocalizado = true;
                                }
                            }

                if (bSubstituicoesEmContornoLocalizado)
                {
                    // neste caso, algum Fantoma interno do processo deveria chegar à condição if abaixo!
                    termina = true;
                    // Extra conversions of the final pass go back to the interior id at random
                    // until the total equals NVoxelsAdicionarContorno; points already reverted are
                    // skipped by the id test.
                    while (NSubstituicoesEmContornoLocalizado > NVoxelsAdicionarContorno)
                    {
                        i = (int)(RandomGenerator.Ranu(0, ls3dSugestaoErode.Count));
                        k = (int)(ls3dSugestaoErode[i].X);
                        j = (int)(ls3dSugestaoErode[i].Y);
                        iF = (int)(ls3dSugestaoErode[i].Z);
                        if (fansgiInterno[iF, j, k] == idContorno)
                        {
                            fansgiInterno[iF, j, k] = idInterior;
                            NSubstituicoesEmContornoLocalizado--;
                            if (NSubstituicoesEmContornoLocalizado == NVoxelsAdicionarContorno)
                            {
                                termina = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Target not reached: the snapshot takes this pass's result for the next
                    // layer.
                    fansgi = fansgiInterno.Clone();
                }
            }

            return fansgiInterno;
        }





        /// <summary>
        /// Este método mantém os ids externos, ajustando o(s) id(s) internos.
        /// Requer inputs de ids, voi e usa o critrério de contorno da máscara.
        /// </summary>
        /// <param name="fclf"></param>
        /// <returns></returns>
        public CFantomaSGI AjustaIDViz_Mediana_MC_Fclf(FormaCLF fclf)
        {
            // Any parsing or sampling error is shown in a message box, and the method still
            // returns a clone that reflects whatever edits reached this phantom before the
            // failure.
            try
            {
                // Field 0 holds the target voxel count for the adjusted id.
                int nVoxelsAlvoId1 = fclf.ToInt(0);
                // Field 1 is a comma-separated id list: the first id is the one adjusted and the
                // rest are the ids it trades voxels with, e.g. 3,1,2 gives idNovo 3 and old ids
                // {1,2}.
                byte[] vtbId = fclf.ToArray1DByte_TextBox(1, CStringMistas.cVirgula);
                byte idNovo = vtbId[0];
                // The old ids are the list minus its first entry, so a list with a single id
                // leaves this array empty and nothing can be exchanged.
                byte[] vtbIdsVelhos = new byte[vtbId.Length - 1];
                for (int i = 0; i < vtbIdsVelhos.Length; i++)
                    vtbIdsVelhos[i] = vtbId[i + 1];

                Point3D pt = CPoint3DCollection.ToPoint3D(fclf, 2, CStringMistas.cVirgula);
                // A product of integer dimensions is odd only when every dimension is odd, so one
                // test covers all three: 3x3x3 gives 27 and passes, while 3x4x3 gives 36 and
                // throws.
                if ((int)(pt.X * pt.Y * pt.Z) % 2 == 0)
                    throw new Exception("As dimensões da Máscara devem ser ÍMPARES!");
                // The volume is built from this phantom before the median filter runs, and the
                // later count and sampling stay inside it.
                VolumeOfInterest volume = new VolumeOfInterest(this, idNovo, false);
                // Called for its effect on this phantom, so the count and sampling below act on
                // the filtered voxels.
                Mediana(pt);

                int nVoxelsId1 = ContaVoxels(idNovo, volume);
                // The sign picks the direction. Target 5000 with 4800 present gives +200 to add,
                // and with 5300 present gives -300, so 300 are removed. In the removal call,
                // idNovo fills the helper's idVelho parameter and the old ids become its
                // replacement candidates.
                int nVoxelsDif = nVoxelsAlvoId1 - nVoxelsId1;
                if (nVoxelsDif > 0)
                    AdicionaVoxels_Mediana_MC(nVoxelsDif, idNovo, vtbIdsVelhos, volume);
                else if (nVoxelsDif < 0)
                    SubtraiVoxels_Mediana_MC(-nVoxelsDif, idNovo, vtbIdsVelhos, volume);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            // Returns a copy, so later edits to the result do not reach this phantom.
            return Clone();
        }



        /// <summary>
        /// Este método mantém os ids externos, ajustando o(s) id(s) internos de forma que venham a assumir 
        /// valores aleatórios no intervalo [IdBase-Desvio, IdBase+Desvio]. O parâmetro fclf requer ter inputs
        /// ND, IdBase, Desvio, VEsferico, Percentil.
        /// </summary>
        /// <param name="formaWF"></param>
        /// <param name="fclf"></param>
        /// <returns></returns>
        public CFantomaSGI AjustaIDDesvioIntervalo_MC_Fclf(CForm formaWF, FormaCLF fclf)
        {
            // Stays null if an error occurs before construction, and null is then returned after
            // the message box.
            CFantomaSGI fanSaida = null;

            try
            {
                formaWF.Text = "Lendo os dados de entrada e criando o fanSaida com os ids em [IdBase-Desvio, IdBase+Desvio]...";
                // Field 0 is the target count of the base id, and field 1 is the base id.
                int nVoxelsAlvoIdNovo = fclf.ToInt(0);
                byte idNovo = fclf.ToByte(1);
                List<byte> lsIdsCenaOrdenados = ObtemListIdsOrdenados(false);

                // Field 2 holds three comma-separated bytes: the deviation, then the minimum and
                // maximum count of neighbours among the 26 that is later accepted when adding or
                // removing voxels.
                byte[] vtbh = fclf.ToArray1DByte_TextBox(2, CStringMistas.cVirgula);
                byte desvio = vtbh[0];
                byte vEsferico = vtbh[1];
                byte percentil = vtbh[2];
                // The interval is computed in int and clamped to the byte range: base 100 with
                // deviation 10 gives [90,110], base 5 gives [0,15], and base 250 gives [240,255].
                int intervalo_min = idNovo - desvio;
                if (intervalo_min < 0)
                    intervalo_min = 0;

                int intervalo_max = idNovo + desvio;
                if (intervalo_max > 255)
                    intervalo_max = 255;

                // Keeps the scene ids inside the interval, in the order of the sorted list.
                List<byte> lsIdsNovos = new List<byte>();
                int iii;
                for (iii = 0; iii < lsIdsCenaOrdenados.Count; iii++)
                    if (lsIdsCenaOrdenados[iii] >= intervalo_min && lsIdsCenaOrdenados[iii] <= intervalo_max)
                        lsIdsNovos.Add(lsIdsCenaOrdenados[iii]);

                fanSaida = new CFantomaSGI(lsIdsNovos, idNovo, this);

                formaWF.Text = "Polimentos com o gradiente de Sobel 3D, Max(fanSobel,fanSaida) e Mediana...";
                // The Sobel result is merged with fanSaida by CEstatistica.Maximo and then median
                // filtered with a 3x3x3 window before the ids are replaced.
                CFantomaSGI fanSobel = fanSaida.GradienteSobel(true);
                fanSaida = CEstatistica.Maximo(fanSobel, fanSaida);
                fanSaida.Mediana(ConstantesRENVOTRA.ptr3dVizinhanca3x3x3);

                fanSaida = fanSaida.TrocaIDsNaoNulosPorId(idNovo);

                // Counts over the whole volume returned by Volume(), not over a region of
                // interest.
                int nVoxelsIdNovo = fanSaida.ContaVoxels(idNovo, fanSaida.Volume());
                // Positive means too few voxels: target 20000 with 18500 present gives 1500 to
                // add, and 21000 present gives 1000 to remove.
                int nVoxelsDif = nVoxelsAlvoIdNovo - nVoxelsIdNovo;
                // vEsferico and percentil become nvmin and nvmax, the accepted range of the
                // neighbour count tested for each candidate voxel.
                if (nVoxelsDif > 0)
                    fanSaida.AdicionaVoxels_MC(formaWF, nVoxelsDif, idNovo, vEsferico, percentil);

                else if (nVoxelsDif < 0)
                    fanSaida.SubtraiVoxels_MC(formaWF, -nVoxelsDif, idNovo, vEsferico, percentil);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return fanSaida;
        }



        /// <summary>
        /// Randomly converts voxels of any old id into idNovo inside the volume. A draw is accepted
        /// only if the voxel has at least as many idNovo neighbours as neighbours of its own id
        /// among its 26, so growth follows the existing border. For example, with 9 old and 12 new
        /// neighbours the voxel converts, but with 14 old and 12 new it stays. Edits this phantom
        /// in place.
        /// </summary>
        private void AdicionaVoxels_Mediana_MC(int nVoxelsAdicionados, byte idNovo, byte[] vtbIdsVelhos, VolumeOfInterest volumeIdNovo)
        {
            int ksort, jsort, isort;
            int nVoxelsJaAdicionadosMascara = 0;
            int jcont = 0;
            // Upper bound on draws; jcont counts every draw, accepted or not.
            int jcontLim = Int32.MaxValue;
            byte idVelho;
            int nVoxelsAntes = 0;
            int nVoxelsDepois;
            bool block;

            while (true)
            {
                // The inclusive maxima of the volume are passed here, whereas the private helpers
                // further down pass the exclusive ones.
                isort = (int)RandomGenerator.Ranu(volumeIdNovo.Cmin, volumeIdNovo.CmaxInclusive);
                jsort = (int)RandomGenerator.Ranu(volumeIdNovo.Lmin, volumeIdNovo.LmaxInclusive);
                ksort = (int)RandomGenerator.Ranu(volumeIdNovo.Fmin, volumeIdNovo.FmaxInclusive);

                // block marks that the drawn voxel holds one of the old ids; nVoxelsAntes is read
                // only when block is set, so a value left from an earlier draw is never used.
                block = false;
                for (int i = 0; i < vtbIdsVelhos.Length; i++)
                {
                    if (this[ksort, jsort, isort] == vtbIdsVelhos[i])
                    {
                        idVelho = vtbIdsVelhos[i];
                        nVoxelsAntes = ContaVizinhos27(idVelho, jsort, isort, ksort);
                        block = true;
                        break;
                    }
                }

                if (block)
                {
                    // Ties are accepted, so a voxel on a border with equal counts on each side
                    // converts.
                    nVoxelsDepois = ContaVizinhos27(idNovo, jsort, isort, ksort);
                    if (nVoxelsDepois >= nVoxelsAntes)
                    {
                        this[ksort, jsort, isort] = idNovo;
                        nVoxelsJaAdicionadosMascara++;
                    }
                }

                // Stops when the requested count is met or the draw cap is reached; if no voxel
                // ever qualifies, only the cap ends the loop.
                if (nVoxelsJaAdicionadosMascara == nVoxelsAdicionados || jcont == jcontLim)
                    break;
                else
                    jcont++;
            }
        }



        /// <summary>
        /// Shrinks idVelho inside the volume by giving randomly drawn idVelho voxels the candidate
        /// id in vtbIdsNovos that has the most of their 26 neighbours. A draw is accepted only when
        /// that count reaches a threshold that starts at 26 (fully surrounded) and is lowered over
        /// time, so deeply enclosed voxels go first and border voxels later. Edits this phantom in
        /// place.
        /// </summary>
        private void SubtraiVoxels_Mediana_MC(int nVoxelsRetirados, byte idVelho, byte[] vtbIdsNovos, VolumeOfInterest volumeIdVelho)
        {
            byte idNovo = 0;
            int nVoxelsNovoMax, ksort, jsort, isort;
            int nVoxelsJaRetiradosMascara = 0;
            int jcont = 0;
            int jcontLim = Int32.MaxValue;
            // Number of draws since the threshold was last lowered.
            int iRetiraNeropepe = 0;
            // Draws between threshold steps are half the voxel count, e.g. 500000 for a
            // 100x100x100 phantom.
            int nVoxelsPropostosRetirar = NVoxels / 2;
            int nVizinhosMinimoRetirarIncialmente = 26;

            while (true)
            {
                isort = (int)RandomGenerator.Ranu(volumeIdVelho.Cmin, volumeIdVelho.CmaxInclusive);
                jsort = (int)RandomGenerator.Ranu(volumeIdVelho.Lmin, volumeIdVelho.LmaxInclusive);
                ksort = (int)RandomGenerator.Ranu(volumeIdVelho.Fmin, volumeIdVelho.FmaxInclusive);

                if (this[ksort, jsort, isort] == idVelho)
                {
                    int[] vtbNovosVizinhos27 = new int[vtbIdsNovos.Length];
                    for (int i = 0; i < vtbIdsNovos.Length; i++)
                        vtbNovosVizinhos27[i] = ContaVizinhos27(vtbIdsNovos[i], jsort, isort, ksort);

                    // The strict comparison keeps the first candidate on ties; if every count is
                    // 0, idNovo keeps its earlier value, but the threshold of at least 2 rejects
                    // the draw.
                    nVoxelsNovoMax = 0;
                    for (int i = 0; i < vtbNovosVizinhos27.Length; i++)
                    {
                        if (nVoxelsNovoMax < vtbNovosVizinhos27[i])
                        {
                            idNovo = vtbIdsNovos[i];
                            nVoxelsNovoMax = vtbNovosVizinhos27[i];
                        }
                    }

                    if (nVoxelsNovoMax >= nVizinhosMinimoRetirarIncialmente)
                    {
                        this[ksort, jsort, isort] = idNovo;
                        nVoxelsJaRetiradosMascara++;
                        // Returns as soon as the requested number has been relabelled; otherwise
                        // only the draw cap ends the loop.
                        if (nVoxelsJaRetiradosMascara == nVoxelsRetirados)
                            break;
                    }
                }

                // Every nVoxelsPropostosRetirar draws the threshold drops by one, and on reaching
                // 1 it wraps back to 26; it therefore cycles from 26 down to 2 and never accepts
                // fewer than two candidate neighbours.
                if (iRetiraNeropepe == nVoxelsPropostosRetirar)
                {
                    iRetiraNeropepe = 0;
                    nVizinhosMinimoRetirarIncialmente--;
                    if (nVizinhosMinimoRetirarIncialmente == 1)
                        nVizinhosMinimoRetirarIncialmente = 26;
                }

                // Cap on the total number of draws, Int32.MaxValue.
                if (jcont == jcontLim)
                    break;
                else
                {
                    jcont++;
                    iRetiraNeropepe++;
                }
            }
        }

        /// <summary>
        /// Grows idNovo into the background (id 0) anywhere in the phantom. A random background
        /// voxel is set to idNovo when its count of idNovo among its 26 neighbours lies in [nvmin,
        /// nvmax]. Progress is written to the form title, and the method edits this phantom in
        /// place.
        /// </summary>
        private void AdicionaVoxels_MC(CForm formaWF, int nVoxelsAdicionados, byte idNovo, int nvmin, int nvmax)
        {
            formaWF.Text = string.Format("Adicionar {0} voxels em fanSaida...", nVoxelsAdicionados);
            int ksort, jsort, isort;
            int nVoxelsJaAdicionadosMascara = 0;
            int jcont = 0;
            // ******** este método foi escrito e validado apenas neste caso. 
            // se utilizar-mos o método com percentuais menores do que 10% o comportamento nao sera correto.
            int jcontLim = 5 * NVoxels;
            int nVizinhosQuaisquer13;
            // Progress is reported every tenth of the request; the iStatus > 0 test avoids a
            // modulo by zero when fewer than 10 voxels are requested.
            int iStatus = nVoxelsAdicionados / 10;

            System.Random W = RandomGenerator.randNativo;
            while (true)
            {
                // System.Random.Next excludes its upper bound, so the column stays in
                // 0..Colunas-1, and rows and slices work the same way.
                isort = W.Next(0, Colunas);
                jsort = W.Next(0, Linhas);
                ksort = W.Next(0, Fatias);

                if (this[ksort, jsort, isort] == 0)
                {
                    nVizinhosQuaisquer13 = ContaVizinhos27(idNovo, jsort, isort, ksort);
                    // With nvmin 3 and nvmax 20, a background voxel touching 2 idNovo voxels is
                    // skipped and one touching 8 is filled.
                    if (nVizinhosQuaisquer13 >= nvmin && nVizinhosQuaisquer13 <= nvmax)
                    {
                        this[ksort, jsort, isort] = idNovo;
                        nVoxelsJaAdicionadosMascara++;
                        if (iStatus > 0 && nVoxelsJaAdicionadosMascara % iStatus == 0)
                            formaWF.Text = string.Format("Adicionados {0} de {1} voxels em fanSaida...", nVoxelsJaAdicionadosMascara, nVoxelsAdicionados);

                        if (nVoxelsJaAdicionadosMascara == nVoxelsAdicionados || jcont == jcontLim)
                            break;
                    }
                }
                // The cap is checked on every draw, including rejected ones, so a region with few
                // qualifying voxels still ends.
                if (jcont == jcontLim)
                    break;
                jcont++;
            }
        }



        /// <summary>
        /// Counterpart that erodes idVelho. A random idVelho voxel becomes background (0) when its
        /// count of background neighbours among its 26 lies in [nvmin, nvmax]. It uses the same cap
        /// of five draws per voxel and the same progress reporting, and edits this phantom in
        /// place.
        /// </summary>
        private void SubtraiVoxels_MC(CForm formaWF, int nVoxelsRetirados, byte idVelho, int nvmin, int nvmax)
        {
            formaWF.Text = string.Format("Apagar {0} voxels em fanSaida...", nVoxelsRetirados);
            int ksort, jsort, isort;
            int nVoxelsJaRetiradosMascara = 0;
            int jcont = 0;
            // ******** este método foi escrito e validado apenas neste caso. 
            // se utilizar-mos o método com percentuais menores do que 10% o comportamento nao sera correto.
            int jcontLim = 5 * NVoxels;
            int nVizinhosQuaisquer13;
            int iStatus = nVoxelsRetirados / 10;

            System.Random W = RandomGenerator.randNativo;
            while (true)
            {
                isort = W.Next(0, Colunas);
                jsort = W.Next(0, Linhas);
                ksort = W.Next(0, Fatias);

                if (this[ksort, jsort, isort] == idVelho)
                {
                    // Counts background neighbours, so a higher range picks voxels more exposed to
                    // the outside.
                    nVizinhosQuaisquer13 = ContaVizinhos27(0, jsort, isort, ksort);
                    if (nVizinhosQuaisquer13 >= nvmin && nVizinhosQuaisquer13 <= nvmax)
                    {
                        this[ksort, jsort, isort] = 0;
                        nVoxelsJaRetiradosMascara++;
                        if (iStatus > 0 && nVoxelsJaRetiradosMascara % iStatus == 0)
                            formaWF.Text = string.Format("Apagados {0} de {1} voxels em fanSaida...", nVoxelsJaRetiradosMascara, nVoxelsRetirados);

                        if (nVoxelsJaRetiradosMascara == nVoxelsRetirados || jcont == jcontLim)
                            break;
                    }
                }
                if (jcont == jcontLim)
                    break;
                jcont++;
            }
        }

        /// <summary>
        /// Relabels idVelho voxels that have few idVelho neighbours and many idNovo neighbours
        /// among their 26. The scan reads and writes the same clone in slice, row, column order, so
        /// a voxel converted earlier already counts as idNovo for voxels visited after it. With
        /// limits 2 and 20, an idVelho voxel with 1 idVelho and 22 idNovo neighbours becomes
        /// idNovo, while one with 3 idVelho neighbours stays.
        /// </summary>
        public CFantomaSGI ApagaVoxelsSoltos(byte idVelho, byte idNovo, int LimVelhoInclusive27, int LimNovoInclusive27)
        {
            CFantomaSGI fanSaida = this.Clone();
            int vizVelho, vizNovo;

            for (int k = 0; k < Fatias; k++)
                for (int j = 0; j < Linhas; j++)
                    for (int i = 0; i < Colunas; i++)
                        if (fanSaida[k, j, i] == idVelho)
                        {
                            vizVelho = fanSaida.ContaVizinhos27(idVelho, j, i, k);
                            if (vizVelho <= LimVelhoInclusive27)
                            {
                                vizNovo = fanSaida.ContaVizinhos27(idNovo, j, i, k);
                                if (vizNovo >= LimNovoInclusive27)
                                    fanSaida[k, j, i] = idNovo;
                            }
                        }

            return fanSaida;
        }


        #endregion

        #region Métodos privados

        /// <summary>
        /// Returns a clone in which nVoxelsRetirados idVelho voxels, drawn at random in the volume
        /// with its exclusive maxima, take the candidate id with the most of their 26 neighbours.
        /// Voxels with no idVelho neighbour are skipped, and draws with no candidate neighbour are
        /// rejected.
        /// </summary>
        private CFantomaSGI SubtraiVoxels_MC(int nVoxelsRetirados, byte idVelho, byte[] vtbIdsNovos, VolumeOfInterest volumeIdVelho)
        {
            CFantomaSGI fanSaida = this.Clone();

            byte idNovo = 0;
            int nVoxelsNovoMax, ksort, jsort, isort;
            int NVoxelsJaRetiradosMascara = 0;
            int jcont = 0;
            int jcontLim = Int32.MaxValue;
            while (true)
            {
                isort = (int)RandomGenerator.Ranu(volumeIdVelho.Cmin, volumeIdVelho.CmaxExclusivo);
                jsort = (int)RandomGenerator.Ranu(volumeIdVelho.Lmin, volumeIdVelho.LmaxExclusivo);
                ksort = (int)RandomGenerator.Ranu(volumeIdVelho.Fmin, volumeIdVelho.FmaxExclusivo);

                if (fanSaida[ksort, jsort, isort] == idVelho)
                {
                    int nVoxelsVelho = fanSaida.ContaVizinhos27(idVelho, jsort, isort, ksort);
                    // Isolated idVelho voxels, with no idVelho neighbour, are left as they are.
                    if (nVoxelsVelho > 0)
                    {
                        int[] vtbNovosVizinhos27 = new int[vtbIdsNovos.Length];
                        for (int i = 0; i < vtbIdsNovos.Length; i++)
                            vtbNovosVizinhos27[i] = fanSaida.ContaVizinhos27(vtbIdsNovos[i], jsort, isort, ksort);

                        nVoxelsNovoMax = 0;
                        for (int i = 0; i < vtbNovosVizinhos27.Length; i++)
                        {
                            // The strict comparison keeps the earlier candidate in vtbIdsNovos
                            // when counts tie.
                            if (nVoxelsNovoMax < vtbNovosVizinhos27[i])
                            {
                                idNovo = vtbIdsNovos[i];
                                nVoxelsNovoMax = vtbNovosVizinhos27[i];
                            }
                        }

                        // A voxel with no candidate neighbour is not relabelled, so removal only
                        // eats in from where candidate ids already touch.
                        if (nVoxelsNovoMax != 0)
                        {
                            fanSaida[ksort, jsort, isort] = idNovo;
                            NVoxelsJaRetiradosMascara++;
                            if (NVoxelsJaRetiradosMascara == nVoxelsRetirados)
                            {
                                break;
                            }
                        }

                    }
                }
                if (jcont == jcontLim)
                {
                    break;
                }
                jcont++;
            }
            return fanSaida;
        }

        /// <summary>
        /// Returns a clone in which randomly drawn voxels holding any old id are set to idNovo,
        /// with no neighbour test, until nVoxelsAdicionados conversions are made or the draw cap is
        /// reached.
        /// </summary>
        private CFantomaSGI AdicionaVoxels_MC(int nVoxelsAdicionados, byte idNovo, byte[] vtbIdsVelhos, VolumeOfInterest volumeIdNovo)
        {
            CFantomaSGI fanSaida = this.Clone();

            int ksort, jsort, isort;
            int nVoxelsJaAdicionadosMascara = 0;
            int jcont = 0;
            int jcontLim = Int32.MaxValue;
            while (true)
            {
                isort = (int)RandomGenerator.Ranu(volumeIdNovo.Cmin, volumeIdNovo.CmaxExclusivo);
                jsort = (int)RandomGenerator.Ranu(volumeIdNovo.Lmin, volumeIdNovo.LmaxExclusivo);
                ksort = (int)RandomGenerator.Ranu(volumeIdNovo.Fmin, volumeIdNovo.FmaxExclusivo);

                // Stops at the first matching old id, so each draw converts at most one voxel.
                for (int i = 0; i < vtbIdsVelhos.Length; i++)
                {
                    if (fanSaida[ksort, jsort, isort] == vtbIdsVelhos[i])
                    {
                        fanSaida[ksort, jsort, isort] = idNovo;
                        nVoxelsJaAdicionadosMascara++;
                        break;
                    }
                }
                if (nVoxelsJaAdicionadosMascara == nVoxelsAdicionados)
                {
                    break;
                }
                if (jcont == jcontLim)
                {
                    break;
                }
                jcont++;
            }
            return fanSaida;
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Copies the voxel values one by one into a new phantom of the same Size; only the voxel
        /// values are assigned here.
        /// </summary>
        public CFantomaSGI Clone()
        {
            CFantomaSGI fanSGI = new CFantomaSGI(this.Size);
            for (int i = 0; i < fanSGI.NVoxels; i++)
                fanSGI[i] = this[i];
            return fanSGI;
        }
        /// <summary>
        /// Fills both copies in a single pass over the voxels, reading each source voxel only once.
        /// </summary>
        public void CloneDuplo(out CFantomaSGI fansgiCopia1, out CFantomaSGI fansgiCopia2)
        {
            fansgiCopia1 = new CFantomaSGI(Size);
            fansgiCopia2 = new CFantomaSGI(Size);
            byte id;
            for (int i = 0; i < NVoxels; i++)
            {
                id = this[i];
                fansgiCopia1[i] = id;
                fansgiCopia2[i] = id;
            }
        }
        /// <summary>
        /// Builds a histogram of the 256 byte values, then packs the present ids in ascending order
        /// at the start of a 256-entry array, leaving the rest 0. For example, {3,0,3,7} gives
        /// {0,3,7,0,...}. Id 0, when present, can sit only at index 0, so any later zero marks the
        /// end of the list.
        /// </summary>
        public static int[] IdsPresentes(byte[] vt)
        {
            int[] vtA = new int[256];
            int[] vtB = new int[256];
            int i;
            for (i = 0; i < vt.Length; i++)
                vtB[vt[i]]++;

            i = 0;
            for (int j = 0; j < 256; j++)
            {
                if (vtB[j] != 0)
                {
                    vtA[i] = j;
                    i++;
                }
            }
            return vtA;
        }
        /// <summary>
        /// Starts from voxel 0, so the phantom must hold at least one voxel.
        /// </summary>
        public byte IdMaximo()
        {
            byte _idMax = this[0];
            for (int i=1;i<NVoxels; i++)
                _idMax = Math.Max(_idMax, this[i]);
            return _idMax;
        }
        /// <summary>
        /// Same as the static overload, applied to this phantom's voxel buffer.
        /// </summary>
        public int[] IdsPresentes()
        {
            return IdsPresentes(Buf1D);
        }
        /// <summary>
        /// Converts the linear index into row, column and slice before counting.
        /// </summary>
        public int ContaVizinhos9(byte idVizinho, int nvoxel)
        {
            return ContaVizinhos9(idVizinho, this.LinhaAtual(nvoxel), this.ColunaAtual(nvoxel), this.FatiaAtual(nvoxel));
        }
        /// <summary>
        /// Counts idVizinho among the up to 8 neighbours in the same slice (a 3x3 window of rows
        /// and columns without the centre), clipped at the borders, so a corner voxel of a slice
        /// has only 3.
        /// </summary>
        public int ContaVizinhos9(byte idVizinho, int ilinha, int jcoluna, int kfatia)
        {
            int nVizinhos = 0;
            // The centre is skipped by comparing linear indices.
            int voxel = this.VoxelAtual(kfatia, ilinha, jcoluna);
            int j;

            int kfatiaMinimo = 0;
            int kfatiaMaximo = this.Fatias - 1;
            int ilinhaMinimo = 0;
            int ilinhaMaximo = this.Linhas - 1;
            int jcolunaMinimo = 0;
            int jcolunaMaximo = this.Colunas - 1;

            int i = kfatia;
            {
                for (int k = ilinha - 1; k <= ilinha + 1; k++)
                {
                    for (int l = jcoluna - 1; l <= jcoluna + 1; l++)
                    {
                        if (l >= jcolunaMinimo && l <= jcolunaMaximo)
                        {
                            if (k >= ilinhaMinimo && k <= ilinhaMaximo)
                            {
                                // This tests the centre slice itself, so it fails only when kfatia
                                // is out of range.
                                if (i >= kfatiaMinimo && i <= kfatiaMaximo)
                                {
                                    j = this.VoxelAtual(i, k, l);
                                    if (voxel != j)
                                    {
                                        if (this[j] == idVizinho)
                                            nVizinhos++;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return nVizinhos;
        }
        public int ContaVizinhos5(byte idVizinho, int nvoxel)
        {
            return ContaVizinhos5(idVizinho, this.LinhaAtual(nvoxel), this.ColunaAtual(nvoxel), this.FatiaAtual(nvoxel));
        }
        /// <summary>
        /// Uses the same window as ContaVizinhos9 but counts only the neighbours sharing the
        /// centre's row or column, the 4 edge neighbours in the slice; diagonals are left out, and
        /// the result ranges from 0 to 4.
        /// </summary>
        public int ContaVizinhos5(byte idVizinho, int ilinha, int jcoluna, int kfatia)
        {
            int nVizinhos = 0;
            int voxel = this.VoxelAtual(kfatia, ilinha, jcoluna);
            int j;

            int kfatiaMinimo = 0;
            int kfatiaMaximo = this.Fatias - 1;
            int ilinhaMinimo = 0;
            int ilinhaMaximo = this.Linhas - 1;
            int jcolunaMinimo = 0;
            int jcolunaMaximo = this.Colunas - 1;

            int i = kfatia;
            {
                for (int k = ilinha - 1; k <= ilinha + 1; k++)
                {
                    for (int l = jcoluna - 1; l <= jcoluna + 1; l++)
                    {
                        if (l >= jcolunaMinimo && l <= jcolunaMaximo)
                        {
                            if (k >= ilinhaMinimo && k <= ilinhaMaximo)
                            {
                                if (i >= kfatiaMinimo && i <= kfatiaMaximo)
                                {
                                    j = this.VoxelAtual(i, k, l);
                                    if (voxel != j)
                                    {
                                        if (this[j] == idVizinho)
                                            if (k == ilinha || l == jcoluna)
                                                nVizinhos++;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return nVizinhos;
        }
        /// <summary>
        /// Counts idVizinho among the 6 face neighbours in 3D, clipped at the borders, so a corner
        /// voxel of the volume has at most 3.
        /// </summary>
        public int ContaVizinhos7(byte idVizinho, int ilinha, int jcoluna, int kfatia)
        {
            int nVizinhos = 0;
            int voxel = this.VoxelAtual(kfatia, ilinha, jcoluna);
            int j;

            int kfatiaMinimo = 0;
            int kfatiaMaximo = this.Fatias - 1;
            int ilinhaMinimo = 0;
            int ilinhaMaximo = this.Linhas - 1;
            int jcolunaMinimo = 0;
            int jcolunaMaximo = this.Colunas - 1;

            for (int i = kfatia - 1; i <= kfatia + 1; i++)
            {
                for (int k = ilinha - 1; k <= ilinha + 1; k++)
                {
                    for (int l = jcoluna - 1; l <= jcoluna + 1; l++)
                    {
                        if (l >= jcolunaMinimo && l <= jcolunaMaximo)
                        {
                            if (k >= ilinhaMinimo && k <= ilinhaMaximo)
                            {
                                if (i >= kfatiaMinimo && i <= kfatiaMaximo)
                                {
                                    j = this.VoxelAtual(i, k, l);
                                    if (voxel != j)
                                    {
                                        if (this[j] == idVizinho)
                                        {
                                            // Two of the three coordinates must match the centre,
                                            // so exactly one differs by 1: the same slice and row
                                            // leave the left and right columns, and the same row
                                            // and column leave the slices above and below.
                                            // Diagonal cells fail all three pairs.
                                            if (i == kfatia && k == ilinha || i == kfatia && l == jcoluna || k == ilinha && l == jcoluna)
                                                nVizinhos++;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return nVizinhos;
        }
        public int ContaVizinhos27(byte idVizinho, int nvoxel)
        {
            return ContaVizinhos27(idVizinho, this.LinhaAtual(nvoxel), this.ColunaAtual(nvoxel), this.FatiaAtual(nvoxel));
        }

        /// <summary>
        /// Bounds are checked by EPoint3DInternoOuFronteira27_Fantoma on a point ordered (column,
        /// row, slice). NTotalVizinhos reports how many neighbours passed that check, 26 for a
        /// voxel away from the borders, next to the number that match idVizinhanca.
        /// </summary>
        public int ContaVizinhos27(byte idVizinhanca, int ilinha, int jcoluna, int kfatia, out int NTotalVizinhos)
        {
            int nVizinhos = 0;
            int voxel = VoxelAtual(kfatia, ilinha, jcoluna);
            int j;
            NTotalVizinhos = 0;
            bool ib;

            for (int i = kfatia - 1; i <= kfatia + 1; i++)
                for (int k = ilinha - 1; k <= ilinha + 1; k++)
                    for (int l = jcoluna - 1; l <= jcoluna + 1; l++)
                    {
                        ib = this.EPoint3DInternoOuFronteira27_Fantoma(new Point3D(l, k, i));
                        if (ib)
                        {
                            j = this.VoxelAtual(i, k, l);
                            if (voxel != j)
                            {
                                NTotalVizinhos++;
                                if (this[j] == idVizinhanca)
                                    nVizinhos++;
                            }
                        }

                    }

            return nVizinhos;
        }
        /// <summary>
        /// Counts face neighbours whose id differs from the centre's, from 0 to 6; the centre never
        /// counts because it equals its own id.
        /// </summary>
        public int ContaVizinhosQuaisquer7(int ilinha, int jcoluna, int kfatia)
        {
            int NDiferentesVizinhos = 0;

            int kfatiaMinimo = 0;
            int kfatiaMaximo = this.Fatias - 1;
            int ilinhaMinimo = 0;
            int ilinhaMaximo = this.Linhas - 1;
            int jcolunaMinimo = 0;
            int jcolunaMaximo = this.Colunas - 1;
            byte id = this[kfatia, ilinha, jcoluna];
            for (int i = kfatia - 1; i <= kfatia + 1; i++)
            {
                for (int k = ilinha - 1; k <= ilinha + 1; k++)
                {
                    for (int l = jcoluna - 1; l <= jcoluna + 1; l++)
                    {
                        if (l >= jcolunaMinimo && l <= jcolunaMaximo)
                        {
                            if (k >= ilinhaMinimo && k <= ilinhaMaximo)
                            {
                                if (i >= kfatiaMinimo && i <= kfatiaMaximo)
                                {
                                    if (this[i, k, l] != id)
                                    {
                                        // In the centre slice only row or column neighbours count
                                        // (up to 4), and in the slices above and below only the
                                        // voxel directly in line counts (up to 2).
                                        if (i == kfatia)
                                        {
                                            if (k == ilinha || l == jcoluna)
                                                NDiferentesVizinhos++;
                                        }
                                        else if (k == ilinha && l == jcoluna)
                                            NDiferentesVizinhos++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return NDiferentesVizinhos;
        }
        /// <summary>
        /// Counts idVizinho in the 3x3x3 block around the centre, minus the centre, clipped at the
        /// borders: up to 26 inside the volume and 7 at a corner.
        /// </summary>
        public int ContaVizinhos27(byte idVizinho, int ilinha, int jcoluna, int kfatia)
        {
            int nVizinhos = 0;
            // Half-edge of the window; 1 gives the 3x3x3 block.
            int aresta = 1;
            int voxel = this.VoxelAtual(kfatia, ilinha, jcoluna);
            int j;

            int kfatiaMinimo = 0;
            int kfatiaMaximo = this.Fatias - 1;
            int ilinhaMinimo = 0;
            int ilinhaMaximo = this.Linhas - 1;
            int jcolunaMinimo = 0;
            int jcolunaMaximo = this.Colunas - 1;

            for (int i = kfatia - aresta; i <= kfatia + aresta; i++)
            {
                for (int k = ilinha - aresta; k <= ilinha + aresta; k++)
                {
                    for (int l = jcoluna - aresta; l <= jcoluna + aresta; l++)
                    {
                        if (l >= jcolunaMinimo && l <= jcolunaMaximo)
                        {
                            if (k >= ilinhaMinimo && k <= ilinhaMaximo)
                            {
                                if (i >= kfatiaMinimo && i <= kfatiaMaximo)
                                {
                                    j = this.VoxelAtual(i, k, l);
                                    if (voxel != j)
                                    {
                                        if (this[j] == idVizinho)
                                            nVizinhos++;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return nVizinhos;
        }
        /// <summary>
        /// Uses the same window as ContaVizinhos27 but counts any nonzero id, so all labels other
        /// than background count alike.
        /// </summary>
        public int ContaVizinhosNaoNulos27(int ilinha, int jcoluna, int kfatia)
        {
            int iVizinhos = 0;
            int aresta = 1;
            int voxel = this.VoxelAtual(kfatia, ilinha, jcoluna);
            int j;

            int kfatiaMinimo = 0;
            int kfatiaMaximo = this.Fatias - 1;
            int ilinhaMinimo = 0;
            int ilinhaMaximo = this.Linhas - 1;
            int jcolunaMinimo = 0;
            int jcolunaMaximo = this.Colunas - 1;

            for (int i = kfatia - aresta; i <= kfatia + aresta; i++)
            {
                for (int k = ilinha - aresta; k <= ilinha + aresta; k++)
                {
                    for (int l = jcoluna - aresta; l <= jcoluna + aresta; l++)
                    {
                        if (l >= jcolunaMinimo && l <= jcolunaMaximo)
                        {
                            if (k >= ilinhaMinimo && k <= ilinhaMaximo)
                            {
                                if (i >= kfatiaMinimo && i <= kfatiaMaximo)
                                {
                                    j = this.VoxelAtual(i, k, l);
                                    if (voxel != j)
                                    {
                                        if (this[j] != 0)
                                            iVizinhos++;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return iVizinhos;
        }

        /// <summary>
        /// aresta is the full window edge, because the other overload halves it: 3 gives a 3x3x3
        /// window, 5 gives 5x5x5 with up to 124 neighbours, and an even edge such as 4 also gives
        /// 5x5x5.
        /// </summary>
        public int ContaVizinhos(byte idVizinho, int ilinha, int jcoluna, int kfatia, int aresta)
        {
            return ContaVizinhos(idVizinho, ilinha, jcoluna, kfatia, new Point3D(aresta, aresta, aresta));
        }
        public int ContaVizinhos(byte idVizinho, int ilinha, int jcoluna, int kfatia, Point3D ptr3dVizinhanca)
        {
            int nVizinhos = 0;
            int voxel = this.VoxelAtual(kfatia, ilinha, jcoluna);
            int j;

            int kfatiaMinimo = 0;
            int kfatiaMaximo = this.Fatias - 1;
            int ilinhaMinimo = 0;
            int ilinhaMaximo = this.Linhas - 1;
            int jcolunaMinimo = 0;
            int jcolunaMaximo = this.Colunas - 1;

            // Halving truncates: a component of 3 gives a half-width of 1, both 4 and 5 give 2,
            // and 1 gives 0, so that axis is not widened.
            int arestaColuna = (int)(ptr3dVizinhanca.X / 2);
            int arestaLinha = (int)(ptr3dVizinhanca.Y / 2);
            int arestaFatia = (int)(ptr3dVizinhanca.Z / 2);

            for (int i = kfatia - arestaFatia; i <= kfatia + arestaFatia; i++)
            {
                for (int k = ilinha - arestaLinha; k <= ilinha + arestaLinha; k++)
                {
                    for (int l = jcoluna - arestaColuna; l <= jcoluna + arestaColuna; l++)
                    {
                        if (l >= jcolunaMinimo && l <= jcolunaMaximo)
                        {
                            if (k >= ilinhaMinimo && k <= ilinhaMaximo)
                            {
                                if (i >= kfatiaMinimo && i <= kfatiaMaximo)
                                {
                                    j = this.VoxelAtual(i, k, l);

                                    if (voxel != j)
                                        if (this[j] == idVizinho)
                                            nVizinhos++;
                                }
                            }
                        }
                    }
                }
            }

            return nVizinhos;
        }

        /// <summary>
        /// Tiles copies of this cubic phantom. Field 0 gives the copies per edge, N, and the output
        /// is a cube whose edge is N times the input edge. For example, a 10-voxel cube with N 3
        /// gives 30x30x30, and the copy in block (k,i,j) starts at slice 10k, row 10i and column
        /// 10j.
        /// </summary>
        public CFantomaSGI FantomaSintetico_CubosRepetidos_Fclf(FormaCLF fclf)
        {
            CFantomaSGI fanSaida;
            // A non-cubic input throws, and the exception is not caught here.
            if (Fatias == Colunas && Colunas == Linhas)
            {
                int NCubosPorAresta = fclf.ToInt();
                int NVtAresta = NCubosPorAresta * Linhas;

                fanSaida = new CFantomaSGI(NVtAresta, NVtAresta, NVtAresta);

                int iFatiaNova, jLinhaNova, kColunaNova;
                for (int k = 0; k < NCubosPorAresta; k++)
                    for (int i = 0; i < NCubosPorAresta; i++)
                        for (int j = 0; j < NCubosPorAresta; j++)
                            for (int iFatia = 0; iFatia < Fatias; iFatia++)
                                for (int jLinha = 0; jLinha < Linhas; jLinha++)
                                    for (int kColuna = 0; kColuna < Colunas; kColuna++)
                                    {
                                        iFatiaNova = k * Fatias + iFatia;
                                        jLinhaNova = i * Linhas + jLinha;
                                        kColunaNova = j * Colunas + kColuna;
                                        fanSaida[iFatiaNova, jLinhaNova, kColunaNova] = this[iFatia, jLinha, kColuna];
                                    }
            }
            else
                throw new Exception("O fantoma de entrada deve ser cúbico!!!");
            return fanSaida;
        }
        /// <summary>
        /// Builds a cube holding two ids by random seeding and neighbour growth in an enlarged
        /// working volume, then returns the crop of final size whose grown-id count is closest to
        /// the target. Cells of the row: 0 is the edge, 1 the background id, 2 the grown id, and 3
        /// the seed fraction of the grown target.
        /// </summary>
        public static CFantomaSGI FantomaSintetico_FDPUSementes(string strNomeCompletoArquivoSaida, CLinhaWF linhaArestaIdMOIdOTFSementesOT, double rPercentualOsso)
        {
            int a = CConverteMistas.ToInt(linhaArestaIdMOIdOTFSementesOT.Cells[0]);
            CFantomaSGI fanSaida = new CFantomaSGI(a, a, a);
            byte idmo = CConverteMistas.ToByte(linhaArestaIdMOIdOTFSementesOT.Cells[1]);
            byte idMaior = CConverteMistas.ToByte(linhaArestaIdMOIdOTFSementesOT.Cells[2]);
            // The margin is a fifth of the edge, and the working volume is larger by it along each
            // axis so a crop offset can be chosen; edge 100 gives margin 20 and a 120x120x120
            // working volume.
            int iborda = fanSaida.Colunas / 5;
            CFantomaSGI fanEntrada = new CFantomaSGI(new Point3D(fanSaida.Colunas + iborda, fanSaida.Linhas + iborda, fanSaida.Fatias + iborda), idmo);
            // Target number of idMaior voxels in the working volume, taken from rPercentualOsso.
            int NVoxelsMaiorAlvo = CEstatistica.ValorCorrespondenteAPercentual(rPercentualOsso, fanEntrada.NVoxels);
            // Number of random seeds: the fraction in cell 3 times the target.
            int NMenorRetirado = (int)(CConverteMistas.ToDouble(linhaArestaIdMOIdOTFSementesOT.Cells[3]) * (NVoxelsMaiorAlvo));
            int nMenoresRetirados;
            int ilinear;
            // Seeding: random linear indices still holding idmo are set to idMaior.
            // nMenoresRetirados counts every idMaior voxel placed, both seeds and grown voxels.
            for (nMenoresRetirados = 0; nMenoresRetirados < NMenorRetirado; )
            {
                ilinear = (int)((fanEntrada.NVoxels - 1) * RandomGenerator.Ranu());
                if (fanEntrada[ilinear] == idmo)
                {
                    fanEntrada[ilinear] = idMaior;
                    nMenoresRetirados++;
                }
            }

            int izTgt;
            // Growth: a random idMaior voxel away from the border converts the first idmo voxel
            // among its 26 neighbours. Draws that land on border voxels or on fully surrounded
            // voxels add nothing, and drawing continues until the target is met.
            while (nMenoresRetirados < NVoxelsMaiorAlvo)
            {
                ilinear = (int)((fanEntrada.NVoxels - 1) * RandomGenerator.Ranu());
                if (fanEntrada[ilinear] == idMaior)
                {
                    int row, col, lev;
                    fanEntrada.ObtemLinhaColunaFatia(ilinear, out row, out col, out lev);
                    // Excluding the outer layer keeps the 3x3x3 scan inside the volume without
                    // clipping.
                    if (lev > 0 && lev < fanEntrada.Fatias - 1 && row > 0 && row < fanEntrada.Linhas - 1 && col > 0 && col < fanEntrada.Colunas - 1)
                        for (int iF2 = lev - 1; iF2 <= lev + 1; iF2++)
                            for (int jL2 = row - 1; jL2 <= row + 1; jL2++)
                                for (int kC2 = col - 1; kC2 <= col + 1; kC2++)
                                {
                                    izTgt = fanEntrada.VoxelAtual(iF2, jL2, kC2);
                                    if (ilinear != izTgt)
                                    {
                                        if (fanEntrada[izTgt] == idmo)
                                        {
                                            fanEntrada[izTgt] = idMaior;
                                            nMenoresRetirados++;
                                            // Setting jL2 and iF2 to their last values and
                                            // breaking makes both outer loops end on their next
                                            // increment, so each draw converts at most one
                                            // neighbour.
                                            jL2 = row + 1;
                                            iF2 = lev + 1;
                                            break;
                                        }
                                    }
                                }
                }
            }

            // fanSaida only supplies the final size; its voxel buffer is replaced with zeros and
            // it is not returned.
            fanSaida.Buf1D = new byte[fanSaida.NVoxels];
            // Room for offsets along each axis, equal to the margin.
            int kslice = fanEntrada.Fatias - fanSaida.Fatias;
            int irow = fanEntrada.Linhas - fanSaida.Linhas;
            int jcol = fanEntrada.Colunas - fanSaida.Colunas;


            int kmin = 0;
            int imin = 0;
            int jmin = 0;

            int ksort, isort, jsort;
            int jcontrol = 0;
            // One candidate crop is tried per unit of margin.
            int jcontrolMax = kslice;
            int NdeltaNeropepe = Int32.MaxValue;
            int NdeltaNeropepeTmp;
            // The stopping tolerance is taken from the working-volume target before
            // NVoxelsMaiorAlvo is recomputed on the next line, so swapping the two lines would
            // change it.
            int percentilmin = CEstatistica.ValorCorrespondenteAPercentual(0.1, NVoxelsMaiorAlvo);
            // Target recomputed for a crop of the final size.
            NVoxelsMaiorAlvo = CEstatistica.ValorCorrespondenteAPercentual(rPercentualOsso, fanSaida.NVoxels);
            CFantomaSGI fanSaidaTmp = null;
            while (jcontrol < jcontrolMax)
            {
                // Random.Next excludes its upper bound, so offsets run from 1 to kslice-2, or just
                // 1 when kslice is 2; Random.Next throws when kslice is below 2, which needs an
                // edge of at least 10.
                ksort = RandomGenerator.randNativo.Next(1, kslice - 1);
                isort = RandomGenerator.randNativo.Next(1, irow - 1);
                jsort = RandomGenerator.randNativo.Next(1, jcol - 1);
                fanSaidaTmp = fanEntrada.CortaVolume(new VolumeOfInterest(jsort, isort, ksort, fanSaida.Colunas, fanSaida.Linhas, fanSaida.Fatias));
                var vt3dPtsIdMAlvo = fanSaidaTmp.ContaVoxels(false);
                // Count of idMaior in the candidate crop, read from the ContaVoxels result.
                int nVoxelsMaiorObtido = CMatematica.ObtemOrdenada(vt3dPtsIdMAlvo, idMaior);
                NdeltaNeropepeTmp = Math.Abs(nVoxelsMaiorObtido - NVoxelsMaiorAlvo);
                // usando a operação abaixo, NdeltaNeropepe - NdeltaNeropepeTmp < 0, melhoro;
                // os índices sao os melhores possiveis, avalie o primeiro que atender os requisitos de neropepe;
                if (NdeltaNeropepe > NdeltaNeropepeTmp)
                {
                    // Keeps the crop closest to the target; ties keep the earlier one, and a
                    // difference within the tolerance ends the search early. The first crop always
                    // wins against the Int32.MaxValue start.
                    NdeltaNeropepe = NdeltaNeropepeTmp;
                    kmin = ksort;
                    imin = isort;
                    jmin = jsort;
                    if (NdeltaNeropepe <= percentilmin)
                    {
                        break;
                    }
                }
                jcontrol++;
            }

            // Final crop at the best offset with the final size; this cropped working volume,
            // named after the output file, is the result.
            fanEntrada = fanEntrada.CortaVolume(new VolumeOfInterest(jmin, imin, kmin, fanSaidaTmp.Colunas, fanSaidaTmp.Linhas, fanSaidaTmp.Fatias));
            fanEntrada.Nome = strNomeCompletoArquivoSaida;

            return fanEntrada;
        }
        /// <summary>
        /// Writes one synthetic phantom for each value listed in field 0 of fclf2. Each one is
        /// built by the delegate fd from the Point3D read from fclf1, that value and a derived file
        /// name.
        /// </summary>
        public static void FantomaSintetico_FDPU_2Fclf(FormaCLF fclf1,FormaCLF fclf2, string strNomeCompletoArquivoSaidaSGI, fdToSgi_Point3DRStr fd)
        {
            Point3D pt3d = CPoint3DCollection.ToPoint3D(fclf1);

            double[] vtbh = fclf2.ToArray1DR_TextBox(0);
            string strExt = Path.GetExtension(strNomeCompletoArquivoSaidaSGI);
            string strTmp = CStringWF.StrSubtracao(strNomeCompletoArquivoSaidaSGI, strExt);
            string strTmp2;
            for (int i = 0; i < vtbh.Length; i++)
            {
                // The value goes between the base name and the extension: base fantoma, value 0.3
                // and extension .sgi give fantoma_0.3.sgi. string.Format uses the current culture,
                // so the decimal separator may be a comma.
                strTmp2 = string.Format("{0}_{1}{2}", strTmp, vtbh[i], strExt);
                CFantomaSGI fansge = fd(pt3d,vtbh[i], strTmp2);
                fansge.WriteSGI();
            }
           
        }



        #endregion
    }
}
