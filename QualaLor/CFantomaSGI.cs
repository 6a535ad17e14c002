/*
 * Holds a 3-D volume of byte voxel ids in one flat buffer, Buf1D, addressed either by flat index
 * or by (slice, row, column) through VoxelAtual. Fatias, Linhas and Colunas are the slice, row and
 * column counts, and Size is Size3D(Colunas, Linhas, Fatias). Constructors build the volume from
 * text, raw or SGI files, bitmaps, double arrays, run-length SID lines, other volumes (resampling,
 * rotation, axis reordering, borders, id selection) or a fill value, and the voxel writes after a
 * size constructor assume Buf1D already holds NVoxels bytes. Operators combine two volumes of
 * equal dimensions voxel by voxel. Static helpers wrap Windows Forms open and save dialogs for
 * .sgi paths, and the write and save methods store Buf1D, id histograms and slice images.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace QualaLor
{
    public partial class CFantomaSGI : CFantomaBASE
    {
        #region CONSTRUTORES

        public CFantomaSGI() : base() { }

        /// <summary>
        /// Passes the three counts straight to the base constructor in the same order.
        /// </summary>
        public CFantomaSGI(int fval, int lval, int cval)
           : base(fval, lval, cval) { }

        public CFantomaSGI(Size3D szifan)
            : base(szifan) { }

        public CFantomaSGI(Point3D ptr3dfan)
            : base(ptr3dfan) { }

        /// <summary>
        /// Builds a volume of the size given by ptr3dfan, then sets one voxel per text line. Each
        /// line holds whitespace-separated tokens: slice (z), row (y), column (x) and the id byte.
        /// Voxels not named in the file keep the value the size constructor left. Example: the line
        /// "3 10 20 5" sets this[3, 10, 20] to 5.
        /// </summary>
        public CFantomaSGI(Point3D ptr3dfan, string strNomeCompletoColecaoVoxelsZYXIdTXT)
            : this(ptr3dfan)
        { 
            CListString lstinVoxZYXId = CListString.ToCListString_NaoNulas(strNomeCompletoColecaoVoxelsZYXIdTXT);
            string[] vtStrsVoxZYXId;
            for (int csv = 0; csv < lstinVoxZYXId.Count; csv++)
            {
                // Tokens beyond the fourth are ignored; a line with fewer than four tokens makes
                // the indexing below throw IndexOutOfRangeException.
                vtStrsVoxZYXId = CStringMistas.Split(CStringMistas.cEspacoBranco, lstinVoxZYXId[csv]);
                int z = CConverteMistas.ToInt(vtStrsVoxZYXId[0]);
                int y = CConverteMistas.ToInt(vtStrsVoxZYXId[1]);
                int x = CConverteMistas.ToInt(vtStrsVoxZYXId[2]);
                byte id = CConverteMistas.ToByte(vtStrsVoxZYXId[3]);
                // The (z, y, x) order of the file matches the (slice, row, column) order of the
                // three-index indexer, so no axis swap is needed.
                this[z, y, x] = id;
            }
        }

        /// <summary>
        /// Nearest-neighbour resampling: each output voxel copies the input voxel whose indices are
        /// the output indices scaled by input size over output size and truncated toward zero.
        /// </summary>
        public CFantomaSGI(CFantomaSGI fanEntrada, Size3D sizeFanSaida)
            : this(sizeFanSaida)
        {
            try
            {
                // Each coefficient is input count over output count, computed in double so the
                // ratio keeps its fraction. Example: 100 input slices into 40 output slices gives
                // 2.5, so output slice 3 reads input slice (int)7.5 = 7, and the last output slice
                // 39 reads input slice 97.
                double ScaleCoefSlices = 1.0 * fanEntrada.Fatias / this.Fatias;
                double ScaleCoefRows = 1.0 * fanEntrada.Linhas / this.Linhas;
                double ScaleCoefColumns = 1.0 * fanEntrada.Colunas / this.Colunas;

                for (int fp = 0; fp < this.Fatias; fp++)
                {
                    for (int lp = 0; lp < this.Linhas; lp++)
                    {
                        for (int cp = 0; cp < this.Colunas; cp++)
                        {
                            // Because each output index is below its own count, the scaled and
                            // truncated source index stays below the matching input count.
                            this[fp, lp, cp] = fanEntrada[(int)(ScaleCoefSlices * fp),
                                            (int)(ScaleCoefRows * lp),
                                            (int)(ScaleCoefColumns * cp)];
                        }
                    }
                }
            }
            catch (Exception eFan)
            {
                // Any exception during the copy is only shown in a message box; the constructor
                // still returns, leaving voxels not yet reached as the size constructor left them.
                System.Windows.Forms.MessageBox.Show(eFan.Message);
            }
        }

        /// <summary>
        /// Fills a new volume with idPreenchimento by flat index, from 0 to NVoxels - 1.
        /// </summary>
        public CFantomaSGI(Size3D szifan, byte idPreenchimento)
            : this(szifan)
        {
            for (int n = 0; n < NVoxels; n++)
                this[n] = idPreenchimento;
        }

        /// <summary>
        /// Converts the Point3D to a Size3D with CConverteWPF.ToSzi3D and fills it like the
        /// previous constructor.
        /// </summary>
        public CFantomaSGI(Point3D ptr3dfan, byte idPreenchimento)
            : this(CConverteWPF.ToSzi3D(ptr3dfan), idPreenchimento) { }

        /// <summary>
        /// Builds a copy of fanEntrada turned a quarter turn about one axis. The two counts across
        /// the rotation axis trade places, and each input voxel is copied to its turned position;
        /// Anti90 versus Horario90 only changes which destination index is mirrored. This
        /// constructor does not chain to a sized one, so it sets the counts itself.
        /// </summary>
        public CFantomaSGI(CFantomaSGI fanEntrada, EnumRotacoesOrtogonais enumRotacaoOrtononalFanEntrada)
        {
            // Turning about Z keeps the slice count and swaps rows with columns; about Y it swaps
            // slices with columns; about X it swaps slices with rows.
            if (enumRotacaoOrtononalFanEntrada == EnumRotacoesOrtogonais.ZAnti90 || enumRotacaoOrtononalFanEntrada == EnumRotacoesOrtogonais.ZHorario90)
            {
                this.Fatias = fanEntrada.Fatias;
                this.Linhas = fanEntrada.Colunas;
                this.Colunas = fanEntrada.Linhas;
            }
            else
            if (enumRotacaoOrtononalFanEntrada == EnumRotacoesOrtogonais.YAnti90 || enumRotacaoOrtononalFanEntrada == EnumRotacoesOrtogonais.YHorario90)
            {
                this.Fatias = fanEntrada.Colunas;
                this.Linhas = fanEntrada.Linhas;
                this.Colunas = fanEntrada.Fatias;
            }
            else
            if (enumRotacaoOrtononalFanEntrada == EnumRotacoesOrtogonais.XAnti90 || enumRotacaoOrtononalFanEntrada == EnumRotacoesOrtogonais.XHorario90)
            {
                this.Fatias = fanEntrada.Linhas;
                this.Linhas = fanEntrada.Fatias;
                this.Colunas = fanEntrada.Colunas;
            }

            // Size is rebuilt from the new counts in (columns, rows, slices) order, the order the
            // other constructors pass to Size3D.
            this.Size = new Size3D(this.Colunas, this.Linhas, this.Fatias);

            // Buf1D is allocated here only when the base constructor left none, since no sized
            // constructor ran.
            if (this.Buf1D == null)
                this.Buf1D = new byte[this.NVoxels];

            int n_zyx = 0;
            int n;
            // These maxima mirror one index: an index p maps to max - p, so 0 and max trade
            // places.
            int f_max = fanEntrada.Fatias - 1, l_max = fanEntrada.Linhas - 1, c_max = fanEntrada.Colunas - 1;
            for (int fp = 0; fp < fanEntrada.Fatias; fp++)
            {
                for (int lp = 0; lp < fanEntrada.Linhas; lp++)
                {
                    for (int cp = 0; cp < fanEntrada.Colunas; cp++)
                    {
                        // n is the flat source index; the branch below turns (fp, lp, cp) into the
                        // flat destination index in the rotated layout. Example for ZAnti90 with 2
                        // rows and 3 columns: input (0, 0, 2) goes to output (0, 2, 1), and the
                        // output has 3 rows and 2 columns.
                        n = fanEntrada.VoxelAtual(fp, lp, cp);

                        if (enumRotacaoOrtononalFanEntrada == EnumRotacoesOrtogonais.ZAnti90)
                            n_zyx = this.VoxelAtual(fp, cp, l_max - lp);
                        else
                            if (enumRotacaoOrtononalFanEntrada == EnumRotacoesOrtogonais.ZHorario90)
                            n_zyx = this.VoxelAtual(fp, c_max - cp, lp);
                        else
                            if (enumRotacaoOrtononalFanEntrada == EnumRotacoesOrtogonais.YAnti90)
                            n_zyx = this.VoxelAtual(c_max - cp, lp, fp);
                        else
                            if (enumRotacaoOrtononalFanEntrada == EnumRotacoesOrtogonais.YHorario90)
                            n_zyx = this.VoxelAtual(cp, lp, f_max - fp);
                        else
                            if (enumRotacaoOrtononalFanEntrada == EnumRotacoesOrtogonais.XAnti90)
                            n_zyx = this.VoxelAtual(l_max - lp, fp, cp);
                        else
                            if (enumRotacaoOrtononalFanEntrada == EnumRotacoesOrtogonais.XHorario90)
                            n_zyx = this.VoxelAtual(lp, f_max - fp, cp);


                        // Copying by flat index on both sides works because each VoxelAtual call
                        // uses its own volume's layout: input sizes for n, rotated sizes for
                        // n_zyx.
                        this[n_zyx] = fanEntrada[n];
                    }
                }
            }
        }

        /// <summary>
        /// Copies a double array indexed [row, column, slice]: dimension 0 gives the row count,
        /// dimension 1 the column count and dimension 2 the slice count. For values within 0 to 255
        /// the cast to byte drops the fractional part.
        /// </summary>
        public CFantomaSGI(double[,,] bufr)
            : this(new Size3D(bufr.GetLength(1), bufr.GetLength(0), bufr.GetLength(2)))
        {
            for (int f = 0; f < this.Fatias; f++)
            {
                for (int l = 0; l < this.Linhas; l++)
                {
                    for (int c = 0; c < this.Colunas; c++)
                    {
                        this[f, l, c] = (byte)bufr[l, c, f];
                    }
                }
            }
        }

        /// <summary>
        /// Stacks bitmaps as slices: the first bitmap fixes columns (width) and rows (height) and
        /// the list count fixes the slices, so each later bitmap must be at least that large. An
        /// empty list throws at index 0 while the size argument is being built.
        /// </summary>
        public CFantomaSGI(List<CBitmap> listaCBitmapEntrada)
            : this(new Size3D(listaCBitmapEntrada[0].Width, listaCBitmapEntrada[0].Height, listaCBitmapEntrada.Count))
        {
            for (int f = 0; f < this.Fatias; f++)
            {
                for (int l = 0; l < this.Linhas; l++)
                {
                    for (int c = 0; c < this.Colunas; c++)
                    {
                        // Bitmaps are indexed [column, row], the reverse of the volume's
                        // row-then-column order, and CConverteWF.ToByte turns each pixel into a
                        // voxel byte.
                        this[f, l, c] = CConverteWF.ToByte(listaCBitmapEntrada[f][c, l]);
                    }
                }
            }
        }

        /// <summary>
        /// Reads a headerless file into Buf1D, asking for exactly NVoxels bytes of the given size
        /// from the file's first byte. FileMode.Open makes a missing file throw
        /// FileNotFoundException. Nome becomes the path, so later writes that use Nome target this
        /// same file.
        /// </summary>
        public CFantomaSGI(string NomeArquivoDAT, Size3D szi3dfan)
            : this(szi3dfan)
        {
            BinaryReader br = new BinaryReader(new FileStream(NomeArquivoDAT, FileMode.Open));
            this.Nome = NomeArquivoDAT;

            // A file written by WriteRAW, or the .dat from WriteRAWSGI, fits this layout, since
            // those write Buf1D with no header.
            br.Read(this.Buf1D, 0, this.NVoxels);

            br.Close();
        }

        /// <summary>
        /// CONSTRUTOR COM PARÂMETROS QUE LÊ UM ARQUIVO SGI.
        /// </summary>
        /// <param name="strNomeArquivoEntradaSGI">NOME COMPLETO O ARQUIVO SGI QUE SERÁ LIDO</param>
        public CFantomaSGI(string strNomeArquivoEntradaSGI)
            : base(strNomeArquivoEntradaSGI)
        {
        }

        /// <summary>
        /// Loads the file only for its dimensions and buffer, then sets each voxel to idCriacao, so
        /// the result is a volume of the file's size uniformly filled with one id.
        /// </summary>
        public CFantomaSGI(string strNomeArquivoEntradaSGI, byte idCriacao)
            : base(strNomeArquivoEntradaSGI)
        {
            for (int n = 0; n < this.NVoxels; n++)
                if (this[n] != idCriacao)
                    this[n] = idCriacao;
        }

        /// <summary>
        /// Loads the file and returns through listIdsNaoNulos whatever ObtemListIdsOrdenados(false)
        /// yields for the loaded voxels.
        /// </summary>
        public CFantomaSGI(string strNomeArquivoEntradaSGI, out List<byte> listIdsNaoNulos)
            : base(strNomeArquivoEntradaSGI)
        {
            listIdsNaoNulos = ObtemListIdsOrdenados(false);
        }

        /// <summary>
        /// Converts the Point3D to a Size3D and reads the headerless file through the Size3D
        /// overload.
        /// </summary>
        public CFantomaSGI(string NomeArquivoDAT, Point3D ptr3dfan)
            : this(NomeArquivoDAT, CConverteWPF.ToSzi3D(ptr3dfan)) { }

        /// <summary>
        /// Reorders the axes. Element 0 picks which input dimension becomes the columns, element 1
        /// the rows and element 2 the slices. The copy below picks its source mapping from these
        /// names, so equal sizes do not change which transposition is performed. Example: input 2
        /// slices, 3 rows, 4 columns with {Linhas, Colunas, Fatias} gives 3 columns, 4 rows and 2
        /// slices, and the second branch reads the source at (k, j, i).
        /// </summary>
        public CFantomaSGI(CFantomaSGI fanEntrada, EnumNomesDimensoesFantoma[] vtEnumNomeDimensaoCLF)
        {
            int tCx;
            if (vtEnumNomeDimensaoCLF[0] == EnumNomesDimensoesFantoma.Fatias)
                tCx = fanEntrada.Fatias;
            else if (vtEnumNomeDimensaoCLF[0] == EnumNomesDimensoesFantoma.Linhas)
                tCx = fanEntrada.Linhas;
            else
                tCx = fanEntrada.Colunas;

            int tCy;
            if (vtEnumNomeDimensaoCLF[1] == EnumNomesDimensoesFantoma.Fatias)
                tCy = fanEntrada.Fatias;
            else if (vtEnumNomeDimensaoCLF[1] == EnumNomesDimensoesFantoma.Linhas)
                tCy = fanEntrada.Linhas;
            else
                tCy = fanEntrada.Colunas;

            int tCz;
            if (vtEnumNomeDimensaoCLF[2] == EnumNomesDimensoesFantoma.Fatias)
                tCz = fanEntrada.Fatias;
            else if (vtEnumNomeDimensaoCLF[2] == EnumNomesDimensoesFantoma.Linhas)
                tCz = fanEntrada.Linhas;
            else
                tCz = fanEntrada.Colunas;


            // The counts are set directly because this constructor does not chain to a sized one;
            // Size and Buf1D are then derived from them.
            this.Colunas = tCx;
            this.Linhas = tCy;
            this.Fatias = tCz;

            this.Size = new Size3D(this.Colunas, this.Linhas, this.Fatias);

            if (this.Buf1D == null)
                this.Buf1D = new byte[this.NVoxels];

            int nVoxAtual, nVoxDest = 0;
            for (int k = 0; k < this.Fatias; k++)
            {
                for (int i = 0; i < this.Linhas; i++)
                {
                    for (int j = 0; j < this.Colunas; j++)
                    {
                        // nVoxAtual is the flat index in the output; nVoxDest ends up holding the
                        // flat index of the source voxel in fanEntrada.
                        nVoxAtual = this.VoxelAtual(k, i, j);
                        // Each branch matches one permutation of the three names and reads the
                        // source with the output's (k, i, j) reordered; the identity order reuses
                        // the output index because both layouts then have the same sizes. Example:
                        // element 0 Fatias, 1 Linhas, 2 Colunas makes output columns run along
                        // input slices, so output (k, i, j) reads input slice j, row i, column k.
                        if (vtEnumNomeDimensaoCLF[2] == EnumNomesDimensoesFantoma.Fatias && vtEnumNomeDimensaoCLF[1] == EnumNomesDimensoesFantoma.Linhas && vtEnumNomeDimensaoCLF[0] == EnumNomesDimensoesFantoma.Colunas)
                            nVoxDest = nVoxAtual;
                        else if (vtEnumNomeDimensaoCLF[2] == EnumNomesDimensoesFantoma.Fatias && vtEnumNomeDimensaoCLF[1] == EnumNomesDimensoesFantoma.Colunas && vtEnumNomeDimensaoCLF[0] == EnumNomesDimensoesFantoma.Linhas)
                            nVoxDest = fanEntrada.VoxelAtual(k, j, i);
                        else if (vtEnumNomeDimensaoCLF[2] == EnumNomesDimensoesFantoma.Fatias && vtEnumNomeDimensaoCLF[1] == EnumNomesDimensoesFantoma.Linhas && vtEnumNomeDimensaoCLF[0] == EnumNomesDimensoesFantoma.Colunas)
                            nVoxDest = fanEntrada.VoxelAtual(k, i, j);

                        else if (vtEnumNomeDimensaoCLF[2] == EnumNomesDimensoesFantoma.Colunas && vtEnumNomeDimensaoCLF[1] == EnumNomesDimensoesFantoma.Linhas && vtEnumNomeDimensaoCLF[0] == EnumNomesDimensoesFantoma.Fatias)
                            nVoxDest = fanEntrada.VoxelAtual(j, i, k);
                        else if (vtEnumNomeDimensaoCLF[2] == EnumNomesDimensoesFantoma.Colunas && vtEnumNomeDimensaoCLF[1] == EnumNomesDimensoesFantoma.Fatias && vtEnumNomeDimensaoCLF[0] == EnumNomesDimensoesFantoma.Linhas)
                            nVoxDest = fanEntrada.VoxelAtual(i, j, k);

                        else if (vtEnumNomeDimensaoCLF[2] == EnumNomesDimensoesFantoma.Linhas && vtEnumNomeDimensaoCLF[1] == EnumNomesDimensoesFantoma.Fatias && vtEnumNomeDimensaoCLF[0] == EnumNomesDimensoesFantoma.Colunas)
                            nVoxDest = fanEntrada.VoxelAtual(i, k, j);
                        else if (vtEnumNomeDimensaoCLF[2] == EnumNomesDimensoesFantoma.Linhas && vtEnumNomeDimensaoCLF[1] == EnumNomesDimensoesFantoma.Colunas && vtEnumNomeDimensaoCLF[0] == EnumNomesDimensoesFantoma.Fatias)
                            nVoxDest = fanEntrada.VoxelAtual(j, k, i);

                        // Copies the source voxel chosen above into the output position.
                        this[nVoxAtual] = fanEntrada[nVoxDest];
                    }
                }
            }
        }

        /// <summary>
        /// Decodes run-length SID text into the volume. The header line gives f_SID and l_SID,
        /// which bound the slice counter l. After it, a line with one token starts the next slice
        /// and sets the row, a line with two tokens skips a row, and a line with an odd count of
        /// three or more tokens writes runs of ids along one row.
        /// </summary>
        public CFantomaSGI(CFantomaSID fanSIDEntrada)
            : this(fanSIDEntrada.Size)
        {
            int l, c, nReps;
            byte idPixel;
            int i = 0;
            // Fields 1 and 2 are read, so the header must split into at least three parts on
            // cDoisPontos.
            string[] vtStrValoresFatiaLinhaColunas = fanSIDEntrada[i].Split(CStringMistas.cDoisPontos);
            int f_SID = CConverteMistas.ToInt(vtStrValoresFatiaLinhaColunas[1]);
            int l_SID = CConverteMistas.ToInt(vtStrValoresFatiaLinhaColunas[2]);
            i++;

            // l starts one below f_SID because a one-token line increments it before any voxel is
            // written, so the first decoded slice is f_SID.
            l = f_SID - 1;
            c = 0;
            // vtStrValores always holds the tokens of line i, ready for the token-count tests
            // below.
            string[] vtStrValores = fanSIDEntrada[i].Split(CStringMistas.cEspacoBranco);
            while (i < fanSIDEntrada.Count && CStringMistas.EStringNaoNulaENaoVazia(fanSIDEntrada[i]))
            {
                while (l <= l_SID)
                {
                    // One token: move to the next slice and take the token as the row index to
                    // start from.
                    if (vtStrValores.Length == 1)
                    {
                        l++;
                        c = CConverteMistas.ToInt(vtStrValores[0]);
                        i++;
                        vtStrValores = fanSIDEntrada[i].Split(CStringMistas.cEspacoBranco);
                    }
                    else if (vtStrValores.Length == 2)
                    {
                        // Two tokens: the row is skipped without writing any voxel and the next
                        // line is read.
                        c++;
                        i++;
                        vtStrValores = fanSIDEntrada[i].Split(CStringMistas.cEspacoBranco);
                    }
                    else
                    {
                        // Run lines need an odd token count: a start column followed by (length,
                        // id) pairs.
                        if (vtStrValores.Length % 2 == 0)
                            throw new Exception("Não pode haver linhas no SID com nº de colunas pares!");
                        // cTemp starts at the given column and keeps advancing across all pairs,
                        // so runs are laid end to end. Example: "5 3 7 2 9" writes id 7 to columns
                        // 5, 6 and 7 and id 9 to columns 8 and 9.
                        int cTemp = CConverteMistas.ToInt(vtStrValores[0]);
                        for (int repsloop = (vtStrValores.Length - 1) / 2, j = 0; j < repsloop; j++)
                        {
                            // nReps is the column just past this run: current column plus run
                            // length.
                            nReps = cTemp + CConverteMistas.ToInt(vtStrValores[2 * j + 1]);
                            idPixel = CConverteMistas.ToByte(vtStrValores[2 * j + 2]);
                            
                            for (; cTemp < nReps; cTemp++)
                                this[l, c, cTemp] = idPixel;
                        }
                        i++;
                        c++;
                        // When the last line has been consumed, l is set to l_SID and the inner
                        // loop is left; the outer test i < Count then ends the decoding.
                        if (i == fanSIDEntrada.Count)
                        {
                            l = l_SID;
                            break;
                        }
                        vtStrValores = fanSIDEntrada[i].Split(CStringMistas.cEspacoBranco);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the bitmap's width and height as columns and rows and adds it through Adiciona as
        /// each of the nFatias slices.
        /// </summary>
        public CFantomaSGI(CBitmap cbmpFatiaDePreenchimento, int nFatias)
            : this(new Size3D(cbmpFatiaDePreenchimento.Width, cbmpFatiaDePreenchimento.Height, nFatias))
        {
            for (int n = 0; n < this.Fatias; n++)
                this.Adiciona(n, cbmpFatiaDePreenchimento);
        }


        /// <summary>
        /// CONSTRUTOR PARA ADICIONAR BORDA. RECEBE O SGI DE ENTRADA E OS PARÂMETROS DE ADIÇÃO DE BORDAS
        /// </summary>
        public CFantomaSGI(
            CFantomaSGI fanEntrada,
            int ci, int cf, int li, int lf, int fi, int ff)
            : this(new Size3D(fanEntrada.Colunas + ci + cf, fanEntrada.Linhas + li + lf, fanEntrada.Fatias + fi + ff))
        {
            // fan is what ReamostragemXYZ returns for the enlarged size; it supplies each voxel in
            // the added border, while the region inside the border is copied unchanged from
            // fanEntrada.
            CFantomaSGI fan = fanEntrada.ReamostragemXYZ(CPoint3DCollection.ToPoint3D(Size));
            for (int fp = 0; fp < this.Fatias; fp++)
            {
                for (int lp = 0; lp < this.Linhas; lp++)
                {
                    for (int cp = 0; cp < this.Colunas; cp++)
                    {
                        // A voxel is inside when each index lies from its start margin up to start
                        // margin plus input count; it then reads the input shifted back by the
                        // start margins. Example: 10 input columns with ci = 2 and cf = 3 give 15
                        // columns; output columns 2 to 11 take input columns 0 to 9, and columns
                        // 0, 1 and 12 to 14 come from fan.
                        if (fp >= fi && fp < fanEntrada.Fatias + fi && lp >= li && lp < fanEntrada.Linhas + li && cp >= ci && cp < fanEntrada.Colunas + ci)
                            this[fp, lp, cp] = fanEntrada[fp - fi, lp - li, cp - ci];
                        else
                            this[fp, lp, cp] = fan[fp, lp, cp];
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only voxels equal to idTransferido: those are written with that id and the rest
        /// are left as base(fanEntrada.Size) created them. This constructor chains straight to the
        /// base rather than to a sized constructor of this class.
        /// </summary>
        public CFantomaSGI(byte idTransferido, CFantomaSGI fanEntrada)
            : base(fanEntrada.Size)
        {
            for (int n = 0; n < this.NVoxels; n++)
                if (idTransferido == fanEntrada[n])
                    this[n] = idTransferido;
        }
        /// <summary>
        /// Voxels whose value appears in listaByteIdsTransferidos become idSaida; the others are
        /// left as the base constructor set them. The scan stops at the first match, so duplicates
        /// in the list change nothing, and an empty list writes no voxel.
        /// </summary>
        public CFantomaSGI(List<byte> listaByteIdsTransferidos, byte idSaida, CFantomaSGI fanEntrada)
            : base(fanEntrada.Size)
        {
            for (int n = 0; n < this.NVoxels; n++)
            {
                for (int i = 0; i < listaByteIdsTransferidos.Count; i++)
                    if (listaByteIdsTransferidos[i] == fanEntrada[n])
                    {
                        this[n] = idSaida;
                        break;
                    }
            }
        }

        #endregion CONSTRUTORES

        /// <summary>
        /// Flat voxel storage: the indexers map (slice, row, column) into it through VoxelAtual,
        /// and WriteSGI, WriteRAW and WriteRAWSGI write it as it stands.
        /// </summary>
        public byte[] Buf1D { get; set; }

        /// <summary>
        /// Only drops the buffer reference; an indexer or write call afterwards throws
        /// NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            Buf1D = null;
        }

        /// <summary>
        /// Flat access: the getter rejects n outside 0 to NVoxels - 1 with
        /// ArgumentOutOfRangeException, while the setter has no check of its own and relies on the
        /// array's bounds.
        /// </summary>
        public byte this[int n]
        {
            get
            {
                if (n < 0 || n >= this.NVoxels)
                    throw new ArgumentOutOfRangeException("n", n, "n está fora do intervalo!");
                else
                    return Buf1D[n];
            }
            set
            {
                Buf1D[n] = value;
            }
        }

        /// <summary>
        /// Three-index access in (slice, row, column) order; the range check applies to the flat
        /// index VoxelAtual returns, and the setter writes without it.
        /// </summary>
        public byte this[int k, int i, int j]
        {
            get
            {
                int n = this.VoxelAtual(k, i, j);
                if (n < 0 || n >= this.NVoxels)
                    throw new ArgumentOutOfRangeException("n", n, "n está fora do intervalo!");
                else
                    return Buf1D[n];
            }
            set
            {
                int n = this.VoxelAtual(k, i, j);
                Buf1D[n] = value;
            }
        }
        /// <summary>
        /// Same as the integer indexer after each coordinate is cast to int, which truncates toward
        /// zero: (2.9, 0.5, 7.99) addresses voxel (2, 0, 7).
        /// </summary>
        public byte this[double k, double i, double j]
        {
            get
            {
                int n = this.VoxelAtual((int)k, (int)i, (int)j);
                if (n < 0 || n >= this.NVoxels)
                    throw new ArgumentOutOfRangeException("n", n, "n está fora do intervalo!");
                else
                    return Buf1D[n];
            }
            set
            {
                int n = this.VoxelAtual((int)k, (int)i, (int)j);
                Buf1D[n] = value;
            }
        }

        /// <summary>
        /// Requires equal dimensions and hands the work to OperacaoLogica with AND, fansgiMascara
        /// being the second operand.
        /// </summary>
        public static CFantomaSGI operator &(CFantomaSGI fansgiReceptor, CFantomaSGI fansgiMascara)
        {
            if (!fansgiReceptor.TemMesmasDimensoes(fansgiMascara))
                throw new ArgumentException("Os fantomas devem ter dimensões iguais!!!");

            return fansgiReceptor.OperacaoLogica(EnumOperacoesLogicas.AND, fansgiMascara);
        }

        /// <summary>
        /// Adds two volumes and rescales the sums: sums are held in double so the 0 to 510 range is
        /// not cut to a byte, then the smallest sum is paired with 0 and the largest with 255 for
        /// CMatematica.InterpolacaoLinear. When all sums are equal, including two all-zero volumes,
        /// it throws instead of returning a volume.
        /// </summary>
        public static CFantomaSGI operator +(CFantomaSGI fane, CFantomaSGI fand)
        {
            if (!fane.TemMesmasDimensoes(fand))
                throw new ArgumentException("Os fantomas devem ter dimensões iguais!!!");

            CFantomaSGI ansgi = new CFantomaSGI(fane.Size);
            double[] bufAcum = new double[ansgi.NVoxels];
            for (int n = 0; n < bufAcum.Length; n++)
                bufAcum[n] = (double)fane[n] + (double)fand[n];

            // ptMinMax.X and ptMinMax.Y are used as the low and high sums.
            Point ptMinMax = CEstatistica.Ptr2dMinMax(bufAcum);

            if (ptMinMax.X != ptMinMax.Y)
            {
                Point ptEntrada = new Point(ptMinMax.X, (double)0);
                Point ptSaida = new Point(ptMinMax.Y, (double)255);

                for (int n = 0; n < ansgi.NVoxels; n++)
                    ansgi[n] = (byte)CMatematica.InterpolacaoLinear(bufAcum[n], ptEntrada, ptSaida);
            }
            else
                throw new Exception("Os fantomas estão vazios!!!");

            return ansgi;
        }

        /// <summary>
        /// Saturating subtraction: each difference is clamped to 0 and 255 instead of wrapping.
        /// Example: 50 - 80 gives 0 rather than the 226 a byte wrap would give.
        /// </summary>
        public static CFantomaSGI operator -(CFantomaSGI fanMinuendo, CFantomaSGI fanSubtraendo)
        {
            if (!fanMinuendo.TemMesmasDimensoes(fanSubtraendo))
                throw new ArgumentException("Os fantomas devem ter dimensões iguais!!!");

            CFantomaSGI ansgi = new CFantomaSGI(fanMinuendo.Size);
            double newCor;
            byte newCorSaturada;
            for (int n = 0; n < ansgi.NVoxels; n++)
            {
                newCor = (double)fanMinuendo[n] - (double)fanSubtraendo[n];
                if (newCor <= 0)
                    newCorSaturada = 0;
                else if (newCor >= 255)
                    newCorSaturada = 255;
                else
                    newCorSaturada = (byte)newCor;

                ansgi[n] = newCorSaturada;
            }

            return ansgi;
        }

        /// <summary>
        /// Multiplies voxel pairs and rescales the products in two passes: the first finds the
        /// smallest and largest product, the second recomputes each product and maps it between
        /// (min, 0) and (max, 255). A product of two bytes is at most 65025, which a float holds
        /// exactly. Equal min and max throws.
        /// </summary>
        public static CFantomaSGI operator *(CFantomaSGI fane, CFantomaSGI fand)
        {
            if (!fane.TemMesmasDimensoes(fand))
                throw new ArgumentException("Os fantomas devem ter dimensões iguais!!!");

            CFantomaSGI ansgi = new CFantomaSGI(fane.Size);
            // The start holds the largest float as minimum and the most negative float as maximum,
            // so the first product replaces both.
            Point ptMinMax = new Point(float.MaxValue, float.MinValue);
            float newCor;
            for (int n = 0; n < ansgi.NVoxels; n++)
            {
                newCor = fane[n] * fand[n];
                ptMinMax = new Point(Math.Min(newCor, ptMinMax.X), Math.Max(newCor, ptMinMax.Y));
            }

            if (ptMinMax.X != ptMinMax.Y)
            {
                Point ptEntrada = new Point(ptMinMax.X, (double)0);
                Point ptSaida = new Point(ptMinMax.Y, (double)255);

                for (int n = 0; n < ansgi.NVoxels; n++)
                {
                    newCor = fane[n] * fand[n];
                    ansgi[n] = (byte)CMatematica.InterpolacaoLinear(newCor, ptEntrada, ptSaida);
                }
            }
            else
                throw new Exception("Os fantomas estão vazios!!!");

            return ansgi;
        }

        /// <summary>
        /// Builds but does not show an open dialog for .sgi files; indiceFiltro goes to the
        /// WinForms FilterIndex, which counts filters from 1, so 2 picks the second filter entry.
        /// </summary>
        public static OpenFileDialog CriaOpenFileDialogSGI(string strTituloDlg, int indiceFiltro, bool bSelecaoMultiplosArquivos)
        {
            OpenFileDialog fdlgLerSGI = new OpenFileDialog()
            {
                Title = strTituloDlg,
                DefaultExt = CStringWF.StrExtensaoComPontoFormatoRENVOTRA(EnumImageFormatRENVOTRA.sgi),
                Filter = "Arquivos SGI (*.sgi) | *.sgi | Todos os Arquivos (*.*) | *.sgi",
                FilterIndex = indiceFiltro,
                Multiselect = bSelecaoMultiplosArquivos
            };
            return fdlgLerSGI;
        }

        public static OpenFileDialog CriaOpenFileDialogSGI()
        {
            // Empty title, second filter entry, single selection.
            return CriaOpenFileDialogSGI(String.Empty, 2, false);
        }

        public static OpenFileDialog CriaOpenFileDialogSGI(string strTituloDlg)
        {
            // A null or empty title is replaced by the default open title.
            return CriaOpenFileDialogSGI(String.IsNullOrEmpty(strTituloDlg) ? "Abrir uma Pilha SGI de Imagens..." : strTituloDlg, 2, false);
        }

        public static OpenFileDialog CriaOpenFileDialogSGI(string strTituloDlg, bool bSelecaoMultiplosArquivos)
        {
            return CriaOpenFileDialogSGI(String.IsNullOrEmpty(strTituloDlg) ? "Abrir uma Pilha SGI de Imagens..." : strTituloDlg, 2, bSelecaoMultiplosArquivos);
        }

        /// <summary>
        /// Only an exact empty string selects the default save title; the title is tested with
        /// Equals, so it must not be null.
        /// </summary>
        public static SaveFileDialog CriaSaveFileDialogSGI(string strTituloDlg, int indiceFiltro)
        {
            SaveFileDialog fdlgLerSGI = new SaveFileDialog()
            {
                Title = strTituloDlg.Equals(String.Empty) ? "Salvar uma Pilha SGI de Imagens Como..." : strTituloDlg,
                DefaultExt = CStringWF.StrExtensaoComPontoFormatoRENVOTRA(EnumImageFormatRENVOTRA.sgi),
                Filter = "Arquivos SGI (*.sgi) | *.sgi | Todos os Arquivos (*.*) | *.sgi",
                FilterIndex = indiceFiltro
            };
            return fdlgLerSGI;
        }

        public static SaveFileDialog CriaSaveFileDialogSGI()
        {
            return CriaSaveFileDialogSGI(String.Empty, 2);
        }

        public static SaveFileDialog CriaSaveFileDialogSGI(string strTituloDlg)
        {
            return CriaSaveFileDialogSGI(strTituloDlg, 2);
        }

        /// <summary>
        /// Shows the open dialog and returns the chosen path, or an empty string when the user does
        /// not confirm with OK.
        /// </summary>
        public static string ObtemNomeCompletoArquivoSGI_Open()
        {
            String strNomeCompletoArquivoSGI_Open = string.Empty;
            OpenFileDialog ofDlg = CriaOpenFileDialogSGI();

            if (ofDlg.ShowDialog() == DialogResult.OK)
            {
                strNomeCompletoArquivoSGI_Open = ofDlg.FileName;

                // The dialog is released through CForm.LiberaEAnula only after a confirmed choice.
                CForm.LiberaEAnula(ofDlg);
            }
            return strNomeCompletoArquivoSGI_Open;
        }

        public static string ObtemNomeCompletoArquivoSGI_Open(string strTituloOpen)
        {
            String strNomeCompletoArquivoSGI_Open = string.Empty;
            OpenFileDialog ofDlg = CriaOpenFileDialogSGI(strTituloOpen);

            if (ofDlg.ShowDialog() == DialogResult.OK)
            {
                strNomeCompletoArquivoSGI_Open = ofDlg.FileName;

                CForm.LiberaEAnula(ofDlg);
            }
            return strNomeCompletoArquivoSGI_Open;
        }

        /// <summary>
        /// Also returns the chosen file name without folder or extension; both results stay empty
        /// when the dialog is not confirmed.
        /// </summary>
        public static string ObtemNomeCompletoArquivoSGI_Open(out string strNomeBaseArquivoSGISemExtensao)
        {
            strNomeBaseArquivoSGISemExtensao = String.Empty;
            String strNomeCompletoArquivoSGI_Open = string.Empty;
            OpenFileDialog ofDlg = CriaOpenFileDialogSGI();

            if (ofDlg.ShowDialog() == DialogResult.OK)
            {
                strNomeCompletoArquivoSGI_Open = ofDlg.FileName;
                strNomeBaseArquivoSGISemExtensao = Path.GetFileNameWithoutExtension(ofDlg.SafeFileName);

                CForm.LiberaEAnula(ofDlg);
            }
            return strNomeCompletoArquivoSGI_Open;
        }

        public static string ObtemNomeCompletoArquivoSGI_Open(string strTituloOpen, out string strNomeBaseArquivoSGISemExtensao)
        {
            strNomeBaseArquivoSGISemExtensao = String.Empty;
            String strNomeCompletoArquivoSGI_Open = string.Empty;
            OpenFileDialog ofDlg = CriaOpenFileDialogSGI(strTituloOpen);

            if (ofDlg.ShowDialog() == DialogResult.OK)
            {
                strNomeCompletoArquivoSGI_Open = ofDlg.FileName;
                strNomeBaseArquivoSGISemExtensao = Path.GetFileNameWithoutExtension(ofDlg.SafeFileName);

                CForm.LiberaEAnula(ofDlg);
            }
            return strNomeCompletoArquivoSGI_Open;
        }

        /// <summary>
        /// Allows multiple selection and returns each chosen path, or null when the dialog is not
        /// confirmed.
        /// </summary>
        public static string[] ObtemNomesCompletosArquivosSGI_Open(string strTituloOpen)
        {
            string[] strsNomesCompletosArquivosSGI_Open = null;
            OpenFileDialog ofDlg = CriaOpenFileDialogSGI(strTituloOpen, true);

            if (ofDlg.ShowDialog() == DialogResult.OK)
            {
                strsNomesCompletosArquivosSGI_Open = ofDlg.FileNames;

                CForm.LiberaEAnula(ofDlg);
            }
            return strsNomesCompletosArquivosSGI_Open;
        }

        /// <summary>
        /// Uses the dialog only to pick a folder and an extension: the files in the folder of the
        /// first chosen file that match the filter built from its extension are returned, sorted
        /// with the default string comparison, or null when not confirmed.
        /// </summary>
        public static string[] ObtemNomesCompletosTodosArquivosSGI_Open(string strTituloOpen)
        {
            string[] strsNomesCompletosArquivosSGI_Open = null;
            OpenFileDialog ofDlg = CriaOpenFileDialogSGI(strTituloOpen, true);

            if (ofDlg.ShowDialog() == DialogResult.OK)
            {
                string strNomePasta = Path.GetDirectoryName(ofDlg.FileName);
                String strFiltro = CStringMistas.StrExtensaoComAsteriscoEPonto(ofDlg.FileName);
                strsNomesCompletosArquivosSGI_Open = Directory.GetFiles(strNomePasta, strFiltro);

                Array.Sort(strsNomesCompletosArquivosSGI_Open);

                CForm.LiberaEAnula(ofDlg);
            }
            return strsNomesCompletosArquivosSGI_Open;
        }

        /// <summary>
        /// Opens one dialog per title, in order, so the two output arrays line up index by index; a
        /// cancelled dialog leaves an empty string at its position.
        /// </summary>
        public static string[] ObtemNomesCompletosArquivosSGI_Open(string[] strsTitulosOpen, out string[] strsNomesBaseArquivosSGISemExtensao)
        {
            strsNomesBaseArquivosSGISemExtensao = new string[strsTitulosOpen.Length];
            string[] strsNomesCompletosArquivosSGI_Open = new string[strsTitulosOpen.Length];
            for (int i = 0; i < strsTitulosOpen.Length; i++)
                strsNomesCompletosArquivosSGI_Open[i] = ObtemNomeCompletoArquivoSGI_Open(strsTitulosOpen[i], out strsNomesBaseArquivosSGISemExtensao[i]);
            return strsNomesCompletosArquivosSGI_Open;
        }

        /// <summary>
        /// Packs the base file name and the folder path ending in the directory separator into a
        /// ChartAxisTitles; a cancelled dialog returns an empty path and the default
        /// ChartAxisTitles.
        /// </summary>
        public static string ObtemNomeCompletoArquivoSGI_Open(string strTituloOpen, out ChartAxisTitles szs2dNomeBaseArquivoSGISemExtensaoNomeCompletoPastaComBarra)
        {
            String strNomeCompletoArquivoSGI_Open = string.Empty;
            szs2dNomeBaseArquivoSGISemExtensaoNomeCompletoPastaComBarra = new ChartAxisTitles();
            OpenFileDialog ofDlg = CriaOpenFileDialogSGI(strTituloOpen);

            if (ofDlg.ShowDialog() == DialogResult.OK)
            {
                strNomeCompletoArquivoSGI_Open = ofDlg.FileName;
                string strNomeBaseArquivoSGISemExtensao = Path.GetFileNameWithoutExtension(ofDlg.SafeFileName);
                string strNomeCompletoPastaComBarra = Path.GetDirectoryName(strNomeCompletoArquivoSGI_Open) +
                    Path.DirectorySeparatorChar;
                szs2dNomeBaseArquivoSGISemExtensaoNomeCompletoPastaComBarra = new ChartAxisTitles(strNomeBaseArquivoSGISemExtensao,
                    strNomeCompletoPastaComBarra);

                CForm.LiberaEAnula(ofDlg);
            }
            return strNomeCompletoArquivoSGI_Open;
        }

        /// <summary>
        /// Shows the save dialog with the default title and returns the chosen path, or an empty
        /// string when not confirmed.
        /// </summary>
        public static string ObtemNomeCompletoArquivoSGI_Save()
        {
            String strNomeCompletoArquivoSGI_Save = string.Empty;
            SaveFileDialog sfDlg = CriaSaveFileDialogSGI();

            if (sfDlg.ShowDialog() == DialogResult.OK)
            {
                strNomeCompletoArquivoSGI_Save = sfDlg.FileName;

                CForm.LiberaEAnula(sfDlg);
            }
            return strNomeCompletoArquivoSGI_Save;
        }

        public static string ObtemNomeCompletoArquivoSGI_Save(string strTituloSave)
        {
            String strNomeCompletoArquivoSGI_Save = string.Empty;
            SaveFileDialog sfDlg = CriaSaveFileDialogSGI(strTituloSave);

            if (sfDlg.ShowDialog() == DialogResult.OK)
            {
                strNomeCompletoArquivoSGI_Save = sfDlg.FileName;

                CForm.LiberaEAnula(sfDlg);
            }
            return strNomeCompletoArquivoSGI_Save;
        }

        /// <summary>
        /// Shows an open dialog and loads the chosen file; a cancelled dialog hands the constructor
        /// an empty path.
        /// </summary>
        public static CFantomaSGI AbreECriaSGI(string strDlgLeg)
        {
            return new CFantomaSGI(ObtemNomeCompletoArquivoSGI_Open(strDlgLeg));
        }

        public static CFantomaSGI AbreECriaSGI(string strDlgLeg, out string strNomeBaseArquivoSemExtensao)
        {
            return new CFantomaSGI(ObtemNomeCompletoArquivoSGI_Open(strDlgLeg, out strNomeBaseArquivoSemExtensao));
        }

        public static CFantomaSGI AbreECriaSGI(string strDlgLeg, out ChartAxisTitles szs2dNomeBaseArquivoSemExtensaoNomeCompletoPasta)
        {
            return new CFantomaSGI(ObtemNomeCompletoArquivoSGI_Open(strDlgLeg, out szs2dNomeBaseArquivoSemExtensaoNomeCompletoPasta));
        }

        /// <summary>
        /// Picks one file per title and passes the resulting paths to CriaList_CFantomaSGI.
        /// </summary>
        public static List<CFantomaSGI> AbreECriaSGIs(string[] strsDlgsLegs, out string[] strsNomesBaseArquivosSemExtensao)
        {
            return CriaList_CFantomaSGI(ObtemNomesCompletosArquivosSGI_Open(strsDlgsLegs,
                out strsNomesBaseArquivosSemExtensao));
        }

        /// <summary>
        /// ESCREVE UM ARQUIVO CHAMADO NOMEARQUIVO MONTADO A PARTIR DO NOME COMPLETO DO 
        /// ARQUIVO SGI (VARIÁVEL DE CLASSE), INSERIDO O SEGUINTE CONTEÚDO, BYTE-ORIENTED: Colunas, Linhas, Fatias e Buf1D.
        /// </summary>
        /// <returns>NÃO RETORNA VALOR (VOID).</returns>
        public void WriteSGI()
        {
            // BinaryWriter writes each count as a 4-byte little-endian int, so the header is 12
            // bytes, followed by Buf1D. Example: a 256 x 256 x 100 volume whose Buf1D holds
            // 6,553,600 bytes gives a file of 6,553,612 bytes.
            BinaryWriter bw = CListString.CriaEscritorArquivoBinario(this.Nome);

            bw.Write(this.Colunas);
            bw.Write(this.Linhas);
            bw.Write(this.Fatias);
            bw.Write(this.Buf1D);

            bw.Flush(); bw.Close();
        }

        public void WriteRAWSGI()
        {
            // The base name drops the last four characters of Nome, so Nome should end in a dot
            // and a three-letter extension; a shorter Nome makes Substring throw.
            string strNomeBase = this.Nome.Substring(0, this.Nome.Length - 4);

            // The .dat holds Buf1D alone and can be read back by the path-and-size constructor;
            // the second file repeats the WriteSGI layout under the extension
            // StrExtensaoComPontoFormatoRENVOTRA gives for sgi.
            BinaryWriter bw = CListString.CriaEscritorArquivoBinario(strNomeBase + ".dat");
            bw.Write(this.Buf1D);
            bw.Flush();
            bw.Close();

            BinaryWriter bw2 = CListString.CriaEscritorArquivoBinario(
                strNomeBase + CStringWF.StrExtensaoComPontoFormatoRENVOTRA(EnumImageFormatRENVOTRA.sgi));
            bw2.Write(this.Colunas);
            bw2.Write(this.Linhas);
            bw2.Write(this.Fatias);
            bw2.Write(this.Buf1D);
            bw2.Flush();
            bw2.Close();
        }

        /// <summary>
        /// Writes only Buf1D, without the size header, to Nome; reading it back needs the size from
        /// elsewhere, as the path-and-size constructor takes it.
        /// </summary>
        public void WriteRAW()
        {
            BinaryWriter bw = CListString.CriaEscritorArquivoBinario(this.Nome);
            bw.Write(this.Buf1D);
            bw.Flush();
            bw.Close();
        }

        /// <summary>
        /// Counts voxels equal to nct; a value outside 0 to 255 matches no byte and gives 0.
        /// </summary>
        public int ContaCT(int nct)
        {
            int ct = 0;
            for (int n = 0; n < NVoxels; n++)
            {
                if (nct == this[n])
                    ct++;
            }
            return ct;
        }

        /// <summary>
        /// CONTA AS OCORRÊNCIAS DE CADA COR QUE APARECE NO SGI ARQUIVO DE ENTRADA.
        /// </summary>
        /// <returns>UMA COLEÇÃO DE PONTOS CONTENDO CADA COR E A SUA CONTAGEM.</returns>
        public CPointCollection ContaCT()
        {
            int i;
            double[] cv = new double[256];
            for (i = 0; i < cv.Length; i++) cv[i] = 0;
            // Each voxel is compared with bin indices until its value is found, so each voxel
            // lands in the bin equal to its value; the points come out in id order 0 to 255,
            // including ids with zero count.
            for (int n = 0; n < NVoxels; n++)
            {
                for (i = 0; i < cv.Length; i++)
                    if (this[n] == i)
                    {
                        cv[i]++;
                        break;
                    }
            }
            CPointCollection ptrContCorNormalizOrig =
                new CPointCollection();
            for (i = 0; i < cv.Length; i++) ptrContCorNormalizOrig.Add(
                new System.Windows.Point(i, cv[i]));

            return ptrContCorNormalizOrig;
        }

        /// <summary>
        /// Builds the cumulative distribution from ContaCT: point j has id j and the fraction of
        /// voxels whose value is at most j. Example: counts 50, 30 and 20 for ids 0, 1 and 2 in 100
        /// voxels give 0.5, 0.8 and 1.0. The sum restarts from 0 for each j, so the work grows with
        /// the square of the 256 bins.
        /// </summary>
        public CPointCollection ContaAcumCT()
        {
            CPointCollection ptrAcum = new CPointCollection();
            CPointCollection ptrCT = ContaCT();

            int qty = NVoxels;
            double Xi, percent;
            for (int j = 0; j < ptrCT.Count; j++)
            {
                Xi = ptrCT[j].X;
                percent = 0;
                for (int k = 0; k <= j; k++)
                {
                    percent += ptrCT[k].Y / qty;
                }
                ptrAcum.Add(new Point(Xi, percent));
            }
            return ptrAcum;
        }

        /// <summary>
        /// SALVA EM UM ARQUIVO TEXTO O ID, A CONTAGEM E A FREQUÊNCIA DE CADA COR QUE APARECE NO SGI.
        /// </summary>
        public void SalvaTextoIdContagemFrequencia(bool bImprimirContagemNula)
        {
            // pt holds the points from ContaVoxels(false), with X written as the id and Y as its
            // count.
            System.Drawing.Point[] pt = ContaVoxels(false);
            string strPureFileName = Path.GetFileNameWithoutExtension(this.Nome);
            // The text file goes beside Nome as Ids_ plus the base name plus .txt, joined with a
            // backslash.
            string strFileCTName = Path.GetDirectoryName(this.Nome) + @"\" +
                 "Ids_" + strPureFileName + ".txt";

            StreamWriter swCT = CListString.CriaEscritorArquivoTexto(strFileCTName);
            int colourMaxResult = (int)CPointCollection.ToCPointCollection(pt).Maximo(false);
            string strMaxColourFormatDN = CStringMistas.StrDnMax(colourMaxResult);
            // freqTotal, from CMatematica.Soma over the collection, divides each count to give its
            // frequency.
            double freqTotal = CPointCollection.ToCPointCollection(pt).ToDouble(false, CMatematica.Soma);
            string strIdContFreq;
            for (int i = 0; i < pt.Length; i++)
            {
                // Each line is the id in three digits, the count in the format StrDnMax gives for
                // the largest value, and the frequency in exponent notation. Example: id 7 with
                // 1234 of 10000 voxels is written as 007, the formatted count, then 1.23E-001.
                strIdContFreq = String.Format("{0} {1} {2}", pt[i].X.ToString("D3"),
                    pt[i].Y.ToString(strMaxColourFormatDN),
                     ((double)pt[i].Y / freqTotal).ToString("E2"));
                // Ids with zero count are written only when bImprimirContagemNula is true.
                if (bImprimirContagemNula)
                    swCT.WriteLine(strIdContFreq);
                else
                    if (pt[i].Y != 0)
                    swCT.WriteLine(strIdContFreq);
            }

            swCT.Flush();
            swCT.Close();
        }

        /// <summary>
        /// Writes the volume to strNomeCompletoArquivoSaida, which also becomes Nome; only when
        /// bContarVoxelsPorOrgaos is true does it add the id text file and an image of slice
        /// FatiaASerSalva0.
        /// </summary>
        public void SalvaImagemSGI(
            bool bContarVoxelsPorOrgaos,
            EnumVisualBMP enumVisual,
            int FatiaASerSalva0,
            string strNomeCompletoArquivoSaida)
        {
            SalvaSGI(strNomeCompletoArquivoSaida);

            string strFormatoBMPEscolhidoComPonto = CStringMistas.strPonto + CForm.dicionarioFormatoImagem[EnumImageFormat.jpg];

            if (bContarVoxelsPorOrgaos)
            {
                // The id text file is named from Nome, which SalvaSGI has just set, so it lands
                // beside the saved volume.
                SalvaTextoIdContagemFrequencia(false);

                int indxPonto = Nome.LastIndexOf(CStringMistas.cPonto);
                // The image name keeps Nome up to its last cPonto, then adds strSublinhado, the
                // 1-based slice number and the extension from dicionarioFormatoImagem; slice 0 is
                // numbered 1.
                string strNomeAcrescidoNumerosFatias = Nome.Substring(0, indxPonto) + CStringMistas.strSublinhado + (FatiaASerSalva0 + 1).ToString()
                    + strFormatoBMPEscolhidoComPonto;

                // ToCBitmap renders only the requested slice in the chosen EnumVisualBMP mode.
                CBitmap bmp = ToCBitmap(enumVisual, FatiaASerSalva0);
                bmp.Save(strNomeAcrescidoNumerosFatias);
            }
        }

        /// <summary>
        /// Asks for a path with the save dialog and stores it in Nome even when the dialog is
        /// cancelled, then writes the header-and-buffer file there.
        /// </summary>
        public void SalvaSGI()
        {
            this.Nome = ObtemNomeCompletoArquivoSGI_Save();
            WriteSGI();
        }

        /// <summary>
        /// Saves through the dialog first so Nome names the new file; the id text file is then
        /// written beside it.
        /// </summary>
        public void SalvaSGI(bool bContarVoxelsPorOrgaos)
        {
            this.SalvaSGI();
            if (bContarVoxelsPorOrgaos)
                SalvaTextoIdContagemFrequencia(false);
        }

        /// <summary>
        /// Nome is replaced before writing, so later calls that build names from Nome, such as
        /// SalvaTextoIdContagemFrequencia, use this path.
        /// </summary>
        public void SalvaSGI(string strNomeCompletoArquivoSaida)
        {
            Nome = strNomeCompletoArquivoSaida;
            WriteSGI();
        }

        /// <summary>
        /// Fills fanSaida through ToCFantomaSGI with the chosen projection and saves that volume,
        /// not this one, so fanSaida's Nome becomes the output path.
        /// </summary>
        public void SalvaSGI(EnumTipoProjecao enumTipoDeProjecao, string strNomeCompletoArquivoSaida, ref CFantomaSGI fanSaida)
        {
            this.ToCFantomaSGI(enumTipoDeProjecao, ref fanSaida);
            fanSaida.SalvaSGI(strNomeCompletoArquivoSaida);
        }
    }
}
