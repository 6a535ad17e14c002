/*
 * Represents an axis-aligned integer box in voxel space as a corner location plus a Szi3D size,
 * with column in X, row in Y and slice in Z. It can be built from explicit numbers, from a
 * location and dimensions pair, from a CFantomaSGI volume's full extent, or as the tight bounding
 * box of the voxels whose id matches one id or any id in a list. The index methods convert between
 * (slice, row, column) and a linear index within the box's own size. The min and max properties
 * derive inclusive and exclusive bounds from location plus size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public struct Paralelepipedo
    {
        /// <summary>
        /// Holds whole numbers in practice, because every constructor passes through int values;
        /// the Cmin, Lmin and Fmin getters truncate it back to int.
        /// </summary>
        private Point3D ptr3dLocalizacao;
        private Szi3D szi3d;
        #region CONSTRUTORES

        public Paralelepipedo(int xval0, int yval0, int zval0, int cxval, int cyval, int czval)
        {
            this.ptr3dLocalizacao = new Point3D(xval0, yval0, zval0);
            this.szi3d = new Szi3D(cxval, cyval, czval);
            // Every constructor ends with the fill id at 255, including the ones reached through
            // Clone and operator +.
            this.IdCorPreenchimento = 255;
        }


        /// <summary>
        /// The double coordinates are cast to int, so fractions are dropped toward zero; for
        /// example, 2.7 becomes 2.
        /// </summary>
        public Paralelepipedo(Point3D ptr3dLocalizacao, Szi3D sizei3d)
            : this((int)ptr3dLocalizacao.X, (int)ptr3dLocalizacao.Y, (int)ptr3dLocalizacao.Z, sizei3d.Colunas, sizei3d.Linhas, sizei3d.Fatias)
        {
        }

        public Paralelepipedo(Point3D ptr3dLocalizacao, Point3D ptr3dDimensoes)
            : this(ptr3dLocalizacao, new Szi3D(ptr3dDimensoes))
        {
        }

        /// <summary>
        /// Element 0 is taken as the location and element 1 as the dimensions, so the collection
        /// needs at least two points.
        /// </summary>
        public Paralelepipedo(CPoint3DCollection colecaoPtr3dLocalizacoDimensoes)
            : this(colecaoPtr3dLocalizacoDimensoes[0], colecaoPtr3dLocalizacoDimensoes[1])
        {
        }

        /// <summary>
        /// Covers the whole volume from the origin, with the same size as the volume.
        /// </summary>
        public Paralelepipedo(CFantomaSGI fansgiEntrada)
        {
            this.ptr3dLocalizacao = new Point3D(0, 0, 0);
            this.szi3d = fansgiEntrada.Size;
            this.IdCorPreenchimento = 255;
        }

        public Paralelepipedo(CFantomaSGI fan, byte idEntrada) 
        {
            // The box starts at one past the volume's largest index and grows as matches are
            // found, with the maximum starting at zero. If no voxel equals idEntrada, the location
            // stays at (Colunas, Linhas, Fatias) and each size is 0, an empty box.
            this.ptr3dLocalizacao = new Point3D(fan.Colunas, fan.Linhas, fan.Fatias);
            Point3D ptr3dMaximo = new Point3D(0, 0, 0);

            Byte idDoVoxel;
            for (int f = 0; f < fan.Fatias; f++)
            {
                for (int l = 0; l < fan.Linhas; l++)
                {
                    for (int c = 0; c < fan.Colunas; c++)
                    {
                        // The volume indexer takes slice first, then row, then column, the reverse
                        // of the X, Y, Z order used for the location.
                        idDoVoxel = fan[f, l, c];
                        if (idDoVoxel == idEntrada) 
                        {
                            this.ptr3dLocalizacao = new Point3D(Math.Min(this.ptr3dLocalizacao.X, c), Math.Min(this.ptr3dLocalizacao.Y, l), Math.Min(this.ptr3dLocalizacao.Z, f));
                            ptr3dMaximo = new Point3D(Math.Max(ptr3dMaximo.X, c), Math.Max(ptr3dMaximo.Y, l), Math.Max(ptr3dMaximo.Z, f));
                        }
                    }
                }
            }

            // Sizes are inclusive spans. For example, matching columns 3 through 7 give 7 - 3 + 1
            // = 5 columns. With no match the span is negative, and the size is 0.
            this.szi3d = new Szi3D(Math.Max(0, (int)(ptr3dMaximo.X-this.ptr3dLocalizacao.X+1)), Math.Max(0, (int)(ptr3dMaximo.Y - this.ptr3dLocalizacao.Y + 1)), Math.Max(0, (int)(ptr3dMaximo.Z - this.ptr3dLocalizacao.Z + 1)));
            this.IdCorPreenchimento = 255;
        }

        /// <summary>
        /// Works like the single-id scan, except that a voxel counts when it equals any id in the
        /// list. An empty list finds no match and gives the empty box at (Colunas, Linhas, Fatias),
        /// and duplicate ids only repeat the same min and max updates.
        /// </summary>
        public Paralelepipedo(CFantomaSGI fan, List<byte> listaByteIDs)
        {
            this.ptr3dLocalizacao = new Point3D(fan.Colunas, fan.Linhas, fan.Fatias);
            Point3D ptr3dMaximo = new Point3D(0, 0, 0);
            Byte idDoVoxel;
            for (int f = 0; f < fan.Fatias; f++)
            {
                for (int l = 0; l < fan.Linhas; l++)
                {
                    for (int c = 0; c < fan.Colunas; c++)
                    {
                        idDoVoxel = fan[f, l, c];
                        // Each voxel is compared against the whole list, so the cost grows with
                        // voxel count times list length.
                        for (int ii = 0; ii < listaByteIDs.Count; ii++)
                        {
                            if (idDoVoxel == listaByteIDs[ii])
                            {
                                this.ptr3dLocalizacao = new Point3D(Math.Min(this.ptr3dLocalizacao.X, c), Math.Min(this.ptr3dLocalizacao.Y, l), Math.Min(this.ptr3dLocalizacao.Z, f));
                                ptr3dMaximo = new Point3D(Math.Max(ptr3dMaximo.X, c), Math.Max(ptr3dMaximo.Y, l), Math.Max(ptr3dMaximo.Z, f));
                            }
                        }
                    }
                }
            }
            this.szi3d = new Szi3D(Math.Max(0, (int)(ptr3dMaximo.X - this.ptr3dLocalizacao.X + 1)), Math.Max(0, (int)(ptr3dMaximo.Y - this.ptr3dLocalizacao.Y + 1)), Math.Max(0, (int)(ptr3dMaximo.Z - this.ptr3dLocalizacao.Z + 1)));
            this.IdCorPreenchimento = 255;
        }

        /// <summary>
        /// Adds the two locations component by component and the two sizes through Szi3D's own
        /// operator; for example, locations (1,2,3) and (4,5,6) give (5,7,9). The result is not a
        /// union of the boxes, and its fill id is 255.
        /// </summary>
        public static Paralelepipedo operator +(Paralelepipedo e, Paralelepipedo d)
        {
            Point3D nova_PTR3DLocalizacao = new Point3D(e.PTR3DLocalizacao.X+d.PTR3DLocalizacao.X, e.PTR3DLocalizacao.Y + d.PTR3DLocalizacao.Y, e.PTR3DLocalizacao.Z + d.PTR3DLocalizacao.Z);
            
            return new Paralelepipedo(nova_PTR3DLocalizacao, e.SZI3D + d.SZI3D);
        }

        /// <summary>
        /// Copies location and size only. The fill id is not carried over, and the copy gets 255.
        /// </summary>
        public Paralelepipedo Clone() 
        {
            return new Paralelepipedo (this.PTR3DLocalizacao, this.SZI3D);
        }

        #endregion CONSTRUTORES

        #region MÉTODOS

        /// <summary>
        /// Retorna o indice do voxel atual pela fatia (f), linha (l) e coluna (c)
        /// </summary>
        /// <param name="f"> número da fatia</param>
        /// <param name="l"> número da linha</param>
        /// <param name="c"> número da coluna</param>
        public int VoxelAtual(int f, int l, int c)
        {
            // Builds a slice-major index with the column varying fastest, using the box's size and
            // not its location. With 4 columns and 3 rows, (f=1, l=2, c=3) gives 1*12 + 2*4 + 3 =
            // 23. Components are not checked one by one, so c equal to Colunas spills into the
            // next row.
            int ndxVoxelAtual = f * this.Linhas * this.Colunas + l * this.Colunas + c;
            if (ndxVoxelAtual < 0) ndxVoxelAtual = 0;
            // The clamp allows NVoxels itself, one past the last voxel.
            if (ndxVoxelAtual > this.NVoxels) ndxVoxelAtual = this.NVoxels;
            return ndxVoxelAtual;
        }

        /// <summary>
        /// Retorna o indice da fatia atual pelo indice do voxel
        /// </summary>
        /// <param name="nVoxelAtual"> Indice do voxel atual</param>
        public int FatiaAtual(int nVoxelAtual)
        {
            // Whole slices are counted by integer division by the slice area; for example, 23 / 12
            // = 1. A zero row or column count makes this divide by zero.
            int ndxFatiaAtual= nVoxelAtual / (this.Linhas * this.Colunas);
            if (ndxFatiaAtual < 0) ndxFatiaAtual = 0;
            if (ndxFatiaAtual > this.Fatias - 1) ndxFatiaAtual = this.Fatias - 1;
            return ndxFatiaAtual;
        }

        /// <summary>
        /// Retorna o indice da linha atual pelo indice do voxel
        /// </summary>
        /// <param name="nVoxelAtual"> Indice do voxel atual</param>
        public int LinhaAtual(int nVoxelAtual)
        {
            // Removes the full slices and divides the rest by the row width: (23 - 12) / 4 = 2.
            int ndxLinhaAtual = (nVoxelAtual - FatiaAtual(nVoxelAtual) * (this.Linhas * this.Colunas)) / this.Colunas;
            if (ndxLinhaAtual < 0) ndxLinhaAtual = 0;
            if (ndxLinhaAtual > this.Linhas - 1) ndxLinhaAtual = this.Linhas - 1;
            return ndxLinhaAtual;
        }

        /// <summary>
        /// Retorna o indice da coluna atual pelo indice do voxel
        /// </summary>
        /// <param name="nVoxelAtual"> Indice do voxel atual</param>
        public int ColunaAtual(int nVoxelAtual)
        {
            // The remainder after removing slices and rows gives the column: 23 - 12 - 8 = 3.
            // Because each part is clamped, a negative index such as -5 comes out as column 0
            // rather than wrapping.
            int ndxColunaAtual = nVoxelAtual - FatiaAtual(nVoxelAtual) * (this.Linhas * this.Colunas) - LinhaAtual(nVoxelAtual) * this.Colunas;
            if (ndxColunaAtual < 0) ndxColunaAtual = 0;
            if (ndxColunaAtual > this.Colunas - 1) ndxColunaAtual = this.Colunas - 1;
            return ndxColunaAtual;
        }

        #endregion MÉTODOS




        #region PROPRIEDADES
        public Point3D PTR3DLocalizacao 
        { 
            get { return this.ptr3dLocalizacao; } 
            set { this.ptr3dLocalizacao = value; }
        }
        public Szi3D SZI3D 
        {
            get { return this.szi3d; }
            set { this.szi3d = value; }
        }

        /// <summary>
        /// Set to 255 by every constructor, and only changed through this setter.
        /// </summary>
        public byte IdCorPreenchimento { get; set; }

        public int Linhas 
        {
            get {return SZI3D.Linhas; }
        }

        public int Colunas 
        {
            get { return SZI3D.Colunas; }
        }

        public int Fatias
        {
            get { return SZI3D.Fatias; }
        }
        public int NVoxels 
        { 
            // Is zero whenever any dimension is zero, as in a bounding box that found no match.
            get { return Colunas * Linhas * Fatias; }
        }


        public int Cmin
        {
            get { return (int)this.PTR3DLocalizacao.X; }
        }
        public int Lmin
        {
            get { return (int)this.PTR3DLocalizacao.Y; }
        }
        public int Fmin
        {
            get { return (int)this.PTR3DLocalizacao.Z; }
        }
        /// <summary>
        /// Gives the first column past the box. Location 3 with 5 columns gives 8, and the
        /// inclusive maximum is 7.
        /// </summary>
        public int CmaxExclusivo
        {
            get { return Cmin + this.SZI3D.Colunas; }
        }

        /// <summary>
        /// For an empty box this is one below Cmin, so a loop from Cmin up to this bound runs zero
        /// times.
        /// </summary>
        public int CmaxInclusive
        {
            get { return this.CmaxExclusivo - 1; }
        }
        public int LmaxExclusivo
        {
            get { return Lmin + this.SZI3D.Linhas; }
        }
        public int LmaxInclusive
        {
            get { return this.LmaxExclusivo - 1; }
        }
        public int FmaxExclusivo
        {
            get { return Fmin + this.SZI3D.Fatias; }
        }

        /// <summary>
        /// Follows the same rule as the column bounds: Fmin plus Fatias minus one, and below Fmin
        /// when the box has no slices.
        /// </summary>
        public int FmaxInclusive
        {
            get { return this.FmaxExclusivo - 1; }
        }
        #endregion

    }
}
