/*
 * Holds a 3D volume of byte ids, one per voxel, arranged in slices, rows and columns and stored in
 * the flat buffer buf1D, and offers many ways to build such a volume along with static routines to
 * analyse it. Each constructor that allocates sets the three dimensions and Size first, then sizes
 * buf1D from NVoxels and fills it. The sources are a size or fill value, another volume
 * (resampled, rotated, transposed or padded), bitmaps, binary files, or run-length text lines. The
 * static methods read voxels through the flat and (slice, row, column) indexers to list distinct
 * ids, count ids in the whole volume, a slice or a box, count contacts between two ids, build a
 * run-length histogram and grow isolated voxels. Several constructors catch exceptions and only
 * show the message, so a failed build can leave the object without a buffer.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Media.Effects;
using System.Windows.Forms;
using C1.WPF;
using QualaLor;
using Point = System.Windows.Point;
using MessageBox = System.Windows.MessageBox;

namespace QualaLor
{
    public partial class CFantoma
    {
        /// <summary>
        /// The constructors set these through the Linhas, Colunas and Fatias properties, and every
        /// constructor that allocates buf1D sets all three before it, because the buffer size is
        /// read from NVoxels.
        /// </summary>
        private uint linhas;
        private uint colunas;
        private uint fatias;
        private Szi3D size;
        private string nome;
        /// <summary>
        /// One byte id per voxel; constructors fill it either directly or through the indexers, and
        /// a new array starts with every id at zero.
        /// </summary>
        private byte[] buf1D;

        /// <summary>
        /// Empty volume with zero dimensions; no buffer is allocated here.
        /// </summary>
        public CFantoma()
        {
            this.Linhas = 0;
            this.Colunas = 0;
            this.Fatias = 0;
            this.Size = new Szi3D(0, 0, 0);
            this.Nome = "";
        }
        /// <summary>
        /// Takes the dimensions from sizefan and keeps that same Szi3D as Size; any exception is
        /// shown in a message box and swallowed, so the caller receives an object that may lack a
        /// buffer.
        /// </summary>
        public CFantoma(Szi3D sizefan)
        {
            try
            {
                this.Linhas = (uint)sizefan.Linhas;
                this.Colunas = (uint)sizefan.Colunas;
                this.Fatias = (uint)sizefan.Fatias;
                this.Size = sizefan;
                this.buf1D = new byte[this.NVoxels];
            }
            catch (Exception erro)
            {
                MessageBox.Show(erro.Message);
            }
        }
        /// <summary>
        /// Nearest-neighbour resampling: each output index is scaled by the input/output ratio and
        /// truncated. For example, 10 input slices into 4 output slices gives a ratio of 2.5, so
        /// output slices 0, 1, 2 and 3 read input slices 0, 2, 5 and 7.
        /// </summary>
        public CFantoma(CFantoma fanEntrada, Szi3D sizeFanSaida)
            : this(sizeFanSaida)
        {
            try
            {
                // Ratios above 1 shrink the volume by skipping source voxels; ratios below 1
                // enlarge it by repeating them.
                double rFatias = ((double)fanEntrada.Fatias) / this.Fatias;
                double rLinhas = ((double)fanEntrada.Linhas) / this.Linhas;
                double rColunas = ((double)fanEntrada.Colunas) / this.Colunas;

                for (uint fat = 0; fat < this.Fatias; ++fat)
                {
                    for (uint lin = 0; lin < this.Linhas; ++lin)
                    {
                        for (uint col = 0; col < this.Colunas; ++col)
                            this[fat, lin, col] = fanEntrada[(uint)(rFatias * fat), (uint)(rLinhas * lin), (uint)(rColunas * col)];
                    }
                }
            }
            catch (Exception erro)
            {
                MessageBox.Show(erro.Message);
            }
        }
        /// <summary>
        /// The fill value is cast to byte, so in the default unchecked context only its low 8 bits
        /// are kept (256 becomes 0, 300 becomes 44).
        /// </summary>
        public CFantoma(Szi3D sizefan, int nctPreenchimento)
            : this(sizefan)
        {
            for (uint i = 0; i < this.NVoxels; ++i)
                this.buf1D[i] = (byte)nctPreenchimento;
        }
        /// <summary>
        /// Rotates the input by 90 degrees about one axis: the two dimensions in the rotation plane
        /// are swapped, then each input voxel is copied to its rotated flat position. For example,
        /// with ZAnti90 and an input of 2 rows by 3 columns, the output has 3 rows by 2 columns,
        /// and input (slice 0, row 0, column 0) goes to output (0, 0, 1).
        /// </summary>
        public CFantoma(CFantoma fanEntrada, EnumRotacoes enumRotacaoBaseFanEntrada)
        {
            if (enumRotacaoBaseFanEntrada == EnumRotacoes.ZAnti90 || enumRotacaoBaseFanEntrada == EnumRotacoes.ZHorario90)
            {
                this.Fatias = fanEntrada.Fatias;
                this.Linhas = fanEntrada.Colunas;
                this.Colunas = fanEntrada.Linhas;
            }
            else if ((enumRotacaoBaseFanEntrada == EnumRotacoes.YAnti90) || (enumRotacaoBaseFanEntrada == EnumRotacoes.YHorario90))
            {
                this.Fatias = fanEntrada.Colunas;
                this.Linhas = fanEntrada.Linhas;
                this.Colunas = fanEntrada.Fatias;
            }
            else if ((enumRotacaoBaseFanEntrada == EnumRotacoes.XAnti90) || (enumRotacaoBaseFanEntrada == EnumRotacoes.XHorario90))
            {
                this.Fatias = fanEntrada.Linhas;
                this.Linhas = fanEntrada.Fatias;
                this.Colunas = fanEntrada.Colunas;
            }

            // Szi3D takes columns first, then rows, then slices, here and in the other
            // constructors.
            this.Size = new Szi3D(this.Colunas, Linhas, Fatias);
            if (this.buf1D == null)
                this.buf1D = new byte[this.NVoxels];

            uint nPosVoxelSaida = 0;
            uint nPosVoxelEntrada;
            // Last valid index on each input axis; subtracting the input position from it mirrors
            // that axis, which together with the index swap makes the turn.
            uint nUltimaFatia  = fanEntrada.Fatias - 1;
            uint nUltimaLinha  = fanEntrada.Linhas - 1;
            uint nUltimaColuna = fanEntrada.Colunas - 1;
            for (uint posFatiaEntrada = 0; posFatiaEntrada < fanEntrada.Fatias; ++posFatiaEntrada)
            for (uint posLinhaEntrada = 0; posLinhaEntrada < fanEntrada.Linhas; ++posLinhaEntrada)
            for (uint posColunaEntrada = 0; posColunaEntrada < fanEntrada.Colunas; ++posColunaEntrada)
            {
                // The loop runs over input positions, so every input voxel is written exactly once
                // to a distinct output position.
                nPosVoxelEntrada = fanEntrada.VoxelAtual(posFatiaEntrada, posLinhaEntrada, posColunaEntrada);
                if (enumRotacaoBaseFanEntrada == EnumRotacoes.ZAnti90)
                    nPosVoxelSaida = VoxelAtual(posFatiaEntrada, posColunaEntrada, nUltimaLinha - posLinhaEntrada);
                else if (enumRotacaoBaseFanEntrada == EnumRotacoes.ZHorario90)
                    nPosVoxelSaida = VoxelAtual(posFatiaEntrada, nUltimaColuna - posColunaEntrada, posLinhaEntrada);
                else if (enumRotacaoBaseFanEntrada == EnumRotacoes.YAnti90)
                    nPosVoxelSaida = VoxelAtual(nUltimaColuna - posColunaEntrada, posLinhaEntrada, posFatiaEntrada);
                else if (enumRotacaoBaseFanEntrada == EnumRotacoes.YHorario90)
                    nPosVoxelSaida = VoxelAtual(posColunaEntrada, posLinhaEntrada, nUltimaFatia - posFatiaEntrada);
                else if (enumRotacaoBaseFanEntrada == EnumRotacoes.XAnti90)
                    nPosVoxelSaida = VoxelAtual(nUltimaLinha - posLinhaEntrada, posFatiaEntrada, posColunaEntrada);
                else if (enumRotacaoBaseFanEntrada == EnumRotacoes.XHorario90)
                    nPosVoxelSaida = VoxelAtual(posLinhaEntrada, nUltimaFatia - posFatiaEntrada, posColunaEntrada);
                
                this[nPosVoxelSaida] = fanEntrada[nPosVoxelEntrada];
            }
        } 
        /// <summary>
        /// X gives the columns, Y the rows and Z the slices; fractional coordinates are truncated
        /// by the casts.
        /// </summary>
        public CFantoma(Point3D ptr3dfan)
        {
            try
            {
                this.Colunas = (uint)ptr3dfan.X;
                this.Linhas = (uint)ptr3dfan.Y;
                this.Fatias = (uint)ptr3dfan.Z;
                this.Size = new Szi3D(this.Colunas, Linhas, Fatias);
                this.buf1D = new byte[this.NVoxels];
            }
            catch (Exception erro)
            {
                MessageBox.Show(erro.Message);
            }
        }
        /// <summary>
        /// Same layout as the Point3D constructor, then every voxel is set to the fill id.
        /// </summary>
        public CFantoma(Point3D ptr3dfan, byte nctPreenchimento)
            : this(ptr3dfan)
        {
            try
            {
                for (int i = 0; i < this.NVoxels; ++i)
                    this[i] = nctPreenchimento;
            }
            catch (Exception erro)
            {
                MessageBox.Show(erro.Message);
            }
        }
        /// <summary>
        /// The array is indexed as [row, column, slice]; each double is cast to byte, which
        /// truncates any fraction toward zero.
        /// </summary>
        public CFantoma(double[,,] bufr)
        {
            this.Fatias  = (uint)bufr.GetLength(2);
            this.Linhas  = (uint)bufr.GetLength(0);
            this.Colunas = (uint)bufr.GetLength(1);
            this.Size = new Szi3D(this.Colunas, this.Linhas, this.Fatias);

            if (this.buf1D == null)
                this.buf1D = new byte[this.NVoxels];

            for (uint fat = 0; fat < this.Fatias; ++fat)
            {
                for (uint lin = 0; lin < this.Linhas; ++lin)
                {
                    for (uint col = 0; col < this.Colunas; ++col)
                        this[fat, lin, col] = (byte)bufr[lin, col, fat];
                }
            }
        }
        /// <summary>
        /// One bitmap per slice; the size is taken from the first bitmap, so an empty list throws,
        /// and each later bitmap must be at least that wide and tall. GetPixel takes x as the
        /// column and y as the row.
        /// </summary>
        public CFantoma(List<Bitmap> listaBitmapEntrada)
        {
            this.Fatias  = (uint)listaBitmapEntrada.Count;
            this.Linhas  = (uint)listaBitmapEntrada[0].Height;
            this.Colunas = (uint)listaBitmapEntrada[0].Width;
            this.Size    = new Szi3D(this.Colunas, this.Linhas, this.Fatias);

            if (this.buf1D == null)
                this.buf1D = new byte[NVoxels];

            for (int fat = 0; fat < this.Fatias; ++fat)
            {
                for (int lin = 0; lin < this.Linhas; ++lin)
                {
                    for (int col = 0; col < this.Colunas; ++col)
                        this[fat, lin, col] = CConverte.ToByte(listaBitmapEntrada[fat].GetPixel(col, lin));
                }
            }
        }
        /// <summary>
        /// Loads a headerless binary file: the size comes from the argument and exactly NVoxels
        /// bytes are read into the buffer, in file order; the file name is kept in Nome.
        /// </summary>
        public CFantoma(string NomeArquivoDAT, Szi3D sizeiCLF)
            : this(sizeiCLF)
        {
        #region Carregamento de fantoma dat
            FileStream arq = new FileStream(NomeArquivoDAT, FileMode.Open);
            BinaryReader ler = new BinaryReader(arq);
            this.Nome = NomeArquivoDAT;
            ler.Read(this.buf1D, 0, (int)this.NVoxels);
            ler.Close();
            arq.Close();
            #endregion
        }
        /// <summary>
        /// Same headerless loading, with the size given as a Point3D (X columns, Y rows, Z slices).
        /// </summary>
        public CFantoma(string NomeArquivoDAT, Point3D ptr3dCLF) 
            : this(ptr3dCLF)
        {
        #region Carregamento de fantoma dat
            FileStream arq = new FileStream(NomeArquivoDAT, FileMode.Open);
            BinaryReader ler = new BinaryReader(arq);
            this.Nome = NomeArquivoDAT;
            ler.Read(this.buf1D, 0, (int)this.NVoxels);
            ler.Close();
            arq.Close();
            #endregion
        }
        /// <summary>
        /// Arguments are in slice, row, column order, while Szi3D receives them as columns, rows,
        /// slices.
        /// </summary>
        public CFantoma(uint fval, uint lval, uint cval)
        {
            try
            {
                this.Linhas  = lval;
                this.Colunas = cval;
                this.Fatias  = fval;
                this.Size = new Szi3D(cval, lval, fval);
                this.buf1D = new byte[this.NVoxels];
            }
            catch (Exception erro)
            {
                MessageBox.Show(erro.Message);
            }
        }
        /// <summary>
        /// Casts each int argument to uint and forwards to the uint constructor.
        /// </summary>
        public CFantoma(int fval, int lval, int cval) : this((uint)fval, (uint)lval, (uint)cval)
        {
        }
        /// <summary>
        /// Copy constructor: allocates its own buffer of the same size and copies each voxel by
        /// flat index.
        /// </summary>
        public CFantoma(CFantoma fan)
        {
            this.Linhas  = fan.Linhas;
            this.Colunas = fan.Colunas;
            this.Fatias  = fan.Fatias;
            this.Size = new Szi3D(this.Colunas, this.Linhas, this.Fatias);

            if (this.buf1D == null)
                this.buf1D = new byte[this.NVoxels];

            for (uint i = 0; i < fan.NVoxels; ++i)
                this[i] = fan[i];
        }
        /// <summary>
        /// Transposes axes: entry 0 of vtEnumNomeDimensaoCLF names the input dimension that becomes
        /// the output columns, entry 1 the rows and entry 2 the slices. For example, {Linhas,
        /// Colunas, Fatias} applied to 4 rows by 6 columns gives 6 rows by 4 columns.
        /// </summary>
        public CFantoma(CFantoma fanEntrada, EnumNomesDimensoesFantoma[] vtEnumNomeDimensaoCLF)
        {
            // Each new size is looked up by name; any name other than Fatias or Linhas falls back
            // to the input column count.
            uint nNovaColuna;
            if (vtEnumNomeDimensaoCLF[0] == EnumNomesDimensoesFantoma.Fatias)
                nNovaColuna = fanEntrada.Fatias;
            else if (vtEnumNomeDimensaoCLF[0] == EnumNomesDimensoesFantoma.Linhas)
                nNovaColuna = fanEntrada.Linhas;
            else
                nNovaColuna = fanEntrada.Colunas;

            uint nNovaLinha;
            if (vtEnumNomeDimensaoCLF[1] == EnumNomesDimensoesFantoma.Fatias)
                nNovaLinha = fanEntrada.Fatias;
            else if (vtEnumNomeDimensaoCLF[1] == EnumNomesDimensoesFantoma.Linhas)
                nNovaLinha = fanEntrada.Linhas;
            else
                nNovaLinha = fanEntrada.Colunas;

            uint nNovaFatia;
            if (vtEnumNomeDimensaoCLF[2] == EnumNomesDimensoesFantoma.Fatias)
                nNovaFatia = fanEntrada.Fatias;
            else if (vtEnumNomeDimensaoCLF[2] == EnumNomesDimensoesFantoma.Linhas)
                nNovaFatia = fanEntrada.Linhas;
            else
                nNovaFatia = fanEntrada.Colunas;

            this.Colunas = nNovaColuna;
            this.Linhas = nNovaLinha;
            this.Fatias = nNovaFatia;
            this.Size = new Szi3D(this.Colunas, this.Linhas, this.Fatias);

            if (this.buf1D == null)
                this.buf1D = new byte[this.NVoxels];

            // Starts at 0 so the final copy has a defined source index even if no branch matches
            // on the first voxel.
            uint voxelSaida = 0;
            uint voxelEntrada;
            for (uint i = 0; i < this.Fatias; ++i)
            {
                for (uint j = 0; j < this.Linhas; ++j)
                {
                    for (uint k = 0; k < this.Colunas; ++k)
                    {
                        // The output position is computed in this volume's layout; the branches
                        // below find the matching source position from the requested names.
                        voxelEntrada = this.VoxelAtual(i, j, k);
                        // The branch is chosen by the requested dimension names, so equal sizes
                        // do not affect which transposition is performed.
                        if (vtEnumNomeDimensaoCLF[2] == EnumNomesDimensoesFantoma.Fatias && vtEnumNomeDimensaoCLF[1] == EnumNomesDimensoesFantoma.Linhas && vtEnumNomeDimensaoCLF[0] == EnumNomesDimensoesFantoma.Colunas)
                            voxelSaida = voxelEntrada;
                        else if (vtEnumNomeDimensaoCLF[2] == EnumNomesDimensoesFantoma.Fatias && vtEnumNomeDimensaoCLF[1] == EnumNomesDimensoesFantoma.Colunas && vtEnumNomeDimensaoCLF[0] == EnumNomesDimensoesFantoma.Linhas)
                            voxelSaida = fanEntrada.VoxelAtual(i, k, j);
                        else if (vtEnumNomeDimensaoCLF[2] == EnumNomesDimensoesFantoma.Fatias && vtEnumNomeDimensaoCLF[1] == EnumNomesDimensoesFantoma.Linhas && vtEnumNomeDimensaoCLF[0] == EnumNomesDimensoesFantoma.Colunas)
                            voxelSaida = fanEntrada.VoxelAtual(i, j, k);
                        else if (vtEnumNomeDimensaoCLF[2] == EnumNomesDimensoesFantoma.Colunas && vtEnumNomeDimensaoCLF[1] == EnumNomesDimensoesFantoma.Linhas && vtEnumNomeDimensaoCLF[0] == EnumNomesDimensoesFantoma.Fatias)
                            voxelSaida = fanEntrada.VoxelAtual(k, j, i);
                        else if (vtEnumNomeDimensaoCLF[2] == EnumNomesDimensoesFantoma.Colunas && vtEnumNomeDimensaoCLF[1] == EnumNomesDimensoesFantoma.Fatias && vtEnumNomeDimensaoCLF[0] == EnumNomesDimensoesFantoma.Linhas)
                            voxelSaida = fanEntrada.VoxelAtual(j, k, i);
                        else if (vtEnumNomeDimensaoCLF[2] == EnumNomesDimensoesFantoma.Linhas && vtEnumNomeDimensaoCLF[1] == EnumNomesDimensoesFantoma.Fatias && vtEnumNomeDimensaoCLF[0] == EnumNomesDimensoesFantoma.Colunas)
                            voxelSaida = fanEntrada.VoxelAtual(j, i, k);
                        else if (vtEnumNomeDimensaoCLF[2] == EnumNomesDimensoesFantoma.Linhas && vtEnumNomeDimensaoCLF[1] == EnumNomesDimensoesFantoma.Colunas && vtEnumNomeDimensaoCLF[0] == EnumNomesDimensoesFantoma.Fatias)
                            voxelSaida = fanEntrada.VoxelAtual(k, i, j);

                        // If no branch matches, the previous source index is reused; this cannot
                        // happen when the names are a permutation of the three dimensions.
                        this[voxelEntrada] = fanEntrada[voxelSaida];
                    }
                }
            }
        }
        /// <summary>
        /// Reads a binary file with a header of three 32-bit unsigned integers (columns, rows,
        /// slices, read by BinaryReader as little-endian), followed by NVoxels bytes of voxel ids.
        /// </summary>
        public CFantoma(string NomeArquivoSGI)
        {
        #region Carregamento de fantoma (fatias,linhas,colunas)
            FileStream arq = new FileStream(NomeArquivoSGI, FileMode.Open);
            BinaryReader ler = new BinaryReader(arq);
            this.Colunas = ler.ReadUInt32();
            this.Linhas	 = ler.ReadUInt32();								
            this.Fatias  = ler.ReadUInt32();
            this.Size = new Szi3D(this.Colunas, this.Linhas, this.Fatias);
            this.Nome = NomeArquivoSGI;

            if (this.buf1D == null)
                this.buf1D = new byte[NVoxels];

            ler.Read(this.buf1D, 0, (int)this.NVoxels);
            NomeArquivoSGI = null;
            ler.Close();
            arq.Close();
            #endregion
        }
        /// <summary>
        /// Builds from run-length text lines. Entry 0 holds the size as colon-separated fields:
        /// field 1 is the slices, field 2 the rows and field 3 the columns, and field 0 is not
        /// read. Each later entry is either "count id", which writes count voxels with that id, or
        /// a lone count, which skips that many voxels and leaves them at zero.
        /// </summary>
        public CFantoma(ArrayList listaFantomaEntradaSID)
        {
            string strACompor;
            string[] vtstr;
            uint nNVoxels;
            uint contNVoxels;
        #region Obtenção das dimensões do fantoma
            strACompor = Convert.ToString(listaFantomaEntradaSID[0]);
            vtstr = strACompor.Split(new char[] { ':' });
            this.Colunas   = Convert.ToUInt32(vtstr[3]);
            this.Linhas    = Convert.ToUInt32(vtstr[2]);
            this.Fatias    = Convert.ToUInt32(vtstr[1]);
            this.Size = new Szi3D(this.Colunas, this.Linhas, this.Fatias);

            if (this.buf1D == null)
                this.buf1D = new byte[this.NVoxels];
            
            contNVoxels   = 0;
            #endregion
        #region Carregamento do fantoma sid
            // Example: entries "3 7", "2", "1 5" set flat voxels 0-2 to 7, leave voxels 3-4 at 0
            // and set voxel 5 to 5. Runs that go past the buffer end throw, and nothing catches
            // that here.
            for (int listaindex = 1; listaindex < listaFantomaEntradaSID.Count; ++listaindex)
            {
                // An entry equal to the empty string ends the data, even if more entries follow.
                if (listaFantomaEntradaSID[listaindex].Equals(""))
                    break;
                strACompor = Convert.ToString(listaFantomaEntradaSID[listaindex]);
                vtstr = strACompor.Split(new char[] { ' ' });
                // A line split on single spaces with more than one field is a "count id" pair;
                // only fields 0 and 1 are read.
                if (vtstr.Length > 1)
                {
                    nNVoxels = Convert.ToUInt32(vtstr[0]);
                    for (int i = 0; i < nNVoxels; ++i)
                        this.buf1D[contNVoxels + i] = Convert.ToByte(vtstr[1]);
                    contNVoxels += nNVoxels;
                }
                else
                    contNVoxels += Convert.ToUInt32(vtstr[0]);
            }
            #endregion
        }
        /// <summary>
        /// Same run-length decoding as the ArrayList constructor, but the size comes from the
        /// CFantomaSID object and the data lines start at index 0 of ListStrDados; a null or empty
        /// line ends the data.
        /// </summary>
        public CFantoma(CFantomaSID fanSaidaIDEntrada)
        {
            this.Colunas = (uint)fanSaidaIDEntrada.Colunas;
            this.Linhas = (uint)fanSaidaIDEntrada.Linhas;
            this.Fatias = (uint)fanSaidaIDEntrada.Fatias;
            this.Size = fanSaidaIDEntrada.Size;

            if (this.buf1D == null)
                this.buf1D = new byte[this.NVoxels];

            uint nNVoxels;
            uint contNVoxels = 0;
            string[] vtstr;
            for (int listaindex = 0; listaindex < fanSaidaIDEntrada.ListStrDados.Count; ++listaindex)
            {
                if (String.IsNullOrEmpty(fanSaidaIDEntrada.ListStrDados[listaindex]))
                    break;

                vtstr = fanSaidaIDEntrada.ListStrDados[listaindex].Split(new char[] { ' ' });
                if (vtstr.Length > 1)
                {
                    nNVoxels = Convert.ToUInt32(vtstr[0]);
                    for (int i = 0; i < nNVoxels; ++i)
                        this.buf1D[contNVoxels + i] = Convert.ToByte(vtstr[1]);
                    contNVoxels += nNVoxels;
                }
                else
                    contNVoxels += Convert.ToUInt32(vtstr[0]);
            }
        }
        /// <summary>
        /// Repeats one bitmap across nFatias slices: the bitmap gives the columns and rows, and
        /// each slice index is passed to Adiciona with that bitmap.
        /// </summary>
        public CFantoma(System.Drawing.Bitmap bmpFatiaDePreenchimento, uint nFatias)
        {
            this.Colunas = (uint)bmpFatiaDePreenchimento.Width;
            this.Linhas  = (uint)bmpFatiaDePreenchimento.Height;
            this.Fatias  = nFatias;
            this.Size    = new Szi3D(this.Colunas, this.Linhas, this.Fatias);

            if (this.buf1D == null)
                this.buf1D = new byte[this.NVoxels];

            for (uint i = 0; i < this.Fatias; ++i)
                Adiciona(i, bmpFatiaDePreenchimento, this);
        }
        /// <summary>
        /// Pads the input by ci and cf columns, li and lf rows, and fi and ff slices before and
        /// after it. Voxels inside the original extent are copied from the input, shifted by the
        /// leading margins; margin voxels take their value from the volume that ReamostragemXYZ
        /// returns for the padded size. For example, 10 columns with ci 2 and cf 3 give 15 columns:
        /// columns 2-11 copy input columns 0-9, and columns 0, 1 and 12-14 come from fanAux.
        /// </summary>
        public CFantoma(CFantoma fanEntrada, uint ci, uint cf, uint li, uint lf, uint fi, uint ff)
        {
            this.Colunas = fanEntrada.Colunas + ci + cf;
            this.Linhas  = fanEntrada.Linhas + li + lf;
            this.Fatias  = fanEntrada.Fatias + fi + ff;
            this.Size    = new Szi3D(this.Colunas, this.Linhas, this.Fatias);
            this.buf1D   = new byte[this.NVoxels];

            CFantoma fanAux = CFantoma.ReamostragemXYZ(CConverte.ToPoint3D(this.Size), fanEntrada);

            for (uint j = 0; j < this.Fatias; ++j)
            {
                for (uint k = 0; k < this.Linhas; ++k)
                {
                    for (uint i = 0; i < this.Colunas; ++i)
                    {                        
                        // A voxel belongs to the margin if any one of its three indices lies
                        // before the leading margin or at or past the end of the shifted input.
                        if ((j < fi || j >= fanEntrada.Fatias + fi) || (k < li || k >= fanEntrada.Linhas + li) || (i < ci || i >= fanEntrada.Colunas + ci))
                            this[j, k, i] = fanAux[j, k, i];
                        else
                            this[j, k, i] = fanEntrada[j - fi, k - li, i - ci];
                    }
                }
            }
        }

        /// <summary>
        /// Returns the ids of the six face neighbours of the voxel at the given position, which is
        /// read from the Fatias, Linhas and Colunas of a Szi3D; a neighbour that would fall outside
        /// the volume is reported as idFundo. For example, at column 0 idXmin is idFundo.
        /// </summary>
        public static void ObtemIdsVizinhos7(byte idFundo, Szi3D szi3dCLFPosicaoAtual, CFantoma fanEntrada, out byte idXmin, out byte idXmax, out byte idYmin, out byte idYmax, out byte idZmin, out byte idZmax)
        {
            int nFatiaAntigo = (int)szi3dCLFPosicaoAtual.Fatias;
            int nLinhaAntigo = (int)szi3dCLFPosicaoAtual.Linhas;
            int nColunaAntigo = (int)szi3dCLFPosicaoAtual.Colunas;

            idXmin = (nColunaAntigo > 0) ? fanEntrada[nFatiaAntigo, nLinhaAntigo, nColunaAntigo - 1] : idFundo;
            idXmax = (nColunaAntigo < fanEntrada.Colunas - 1) ? fanEntrada[nFatiaAntigo, nLinhaAntigo, nColunaAntigo + 1] : idFundo;
            idYmin = (nLinhaAntigo > 0) ? fanEntrada[nFatiaAntigo, nLinhaAntigo - 1, nColunaAntigo] : idFundo;
            idYmax = (nLinhaAntigo < fanEntrada.Linhas - 1) ? fanEntrada[nFatiaAntigo, nLinhaAntigo + 1, nColunaAntigo] : idFundo;
            idZmin = (nFatiaAntigo > 0) ? fanEntrada[nFatiaAntigo - 1, nLinhaAntigo, nColunaAntigo] : idFundo;
            idZmax = (nFatiaAntigo < fanEntrada.Fatias - 1) ? fanEntrada[nFatiaAntigo + 1, nLinhaAntigo, nColunaAntigo] : idFundo;
        }
        /// <summary>
        /// Collects the distinct ids in the volume, sorted ascending, with or without id 0. Each
        /// voxel is compared with the ids found so far and appended when the last one is passed
        /// without a match, so the list never holds more than 256 entries. An empty volume gives an
        /// empty list.
        /// </summary>
        public static List<byte> ObtemIds(bool bRetornarId0, CFantoma fan)
        {
            List<byte> vtByte = new List<byte>();
            int i;

            if (bRetornarId0)
            {
                for (uint v = 0; v < fan.NVoxels; ++v)
                {
                    // The first id has no list to search, so it is added directly; the inner loop
                    // cannot run while the list is empty.
                    if (vtByte.Count > 0)
                    {
                        for (i = 0; i < vtByte.Count; ++i)
                        {
                            if (fan[v] == vtByte[i])
                                break;
                            else if (i == vtByte.Count - 1)
                                vtByte.Add(fan[v]);
                        }
                    }
                    else
                        vtByte.Add(fan[v]);
                }
            }
            else //retorna somente ids diferentes de 0
            {
                for (uint v = 0; v < fan.NVoxels; ++v)
                {
                    if (fan[v] != 0)
                    {
                        if (vtByte.Count > 0)
                        {
                            for (i = 0; i < vtByte.Count; ++i)
                            {
                                if (fan[v] == vtByte[i])
                                    break;
                                else if (i == vtByte.Count - 1)
                                    vtByte.Add(fan[v]);
                            }
                        }
                        else
                            vtByte.Add(fan[v]);
                    }
                }
            }
            
            // Ids are appended in order of first appearance in flat order, so this sort is what
            // makes the result ascending.
            vtByte.Sort();
            return vtByte;
        }
        /// <summary>
        /// Distinct ids of the volume that lie within the inclusive range; with 0 and 255 every
        /// present id is returned.
        /// </summary>
        public static List<byte> ObtemIds(byte idMinInclusive, byte idMaxInclusive, CFantoma fan)
        {
            List<byte> vtBytePrimDescritiva = ObtemIds(true, fan);
            List<byte> vtByteSegDescritiva = new List<byte>();

            for (int i = 0; i < vtBytePrimDescritiva.Count; ++i)
            {
                if (vtBytePrimDescritiva[i] >= idMinInclusive && vtBytePrimDescritiva[i] <= idMaxInclusive)
                    vtByteSegDescritiva.Add(vtBytePrimDescritiva[i]);
            }
            vtByteSegDescritiva.Sort();
            return vtByteSegDescritiva;
        }
        /// <summary>
        /// Like the range overload, but ids listed in listByteApagarIDsNoIntervalo are left out.
        /// For example, ids {0, 2, 5, 9} with range 1-9 and exclusions {5} give {2, 9}.
        /// </summary>
        public static List<byte> ObtemIds(byte idMinInclusive, byte idMaxInclusive, List<byte> listByteApagarIDsNoIntervalo, CFantoma fan)
        {
            List<byte> vtBytePrimDescritiva = ObtemIds(true, fan);
            List<byte> vtByteSegDescritiva = new List<byte>();

            for (int i = 0; i < vtBytePrimDescritiva.Count; ++i)
            {
                bool bContemNoIntervalo = (vtBytePrimDescritiva[i] >= idMinInclusive && vtBytePrimDescritiva[i] <= idMaxInclusive);
                if (bContemNoIntervalo)
                {
                    bool bNaoContem = true;
                    for (int j = 0; j < listByteApagarIDsNoIntervalo.Count; ++j)
                    {
                        if (vtBytePrimDescritiva[i] == listByteApagarIDsNoIntervalo[j])
                        {
                            bNaoContem = false;
                            break;
                        }
                    }
                    if (bNaoContem)
                        vtByteSegDescritiva.Add(vtBytePrimDescritiva[i]);
                }
            }
            vtByteSegDescritiva.Sort();
            return vtByteSegDescritiva;
        }
        /// <summary>
        /// Scans in flat order and returns the first nonzero id found; a volume with only zeros
        /// gives 0.
        /// </summary>
        public static byte ObtemPrimeiroIdNaoNulo(CFantoma fan)
        {
            byte id = 0;
            for (uint i = 0; i < fan.NVoxels; ++i)
                if (fan[i] != 0)
                {
                    id = fan[i];
                    break;
                }
            return id;
        }
        /// <summary>
        /// Returns the smallest id that is neither present in the volume nor equal to idProibido.
        /// For each candidate from 0 up, the scan either finds it in the sorted id list or reaches
        /// the last entry, which clears the flag, and the next pass leaves the loop with r holding
        /// that candidate. For example, ids {0, 1, 3} with idProibido 2 give 4. The volume must not
        /// be empty, since entry 0 of the id list is read first.
        /// </summary>
        private static byte ObtemPrimeiroIdLivre(byte idProibido, CFantoma fanEntrada)
        {
            List<byte> vtByteIntervalo = CFantoma.ObtemIds(true, fanEntrada);
            byte r = vtByteIntervalo[0];
            bool bPrimeiroNaoLivreSalta = true;
            for (byte i = 0; i <= byte.MaxValue; ++i)
            {
                if (bPrimeiroNaoLivreSalta)
                {
                    r = i;
                    // The forbidden id is skipped without a scan, which leaves the flag set so the
                    // next candidate is tried.
                    if (r != idProibido)
                        for (int j = 0; j < vtByteIntervalo.Count; ++j)
                        {
                            if (r == vtByteIntervalo[j])
                                break;
                            else if (j == vtByteIntervalo.Count - 1)
                                bPrimeiroNaoLivreSalta = false;
                        }
                }
                else
                    break;
            }
            return r;
        }        
        /// <summary>
        /// Builds a histogram of run lengths for idClusters. Runs of equal ids are followed in flat
        /// order (column, then row, then slice) and continue across row and slice ends. Runs of the
        /// requested id are counted by length, from 1 up to the column count, and each length is
        /// returned as a point (length, percentage of counted runs).
        /// </summary>
        public static PointCollection ContaClusters(CFantoma fan, byte idClusters)
        {
            List<int> listaInt = new List<int>();
            byte idAtual;
            byte idCount=0;
            int contAux;

            int i=0, j = 0, k=0;
            // The three nested loops act as one loop: the inner run scan moves j, i and k itself,
            // and at the end of the volume it sets i and j to their limits so that every loop
            // ends.
            while (k < fan.Fatias) while (i < fan.Linhas) while (j < fan.Colunas)
            {
                idAtual = fan[k, i, j];
                contAux = 0;
                // Extends the current run while the next voxel has the same id; idCount ends up
                // holding the run's id and contAux its length.
                while (idAtual == fan[k, i, j])
                {
                    idCount = fan[k, i, j];
                    contAux++;

                    j++;
                    if (j > fan.Colunas - 1)
                    {
                        j = 0;
                        i++;
                        if (i > fan.Linhas - 1)
                        {
                            i = 0;
                            k++;
                            // Past the last slice the run ends and the scan stops; the break skips
                            // reading a voxel outside the volume.
                            if (k > fan.Fatias - 1)
                            {
                                i = (int)fan.Linhas;
                                j = (int)fan.Colunas;
                                break;
                            }
                        }
                    }
                }
                // Only runs of the requested id are kept, so runs of other ids only serve to
                // advance the scan.
                if (idCount == idClusters)
                    listaInt.Add(contAux);
            }

            // One histogram bin per possible length from 1 to the column count; a run longer than
            // that matches no bin and is left out of both the bins and the total.
            Point[] aux = new Point[fan.Colunas];

            for (i = 0; i < aux.Length; ++i)
                aux[i] = new Point(i + 1, 0);

            double clusteresTotais = 0;
            i = 0;
            while (i < listaInt.Count)
            {
                for (j = 0; j < aux.Length; ++j)
                {
                    // Example: a row of 4 columns [5, 5, 0, 5] with idClusters 5 yields runs of
                    // length 2 and 1, so the result holds (1, 50) and (2, 50).
                    if (listaInt[i] == (int)aux[j].X)
                    {
                        clusteresTotais++;
                        aux[j].Y += 1;
                        break;
                    }
                }
                i++;
            }

            PointCollection retorno = new PointCollection();
            for (i = 0; i < aux.Length; ++i)
            {
                // Lengths with no runs are left out; the percentages of the returned points add up
                // to 100 whenever any run was counted.
                if (aux[i].Y != 0)
                    retorno.Add(new Point(aux[i].X, (100 * aux[i].Y) / clusteresTotais));
            }
            return retorno;
        }

        /// <summary>
        /// Counts voxels with the given id inside the box, using the inclusive limits from
        /// paralelepipedo.LimitesInclusive on all three axes.
        /// </summary>
        public static int ContaVoxels(byte id, paralelepipedo volumeId, CFantoma fan)
        {
            int ci, cf, li, lf, fi, ff;
            paralelepipedo.LimitesInclusive(volumeId, out ci, out li, out fi, out cf, out lf, out ff);

            int r = 0;
            for (int fat = fi; fat <= ff; ++fat)
            {
                for (int lin = li; lin <= lf; ++lin)
                {
                    for (int col = ci; col <= cf; ++col)
                        if (fan[fat, lin, col] == id)
                            r++;
                }
            }
            return r;
        }
        /// <summary>
        /// Per-id counts for one slice, as points (id, count); when bRetornarContagemNula is false,
        /// ids with a zero count are removed and the order by id is kept.
        /// </summary>
        public static Point[] ContaVoxels(bool bRetornarContagemNula, int fatiaParaContagem, CFantoma fan)
        {
            Point[] vtPointId = CFantoma.ContaVoxels(fatiaParaContagem, fan);

            if (bRetornarContagemNula)
                return vtPointId;
            else
            {
                // This list is used only to size the result array, which the second pass then
                // fills.
                List<int> listaCountID = new List<int>();
                for (int i = 0; i < vtPointId.Length; ++i)
                    if (vtPointId[i].Y != 0)
                        listaCountID.Add((int)vtPointId[i].Y);

                Point[] r = new Point[listaCountID.Count];
                int k = 0;
                for (int i = 0; i < vtPointId.Length; ++i)
                    if (vtPointId[i].Y != 0)
                        r[k++] = vtPointId[i];

                return r;
            }
        }
        /// <summary>
        /// Counts each id present in the volume; X is the id and Y its count, in ascending id
        /// order, since the ids come from ObtemIds.
        /// </summary>
        public static System.Drawing.Point[] ContaVoxels(CFantoma fan)
        {
            List<byte> vtBytePrimDescritiva = CFantoma.ObtemIds(true, fan);

            System.Drawing.Point[] vtPontoIdCont = new System.Drawing.Point[vtBytePrimDescritiva.Count];
            for (int i = 0; i < vtPontoIdCont.Length; ++i)
                vtPontoIdCont[i] = new System.Drawing.Point(vtBytePrimDescritiva[i], 0);

            for (uint v = 0; v < fan.NVoxels; ++v)
            {
                for (int i = 0; i < vtPontoIdCont.Length; ++i)
                {
                    if (fan[v] == vtPontoIdCont[i].X)
                    {
                        vtPontoIdCont[i].Y += 1;
                        break;
                    }
                }
            }
            return vtPontoIdCont;
        }
        /// <summary>
        /// Counts voxels of one id inside the box by walking the flat index range between the box's
        /// first and last voxel and testing the column and row of each one.
        /// </summary>
        public static int ContaVoxels_EmRegiao(byte idParaContagem, paralelepipedo volumeContendoIds, CFantoma fan)
        {
            int v0, v1, ci, li, fi, cf, lf, ff;
            // v0 and v1 are the first and last flat buffer indices, inclusive. Between them lie
            // the box's slices, but also the rows and columns outside the box, which are skipped.
            paralelepipedo.LimitesInclusive(volumeContendoIds, fan.Size, out v0, out v1);
            paralelepipedo.LimitesInclusive(volumeContendoIds, out ci, out li, out fi, out cf, out lf, out ff);

            int r = 0;
            for (int i = v0; i <= v1; ++i)
                if (fan[i] == idParaContagem && fan.ColunaAtual((uint)i) >= ci && fan.ColunaAtual((uint)i) <= cf && fan.LinhaAtual((uint)i) >= li && fan.LinhaAtual((uint)i) <= lf)
                    r++;
            return r;
        }
        public static System.Drawing.Point[] ContaVoxels_EmRegiao(byte[] vtbIdsParaContagem, paralelepipedo volumeContendoIds, CFantoma fan)
        {
            int v0, v1, ci, li, fi, cf, lf, ff;
            paralelepipedo.LimitesInclusive(volumeContendoIds, fan.Size, out v0, out v1);
            paralelepipedo.LimitesInclusive(volumeContendoIds, out ci, out li, out fi, out cf, out lf, out ff);

            // Results follow the order of vtbIdsParaContagem, with X the id and Y its count, and
            // ids never found keep a count of zero.
            System.Drawing.Point[] vtPontoIdCont = new System.Drawing.Point[vtbIdsParaContagem.Length];
            for (int i = 0; i < vtPontoIdCont.Length; ++i)
                vtPontoIdCont[i] = new System.Drawing.Point(vtbIdsParaContagem[i], 0);

            int v = v0;
            while (v <= v1)
            {
                // A voxel whose id is not in vtbIdsParaContagem, or whose row or column lies
                // outside the box, is skipped; an id listed twice collects counts only in its
                // first entry.
                for (int i = 0; i < vtbIdsParaContagem.Length; ++i)
                {
                    if (fan[v] == vtPontoIdCont[i].X && fan.ColunaAtual((uint)v) >= ci && fan.ColunaAtual((uint)v) <= cf && fan.LinhaAtual((uint)v) >= li && fan.LinhaAtual((uint)v) <= lf)
                    {
                        vtPontoIdCont[i].Y += 1;
                        break;
                    }
                }
                v++;
            }
            return vtPontoIdCont;
        }

        /// <summary>
        /// Counts pixel values of a bitmap through CPID.ContaPixels, then drops entries whose X
        /// equals idFundo; the last entry of that result is not examined and is never returned.
        /// </summary>
        public static PointCollection ContaVoxels(bool bRetornarContagemNula, bool bUsarTabelaCoresSistema, byte idFundo, System.Drawing.Bitmap bmp)
        {
            PointCollection Comvoxelname = CPID.ContaPixels(bRetornarContagemNula, bUsarTabelaCoresSistema, bmp);
            PointCollection comfundo = new PointCollection(Comvoxelname.Count - 1);
            for (int i = 0; i < Comvoxelname.Count - 1; ++i)
                if (Comvoxelname[i].X != idFundo)
                    comfundo.Add(Comvoxelname[i]);
            return comfundo;
        }
        /// <summary>
        /// Counts every id in one slice into a fixed table of 256 points, where the index, the X
        /// value and the id are the same number.
        /// </summary>
        public static Point[] ContaVoxels(int fatiaParaContagem, CFantoma fan)
        {
            Point[] vtPointIdCont = new Point[256];  //array com pares do tipo (id, contagem), sendo o id implícito pelo índice do array, do tipo int.
            for (uint i = 0; i < vtPointIdCont.Length; ++i)
                vtPointIdCont[i] = new Point(i, 0);

            for (uint lin = 0; lin < fan.Linhas; ++lin)
            {
                uint pos;
                for (uint col = 0; col < fan.Colunas; ++col)
                {
                    // Only the slice index is fixed; all rows and columns of that slice are
                    // visited.
                    pos = fan.VoxelAtual((uint)fatiaParaContagem, lin, col);
                    for (int i = 0; i < vtPointIdCont.Length; ++i)
                    {
                        if (fan[pos] == vtPointIdCont[i].X)
                        {
                            vtPointIdCont[i].Y += 1;
                            break;
                        }
                    }
                }
            }
            return vtPointIdCont;
        }
        /// <summary>
        /// Works on a copy of the input. For each voxel of idNovo for which ContaVizinhos27 returns
        /// 0, one of six directions is picked at random. From the neighbour on that side, idVelho
        /// voxels are turned into idNovo until a voxel with another id is met. Changes take effect
        /// at once, so later voxels in the scan see the grown regions.
        /// </summary>
        public static CFantoma ConectaVoxelIsolado(byte idNovo, byte idVelho, CFantoma fanEntrada)
        {
            CFantoma fanSaida = new CFantoma(fanEntrada);

            for (int fat = 0; fat < fanEntrada.Fatias; ++fat)
            {
                for (int lin = 0; lin < fanEntrada.Linhas; ++lin)
                {
                    for (int col = 0; col < fanEntrada.Colunas; ++col)
                    if (fanSaida[fat, lin, col] == idNovo)
                    {
                        int nContaVizinhos = CFantoma.ContaVizinhos27(idNovo, lin, col, fat, fanSaida);
                        if (nContaVizinhos == 0)
                        {
                            // Random.Next with an exclusive upper bound gives 1 to 6, one value
                            // per face direction; 6 falls through to the last branch.
                            int sorteiaLado = CGNA.randNativo.Next(1, 7);

                            if (sorteiaLado == 1)
                            {
                                int col_ = col - 1;
                                // The walk stops before reaching index 0 or the last index on its
                                // axis, so voxels on the volume faces are never recoloured by it.
                                while (col_ > 0)
                                {
                                    if (fanSaida[fat, lin, col_] == idVelho)
                                        fanSaida[fat, lin, col_] = idNovo;
                                    else
                                        break;
                                    col_--;
                                }
                            }
                            else if (sorteiaLado == 2)
                            {
                                int col_ = col + 1;
                                while (col_ < fanEntrada.Colunas - 1)
                                {
                                    if (fanSaida[fat, lin, col_] == idVelho)
                                        fanSaida[fat, lin, col_] = idNovo;
                                    else
                                        break;
                                    col_++;
                                }
                            }
                            else if (sorteiaLado == 3)
                            {
                                int lin_ = lin - 1;
                                while (lin_ > 0)
                                {
                                    if (fanSaida[fat, lin_, col] == idVelho)
                                        fanSaida[fat, lin_, col] = idNovo;
                                    else
                                        break;
                                    lin_--;
                                }
                            }
                            else if (sorteiaLado == 4)
                            {
                                int lin_ = lin + 1;
                                while (lin_ < fanEntrada.Linhas - 1)
                                {
                                    if (fanSaida[fat, lin_, col] == idVelho)
                                        fanSaida[fat, lin_, col] = idNovo;
                                    else
                                        break;
                                    lin_++;
                                }
                            }
                            else if (sorteiaLado == 5)
                            {
                                int fat_ = fat - 1;
                                while (fat_ > 0)
                                {
                                    if (fanSaida[fat_, lin, col] == idVelho)
                                        fanSaida[fat_, lin, col] = idNovo;
                                    else
                                        break;
                                    fat_--;
                                }
                            }
                            else
                            {
                                int fat_ = fat + 1;
                                while (fat_ < fanEntrada.Fatias - 1)
                                {
                                    if (fanSaida[fat_, lin, col] == idVelho)
                                        fanSaida[fat_, lin, col] = idNovo;
                                    else
                                        break;
                                    fat_++;
                                }
                            }
                        }
                    }
                }
            }
            return fanSaida;
        }
        /// <summary>
        /// Counts every voxel in the volume that holds the given id.
        /// </summary>
        public static uint ContaVoxels(byte idASerContado, CFantoma fan)
        {
            uint contagem = 0;
            for (uint v = 0; v < fan.NVoxels; ++v)
                if (fan[v] == idASerContado)
                    contagem++;
            return contagem;
        }
        /// <summary>
        /// For each voxel of idOT, adds one for every face neighbour that holds idMO, so one idMO
        /// voxel touching two idOT voxels counts twice. For example, an idOT voxel with idMO on
        /// both its left and its right adds 2.
        /// </summary>
        public static uint ContaVoxelsBSC(byte idOT, byte idMO, CFantoma fan)
        {
            uint nContadorBSC = 0;
            for (uint fat = 0; fat < fan.Fatias; ++fat)
            {
                for (uint lin = 0; lin < fan.Linhas; ++lin)
                {
                    for (uint col = 0; col < fan.Colunas; ++col)
                    {
                        if (fan[fat, lin, col] == idOT)
                        {
                            if (fat > 0           && fan[fat - 1, lin, col] == idMO)
                                nContadorBSC++;
                            if (fat < fan.Fatias - 1 && fan[fat + 1, lin, col] == idMO)
                                nContadorBSC++;

                            if (lin > 0           && fan[fat, lin - 1, col] == idMO)
                                nContadorBSC++;
                            if (lin < fan.Linhas - 1 && fan[fat, lin + 1, col] == idMO)
                                nContadorBSC++;

                            if (col > 0           && fan[fat, lin, col - 1] == idMO)
                                nContadorBSC++;
                            if (col < fan.Colunas - 1 && fan[fat, lin, col + 1] == idMO)
                                nContadorBSC++;
                        }
                    }
                }
            }
            return nContadorBSC;
        }
        /// <summary>
        /// Returns the number of idOT voxels and sets percOT to their share of all voxels; for
        /// example, 250 of 1000 voxels gives 25.0.
        /// </summary>
        public static uint ContaVoxelsOT_E_CalculaPercOT(byte idOT, byte idMO, out double percOT, CFantoma fan)
        {
            uint nContOT = CFantoma.ContaVoxels(idOT, fan);			
            percOT = (100.0 * nContOT) / fan.NVoxels;
            return nContOT;
        }
        /// <summary>
        /// Returns the contact count from ContaVoxelsBSC and sets percBSC to 100 times that count
        /// over the voxel count; since each voxel can add up to six contacts, the result can exceed
        /// 100.
        /// </summary>
        public static uint ContaVoxelsBSC_E_CalculaPercBSC(byte idOT, byte idMO, out double percBSC, CFantoma fan)
        {
            uint nContBSC = CFantoma.ContaVoxelsBSC(idOT, idMO, fan);			
            percBSC = (100.0 * nContBSC) / fan.NVoxels;
            return nContBSC;
        }
        /// <summary>
        /// Reads the box and the id from the first three output rows of the sheet: row 0 holds the
        /// lower corner and row 1 the size, each in fields 2 to 4, and row 2 holds the id in field
        /// 1. The upper limits are exclusive, and x walks slices, y rows and k columns.
        /// </summary>
        public static int ContaId_Plh(Planilha plh, out byte idContado, CFantoma fanEntrada)
        {
            CLinhaWF linha = plh.listaSaida[0] as CLinhaWF;
            Point3D ptrinf = CConverte.ToPoint3D(linha, 2, 3, 4);

            linha = plh.listaSaida[1] as CLinhaWF;
            Szi3D sziParalelepiped = CConverte.ToSzi3D(linha, 2, 3, 4);
            
            paralelepipedo pipedo = new paralelepipedo(ptrinf, sziParalelepiped);
            int ci, cf, li, lf, fi, ff;
            paralelepipedo.LimitesExclusivoSuperior(pipedo, out ci, out li, out fi, out cf, out lf, out ff);
            
            linha = plh.listaSaida[2] as CLinhaWF;
            idContado = CConverte.ToByte(linha.STRS[1]);
            
            int cont = 0;
            for (int x = fi; x < ff; ++x)
                for (int y = li; y < lf; ++y)
                    for (int k = ci; k < cf; ++k)
                        if (fanEntrada[x, y, k] == idContado)
                            cont++;
            return cont;
        }
        /// <summary>
        /// Number of distinct nonzero ids in the volume.
        /// </summary>
        public static int ContaOrgaosSemOFundo(CFantoma fanEntrada)
        {
            List<byte> vtByte = CFantoma.ObtemIds(false, fanEntrada);
            return vtByte.Count;
        }
        /// <summary>
        /// Loads a volume through ToCFantomaEntrada, counts with the supplied delegate, releases
        /// the volume and restores the window title saved before loading, then closes the
        /// application. strFim is formatted with the id as item 0 and the count as item 1.
        /// </summary>
        public static void ContaId_EmRegiao(Form forma, string strInicio, string strFim, Planilha plh, OpenFileDialog dlgOpenSGI, fdToInt_PlhOutByteSgi fd)
        {
            string strTituloJanela = forma.Text;
            CFantoma fan = CFantoma.ToCFantomaEntrada(forma, dlgOpenSGI, strInicio);
            byte nIdOut;
            int nCount = fd(plh, out nIdOut, fan);
            LiberaObjetoVoltaLegedaCursorPadroes(forma, strTituloJanela, fan);
            CControles.FechaAplicativoWF(String.Format(strFim, nIdOut.ToString(), nCount), CControles.strMensagemBoxFim);
        }
    }
}
