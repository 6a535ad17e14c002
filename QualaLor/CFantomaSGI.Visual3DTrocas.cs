/*
 * Relabels the byte ids of this voxel volume and turns a labelled volume into the line list of a
 * Wavefront OBJ mesh. The CriaSgiVisual3D overloads merge every non-background id into one surface
 * id, or keep only ids taken from a list or range (some read from a FormaCLF dialog) and send the
 * rest to background. ConverteSGIParaListaOBJ shrinks and pads a copy, then calls CriaListOBJ and
 * shrinks again while the list exceeds a line budget; CriaListOBJ writes one OBJ object per id
 * with a quad for each exposed voxel face. The other methods swap ids across the whole volume,
 * inside a box or slice range, in 3x3x3 neighbourhoods, or through fill passes that repeat until a
 * pass changes nothing. Most methods that return a CFantomaSGI build it on a Clone, while the void
 * methods and the CriaSgiVisual3D overloads write into this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    /// <summary>
    /// CFantomaSGI: deve servir somente para instanciar, ler e escrever o Objeto no Estado SGI.
    /// </summary>
    public partial class CFantomaSGI : CFantomaBASE
    {
        #region CriaSgiVisual3D

        /// <summary>
        /// procedimento para criar SGI para 3D: somente para visualização (evita problemas de vedação com SGI original).
        /// </summary>
        /// <param name="forma"></param>
        /// <param name="idSuperficie"></param>
        /// <param name="idFundo"></param>
        /// <param name="enumMinhaJanelaWPF"></param>
        /// <param name="bCriouSgiVisual3D"></param>
        public void CriaSgiVisual3D(CForm forma, byte idSuperficie, byte idFundo, EnumMinhasJanelasWPF enumMinhaJanelaWPF, out bool bCriouSgiVisual3D)
        {
            // The out flag starts false, so a cancelled dialog or an enum value that matches none
            // of the branches below reports that nothing was built and leaves the volume
            // untouched.
            bCriouSgiVisual3D = false;
            // The window caption is saved here so it can be restored after the wait cursor set
            // during relabelling.
            string strText = forma.Text;
            // Plain mode needs no dialog: every voxel that is not idFundo becomes idSuperficie in
            // place, so background stays and all labelled tissue merges into one id.
            if (enumMinhaJanelaWPF == EnumMinhasJanelasWPF.VisualizarMESH_SGI)
            {
                for (int i = 0; i < NVoxels; i++)
                    if (this[i] != idFundo) this[i] = idSuperficie;
                bCriouSgiVisual3D = true;
            }
            else if (enumMinhaJanelaWPF == EnumMinhasJanelasWPF.VisualizarMESH_SGI_ColecaoIDS)
            {
                // The collection mode asks for a space-separated list of ids, prefilled with a
                // sample list, and keeps as surface only voxels whose id is in that list.
                char cEspacoBranco = CStringMistas.cEspacoBranco;
                FormaCLF fclf = new FormaCLF(forma.Icon, new Point3D(500,330,100), new AxisLabels3D("Coleção de Ids para Visualização", "Lista de Ids:", "5 6 7 36 40 41 42 43 44 45 46 47 48 49 50 71 81 102 125"));
                fclf.ShowDialog();
                // If the dialog is not confirmed, the method returns with the flag still false and
                // no voxel changed.
                if (fclf.bCalcular)
                {
                    forma.AtualizaJanelaEFixaCursorEspera("Obtendo a Pilha SGI com a Coleção de Ids Solicitada...");

                    //uso a string entrada o id idSuperficie para novas classificações:
                    byte[] vtByte = CConverteWF.ToArray1DByte(fclf, CArray.EObterClassTabIR.INICIANDO_TAB_1, cEspacoBranco);
                    // Each non-background voxel is compared against the parsed list: a match
                    // becomes idSuperficie, and reaching the last entry without a match makes it
                    // idFundo. Example with list {5, 6, 7}: id 6 turns into idSuperficie, id 9
                    // into idFundo, and idFundo voxels are skipped. With an empty list the inner
                    // loop never runs, so labelled voxels keep their ids.
                    for (int i = 0; i < NVoxels; i++)
                    {
                        if (this[i] != idFundo)
                        {
                            for (int j = 0; j < vtByte.Length; j++)
                            {
                                if (this[i] == vtByte[j])
                                {
                                    this[i] = idSuperficie;
                                    // Breaking after the match matters: otherwise later iterations
                                    // would compare the new idSuperficie value, and at the last
                                    // index a non-match would overwrite it with idFundo.
                                    break;
                                }
                                else if (j == vtByte.Length - 1) //se chegou até aqui e não encontrou, é fundo:
                                    this[i] = idFundo;
                            }
                        }
                    }
                    bCriouSgiVisual3D = true;

                    // Puts back the caption saved at entry and the normal cursor once relabelling
                    // is done.
                    forma.RestabeleceLegendaCursorPadroes(strText);
                }
                else return;
            }
            else if (enumMinhaJanelaWPF == EnumMinhasJanelasWPF.VisualizarMESH_SGI_IntervaloIDS)
            {
                // The interval mode shows one text box for the two bounds, prefilled with "100
                // 255"; both limits are labelled as inclusive.
                FormaCLF fclf = new FormaCLF(forma.Icon,new Point3D(300, 60, 160), new AxisLabels3D[]{
                        new AxisLabels3D("",  "Intervalo de Ids para Visualização", ""),
                        new AxisLabels3D("Id Limite Inferior (Inclusive):",
                                   "Id Limite Superior (Inclusive):"),
                        new AxisLabels3D("100", "255")});
                fclf.ShowDialog();
                if (fclf.bCalcular)
                {
                    forma.AtualizaJanelaEFixaCursorEspera("Obtendo a Pilha SGI com o Intervalo de Ids Solicitado...");

                    //uso a string entrada o id idSuperficie para novas classificações:
                    var listaByte = fclf.ToListByte_TextBox(0);
                    // The first and last parsed entries are taken as bounds, so input order
                    // matters: "100 255" gives idMin 100 and idMax 255, while "255 100" hands them
                    // to ObtemIds the other way round.
                    byte idMin = listaByte[0];
                    byte idMax = listaByte[listaByte.Count - 1];

                    // The id list ObtemIds builds from the two bounds drives the same
                    // match-or-background scan as the collection mode.
                    var listaIds = ObtemIds(idMin, idMax);
                    for (int i = 0; i < NVoxels; i++)
                    {
                        if (this[i] != idFundo)
                        {
                            // A matching id becomes idSuperficie and stops the scan; reaching the
                            // last list entry without a match sends the voxel to idFundo.
                            for (int j = 0; j < listaIds.Count; j++)
                            {
                                if (this[i] == listaIds[j])
                                {
                                    this[i] = idSuperficie;
                                    break;
                                }
                                else if (j == listaIds.Count - 1) //se chegou até aqui e não encontrou, é fundo:
                                    this[i] = idFundo;
                            }
                        }
                    }
                    bCriouSgiVisual3D = true;

                    forma.RestabeleceLegendaCursorPadroes(strText);
                }
                else return;
            }

            //IntervaloIDS Exceto lista de IDS para subtrair:
            else if (enumMinhaJanelaWPF == EnumMinhasJanelasWPF.VisualizarMESH_SGI_IntervaloIDSExcetoLista)
            {
                // This mode shows two text boxes: the range bounds (prefilled "1 255") and the ids
                // to drop from that range (prefilled "1 9 22 56").
                FormaCLF fclf = new FormaCLF(forma.Icon, new Point3D(500, 160, 260), new AxisLabels3D[]{
                        new AxisLabels3D("",  "Intervalo de Ids (com Exceções Listadas) para Visualização", ""),
                        new AxisLabels3D("Ids Limites, inclusos [idmin, idmax]:",
                                   "Lista de Ids de [idmin, idmax] a Serem Apadados:"),
                        new AxisLabels3D("1 255", "1 9 22 56") });
                fclf.ShowDialog();
                if (fclf.bCalcular)
                {
                    forma.AtualizaJanelaEFixaCursorEspera("Obtendo a Pilha SGI com o Intervalo de Ids e as Exceções Solicitados...");

                    //uso a string entrada o id idSuperficie para novas classificações:
                    var l0 = fclf.ToListByte_TextBox(0);
                    // As in the interval mode, the first and last entries of the first box are the
                    // bounds, not its smallest and largest values.
                    byte idMin = l0[0];
                    byte idMax = l0[l0.Count - 1];
                    // The second box is parsed on its own and passed to ObtemIds together with the
                    // bounds, which yields the list of ids kept as surface.
                    List<byte> l1 = fclf.ToListByte_TextBox(1);

                    var listaIds = ObtemIds(idMin, idMax, l1);
                    // Same scan as the other modes: ids in the built list become idSuperficie,
                    // every other non-background id becomes idFundo.
                    for (int i = 0; i < NVoxels; i++)
                    {
                        if (this[i] != idFundo)
                        {
                            for (int j = 0; j < listaIds.Count; j++)
                            {
                                if (this[i] == listaIds[j])
                                {
                                    this[i] = idSuperficie;
                                    break;
                                }
                                else if (j == listaIds.Count - 1) //se chegou até aqui e não encontrou, é fundo:
                                    this[i] = idFundo;
                            }
                        }
                    }
                    // Only reached after a confirmed dialog, so true here means the volume was
                    // actually relabelled.
                    bCriouSgiVisual3D = true;

                    forma.RestabeleceLegendaCursorPadroes(strText);
                }
                else return;
            }
        }

        /// <summary>
        /// troca por idSuperficie todos os voxels diferentes de idFundo.
        /// </summary>
        /// <param name="idSuperficie"></param>
        /// <param name="idFundo"></param>
        /// <returns></returns>
        public bool CriaSgiVisual3D(byte idSuperficie, byte idFundo)
        {
            bool bFoiBemSucedido = this != null && this != null;
            if (bFoiBemSucedido)
            {
                // Writes into this instance in place: every voxel other than idFundo becomes
                // idSuperficie and idFundo voxels stay as they are.
                for (int i = 0; i < NVoxels; i++)
                    if (this[i] != idFundo) this[i] = idSuperficie;
            }
            return bFoiBemSucedido;
        }

        /// <summary>
        /// os voxels não fundo cujos ids estão em vtbIdsSuperficie recebem idSuperficie; os demais recebem idFundo.
        /// não cria com ID a superfície de cada órgão!
        /// </summary>
        /// <param name="idSuperficie"></param>
        /// <param name="idFundo"></param>
        /// <param name="vtbIdsSuperficie"></param>
        /// <returns></returns>
        public CFantomaSGI CriaSgiVisual3D(byte idSuperficie, byte idFundo, byte[] vtbIdsSuperficie)
        {
            // Non-background voxels are relabelled in place on this instance: ids found in
            // vtbIdsSuperficie become idSuperficie and all others idFundo. Unlike the dialog scan,
            // an empty array sends every labelled voxel to idFundo, since bEncontrouId stays
            // false.
            for (int i = 0; i < NVoxels; i++)
            {
                if (this[i] != idFundo)
                {
                    bool bEncontrouId = false;
                    for (int j = 0; j < vtbIdsSuperficie.Length; j++)
                    {
                        if (this[i] == vtbIdsSuperficie[j])
                        {
                            bEncontrouId = true;
                            break;
                        }
                    }
                    // Every visited voxel gets one of exactly two values here, so after the loop
                    // the volume holds only idFundo and idSuperficie.
                    this[i] = bEncontrouId ? idSuperficie : idFundo;
                }
            }
            // After relabelling, a VolumeOfInterest is built for idSuperficie over this instance
            // and the value of its ToCFantomaVoiSGI is returned; this instance keeps the changed
            // labels.
            VolumeOfInterest voi = new VolumeOfInterest(this, idSuperficie, true);
            return voi.ToCFantomaVoiSGI();
        }

        /// <summary>
        /// apenas recebe idSuperficie em todos os IDS de INTERVALO fechado em [min, máx] [x, x], sendo que idMin deve ser <= idMax.
        /// não cria com ID a superfície de cada órgão!
        /// </summary>
        /// <param name="idSuperficie"></param>
        /// <param name="idFundo"></param>
        /// <param name="idMin"></param>
        /// <param name="idMax"></param>
        /// <returns></returns>
        public CFantomaSGI CriaSgiVisual3D(byte idSuperficie, byte idFundo, byte idMin, byte idMax)
        {
            // Builds the closed range as an explicit array: idMin 100 and idMax 255 give 156
            // entries, 100 through 255, and (byte)(idMin + i) never goes past idMax. The length is
            // an int, so idMin greater than idMax gives a negative size and the array creation
            // throws.
            byte[] vtbIdsSuperficie = new byte[idMax - idMin + 1];
            for (int i = 0; i < vtbIdsSuperficie.Length; i++)
                vtbIdsSuperficie[i] = (byte)(idMin + i);
            // Delegates to the array overload, so this instance is relabelled in place as well.
            return CriaSgiVisual3D(idSuperficie, idFundo, vtbIdsSuperficie);
        }

        /// <summary>
        /// converte o SGI em linhas de arquivo OBJ; se a maior dimensão passar de dimLimite, o fantoma é reamostrado antes.
        /// se a lista passar do limite de linhas, reamostra mais algumas vezes.
        /// </summary>
        /// <param name="dimLimite"></param>
        /// <param name="strNomeBaseComExtensaoSaidaOBJ"></param>
        /// <returns></returns>
        public CListString ConverteSGIParaListaOBJ(double dimLimite, string strNomeBaseComExtensaoSaidaOBJ)
        {
            // M is the largest dimension plus two, and perc the factor that brings M down to
            // dimLimite. Example: 300 x 200 x 100 voxels with dimLimite 150 gives M 302 and perc
            // about 0.497, so the copy is resampled to about 149 x 99 x 50.
            int M = CEstatistica.Maximo(Colunas, Linhas, Fatias) + 2;
            double perc = dimLimite / M;
            CFantomaSGI fRef;
            // Only volumes whose padded size passes the limit are resampled; that copy is smoothed
            // with a 3x3x3 median and M is measured again on it. Smaller volumes go on as a Clone.
            if (M > dimLimite)
            {
                fRef = ReamostragemXYZ(new Point3D(Colunas * perc, Linhas * perc, Fatias * perc));
                fRef.Mediana(ConstantesRENVOTRA.ptr3dVizinhanca3x3x3);
                M = CEstatistica.Maximo(fRef.Colunas, fRef.Linhas, fRef.Fatias) + 2;
            }
            else fRef = Clone();
            // The working copy goes to AdicionaFantomaEmCentroCaixa with an M x M x M size, two
            // voxels larger than its largest dimension.
            fRef = fRef.AdicionaFantomaEmCentroCaixa(new Point3D(M, M, M));
            // M is now the largest dimension after that step, and each axis extent is that axis
            // dimension divided by M, so the largest axis spans 1 in output units.
            M = CEstatistica.Maximo(fRef.Colunas, fRef.Linhas, fRef.Fatias); //para normalizar o volume formado pela diferença entre as batidas xyz!
            var pXYZmaxMenosMin = new Point3D(fRef.Colunas / M, fRef.Linhas / M, fRef.Fatias / M);
            CListString strs;
            // Line budget for the OBJ list; perc is reused below as a fixed 0.9 shrink factor per
            // retry.
            int ObjLimite = 2500000;
            perc = 0.90d;
            int ifor = 0;
            // Each pass builds the whole OBJ list; when it is over budget the copy is shrunk to
            // 90% on every axis and the list is rebuilt. ifor allows three shrinks: if the fourth
            // list is still over budget the loop stops and that list is returned as it is. Retries
            // skip the median smoothing applied to the first shrink.
            while (true)
            {
                strs = fRef.CriaListOBJ(strNomeBaseComExtensaoSaidaOBJ, new Point3D(0, 0, 0), pXYZmaxMenosMin);
                if (strs.Count > ObjLimite)
                {
                    ifor++;
                    if (ifor < 4)
                    {
                        fRef = fRef.ReamostragemXYZ(new Point3D(fRef.Colunas * perc, fRef.Linhas * perc, fRef.Fatias * perc));
                        // The extents are recomputed because the shrunk copy has new dimensions;
                        // no further padding is added on retries.
                        M = CEstatistica.Maximo(fRef.Colunas, fRef.Linhas, fRef.Fatias);
                        pXYZmaxMenosMin = new Point3D(fRef.Colunas / M, fRef.Linhas / M, fRef.Fatias / M);
                    }
                    else break;
                }
                else break;
            }

            // The list is returned without being written; saving it is up to the caller.
            return strs;
        }

        //prepara para saída em arquivo de malha3D:
        /// <summary>
        /// ATENÇÃO: esta função deve retornar listaStr para salvá-lo sob nome "obj" com barras "/" ao invés de invertidas "\".
        /// </summary>
        /// <param name="strNomeBaseComExtensaoSaida"></param>
        /// <param name="ptr3dXYZmin">origem da batida 3D</param>
        /// <param name="ptr3dXYZmax">batida cúbica unitária, função do tamanho do fantoma</param>
        /// <returns></returns>
        public CListString CriaListOBJ(string strNomeBaseComExtensaoSaida, Point3D ptr3dXYZmin, Point3D ptr3dXYZmax)
        {
            #region ObtemTamanhoCubo()
            // Every id except background gets its own OBJ object, in the order
            // ObtemListIdsOrdenados returns; with no ids only the header lines are produced.
            List<byte> listaIdsOrdenados = ObtemListIdsOrdenados(false); //objeto.obj só quer a superfície, e não o fundo, ao contrário do vtk!
            int NIds = listaIdsOrdenados.Count;
            Size3D szi = Size;
            // ptr3dUnit is the size of one voxel in output units on each axis: the extent between
            // the two given corners divided by the voxel count. Example: an extent of 1 over 150
            // columns gives 1/150 per column.
            Point3D ptr3dUnit = new Point3D((ptr3dXYZmax.X - ptr3dXYZmin.X) / szi.Colunas,
                                            (ptr3dXYZmax.Y - ptr3dXYZmin.Y) / szi.Linhas,
                                            (ptr3dXYZmax.Z - ptr3dXYZmin.Z) / szi.Fatias);
            #endregion

            CListString listaStr = new CListString();
            //--------- Cabeçalho obj:
            string strNomeIdBase = string.Format("{0} {1}", CStringMistas.strArcoDaVelha, strNomeBaseComExtensaoSaida);
            // The list starts with three header lines: the name prefixed with
            // CStringMistas.strArcoDaVelha, that prefix alone, and an empty line.
            listaStr.Add(strNomeIdBase);
            listaStr.Add(CStringMistas.strArcoDaVelha);
            listaStr.Add(string.Empty);
            //---------------------
            string strHeaderObj = "object Objeto";

            // Record tags written below: v for a vertex line, f for a face line.
            string strVO1 = "v"; //"v" (Double.ToString)
            string strF2 = "f"; //"f" (Face no sentido anti-relógio)

            // Number formats taken from CStringMistas: one for vertex coordinates and one for the
            // object counter, which depends on NIds.
            string strV3CoordDB_AteASuperficie = CStringMistas.StrFn(6);
            string strNDE = CStringMistas.StrDnMax(NIds);

            Point3D ptr3dXYZ;
            byte idV;
            // Background id handed to ObtemIdsVizinhos7; it is a fixed 0 here, not a parameter.
            byte idFundo = 0;

            Size3D[] vtSziCubo;
            // Each face line refers to the four vertices written just before it with OBJ negative
            // indices, so every quad carries its own four vertex lines and no vertex is shared
            // between faces; the face entry itself ends in a newline.
            string strFaceComVerticesAntiHorario = "{0} -4 -3 -2 -1\n";
            string strXYZ = "{0} {1} {2} {3}";
            int iCol, iLin, iFat;
            int i = 0;
            for (; i < NIds; i++)
            {
                // Each id opens a new object headed by "object Objeto" plus its 1-based position
                // in the list, formatted with the counter format, then the prefix line and an
                // empty line.
                idV = listaIdsOrdenados[i];

                #region AdicionaCabecalho4ObjetoComId(): para cada idV, inicia-se um objeto / grupo:
                //---------------- Um outro objeto / grupo para cada ID:
                listaStr.Add(strHeaderObj + (i + 1).ToString(strNDE));
                listaStr.Add(CStringMistas.strArcoDaVelha);
                listaStr.Add(string.Empty);
                //---------------
                #endregion
                #region Determinar Limites: limites de cada ID para poupar os vértices:
                int Cmin;
                int Lmin;
                int Fmin;
                int Cmax;
                int Lmax;
                int Fmax;
                // Only the bounding box of idV, upper limits inclusive, is scanned instead of the
                // whole volume.
                ObtemLimitesInclusiveSuperior(idV, out Cmin, out Lmin, out Fmin, out Cmax, out Lmax, out Fmax);
                #endregion
                for (int kfat = Fmin; kfat <= Fmax; kfat++)
                {
                    for (int ilin = Lmin; ilin <= Lmax; ilin++)
                    {
                        for (int jcol = Cmin; jcol <= Cmax; jcol++)
                        {
                            // Only voxels holding idV emit geometry; all others inside the box are
                            // skipped.
                            if (this[kfat, ilin, jcol] == idV)
                            {
                                byte anterior, posterior, direita, esquerda, cima, baixo;
                                // The six neighbour ids come from ObtemIdsVizinhos7 with the
                                // position given as (column, row, slice). A quad is written on
                                // each side whose neighbour differs from idV, so two touching ids
                                // each get their own quad on the shared boundary. Example: a lone
                                // voxel gives six quads, 24 vertex lines and 6 face lines.
                                this.ObtemIdsVizinhos7(idFundo, new Size3D(jcol, ilin, kfat), out anterior, out posterior, out direita, out esquerda, out cima, out baixo);
                                // Side reported as anterior: the quad lies on the column plane
                                // jcol and spans rows ilin to ilin + 1 and slices kfat to kfat +
                                // 1.
                                if (anterior != idV)
                                {
                                    iCol = jcol;
                                    vtSziCubo = new Size3D[]{new Size3D(iCol, ilin, kfat),
                                                            new Size3D(iCol, ilin, kfat + 1),
                                                            new Size3D(iCol, ilin + 1, kfat + 1),
                                                            new Size3D(iCol, ilin + 1, kfat) };
                                    for (int k = 0; k < vtSziCubo.Length; k++)
                                    {
                                        // Each corner, given as (column, row, slice) grid index,
                                        // is turned into output coordinates by
                                        // CMatematica.InterpolacaoLinear with the origin, the
                                        // voxel size and the grid size.
                                        ptr3dXYZ = CMatematica.InterpolacaoLinear(vtSziCubo[k], ptr3dXYZmin, ptr3dUnit, szi);
                                        listaStr.Add(string.Format(strXYZ,
                                                                   new object[]{
                                                                   strVO1,
                                                                   ptr3dXYZ.X.ToString(strV3CoordDB_AteASuperficie),
                                                                   ptr3dXYZ.Y.ToString(strV3CoordDB_AteASuperficie),
                                                                   ptr3dXYZ.Z.ToString(strV3CoordDB_AteASuperficie)
                                                                                   }));
                                    }
                                    // The face line closes the quad made from the four vertex
                                    // lines just added.
                                    listaStr.Add(string.Format(strFaceComVerticesAntiHorario, strF2));
                                }
                                // Side reported as posterior: the opposite column plane jcol + 1,
                                // with the corners listed in the reverse rotation of the anterior
                                // quad.
                                if (posterior != idV)
                                {
                                    iCol = jcol + 1;
                                    vtSziCubo = new Size3D[]{new Size3D(iCol, ilin, kfat),
                                                            new Size3D(iCol, ilin + 1, kfat),
                                                            new Size3D(iCol, ilin + 1, kfat + 1),
                                                            new Size3D(iCol, ilin, kfat + 1) };
                                    for (int k = 0; k < vtSziCubo.Length; k++)
                                    {
                                        ptr3dXYZ = CMatematica.InterpolacaoLinear(vtSziCubo[k], ptr3dXYZmin, ptr3dUnit, szi);
                                        listaStr.Add(string.Format(strXYZ,
                                                                   new object[]{
                                                                   strVO1,
                                                                   ptr3dXYZ.X.ToString(strV3CoordDB_AteASuperficie),
                                                                   ptr3dXYZ.Y.ToString(strV3CoordDB_AteASuperficie),
                                                                   ptr3dXYZ.Z.ToString(strV3CoordDB_AteASuperficie)
                                                                                   }));
                                    }
                                    listaStr.Add(string.Format(strFaceComVerticesAntiHorario, strF2));
                                }
                                // Side reported as direita: the row plane ilin, spanning columns
                                // jcol to jcol + 1 and slices kfat to kfat + 1.
                                if (direita != idV)
                                {
                                    iLin = ilin;
                                    vtSziCubo = new Size3D[]{new Size3D(jcol, iLin, kfat),
                                                            new Size3D(jcol + 1, iLin, kfat),
                                                            new Size3D(jcol + 1, iLin, kfat + 1),
                                                            new Size3D(jcol, iLin, kfat + 1) };
                                    for (int k = 0; k < vtSziCubo.Length; k++)
                                    {
                                        ptr3dXYZ = CMatematica.InterpolacaoLinear(vtSziCubo[k], ptr3dXYZmin, ptr3dUnit, szi);
                                        listaStr.Add(string.Format(strXYZ,
                                                                   new object[]{
                                                                   strVO1,
                                                                   ptr3dXYZ.X.ToString(strV3CoordDB_AteASuperficie),
                                                                   ptr3dXYZ.Y.ToString(strV3CoordDB_AteASuperficie),
                                                                   ptr3dXYZ.Z.ToString(strV3CoordDB_AteASuperficie)
                                                                                   }));
                                    }
                                    listaStr.Add(string.Format(strFaceComVerticesAntiHorario, strF2));
                                }
                                // Side reported as esquerda: the row plane ilin + 1, corners in
                                // the reverse rotation of the direita quad.
                                if (esquerda != idV)
                                {
                                    iLin = ilin + 1;
                                    vtSziCubo = new Size3D[]{new Size3D(jcol, iLin, kfat),
                                                            new Size3D(jcol, iLin, kfat + 1),
                                                            new Size3D(jcol + 1, iLin, kfat + 1),
                                                            new Size3D(jcol + 1, iLin, kfat) };
                                    for (int k = 0; k < vtSziCubo.Length; k++)
                                    {
                                        ptr3dXYZ = CMatematica.InterpolacaoLinear(vtSziCubo[k], ptr3dXYZmin, ptr3dUnit, szi);
                                        listaStr.Add(string.Format(strXYZ,
                                                                   new object[]{
                                                                   strVO1,
                                                                   ptr3dXYZ.X.ToString(strV3CoordDB_AteASuperficie),
                                                                   ptr3dXYZ.Y.ToString(strV3CoordDB_AteASuperficie),
                                                                   ptr3dXYZ.Z.ToString(strV3CoordDB_AteASuperficie)
                                                                                   }));
                                    }
                                    listaStr.Add(string.Format(strFaceComVerticesAntiHorario, strF2));
                                }
                                // Side reported as cima: the slice plane kfat, spanning one column
                                // and one row.
                                if (cima != idV)
                                {
                                    iFat = kfat;
                                    vtSziCubo = new Size3D[]{new Size3D(jcol, ilin, iFat),
                                                            new Size3D(jcol, ilin + 1, iFat),
                                                            new Size3D(jcol + 1, ilin + 1, iFat),
                                                            new Size3D(jcol + 1, ilin, iFat) };
                                    for (int k = 0; k < vtSziCubo.Length; k++)
                                    {
                                        ptr3dXYZ = CMatematica.InterpolacaoLinear(vtSziCubo[k], ptr3dXYZmin, ptr3dUnit, szi);
                                        listaStr.Add(string.Format(strXYZ,
                                                                   new object[]{
                                                                   strVO1,
                                                                   ptr3dXYZ.X.ToString(strV3CoordDB_AteASuperficie),
                                                                   ptr3dXYZ.Y.ToString(strV3CoordDB_AteASuperficie),
                                                                   ptr3dXYZ.Z.ToString(strV3CoordDB_AteASuperficie)
                                                                                   }));
                                    }
                                    listaStr.Add(string.Format(strFaceComVerticesAntiHorario, strF2));
                                }
                                // Side reported as baixo: the slice plane kfat + 1, corners in the
                                // reverse rotation of the cima quad.
                                if (baixo != idV)
                                {
                                    iFat = kfat + 1;
                                    vtSziCubo = new Size3D[]{new Size3D(jcol, ilin, iFat),
                                                            new Size3D(jcol + 1, ilin, iFat),
                                                            new Size3D(jcol + 1, ilin + 1, iFat),
                                                            new Size3D(jcol, ilin + 1, iFat) };
                                    for (int k = 0; k < vtSziCubo.Length; k++)
                                    {
                                        ptr3dXYZ = CMatematica.InterpolacaoLinear(vtSziCubo[k], ptr3dXYZmin, ptr3dUnit, szi);
                                        listaStr.Add(string.Format(strXYZ,
                                                                   new object[]{
                                                                   strVO1,
                                                                   ptr3dXYZ.X.ToString(strV3CoordDB_AteASuperficie),
                                                                   ptr3dXYZ.Y.ToString(strV3CoordDB_AteASuperficie),
                                                                   ptr3dXYZ.Z.ToString(strV3CoordDB_AteASuperficie)
                                                                                   }));
                                    }
                                    listaStr.Add(string.Format(strFaceComVerticesAntiHorario, strF2));
                                }
                            }
                        }
                    }
                }
            }

            return listaStr;
        }

        #endregion

        /// <summary>
        /// usar uma edição de vetores somente de interesse e não o SGI (usar quando precisar).
        /// ATENÇÃO: essa função pede idConteudoNovo diferente de idContornoVelho; pede que idContornoVelho do volumeOrgao esteja contornado
        /// por zeros (vazios) para que não tenha abertura em nenhuma direção.
        /// ATENÇÃO: idContornoVelho pode estar quase toda cercado por conteúdos setados anteriormente, mas, para manter a sequência
        /// correta do volumeOrgao e seja retangular, deverá haver um contorno externo pelos idContornoVelho mesmo que houvesse outro
        /// conteúdo setado interiormente.
        /// </summary>
        /// <param name="idConteudoNovo"></param>
        /// <param name="idContornoVelho"></param>
        /// <param name="volumeOrgao"></param>
        /// <returns></returns>
        public CFantomaSGI CriaConteudo1Orgao(byte idConteudoNovo, byte idContornoVelho, VolumeOfInterest volumeOrgao)
        {
            // Works on a clone that is read and written during the same scan, so a voxel converted
            // earlier already counts as idConteudoNovo when its later neighbours are tested; the
            // outcome depends on the slice, row, column scan order.
            CFantomaSGI f = Clone();
            bool bVelhoOuNovoEmAmbosLados;
            byte idAnt, idPos, idEsq, idDir, idCima, idBaixo;

            // Neighbours below index 0 on any axis are read as this value.
            const byte id0 = 0;

            for (int fatia = volumeOrgao.Fmin; fatia < volumeOrgao.FmaxInclusive; fatia++)
            {
                for (int linha = volumeOrgao.Lmin; linha < volumeOrgao.LmaxInclusive; linha++)
                {
                    for (int coluna = volumeOrgao.Cmin; coluna < volumeOrgao.CmaxInclusive; coluna++)
                    {
                        if (f[fatia, linha, coluna] == idContornoVelho)
                        {
                            #region Circulação dos vizinhos
                            // Along slices the neighbours are named anterior and posterior, along
                            // rows direita and esquerda, and along columns cima and baixo.
                            idAnt = fatia > 0 ? f[fatia - 1, linha, coluna] : id0;
                            idPos = fatia < volumeOrgao.FmaxInclusive ? f[fatia + 1, linha, coluna] : id0;
                            idDir = linha < volumeOrgao.LmaxInclusive ? f[fatia, linha + 1, coluna] : id0;
                            idEsq = linha > 0 ? f[fatia, linha - 1, coluna] : id0;
                            idCima = coluna < volumeOrgao.CmaxInclusive ? f[fatia, linha, coluna + 1] : id0;
                            idBaixo = coluna > 0 ? f[fatia, linha, coluna - 1] : id0;
                            #endregion

                            //o bloco abaixo é verdadeiro somente quando idVelho está cercado em todas direções por seus idVelho e idNovo:
                            bVelhoOuNovoEmAmbosLados = (idAnt == idContornoVelho || idAnt == idConteudoNovo) &&
                                                       (idPos == idContornoVelho || idPos == idConteudoNovo) &&
                                                       (idDir == idContornoVelho || idDir == idConteudoNovo) &&
                                                       (idEsq == idContornoVelho || idEsq == idConteudoNovo) &&
                                                       (idCima == idContornoVelho || idCima == idConteudoNovo) &&
                                                       (idBaixo == idContornoVelho || idBaixo == idConteudoNovo);

                            // Example: a contour voxel that touches a 0 on one face stays as it
                            // is, while one enclosed on all six faces by contour or already
                            // converted voxels becomes idConteudoNovo.
                            if (bVelhoOuNovoEmAmbosLados)
                                f[fatia, linha, coluna] = idConteudoNovo; //só se idVelho estiver circundado em todos os lados por idVelho ou idNovo; caso contrário,
                                                                          //estará fatiado e não merece trocar por novo!
                        }
                    }
                }
            }
            // Returns the clone; this instance is not written by this method.
            return f;
        }

        /// <summary>
        /// Repete sobre o i atual, o j atual, o k atual, mudando para idNovo onde houver idVelho.
        /// </summary>
        /// <param name="iatual"></param>
        /// <param name="jatual"></param>
        /// <param name="katual"></param>
        /// <param name="idVelho"></param>
        /// <param name="idNovo"></param>
        public void TrocaIDVelhoVizinhanca(int iatual, int jatual, int katual, byte idVelho, byte idNovo)
        {
            // Radius 1 around (row iatual, column jatual, slice katual), i.e. the 3x3x3 block
            // including the centre voxel.
            const int lado = 1;
            bool bPontoNaVizinhanca;
            for (int kRepetir = katual - lado; kRepetir <= katual + lado; kRepetir++)
            {
                for (int iRepetir = iatual - lado; iRepetir <= iatual + lado; iRepetir++)
                {
                    for (int jRepetir = jatual - lado; jRepetir <= jatual + lado; jRepetir++)
                    {
                        // Each position is checked with EPoint3DInternoOuFronteira27_Fantoma as
                        // (column, row, slice) before it is read, so the block may reach past the
                        // volume edge without indexing outside it.
                        bPontoNaVizinhanca = EPoint3DInternoOuFronteira27_Fantoma(new System.Windows.Media.Media3D.Point3D(jRepetir, iRepetir, kRepetir));
                        if (bPontoNaVizinhanca)
                        {
                            // Writes directly into this instance; at most 27 voxels change per
                            // call, and none if idVelho is absent from the block.
                            if (this[kRepetir, iRepetir, jRepetir] == idVelho)
                                this[kRepetir, iRepetir, jRepetir] = idNovo;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Remapeia este SGI somente trocando um ID por outro.
        /// </summary>
        /// <param name="idVelho"></param>
        /// <param name="idNovo"></param>
        public void TrocaID(byte idVelho, byte idNovo)
        {
            // In place over the whole volume in slice, row, column order; idVelho equal to idNovo
            // leaves the volume as it was.
            for (int kf = 0; kf < Fatias; kf++)
            {
                for (int jl = 0; jl < Linhas; jl++)
                {
                    for (int ic = 0; ic < Colunas; ic++)
                    {
                        if (this[kf, jl, ic] == idVelho)
                            this[kf, jl, ic] = idNovo;
                    }
                }
            }
        }

        /// <summary>
        /// troca idVelho pelo id do voi onde a contagem de vizinhos 27 com o id do voi supera o percentual percVizIdVoi;
        /// repete enquanto houver troca, no máximo NCiclos vezes, e ao final atualiza a contagem do voi.
        /// </summary>
        /// <param name="idVelho"></param>
        /// <param name="NCiclos">limita a execução</param>
        /// <param name="percVizIdVoi"></param>
        /// <param name="voiEntrada"></param>
        public void TrocaEContagemIdVoi(byte idVelho, int NCiclos, double percVizIdVoi, VolumeOfInterest voiEntrada)
        {
            int iin27;
            int ictRepetir = 0;
            // Must start true so the first pass runs; each pass resets it and any conversion sets
            // it again, so the loop ends after a pass with no change or after NCiclos passes. With
            // NCiclos of zero or less no pass runs, but the count is still refreshed at the end.
            bool bOperar = true; //obrigatório para rodar a primeira vez:
            while (bOperar && ictRepetir < NCiclos)
            {
                if (bOperar) bOperar = false;
                #region Repete voi
                // Only the interior of the VOI is scanned, one voxel in from every face, so each
                // 3x3x3 count stays inside the VOI box.
                for (int kf = voiEntrada.Fmin + 1; kf < voiEntrada.FmaxExclusivo - 1; kf++)
                {
                    for (int jl = voiEntrada.Lmin + 1; jl < voiEntrada.LmaxExclusivo - 1; jl++)
                    {
                        for (int ic = voiEntrada.Cmin + 1; ic < voiEntrada.CmaxExclusivo - 1; ic++)
                        {
                            if (this[kf, jl, ic] == idVelho)
                            {
                                int n3;
                                // ContaVizinhos27 returns how many neighbours hold the VOI id and
                                // sets n3; the threshold is the value
                                // ValorCorrespondenteAPercentual gives for percVizIdVoi and n3.
                                // The test is strict: if that value is 13.5, a voxel needs at
                                // least 14 matching neighbours.
                                iin27 = ContaVizinhos27(voiEntrada.VoiId, jl, ic, kf, out n3);
                                if (iin27 > CEstatistica.ValorCorrespondenteAPercentual(percVizIdVoi, n3))
                                {
                                    // Conversions are written in place during the pass, so voxels
                                    // scanned later in the same pass already see them in their
                                    // counts.
                                    this[kf, jl, ic] = voiEntrada.VoiId;
                                    if (!bOperar) bOperar = true;
                                }
                            }
                        }
                    }
                }
                #endregion
                ictRepetir++;
            }
            // The VOI's counts are taken again from this instance once the passes are over.
            voiEntrada.ObtemContagemSGI(this);
        }

        /// <summary>
        /// Remapeia este SGI somente trocando um ID por outro.
        /// </summary>
        /// <param name="idVelho"></param>
        /// <param name="idNovo"></param>
        /// <param name="FMinInclusive"></param>
        /// <param name="FMaxInclusive"></param>
        public void TrocaID(byte idVelho, byte idNovo, int FMinInclusive, int FMaxInclusive)
        {
            // Inclusive slice range over every row and column; the bounds are used as given, so
            // they must lie within 0 to Fatias - 1.
            for (int kf = FMinInclusive; kf <= FMaxInclusive; kf++)
            {
                for (int jl = 0; jl < Linhas; jl++)
                {
                    for (int ic = 0; ic < Colunas; ic++)
                    {
                        if (this[kf, jl, ic] == idVelho)
                            this[kf, jl, ic] = idNovo;
                    }
                }
            }
        }

        /// <summary>
        /// Remapeia este SGI somente trocando um ID por outro.
        /// </summary>
        /// <param name="idVelho"></param>
        /// <param name="idNovo"></param>
        /// <param name="Cmin"></param>
        /// <param name="Lmin"></param>
        /// <param name="Fmin"></param>
        /// <param name="CmaxExclusivo"></param>
        /// <param name="LmaxExclusivo"></param>
        /// <param name="FmaxExclusivo"></param>
        public void TrocaID(byte idVelho, byte idNovo, int Cmin, int Lmin, int Fmin, int CmaxExclusivo, int LmaxExclusivo, int FmaxExclusivo)
        {
            // Half-open box on every axis, from each minimum to its exclusive limit minus one; an
            // empty range on any axis changes nothing.
            for (int kf = Fmin; kf < FmaxExclusivo; kf++)
            {
                for (int jl = Lmin; jl < LmaxExclusivo; jl++)
                {
                    for (int ic = Cmin; ic < CmaxExclusivo; ic++)
                    {
                        if (this[kf, jl, ic] == idVelho)
                            this[kf, jl, ic] = idNovo;
                    }
                }
            }
        }

        /// <summary>
        /// nos 8 vértices da caixa dada, troca idFundoVelho por idFundoNovo na vizinhança 3x3x3 dos vértices que contêm idFundoVelho.
        /// </summary>
        /// <param name="idFundoVelho"></param>
        /// <param name="idFundoNovo"></param>
        /// <param name="bSementeEncontrada"></param>
        public void AdicionaSementesNosVertices(byte idFundoVelho, byte idFundoNovo,
                                                int Cmin, int Lmin, int Fmin,
                                                int CmaxExclusivo, int LmaxExclusivo, int FmaxExclusivo,
                                                out bool bSementeEncontrada)
        {
            bSementeEncontrada = false;
            // The box arrives half-open, so its far corners sit at the exclusive limits minus one.
            int cmax = CmaxExclusivo - 1;
            int lmax = LmaxExclusivo - 1;
            int fmax = FmaxExclusivo - 1;
            CPoint3DCollection p3dc = new CPoint3DCollection();
            // The eight corners of the box; when a side is one voxel wide, corners coincide and
            // the same voxel is visited twice.
            p3dc.Add(new Point3D(Cmin, Lmin, Fmin));
            p3dc.Add(new Point3D(cmax, Lmin, Fmin));
            p3dc.Add(new Point3D(Cmin, lmax, Fmin));
            p3dc.Add(new Point3D(cmax, lmax, Fmin));
            p3dc.Add(new Point3D(Cmin, Lmin, fmax));
            p3dc.Add(new Point3D(cmax, Lmin, fmax));
            p3dc.Add(new Point3D(Cmin, lmax, fmax));
            p3dc.Add(new Point3D(cmax, lmax, fmax));
            bool bNumVizinhoEhArestaOuFace;

            for (int i = 0; i < p3dc.Count; i++)
            {
                int kfatia = (int)p3dc[i].Z;
                int ilinha = (int)p3dc[i].Y;
                int jcoluna = (int)p3dc[i].X;
                // The corner itself is read without a bounds test, so the box must lie inside the
                // volume; only corners holding idFundoVelho seed their neighbourhood.
                if (this[kfatia, ilinha, jcoluna] == idFundoVelho)
                {
                    for (int kViz = kfatia - 1; kViz <= kfatia + 1; kViz++)
                    {
                        for (int iViz = ilinha - 1; iViz <= ilinha + 1; iViz++)
                        {
                            for (int jViz = jcoluna - 1; jViz <= jcoluna + 1; jViz++)
                            {
                                // Each voxel of the 3x3x3 block, corner included, is
                                // bounds-checked before reading, and idFundoVelho found there
                                // becomes idFundoNovo.
                                bNumVizinhoEhArestaOuFace = EPoint3DInternoOuFronteira27_Fantoma(new System.Windows.Media.Media3D.Point3D(jViz, iViz, kViz));
                                if (bNumVizinhoEhArestaOuFace)
                                {
                                    if (this[kViz, iViz, jViz] == idFundoVelho)
                                    {
                                        this[kViz, iViz, jViz] = idFundoNovo;
                                        // The flag ends true as soon as any voxel has been changed
                                        // by this call.
                                        if (!bSementeEncontrada) bSementeEncontrada = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps each coordinate on its own with CMatematica.InterpolacaoLinear: X uses points 0 and
        /// 1, Y points 2 and 3, Z points 4 and 5, so the array needs at least six entries.
        /// </summary>
        public static Point3D InterpolacaoLinear(Point3D ptr3dXYZ, Point[] vtptr2d_X01_Y23_Z45)
        => new Point3D(CMatematica.InterpolacaoLinear(ptr3dXYZ.X, vtptr2d_X01_Y23_Z45[0], vtptr2d_X01_Y23_Z45[1]),
                       CMatematica.InterpolacaoLinear(ptr3dXYZ.Y, vtptr2d_X01_Y23_Z45[2], vtptr2d_X01_Y23_Z45[3]),
                       CMatematica.InterpolacaoLinear(ptr3dXYZ.Z, vtptr2d_X01_Y23_Z45[4], vtptr2d_X01_Y23_Z45[5]));

        #region Preenchimento Semente

        /// <summary>
        /// verdadeiro se o ponto contém idVelho e algum dos 6 vizinhos de face contém idNovo.
        /// </summary>
        /// <param name="idVelho"></param>
        /// <param name="idNovo"></param>
        /// <param name="kfatia"></param>
        /// <param name="ilinha"></param>
        /// <param name="jcoluna"></param>
        /// <returns></returns>
        public bool PodeAdicionar(byte idVelho, byte idNovo, int kfatia, int ilinha, int jcoluna)
        {
            bool bPodeAdicionar = false;
            // Only a voxel that currently holds idVelho can qualify; any other voxel returns false
            // straight away.
            if (this[kfatia, ilinha, jcoluna] == idVelho)
            {
                // Neighbours start as idVelho, so sides past the volume border never match idNovo.
                // When idVelho equals idNovo a border side does match and the result is true.
                // Example: at kfatia 0, idAnt keeps idVelho.
                byte idAnt = idVelho;
                byte idPos = idVelho;
                byte idEsq = idVelho;
                byte idDir = idVelho;
                byte idCima = idVelho;
                byte idBaixo = idVelho;
                if (kfatia > 0) idAnt = this[kfatia - 1, ilinha, jcoluna];
                if (kfatia < Fatias - 1) idPos = this[kfatia + 1, ilinha, jcoluna];
                if (jcoluna > 0) idEsq = this[kfatia, ilinha, jcoluna - 1];
                if (jcoluna < Colunas - 1) idDir = this[kfatia, ilinha, jcoluna + 1];
                if (ilinha > 0) idCima = this[kfatia, ilinha - 1, jcoluna];
                if (ilinha < Linhas - 1) idBaixo = this[kfatia, ilinha + 1, jcoluna];
                // Only the six face neighbours count: slice, column and row plus and minus one;
                // edge and corner diagonals are not checked.
                if (idAnt == idNovo || idPos == idNovo || idEsq == idNovo ||
                    idDir == idNovo || idCima == idNovo || idBaixo == idNovo)
                {
                    if (!bPodeAdicionar) bPodeAdicionar = true;
                }
            }
            return bPodeAdicionar;
        }
        #endregion

        #region Obsoleto

        /// <summary>
        /// idFundoVelho já continha todos os contornos; só queria pontos sob fronteira:
        /// </summary>
        /// <param name="fclf"></param>
        /// <returns></returns>
        public CFantomaSGI TrocaIdsInternosPorContorno_Fclf(FormaCLF fclf)
        {
            // Reads three numbers from the dialog: X the content id, Y the contour id, Z the
            // largest number of open directions that still allows a voxel to be filled.
            Point3D ptr3d = CPoint3DCollection.ToPoint3D(fclf);
            byte idConteudo = (byte)ptr3d.X;
            byte idContorno = (byte)ptr3d.Y;
            int NAberturasSuperiorNoMaximo = (int)ptr3d.Z;
            CFantomaSGI fRefa;
            CFantomaSGI fN;
            // CloneDuplo yields two working copies: fN receives the fills and fRefa is the
            // snapshot tested at the start of each pass.
            CloneDuplo(out fN, out fRefa);
            #region Remover Ilhas

            #region Mínimo e Máximos do Objeto
            int Cmin;
            int Lmin;
            int Fmin;
            int CmaxInclusive;
            int LmaxInclusive;
            int FmaxInclusive;
            // Bounds of the content id in this instance limit both the fill scan and the ray
            // tests.
            ObtemLimitesInclusiveSuperior(idConteudo, out Cmin, out Lmin, out Fmin, out CmaxInclusive, out LmaxInclusive, out FmaxInclusive);
            #endregion
            int NAberturasNoContorno;
            bool bDeuCerto = true;
            // Full passes repeat while the last one filled anything; each fill adds one content
            // voxel inside a finite box, so the loop ends.
            while (bDeuCerto)
            {
                bDeuCerto = false;
                for (int kFat = Fmin; kFat <= FmaxInclusive; kFat++)
                {
                    // jCol runs over the row range and iLin over the column range, matching the
                    // [slice, row, column] index order.
                    for (int jCol = Lmin; jCol <= LmaxInclusive; jCol++)
                    {
                        for (int iLin = Cmin; iLin <= CmaxInclusive; iLin++)
                        {
                            if (fRefa[kFat, jCol, iLin] != idConteudo && fN[kFat, jCol, iLin] != idConteudo)
                            {
                                // Open directions are counted in fN, so fills made earlier in the
                                // same pass already close rays. Example: with a limit of 1, a
                                // voxel with content on five rays and none on the sixth gets
                                // filled; one open in two directions does not.
                                NAberturasNoContorno = fN.ContaAberturas3DNoContorno(idConteudo,
                                                                 kFat, jCol, iLin,
                                                                 Cmin, Lmin, Fmin, CmaxInclusive, LmaxInclusive, FmaxInclusive);
                                if (NAberturasNoContorno <= NAberturasSuperiorNoMaximo)
                                {
                                    fN[kFat, jCol, iLin] = idConteudo;
                                    if (!bDeuCerto)
                                        bDeuCerto = true;
                                }
                            }
                        }
                    }
                }
                if (bDeuCerto)
                {
                    // The snapshot is refreshed only after a pass that changed something.
                    fRefa = fN.Clone();
                }
            }
            #endregion

            #region Contorno: fora dos limites de idConteudo em cada fatia, idConteudo vira idContorno
            // Contour step: for each slice, the content rectangle
            // ObtemLimitesInclusive_CMin_LMin_CMax_LMax returns for this instance (mMin to mMax on
            // columns, nMin to nMax on rows) is taken, and any content voxel of fN outside it
            // becomes idContorno.
            for (int kFat = Fmin; kFat <= FmaxInclusive; kFat++)
            {
                int mMin, nMin, mMax, nMax;
                this.ObtemLimitesInclusive_CMin_LMin_CMax_LMax(idConteudo, Cmin, Lmin, CmaxInclusive, LmaxInclusive, kFat, out mMin, out nMin, out mMax, out nMax);
                for (int jCol = Lmin; jCol <= LmaxInclusive; jCol++)
                {
                    for (int iLin = Cmin; iLin <= CmaxInclusive; iLin++)
                    {
                        if (fN[kFat, jCol, iLin] == idConteudo)
                        {
                            if (!(iLin >= mMin && iLin <= mMax && jCol >= nMin && jCol <= nMax))
                            {
                                fN[kFat, jCol, iLin] = idContorno;
                            }
                        }
                    }
                }
            }
            #endregion

            // Returns the edited copy; this method writes no voxel of this instance.
            return fN;
        }

        /// <summary>
        /// conta em quantas das 6 direções, a partir do ponto e dentro dos limites, não se encontra idContorno.
        /// </summary>
        /// <returns>número de aberturas</returns>
        public int ContaAberturas3DNoContorno(byte idContorno, int kfatia, int ilinha, int jcoluna,
                                              int Cmin, int Lmin, int Fmin, int CmaxInclusive, int LmaxInclusive, int FmaxInclusive)
        {
            // Counts the six axis rays leaving the voxel, itself excluded, that reach the given
            // limit without meeting idContorno; the result is 0 to 6. A voxel lying on a limit has
            // an empty ray on that side, which counts as open.
            int NAberturas = 0;
            bool bAberto = true;
            // Ray along increasing slice up to FmaxInclusive; the blocks after it follow
            // decreasing slice, then increasing and decreasing row, then increasing and decreasing
            // column.
            for (int k = kfatia + 1; k <= FmaxInclusive; k++)
            {
                if (this[k, ilinha, jcoluna] == idContorno)
                {
                    bAberto = false;
                    break;
                }
            }
            if (bAberto) NAberturas++;

            bAberto = true;
            for (int k = kfatia - 1; k >= Fmin; k--)
            {
                if (this[k, ilinha, jcoluna] == idContorno)
                {
                    bAberto = false;
                    break;
                }
            }
            if (bAberto) NAberturas++;

            bAberto = true;
            for (int i = ilinha + 1; i <= LmaxInclusive; i++)
            {
                if (this[kfatia, i, jcoluna] == idContorno)
                {
                    bAberto = false;
                    break;
                }
            }
            if (bAberto) NAberturas++;

            bAberto = true;
            for (int i = ilinha - 1; i >= Lmin; i--)
            {
                if (this[kfatia, i, jcoluna] == idContorno)
                {
                    bAberto = false;
                    break;
                }
            }
            if (bAberto) NAberturas++;

            bAberto = true;
            for (int j = jcoluna + 1; j <= CmaxInclusive; j++)
            {
                if (this[kfatia, ilinha, j] == idContorno)
                {
                    bAberto = false;
                    break;
                }
            }
            if (bAberto) NAberturas++;

            bAberto = true;
            for (int j = jcoluna - 1; j >= Cmin; j--)
            {
                if (this[kfatia, ilinha, j] == idContorno)
                {
                    bAberto = false;
                    break;
                }
            }
            if (bAberto) NAberturas++;

            return NAberturas;
        }

        /// <summary>
        /// repete enquanto houver, e usa Moda;
        /// idFundoVelho já continha todos os contornos; só queria pontos sob fronteira:
        /// </summary>
        /// <param name="fclf"></param>
        /// <returns></returns>
        public CFantomaSGI TrocaIdsInternosPorContorno_Moda_Fclf(FormaCLF fclf)
        {
            // X and Y are packed into pt1de255 for CortaMtByte2d_ObtemModa, and Z is the content
            // id that spreads.
            Point3D ptr3d = fclf.ToPoint3D();
            int idMaximo = (int)ptr3d.X;
            int idMinimo = (int)ptr3d.Y;
            byte idConteudo = (byte)ptr3d.Z;
            System.Windows.Point pt1de255 = new System.Windows.Point(idMaximo, idMinimo);
            CFantomaSGI fEnt, fRefa;
            CloneDuplo(out fEnt, out fRefa);

            #region Mínimo e Máximos do Objeto
            int Cmin, Lmin, Fmin, CmaxInclusive, LmaxInclusive, FmaxInclusive;
            // Bounds of the content id are taken from this instance and stay fixed while the
            // copies grow.
            this.ObtemLimitesInclusiveSuperior(idConteudo, out Cmin, out Lmin, out Fmin, out CmaxInclusive, out LmaxInclusive, out FmaxInclusive);
            #endregion

            byte idModa;
            bool bDeuCerto = true;
            // Same pattern as the fill above: a voxel becomes idConteudo when
            // CortaMtByte2d_ObtemModa, evaluated on fEnt at that voxel, returns idConteudo; passes
            // repeat until one makes no change, and since each change grows the content the loop
            // ends.
            while (bDeuCerto)
            {
                bDeuCerto = false;
                for (int kFat = Fmin; kFat <= FmaxInclusive; kFat++)
                {
                    for (int jCol = Lmin; jCol <= LmaxInclusive; jCol++)
                    {
                        for (int iLin = Cmin; iLin <= CmaxInclusive; iLin++)
                        {
                            if (fRefa[kFat, jCol, iLin] != idConteudo && fEnt[kFat, jCol, iLin] != idConteudo)
                            {
                                idModa = fEnt.CortaMtByte2d_ObtemModa(kFat, jCol, iLin, pt1de255);
                                if (idModa == idConteudo)
                                {
                                    fEnt[kFat, jCol, iLin] = idModa;
                                    if (!bDeuCerto) bDeuCerto = true;
                                }
                            }
                        }
                    }
                }
                // The snapshot is renewed only after a pass that changed something, so the next
                // pass starts with both copies equal.
                if (bDeuCerto) fRefa = fEnt.Clone();
            }

            return fEnt;
        }

        /// <summary>
        /// repete enquanto houver, e usa Moda;
        /// idFundoVelho já continha todos os contornos; só queria pontos sob fronteira:
        /// </summary>
        /// <param name="fclf">= "idContorno" "idConteudoNãoFundoUsado" NVoxelsAbrindoAbaixoDoMáximo</param>
        /// <returns></returns>
        public CFantomaSGI TrocaIdInternoPorContorno_Moda_MC_Fclf(FormaCLF fclf)
        {
            // Reads three numbers from the dialog: X the contour id, Y an id left out of the
            // per-id step, Z the stop threshold handed to each Monte Carlo call.
            Point3D ptr = fclf.ToPoint3D();
            byte idContorno = (byte)ptr.X;
            byte idNãoFundoMenosContorno = (byte)ptr.Y;
            int NVoxelsPararSeMenor = (int)ptr.Z;
            CFantomaSGI fantomaEntrada = this.Clone();
            // The id list is taken before TrocaIdsInternos_MTC_MC runs, so it reflects the ids
            // present before that step.
            List<byte> listaIdsEntrada = fantomaEntrada.ObtemListIdsOrdenados(true);
            // This first step runs in place on the copy with idContorno, 100 and the mode as
            // central measure.
            fantomaEntrada.TrocaIdsInternos_MTC_MC(idContorno, 100, EnumMedidasTendenciaCentral.Moda);

            // For every listed id other than the two entered ones, TrocaIdInternoPorContorno_MC is
            // called with idContorno as the id to replace and the listed id as the id that
            // spreads; each call returns a new copy that feeds the next, so later ids see earlier
            // results.
            for (int i = 0; i < listaIdsEntrada.Count; i++)
            {
                if (listaIdsEntrada[i] != idNãoFundoMenosContorno &&
                    listaIdsEntrada[i] != idContorno)
                    fantomaEntrada = fantomaEntrada.TrocaIdInternoPorContorno_MC(idContorno, listaIdsEntrada[i], NVoxelsPararSeMenor);
            }

            return fantomaEntrada;
        }

        /// <summary>
        /// Monte Carlo: sorteia pontos dentro dos limites de idNovoContorno; onde houver idVelhoInternoComum com idNovoContorno na
        /// vizinhança 3x3x3, troca por idNovoContorno. Repete enquanto o número de trocas for maior que NVoxelsParar.
        /// </summary>
        /// <param name="idVelhoInternoComum"></param>
        /// <param name="idNovoContorno"></param>
        /// <param name="NVoxelsParar"></param>
        /// <returns></returns>
        public CFantomaSGI TrocaIdInternoPorContorno_MC(byte idVelhoInternoComum, byte idNovoContorno, int NVoxelsParar)
        {
            // Changes go to a clone while neighbourhoods are read from this instance, so a voxel
            // converted during the call never lets the id spread further; once every qualifying
            // voxel has been drawn, batches change nothing.
            CFantomaSGI f = this.Clone();
            bool bOk;

            int NAbertura = int.MaxValue;

            int NLoop = 0;
            // Number of random draws per batch; after each batch its change count is compared with
            // NVoxelsParar.
            int imax = 214748;
            int i;
            int iat, jat, kat;
            int NIter = int.MaxValue;
            byte[, ,] vtMatriz;

            int imin, jmin, kmin, imax2, jmax2, kmax2;
            // The sampling box is the bounds of idNovoContorno in this instance as given by
            // ObtemLimitesExclusivoSuperior.
            this.ObtemLimitesExclusivoSuperior(idNovoContorno, 0, out imin, out jmin, out kmin, out imax2, out jmax2, out kmax2);
            // Batches repeat while the previous batch converted more than NVoxelsParar voxels;
            // NAbertura starts at int.MaxValue so the first batch always runs.
            while (NLoop < NIter && NAbertura > NVoxelsParar)
            {
                NAbertura = 0;
                i = 0;
                while (i < imax)
                {
                    // Random.Next excludes its upper bound, matching the exclusive limits. The
                    // value drawn from the j limits is used as the second index, the one from the
                    // i limits as the third and the one from the k limits as the first.
                    kat = RandomGenerator.randNativo.Next(jmin, jmax2);
                    iat = RandomGenerator.randNativo.Next(imin, imax2);
                    jat = RandomGenerator.randNativo.Next(kmin, kmax2);
                    // Draws may repeat; a voxel already converted no longer holds
                    // idVelhoInternoComum, when the two ids differ, and is skipped.
                    if (f[jat, kat, iat] == idVelhoInternoComum)
                    {
                        vtMatriz = this.CortaMtb3d(jat, kat, iat, ConstantesRENVOTRA.ptr3dVizinhanca3x3x3);
                        // A voxel converts only when idNovoContorno appears somewhere in the 3x3x3
                        // block cut from this instance around it.
                        bOk = CMatematica.ContemValor(idNovoContorno, vtMatriz);
                        if (bOk)
                        {
                            f[jat, kat, iat] = idNovoContorno;
                            NAbertura++;
                        }
                    }
                    NLoop++;
                    i++;
                }
            }

            return f;
        }

        /// <summary>
        /// troca os pontos idVelho->idNovo dentro do volume dado pelo ponto mínimo e pelo tamanho.
        /// </summary>
        /// <param name="lista"></param>
        /// <returns></returns>
        public CFantomaSGI Troca(ArrayList lista)
        {
            CFantomaSGI f = this.Clone();
            // Rows of lista: row 0 gives the old and new ids in cells 1 and 2, row 1 a minimum
            // point in cells 1 to 3, row 2 a size in cells 1 to 3; cell 0 of each row is not read.
            CLinhaWF clinhaInterface = lista[0] as CLinhaWF;
            byte idVelho = System.Convert.ToByte(clinhaInterface.Cells[1]);
            byte idNovo = System.Convert.ToByte(clinhaInterface.Cells[2]);
            clinhaInterface = (CLinhaWF)lista[1];
            Point3D ptr3dMin = new Point3D(System.Convert.ToInt32(clinhaInterface.Cells[1]),
                                           System.Convert.ToInt32(clinhaInterface.Cells[2]),
                                           System.Convert.ToInt32(clinhaInterface.Cells[3]));
            clinhaInterface = (CLinhaWF)lista[2];
            Size3D wxMax = new Size3D(System.Convert.ToInt32(clinhaInterface.Cells[1]),
                                  System.Convert.ToInt32(clinhaInterface.Cells[2]),
                                  System.Convert.ToInt32(clinhaInterface.Cells[3]));
            VolumeOfInterest volume = new VolumeOfInterest(ptr3dMin, wxMax);
            // Reads this instance and writes the clone over the half-open ranges of the
            // VolumeOfInterest built from that point and size.
            for (int i = volume.Fmin; i < volume.FmaxExclusivo; i++)
            {
                for (int j = volume.Lmin; j < volume.LmaxExclusivo; j++)
                {
                    for (int k = volume.Cmin; k < volume.CmaxExclusivo; k++)
                    {
                        if (this[i, j, k] == idVelho) f[i, j, k] = idNovo;
                    }
                }
            }

            return f;
        }

        /// <summary>
        /// troca os pontos valorde1->valorpara2 todos os pontos do imgBoard.
        /// </summary>
        /// <param name="fclf"></param>
        ///<returns></returns>
        public CFantomaSGI TrocaID(FormaCLF fclf)
        {
            // Returns null when CForm.EObjetoNulo reports this instance as null, before the dialog
            // is read.
            if (CForm.EObjetoNulo(this)) return null;

            // X is the old id and Y the new one; both doubles are cast to byte.
            System.Windows.Point ptr2d = fclf.ToPointWPF();
            byte idVelho = (byte)ptr2d.X;
            byte idNovo = (byte)ptr2d.Y;
            CFantomaSGI g = this.Clone();
            // Reads this instance and writes the clone g, so each voxel is judged by its original
            // value.
            for (int i = 0; i < NVoxels; i++)
            {
                if (this[i] == idVelho) g[i] = idNovo;
            }

            return g;
        }

        /// <summary>
        /// troca os ids no intervalo [idVelho, idNovoAux] por idNovoFinal dentro da região 3D dada pela planilha.
        /// </summary>
        /// <param name="fclf"></param>
        /// <param name="plh"></param>
        /// <returns></returns>
        public CFantomaSGI TrocaRegiao3D_FclfPlh(FormaCLF fclf, Planilha plh)
        {
            // Columns 1, 2 and 3 of the sheet's output rows form points: the first is the region
            // corner and the second its size.
            CPoint3DCollection p3dcCrossXYZ = CPoint3DCollection.ToCPoint3DCollection(plh.listaSaida, 1, 2, 3);
            VolumeOfInterest aQuerAparar1 = new VolumeOfInterest(p3dcCrossXYZ[0], new Size3D(p3dcCrossXYZ[1]));
            // X and Y form an inclusive id range and Z is the replacement; X greater than Y
            // changes nothing. Example: 10, 20, 5 turns ids 10 through 20 inside the region into
            // 5.
            Point3D p3d = fclf.ToPoint3D();
            byte idVelho = (byte)p3d.X;
            byte idNovoAux = (byte)p3d.Y;
            byte idNovoFinal = (byte)p3d.Z;
            CFantomaSGI f = Clone();
            for (int kFatia = aQuerAparar1.Fmin; kFatia < aQuerAparar1.FmaxExclusivo; kFatia++)
            {
                for (int iLinha = aQuerAparar1.Lmin; iLinha < aQuerAparar1.LmaxExclusivo; iLinha++)
                {
                    for (int jColuna = aQuerAparar1.Cmin; jColuna < aQuerAparar1.CmaxExclusivo; jColuna++)
                    {
                        // Each voxel of the region is tested and written once in a single pass.
                        if (f[kFatia, iLinha, jColuna] >= idVelho)
                            if (f[kFatia, iLinha, jColuna] <= idNovoAux)
                                f[kFatia, iLinha, jColuna] = idNovoFinal;
                    }
                }
            }

            return f;
        }

        /// <summary>
        /// troca os ids no intervalo [idVeiaMin, idVeiaMax] por idNovinho em todo o fantoma.
        /// </summary>
        /// <param name="fclf"></param>
        /// <returns></returns>
        public CFantomaSGI TrocaIntervaloIDs_Fclf(FormaCLF fclf)
        {
            // Same inclusive range test as the regional version, but over every voxel of the
            // volume.
            System.Windows.Media.Media3D.Point3D p3d = fclf.ToPoint3D();
            byte idVeiaMin = (byte)p3d.X;
            byte idVeiaMax = (byte)p3d.Y;
            byte idNovinho = (byte)p3d.Z;
            CFantomaSGI f = this.Clone();
            for (int i = 0; i < f.NVoxels; i++)
            {
                // Example: 1, 255, 0 sends every non-zero id to 0.
                if (f[i] >= idVeiaMin)
                    if (f[i] <= idVeiaMax)
                        f[i] = idNovinho;
            }

            return f;
        }

        /// <summary>
        /// troca todos os ids não nulos por Id.
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public CFantomaSGI TrocaIDsNaoNulosPorId(byte Id)
        {
            // Every non-zero voxel becomes Id and voxels already holding Id are skipped; Id 0
            // yields an all-zero copy, while this instance is left unchanged.
            CFantomaSGI f = this.Clone();
            for (int i = 0; i < f.NVoxels; i++)
            {
                if (f[i] != 0)
                {
                    if (f[i] != Id)
                        f[i] = Id;
                }
            }

            return f;
        }
        #endregion
    }
}
