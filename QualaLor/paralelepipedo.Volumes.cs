/*
 * Finds and displays the axis-aligned bounding box (a corner location plus a size) of the voxels
 * that carry given byte ids in a CFantoma volume. The volume is read as fan[k, l, m], where k runs
 * over Fatias (Z), l over Linhas (Y) and m over Colunas (X). The ToParalelepipedo methods do the
 * scanning. The dialog methods open a file picker, load the volume through
 * CFantoma.ToCFantomaEntrada, get a box either directly or through a delegate passed in by the
 * caller, and show it in a Planilha. The Limites methods turn a box back into index bounds, and
 * ObtemParalelepipedos builds a sorted map from id to box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    /// <summary>
    /// A value type, so each assignment, return or list lookup hands out a separate copy of the
    /// location, size and fill id.
    /// </summary>
    public struct paralelepipedo
    {
        /// <summary>
        /// Lowest corner of the box, with X as the Colunas index, Y as the Linhas index and Z as
        /// the Fatias index.
        /// </summary>
        Point3D ptr3dLocalizacao;
        /// <summary>
        /// Box extent in voxels, counted from the corner. A size of 1 on an axis means the box
        /// covers one voxel plane.
        /// </summary>
        Szi3D szi3;
        /// <summary>
        /// Set to 255 by every value constructor; a box made with new paralelepipedo() keeps the
        /// default 0 instead.
        /// </summary>
        Byte idCorPreenchimento;

        #region PARALELEPIPEDO

        /// <summary>
        /// Base constructor that the chaining overloads (integer, Point3D and Point3DCollection
        /// forms) end in; it stores the corner and size and sets the fill id to 255.
        /// </summary>
        public paralelepipedo(int xval0, int yval0, int zval0, UInt32 cxval, UInt32 cyval, UInt32 czval)
        {
            ptr3dLocalizacao = new Point3D(xval0, yval0, zval0);
            szi3 = new Szi3D(cxval, cyval, czval);
            idCorPreenchimento = 255;
        }
        /// <summary>
        /// Casts the unsigned corner coordinates to int before chaining to the signed constructor.
        /// </summary>
        public paralelepipedo(UInt32 xval0, UInt32 yval0, UInt32 zval0, UInt32 cxval, UInt32 cyval, UInt32 czval) : this((int)xval0, (int)yval0, (int)zval0, cxval, cyval, czval) { }

        /// <summary>
        /// The Point3D coordinates are truncated to int and the Szi3D extents cast to uint, so a
        /// fractional corner such as (2.9, 0, 0) becomes (2, 0, 0).
        /// </summary>
        public paralelepipedo(Point3D ptr3dLocalizacao, Szi3D sizei3d) : this((int)ptr3dLocalizacao.X, (int)ptr3dLocalizacao.Y, (int)ptr3dLocalizacao.Z, (uint)sizei3d.Colunas, (uint)sizei3d.Linhas, (uint)sizei3d.Fatias ){}
        public paralelepipedo(Point3D ptr3dLocalizacao, Point3D ptr3dDimensoes) : this(ptr3dLocalizacao, new Szi3D(ptr3dDimensoes)) { }
        /// <summary>
        /// Needs at least two entries: element 0 is read as the corner and element 1 as the
        /// dimensions, and any further entries are ignored.
        /// </summary>
        public paralelepipedo(Point3DCollection colecaoPtr3dLocalizacoDimensoes0) : this(colecaoPtr3dLocalizacoDimensoes0[0], colecaoPtr3dLocalizacoDimensoes0[1]) { }

        /// <summary>
        /// Wraps the single id in a one-element list so that the multi-id scan below does the work.
        /// </summary>
        public paralelepipedo(CFantoma fan, Byte idEntrada) : this(fan, new List<Byte> { idEntrada }) { }
        /// <summary>
        /// Computes one box that encloses every voxel whose value matches any id in the list, using
        /// a full scan of the volume.
        /// </summary>
        public paralelepipedo(CFantoma fan, List<Byte> listaByteIDs)
        {
            // The minimum starts at the volume extents and the maximum at the origin, so the first
            // matching voxel sets both and later ones can only widen them.
            this.ptr3dLocalizacao = new Point3D(fan.Colunas, fan.Linhas, fan.Fatias);
            Point3D ptrMax = new Point3D(0d, 0d, 0d);
            int c;
            for (uint k = 0; k < fan.Fatias; k++)
            {
                for (uint l = 0; l < fan.Linhas; l++)
                {
                    for (uint m = 0; m < fan.Colunas; m++)
                    {
                        c = fan[k, l, m];
                        // A voxel matching several ids in the list just repeats the same min/max
                        // update, so duplicate ids do not change the result.
                        for (int i = 0; i < listaByteIDs.Count; i++)
                            if (c == listaByteIDs[i])
                            {
                                this.ptr3dLocalizacao = new Point3D(Math.Min(this.ptr3dLocalizacao.X, m), Math.Min(this.ptr3dLocalizacao.Y, l), Math.Min(this.ptr3dLocalizacao.Z, k));
                                ptrMax = new Point3D(Math.Max(ptrMax.X, m), Math.Max(ptrMax.Y, l), Math.Max(ptrMax.Z, k));
                            }
                    }
                }
            }
            // The size is max minus min plus one on each axis. For example, matches at m = 2..5, l
            // = 1 and k = 0..3 give corner (2, 1, 0) and size (4, 1, 4).
            szi3 = new Szi3D((int)(ptrMax.X - ptr3dLocalizacao.X + 1), (int)(ptrMax.Y - ptr3dLocalizacao.Y + 1), (int)(ptrMax.Z - ptr3dLocalizacao.Z + 1));
            idCorPreenchimento = 255;
        }

        /// <summary>
        /// Adds the two corners component by component and combines the sizes with Szi3D's +
        /// operator; the result gets fill id 255 from the constructor.
        /// </summary>
        public static paralelepipedo operator +(paralelepipedo e, paralelepipedo d)
        {
            Point3D Local = new Point3D(e.PTR3DLocalizacao.X + d.PTR3DLocalizacao.X, e.PTR3DLocalizacao.Y + d.PTR3DLocalizacao.Y, e.PTR3DLocalizacao.Z + d.PTR3DLocalizacao.Z);
            return new paralelepipedo(Local,e.SIZEI3D + d.SIZEI3D);
        }
        #endregion

        #region OpenSGISaveVol
        /// <summary>
        /// Lets the user pick a file, loads it, and shows one box that encloses all ids that
        /// CFantoma.ObtemIds returns when called with false. strsLegs_PlhInicio0 must hold at least
        /// two strings: index 1 is the caption shown while loading and index 0 is the Planilha
        /// legend.
        /// </summary>
        public static void OpenSGISaveVol(Form forma, string[] strsLegs_PlhInicio0, string [] strsNomesColunas)
        {
            // Cria a JanelaOpenFile.
            OpenFileDialog janelaOpenFile = CIO.CriaOpenFileDialogSGI();

            // Se o usuário for levado a selecionar um arquivo - Não selecionar um arquivo ou Stop = Cancel não executa nada.
            if (janelaOpenFile.ShowDialog() == DialogResult.OK)
            {
                // The original caption is kept so it can be restored after the load changes the
                // form's caption.
                String legFormaMae = forma.Text;

                forma.Text = strsLegs_PlhInicio0[1];
                CFantoma fanIn = CFantoma.ToCFantomaEntrada(forma, janelaOpenFile);

                // The id list feeds the multi-id constructor, so the box covers the union of all
                // those ids.
                List<byte> listaIDsEncontrados = CFantoma.ObtemIds(false, fanIn);
                paralelepipedo volumeIDs = new paralelepipedo(fanIn, listaIDsEncontrados);

                // Restores the caption before the modal Planilha opens, so the form does not keep
                // the loading text while the sheet is shown.
                CControles.RestabeleceLegendaCursorPadroes(forma, legFormaMae);

                Planilha plh = new Planilha(forma.Icon, volumeIDs, new CSzs3D(strsLegs_PlhInicio0[0], "", "Fechar a Janela"), strsNomesColunas);
                plh.ShowDialog();
            }
            else
            {
                // Não foi escolhido nenhum arquivo....
            }
        }
        #endregion

        #region OpenSGIShowVolID
        /// <summary>
        /// Flow: file picker, then a FormaCLF asking for an id, then loading, then the delegate fd
        /// computes the box from the form and the volume. ToParalelepipedo_FclfR and
        /// ToParalelepipedo_FclfVti below have the matching (FormaCLF, CFantoma) shape. Cancelling
        /// either dialog returns without loading anything.
        /// </summary>
        public static void OpenSGIShowVolID(Form formaMae, CSzs3D szs3_LegsCLF_Id, CSzs3D szs3_LegsPlh, string[] strsVol, fdToVol_FclfSgi fd)
        {
            String legFormaMae = formaMae.Text;

            // Cria a JanelaOpenFile.
            OpenFileDialog janelaOpenFile = CIO.CriaOpenFileDialogSGI();

            // Se o usuário for levado a selecionar um arquivo - Não selecionar um arquivo ou Stop = Cancel não executa nada.
            if (janelaOpenFile.ShowDialog() == DialogResult.OK)
            {
                // Cria Formulário que solicita o Id do paralelepígedo.
                FormaCLF fclf = new FormaCLF(formaMae.Icon, szs3_LegsCLF_Id);
                // Mostrar formulário na tela.
                fclf.ShowDialog();
                // Se formulário enviar solicitação de calcular...
                if (fclf.bCalcular)
                {

                    // The file is read only after the user confirms in the FormaCLF, so a
                    // cancelled request never pays for the load.
                    CFantoma fan = CFantoma.ToCFantomaEntrada(formaMae, janelaOpenFile, "Obtendo a localização e as dimensões do paralelepípedo solicitado...");

                    // The delegate decides how the form's text becomes a box; the lookups in this
                    // file return a default box when the id is missing.
                    paralelepipedo volumeId = fd(fclf, fan);

                    CControles.RestabeleceLegendaCursorPadroes(formaMae, legFormaMae);

                    // The result Planilha is shown only when CMatematica.VolumeParalelepipedo
                    // returns nonzero for the box; otherwise the method returns quietly.
                    if (CMatematica.VolumeParalelepipedo(volumeId) != 0)
                    {
                        // Cria Formulário que informa coordenadas iniciais e dimensões do paralelepípedo solicitado.
                        Planilha formPlhVol = new Planilha(formaMae.Icon, volumeId, szs3_LegsPlh, strsVol);
                        // Mostrar formulário na tela.
                        formPlhVol.ShowDialog();
                    }
                    else
                        return;
                }
                else
                    return;
            }
            else
            {
                // Não foi escolhido nenhum arquivo....
            }
        }
        #endregion

        #region OpenSGIShowVolID
        /// <summary>
        /// Variant driven by a Planilha instead of a FormaCLF. szs3_LegsPlhInicioFim carries three
        /// strings: STRLinhas is the loading caption, STRColunas the input sheet legend, and
        /// STRFatias both the caption set afterwards and the result sheet legend. fd must match
        /// (Planilha, CFantoma), as ToParalelepipedo_PlhVolumeR does.
        /// </summary>
        public static void OpenSGIShowVolID(Form formaMae, CSzs3D szs3_LegsPlhInicioFim, string[,] mts2_Plh, string[] strsNomesColunas, fdToVol_PlhSgi fd)
        {
            String legFormaMae = formaMae.Text;

            // Cria a JanelaOpenFile.
            OpenFileDialog janelaOpenFile = CIO.CriaOpenFileDialogSGI();

            // Se o usuário for levado a selecionar um arquivo - Não selecionar um arquivo ou Stop = Cancel não executa nada.
            if (janelaOpenFile.ShowDialog() == DialogResult.OK)
            {
                // Here the volume is loaded before the input sheet is shown, so it is read even if
                // the user then declines to calculate.
                CFantoma fan = CFantoma.ToCFantomaEntrada(formaMae, janelaOpenFile, szs3_LegsPlhInicioFim.STRLinhas);

                // mts2_Plh fills the input sheet, whose rows the delegate later reads through
                // listaSaida.
                Planilha formPlhVol = new Planilha(formaMae.Icon, mts2_Plh, new CSzs3D(szs3_LegsPlhInicioFim.STRColunas, "", ""),strsNomesColunas);
                formPlhVol.ShowDialog();
                // Se formulário enviar solicitação de calcular...
                if (formPlhVol.bCalcular)
                {
                    // The filled-in sheet and the loaded volume are passed to the delegate
                    // together.
                    paralelepipedo volumeId = fd(formPlhVol, fan);

                    // The caption is set to STRFatias here; legFormaMae is not used in this
                    // overload.
                    CControles.RestabeleceLegendaCursorPadroes(formaMae, szs3_LegsPlhInicioFim.STRFatias);

                    if (CMatematica.VolumeParalelepipedo(volumeId) != 0)
                    {
                        // Cria Formulário que informa coordenadas iniciais e dimensões do paralelepípedo solicitado.
                        Planilha formPlhVolFim = new Planilha(formaMae.Icon, volumeId, new CSzs3D(szs3_LegsPlhInicioFim.STRFatias, "", "Fechar a Planilha"), strsNomesColunas);
                        // Mostrar formulário na tela.
                        formPlhVolFim.ShowDialog();
                    }
                    else
                        return;
                }
                else
                    return;
            }
            else
            {
                // Não foi escolhido nenhum arquivo....
            }
        }
        #endregion

        #region OpenSGIShowVolIDs
        /// <summary>
        /// Same flow as the single-id overload, meant for a FormaCLF that collects several ids. The
        /// same szs3_LegsCLF_Ids legends are passed both to the input form and to the result
        /// Planilha.
        /// </summary>
        public static void OpenSGIShowVolIDs(Form formaMae, CSzs3D szs3_LegsCLF_Ids, CSzs3D szs3_LegsPlh, string[] strsVol, fdToVol_FclfSgi fd)
        {
            String legFormaMae = formaMae.Text;

            // Cria a JanelaOpenFile.
            OpenFileDialog janelaOpenFile = CIO.CriaOpenFileDialogSGI();

            // Se o usuário for levado a selecionar um arquivo - Não selecionar um arquivo ou Stop = Cancel não executa nada.
            if (janelaOpenFile.ShowDialog() == DialogResult.OK)
            {
                // Cria Formulário que solicita os ids do(s) parlelepígedos.
                FormaCLF fclf = new FormaCLF(formaMae.Icon, szs3_LegsCLF_Ids);
                // Mostrar formulário na tela.
                fclf.ShowDialog();
                // Se formulário enviar solicitação de calcular...
                if (fclf.bCalcular)
                {
                    CFantoma fan = CFantoma.ToCFantomaEntrada(formaMae, janelaOpenFile, "Obtendo a localização e as dimensões do paralelepípedo solicitado...");

                    // With ToParalelepipedo_FclfVti as fd, this yields one box enclosing all the
                    // listed ids.
                    paralelepipedo volumeId = fd(fclf, fan);

                    CControles.RestabeleceLegendaCursorPadroes(formaMae, legFormaMae);

                    if (CMatematica.VolumeParalelepipedo(volumeId) != 0)
                    {
                        // Cria Formulário que informa coordenadas iniciais e dimensões do paralelepípedo solicitado.
                        Planilha formPlhVol = new Planilha(formaMae.Icon, volumeId, szs3_LegsCLF_Ids, strsVol);
                        // Mostrar formulário na tela.
                        formPlhVol.ShowDialog();
                    }
                    else
                        return;
                }
                else
                    return;
            }
            else
            {
                // Não foi escolhido nenhum arquivo....
            }
        }
        #endregion

        #region Limites
        /// <summary>
        /// Retorna os limites inclusive de volume Id0. Não requer entrada do arquivo de imagens Fantoma.
        /// </summary>
        public static void LimitesInclusive(paralelepipedo volumeId, out int Cmin, out int Lmin, out int Fmin, out int Cmax, out int Lmax, out int Fmax)
        {
            // The corner is read straight from the box, truncated to int.
            Cmin = (int)volumeId.PTR3DLocalizacao.X;
            Lmin = (int)volumeId.PTR3DLocalizacao.Y;
            Fmin = (int)volumeId.PTR3DLocalizacao.Z;

            // The upper bound is the last covered index, corner + size - 1. For example, corner
            // (2, 1, 0) with size (4, 1, 4) gives (5, 1, 3).
            Cmax = (int)(Cmin + volumeId.SIZEI3D.Colunas - 1);
            Lmax = (int)(Lmin + volumeId.SIZEI3D.Linhas - 1);
            Fmax = (int)(Fmin + volumeId.SIZEI3D.Fatias - 1);
        }

        /// <summary>
        /// Retorna os limites exclusivo do limite superior de volume Id0. Não requer entrada do arquivo de imagens Fantoma.
        /// </summary>
        public static void LimitesExclusivoSuperior(paralelepipedo volumeId, out int Cmin, out int Lmin, out int Fmin, out int Cmax, out int Lmax, out int Fmax)
        {
            Cmin = (int)volumeId.PTR3DLocalizacao.X;
            Lmin = (int)volumeId.PTR3DLocalizacao.Y;
            Fmin = (int)volumeId.PTR3DLocalizacao.Z;

            // Upper bounds are one past the last index, corner + size, which suits loops written
            // as i < max. The box from the previous example gives (6, 2, 4).
            Cmax = (int)(Cmin + volumeId.SIZEI3D.Colunas);
            Lmax = (int)(Lmin + volumeId.SIZEI3D.Linhas);
            Fmax = (int)(Fmin + volumeId.SIZEI3D.Fatias);
        }

        /// <summary>
        /// Retorna os limites inclusive para o paralelepipedo contido em id0 do fantoma fan.
        /// </summary>
        public static void LimitesInclusive(paralelepipedo volumeId, Szi3D szi3d_CLFFan, out int nVoxelmin, out int nVoxelmax)
        {
            // Converts the inclusive bounds of the box into row-major linear voxel indices in a
            // volume of size szi3d_CLFFan, with Colunas varying fastest, then Linhas, then Fatias.
            int Cmin = (int)volumeId.PTR3DLocalizacao.X;
            int Lmin = (int)volumeId.PTR3DLocalizacao.Y;
            int Fmin = (int)volumeId.PTR3DLocalizacao.Z;

            int Cmax = (int)(Cmin + volumeId.SIZEI3D.Colunas - 1);
            int Lmax = (int)(Lmin + volumeId.SIZEI3D.Linhas - 1);
            int Fmax = (int)(Fmin + volumeId.SIZEI3D.Fatias - 1);

            // One Fatias layer holds Colunas times Linhas voxels, which is the stride for the Z
            // coordinate.
            uint CxL_CLFFan = (uint)(szi3d_CLFFan.Colunas*szi3d_CLFFan.Linhas);

            // index = F * (Colunas * Linhas) + L * Colunas + C. In a volume with Colunas 10 and
            // Linhas 8, corner (2, 1, 0) gives 12 and last voxel (5, 1, 3) gives 255; voxels
            // between these two indices are not all inside the box.
            nVoxelmin = (int)(Fmin*CxL_CLFFan + Lmin*szi3d_CLFFan.Colunas + Cmin);
            nVoxelmax = (int)(Fmax*CxL_CLFFan + Lmax * szi3d_CLFFan.Colunas + Cmax);
        }



        /// <summary>
        /// Retorna os limites inclusive do paralelepépedo contido em id no fantoma fan.
        /// </summary>
        public static void LimitesInclusive(byte id, CFantoma fan, out int Cmin, out int Lmin, out int Fmin, out int Cmax, out int Lmax, out int Fmax)
        {
            // Runs a full-volume scan for id, so a missing id shows a message box and yields
            // bounds from the all-zero default box, such as max = -1.
            paralelepipedo volumeId = ToParalelepipedo(id, fan);

            Cmin = (int)volumeId.PTR3DLocalizacao.X;
            Lmin = (int)volumeId.PTR3DLocalizacao.Y;
            Fmin = (int)volumeId.PTR3DLocalizacao.Z;

            Cmax = (int)(Cmin + volumeId.SIZEI3D.Colunas - 1);
            Lmax = (int)(Lmin + volumeId.SIZEI3D.Linhas - 1);
            Fmax = (int)(Fmin + volumeId.SIZEI3D.Fatias - 1);
        }


        /// <summary>
        /// Retorna os limites exclusivo do limite superior do paralelepépedo(id) no fantoma fan.
        /// </summary>
        public static void LimitesExclusivoSuperior(byte id, CFantoma fan, out int Cmin, out int Lmin, out int Fmin, out int Cmax, out int Lmax, out int Fmax)
        {
            paralelepipedo volumeId = ToParalelepipedo(id, fan);

            Cmin = (int)volumeId.PTR3DLocalizacao.X;
            Lmin = (int)volumeId.PTR3DLocalizacao.Y;
            Fmin = (int)volumeId.PTR3DLocalizacao.Z;

            Cmax = (int)(Cmin + volumeId.SIZEI3D.Colunas);
            Lmax = (int)(Lmin + volumeId.SIZEI3D.Linhas);
            Fmax = (int)(Fmin + volumeId.SIZEI3D.Fatias);
        }
        #endregion

        #region Obtem paralelepipedo - ObtemParalelepipedos

        /// <summary>
        /// Maps each id from CFantoma.ObtemIds to its box; bRetornar0 is passed through to
        /// ObtemIds. Each id costs one full scan of the volume.
        /// </summary>
        public static SortedList<byte, paralelepipedo> ObtemParalelepipedos(bool bRetornar0, CFantoma fanEntrada)
        {
            List<Byte> listaIds = CFantoma.ObtemIds(bRetornar0, fanEntrada);

            SortedList<byte, paralelepipedo> listaIdParalelepipedos = new SortedList<byte, paralelepipedo>();

            paralelepipedo volumeId;

            for (int i = 0; i < listaIds.Count; i++)
            {
                volumeId = paralelepipedo.ToParalelepipedo(listaIds[i], fanEntrada);

                // SortedList.Add throws on a key that is already present, so the list of ids must
                // hold each value once.
                listaIdParalelepipedos.Add(listaIds[i], volumeId);
            }

            return listaIdParalelepipedos;
        }

        /// <summary>
        /// Same map, built from ids the caller gives. A repeated id in the array makes Add throw,
        /// and an id absent from the volume is stored with the all-zero default box.
        /// </summary>
        public static SortedList<byte, paralelepipedo> ObtemParalelepipedos(byte[] vtbIdsEntrada, CFantoma fanEntrada)
        {
            SortedList<byte, paralelepipedo> listaIdParalelepipedos = new SortedList<byte, paralelepipedo>();

            paralelepipedo volumeId;

            for (int i = 0; i < vtbIdsEntrada.Length; i++)
            {
                volumeId = paralelepipedo.ToParalelepipedo(vtbIdsEntrada[i], fanEntrada);

                // Keys are kept in ascending byte order by SortedList, whatever order the array
                // had.
                listaIdParalelepipedos.Add(vtbIdsEntrada[i], volumeId);
            }

            return listaIdParalelepipedos;
        }
        #endregion

        #region Propriedades
        /// <summary>
        /// Because the type is a struct, setting this on a copy, such as a value read from a
        /// SortedList, does not change the stored original.
        /// </summary>
        public Point3D PTR3DLocalizacao
        {
            get
            {
                return this.ptr3dLocalizacao;
            }
            set
            {
                this.ptr3dLocalizacao = value;
            }
        }
        /// <summary>
        /// Propriadades do paralelepipedo apenas.
        /// </summary>
        public Szi3D SIZEI3D
        {
            // The size in voxels per axis; the bounds methods above add it to the corner to get
            // the last or one-past-last index.
            get
            {
                return this.szi3;
            }
            set
            {
                this.szi3 = value;
            }
        }
        /// <summary>
        /// Set to 255 by the value constructors and otherwise only changed through this setter.
        /// </summary>
        public Byte IdCorPreenchimento
        {
            get
            {
                return this.idCorPreenchimento;
            }
            set
            {
                this.idCorPreenchimento = value;
            }
        }
        #endregion

        #region ToParaleledipedo
        /// <summary>
        /// Retorna Paralelepipedo com Localizacao e dimensões do volume, cujo Id0 esta escrito em fclf.
        /// </summary>
        public static paralelepipedo ToParalelepipedo_FclfR(FormaCLF fclf, CFantoma fan)
        {
            // The number typed in the form is read as a double and narrowed to a byte id by the
            // overload it is passed to.
            double Id_R = fclf.ToDouble();

            return paralelepipedo.ToParalelepipedo(Id_R, fan);
        }

        /// <summary>
        /// Retorna Paralelepipedo com Localizacao e dimensões do volume, cujo Id0 esta contido em Idr.
        /// </summary>
        public static paralelepipedo ToParalelepipedo(Double Idr, CFantoma fan)
        {
            // The cast drops the fractional part, so 3.7 becomes id 3.
            byte Id = (byte)Idr;
            paralelepipedo volumeId = new paralelepipedo();

            try
            {
                // Same min/max seeding as the list constructor, but tracked in locals so the
                // default box can be returned when nothing matches.
                Point3D ptrMin = new Point3D(fan.Colunas, fan.Linhas, fan.Fatias);
                Point3D ptrMax = new Point3D(0d, 0d, 0d);

                byte c;
                bool bEncontrou = false;
                for (uint k = 0; k < fan.Fatias; k++)
                {
                    for (uint l = 0; l < fan.Linhas; l++)
                    {
                        for (uint m = 0; m < fan.Colunas; m++)
                        {
                            c = fan[k, l, m];
                            if (c == Id)
                            {
                                bEncontrou = true;
                                ptrMin = new Point3D(Math.Min(ptrMin.X, m), Math.Min(ptrMin.Y, l), Math.Min(ptrMin.Z, k));
                                ptrMax = new Point3D(Math.Max(ptrMax.X, m), Math.Max(ptrMax.Y, l), Math.Max(ptrMax.Z, k));
                            }
                        }
                    }
                }

                // The exception is thrown only to reach the catch below, which shows its message
                // and falls through to return the all-zero default.
                if( !bEncontrou )
                    throw new Exception("O id não existe no fantoma!!!");

                // The size is computed only after at least one match, so on this path every extent
                // is at least 1.
                Szi3D sizeiD = new Szi3D((int)(ptrMax.X - ptrMin.X + 1), (int)(ptrMax.Y - ptrMin.Y + 1), (int)(ptrMax.Z - ptrMin.Z + 1));

                volumeId = new paralelepipedo(ptrMin, sizeiD);
            }
            catch (Exception ex)
            {
                // Any failure inside the scan, including errors from indexing the volume, is
                // turned into a message box instead of reaching the caller.
                MessageBox.Show(ex.Message);
            }
            return volumeId;
        }

        /// <summary>
        /// Retorna Paralelepipedo com Localizacao e dimensões do volume, cujo Id0 esta escrito em plh.
        /// </summary>
        public static paralelepipedo ToParalelepipedo_PlhVolumeR(Planilha plh, CFantoma fan)
        {
            // Row 0 of the sheet output holds the search box corner in cells 2, 3 and 4.
            CLinhaWF lwf = plh.listaSaida[0] as CLinhaWF;
            Point3D ptrLocal = CConverte.ToPoint3D(lwf, 2, 3, 4);

            lwf = plh.listaSaida[1] as CLinhaWF;
            // Row 1 holds the search box dimensions in the same cells; together with row 0 they
            // limit the scan below.
            Szi3D szi3Dims = CConverte.ToSzi3D(lwf, 2, 3, 4);
            paralelepipedo volEncolher = new paralelepipedo(ptrLocal, szi3Dims);

            lwf = plh.listaSaida[2] as CLinhaWF;
            // Row 2, cell 2 holds the id, read as a double and narrowed to a byte by the scan.
            double Id_R = CConverte.ToDouble(lwf,2);

            return paralelepipedo.ToParalelepipedo(Id_R, volEncolher, fan);
        }

        /// <summary>
        /// Retorna Paralelepipedo com Localizacao e dimensões do volume, cujo Id0 esta contido em Idr.
        /// </summary>
        public static paralelepipedo ToParalelepipedo(Double Idr, paralelepipedo volumeID, CFantoma fan)
        {
            // Unlike the full scan, this overload visits only voxels inside volumeID; the returned
            // box is still in the volume's own coordinates, not relative to volumeID.
            byte Id = (byte)Idr;
            paralelepipedo volumeId = new paralelepipedo();

            try
            {
                int Cmin, Lmin, Fmin, Cmax, Lmax, Fmax;
                // Inclusive bounds are used because the loops below run with <=.
                paralelepipedo.LimitesInclusive(volumeID, out Cmin, out Lmin, out Fmin, out Cmax, out Lmax, out Fmax);

                Point3D ptrMin = new Point3D(fan.Colunas, fan.Linhas, fan.Fatias);
                Point3D ptrMax = new Point3D(0d, 0d, 0d);

                byte c;
                bool bEncontrou = false;
                // Loop variables are int here, taken from the search box bounds, so the search box
                // must lie inside the volume for fan[k, l, m] to be readable.
                for (int k = Fmin; k <= Fmax; k++)
                {
                    for (int l = Lmin; l <= Lmax; l++)
                    {
                        for (int m = Cmin; m <= Cmax; m++)
                        {
                            c = fan[k, l, m];
                            if (c == Id)
                            {
                                bEncontrou = true;
                                ptrMin = new Point3D(Math.Min(ptrMin.X, m), Math.Min(ptrMin.Y, l), Math.Min(ptrMin.Z, k));
                                ptrMax = new Point3D(Math.Max(ptrMax.X, m), Math.Max(ptrMax.Y, l), Math.Max(ptrMax.Z, k));
                            }
                        }
                    }
                }

                
                if( !bEncontrou )
                    throw new Exception("O id não existe no fantoma!!!");

                Szi3D sizeiD = new Szi3D((int)(ptrMax.X - ptrMin.X + 1), (int)(ptrMax.Y - ptrMin.Y + 1), (int)(ptrMax.Z - ptrMin.Z + 1));

                volumeId = new paralelepipedo(ptrMin, sizeiD);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return volumeId;
        }

        /// <summary>
        /// Retorna Paralelepipedo com Localizacao e dimensões do volume, cujos Ids estão escritos em fclf.
        /// </summary>
        public static paralelepipedo ToParalelepipedo_FclfVti(FormaCLF fclf, CFantoma fan)
        {
            // Ids come from the form's first text box as ints and are compared against byte voxel
            // values, so any id outside 0 to 255 never matches.
            int[] vtiIds = fclf.ToArray1DInt_TextBox(0);

            paralelepipedo volumeIDs = new paralelepipedo();

            try
            {
                Point3D ptrMin = new Point3D(fan.Colunas, fan.Linhas, fan.Fatias);
                Point3D ptrMax = new Point3D(0d, 0d, 0d);

                int c;
                bool bEncontrou = false;
                for (uint k = 0; k < fan.Fatias; k++)
                {
                    for (uint l = 0; l < fan.Linhas; l++)
                    {
                        for (uint m = 0; m < fan.Colunas; m++)
                        {
                            c = fan[k, l, m];
                            // Each voxel is tested against every listed id, so the box encloses
                            // the union of all ids found.
                            for (int i = 0; i < vtiIds.Length; i++)
                                if (c == vtiIds[i])
                                {
                                    bEncontrou = true;
                                    ptrMin = new Point3D(Math.Min(ptrMin.X, m), Math.Min(ptrMin.Y, l), Math.Min(ptrMin.Z, k));
                                    ptrMax = new Point3D(Math.Max(ptrMax.X, m), Math.Max(ptrMax.Y, l), Math.Max(ptrMax.Z, k));
                                }
                        }
                    }
                }

                // The size is computed even when nothing matched, but it is used only when
                // bEncontrou is set.
                Szi3D sizeiD = new Szi3D((int)(ptrMax.X - ptrMin.X + 1), (int)(ptrMax.Y - ptrMin.Y + 1), (int)(ptrMax.Z - ptrMin.Z + 1));

                // When no id is found, no message is shown here; the all-zero default box is
                // returned.
                if (bEncontrou)
                    volumeIDs = new paralelepipedo(ptrMin, sizeiD);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return volumeIDs;
        }
        #endregion
    }
}
