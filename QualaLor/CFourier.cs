/*
 * Computes discrete Fourier transforms of complex vectors and of real or complex 1-D, 2-D and 3-D
 * arrays whose sizes are powers of two, plus log-scaled magnitude spectra for display. Every
 * multidimensional routine runs one in-place radix-2 kernel, FFT or its scaled twin IFFT, along
 * each axis in turn. Each call gets a twiddle table that the calling routine builds by an
 * angle-addition recurrence, and the sign of the sine in that table picks the forward or inverse
 * direction. The forward wrappers return results with each axis rotated by half its length, so the
 * zero frequency sits at index size/2, and the inverse routines undo that rotation before
 * transforming. The Real variants pack pairs of real samples into one complex vector of half
 * length, unpack half of the spectrum, and fill the rest from conjugate symmetry.
 */
namespace QualaLor
{
    /// <summary>
    /// All members are static and the class has no fields, so no state is shared between calls.
    /// </summary>
    public class CFourier
    {
        public CFourier()
        {

        }

        /// <summary>
        /// Returns the ceiling of log2(n) by counting how many right shifts turn n-1 into zero. For
        /// n = 8, the value 7 takes 3 shifts, so the result is 3. For n = 5, the value 4 also takes
        /// 3 shifts, so the result is 3 (2^3 = 8 ≥ 5). For n = 1 the loop never runs and the result
        /// is 0. Any n &lt;= 0 throws, and so does every method here that passes one in.
        /// </summary>
        public static int Logfourier2(int n)
	    {
        //retorna log base 2 de um inteiro
		    if(n<=0) throw new System.Exception("Em logfourier2(n) n não pode ser <= 0");
            // Decrementing first makes an exact power of two return its own exponent instead of
            // one more.
            n--;
            int ln = 0;
            while (n!=0) {n >>=1; ln++;}
		    return ln;
	    }

        /// <summary>
        /// Rounds n up to the next power of two and leaves powers of two as they are: 5 becomes 2^3
        /// = 8, and 8 stays 8. Through Potencia2 it throws for n &lt;= 0.
        /// </summary>
        public static int AjustaPotencia2(int n)
	    {
            int d = n;
            if (!Potencia2(n)) {   d = (int)System.Math.Pow(2, Logfourier2(n)); }
		    return d; 
	    }

        /// <summary>
        /// Unsigned overload that converts to int and delegates, so it shares the int version's
        /// rounding and its exception for values that are zero or negative after the conversion.
        /// </summary>
        public static uint AjustaPotencia2(uint n)
	    {
            return (uint)AjustaPotencia2((int)n); 
	    }

        /// <summary>
        /// True only when n is a power of two, because only then does 2 raised to ceil(log2 n)
        /// equal n exactly. For n = 6 it compares 8 with 6 and returns false. Throws for n &lt;= 0.
        /// </summary>
        public static bool Potencia2(int n)
        {
            double d = System.Math.Pow(2, Logfourier2(n));
            if (d == n) return true; else return false;
        }

        /// <summary>
        /// Takes the larger of the two dimensions and rounds it up to a power of two, giving a
        /// common side that holds either size; for example, 100 and 60 give 128.
        /// </summary>
        public static int DimensaoMaximaPotencia2(int dim1, int dim2)
        {
            return AjustaPotencia2((int)System.Math.Max(dim1, dim2));     
        }

        /// <summary>
        /// Runs a decimation-in-frequency radix-2 transform in place on VtIn's array and returns
        /// that same object, so a caller that needs the input intact must pass a copy. W must hold
        /// at least tam/2-1 twiddles, with W[q] = w^(q+1), where w is the length-tam root of unity.
        /// The wrappers below pass negative-angle powers for a forward transform and positive-angle
        /// powers for an inverse one. The output comes out in natural order after the final
        /// bit-reversal pass.
        /// </summary>
        public static VetorComplexo FFT(VetorComplexo VtIn, VetorComplexo W) {
            /* EN 
             * Return a 1-D discrete Fourier transform of a complex vector (Vetor)
             */  
            /*
             * O que esta rotina faz?
             * Rotina de uma Transformada Rápida de Fourier. Parâmetros de entrada: VtIn é o vetor. W é o vetor ou
             * matriz com os valores fixos calculados a partir do número de pontos. Essa rotina retorna um vetor
             * complexo com os valores da Transformada de Fourier desse vetor de entrada.
            */
            int tam, log2N, i, j, n, m, nivel, k; 
            NumeroComplexo U, temp, T; 
            VetorComplexo Vt;

            tam = VtIn.Vetor.Length;
            if (VtIn.Vetor == null) throw new System.Exception("Vetor de entrada vazio");
            // A length of 1 passes this check and comes back unchanged, because both loops below
            // run zero times.
            if (!Potencia2(tam)) throw new System.Exception("Vetor de entrada não é potência-de-dois");

            log2N = Logfourier2(tam);
            // Vt aliases VtIn, so every butterfly below overwrites the caller's data.
            Vt = VtIn; /* coloca resultado de volta em x */ 

            // n is the butterfly span and halves at each level. m is the twiddle stride and
            // doubles at each level, because every stage reads every m-th entry of the same W
            // table.
            n = tam;
            m = 1;
            for(nivel=0;nivel<log2N;nivel++) {       /* loop através dos níveis do gráfico */ 

                /* primeiros dois termos não envolvem multiplicação complexa */ 
                n /= 2; 
                // Offset 0 in each block of 2n has twiddle w^0 = 1, so its difference is stored
                // without multiplying.
                for(j=0;j<tam;j+=2*n) {
                   temp = Vt.Vetor[j] + Vt.Vetor[j+n];
                   Vt.Vetor[j+n] = Vt.Vetor[j] - Vt.Vetor[j+n];
                   Vt.Vetor[j] = temp;
                } 

                // For offset j the needed twiddle is w^(j·m), stored at W[j·m - 1]. k starts at
                // m-1 for j = 1 and grows by m. With tam = 8, level 0 has m = 1 and n = 4 and
                // reads W[0..2]; level 1 has m = 2 and n = 2 and reads W[1]; level 2 has n = 1 and
                // no inner offsets.
                k = m-1;
                /* então os termos restantes */
                for(j=1;j<n;j++){
                   U = W.Vetor[k]; 
                   // Each butterfly pairs i with i+n inside its block. The sum stays at i, and the
                   // difference, rotated by U, moves to i+n.
                   for(i=j;i<tam;i+=2*n){ 
                      temp = Vt.Vetor[i] + Vt.Vetor[i+n];
                      T = Vt.Vetor[i] - Vt.Vetor[i+n];
                      Vt.Vetor[i+n] = T*U; 
                      Vt.Vetor[i] = temp; 
                   }
                k = k + m;
                } 
                m *= 2; 
            }  

            /* reordena os dados em forma bit-reversed  */ 
            j = 0;
            // Bit-reversal permutation. j tracks the reversed bits of i by adding 1 from the top
            // bit down, and the while loop clears the carried bits. Swapping only when i < j moves
            // each pair once. With tam = 8 the swaps are 1↔4 and 3↔6. Indices 0 and tam-1 reverse
            // to themselves, which is why the loop skips them.
            for(i=1;i<(tam-1);i++) {
                n = tam/2; 
                while(n<=j){
                   j -= n;
                   n = n/2;
                }
                j += n;
                if(i<j) {
                    temp = Vt.Vetor[j];
                    Vt.Vetor[j] = Vt.Vetor[i];
                    Vt.Vetor[i] = temp;
                }
            }
            return Vt; 
        }


        /// <summary>
        /// Runs the same butterflies and reordering as FFT, then divides every element by tam. The
        /// result is the inverse transform only when W holds positive-angle twiddles, which is how
        /// IFFT2D and IFFT3D build their tables. Like FFT, it overwrites VtIn and returns it.
        /// </summary>
        public static VetorComplexo IFFT(VetorComplexo VtIn, VetorComplexo W) {
            /*
             * O que esta rotina faz?
             * A rotina retorla a IFFT do vetor, ou matriz, complexo.
             */
            int tam, log2N, i, j, n, m, nivel, k; 
            NumeroComplexo U, temp, T;
            VetorComplexo Vt;

            tam = VtIn.Vetor.Length;
            if (VtIn.Vetor == null) throw new System.Exception("Vetor de entrada vazio");
            if (!Potencia2(tam)) throw new System.Exception("Vetor de entrada não é potência-de-dois");

            log2N = Logfourier2(tam); 
            Vt = VtIn; /* coloca resultado de volta em x */ 

            n = tam;
            m = 1;
            for (nivel = 0; nivel < log2N; nivel++)
            {       /* loop através dos níveis do gráfico */

                /* primeiros dois termos não envolvem multiplicação complexa */
                n /= 2;
                for (j = 0; j < tam; j += 2 * n)
                {
                    temp = Vt.Vetor[j] + Vt.Vetor[j + n];
                    Vt.Vetor[j + n] = Vt.Vetor[j] - Vt.Vetor[j + n];
                    Vt.Vetor[j] = temp;
                }

                k = m - 1;
                /* então os termos restantes */
                for (j = 1; j < n; j++)
                {
                    U = W.Vetor[k];
                    for (i = j; i < tam; i += 2 * n)
                    {
                        temp = Vt.Vetor[i] + Vt.Vetor[i + n];
                        T = Vt.Vetor[i] - Vt.Vetor[i + n];
                        Vt.Vetor[i + n] = T * U;
                        Vt.Vetor[i] = temp;
                    }
                    k = k + m;
                }
                m *= 2;
            }

            /* reordena os dados em forma bit-reversed  */
            j = 0;
            for (i = 1; i < (tam - 1); i++)
            {
                n = tam / 2;
                while (n <= j)
                {
                    j -= n;
                    n = n / 2;
                }
                j += n;
                if (i < j)
                {
                    temp = Vt.Vetor[j];
                    Vt.Vetor[j] = Vt.Vetor[i];
                    Vt.Vetor[i] = temp;
                }
            }

            // Scaling by 1/tam makes FFT followed by IFFT return the original values. For tam = 4,
            // each sum of four terms is divided by 4.
            for (i = 0; i < tam; i++) 
                Vt.Vetor[i] = Vt.Vetor[i] / tam;
            return Vt;
        }


        /// <summary>
        /// Forward transform of a real vector of power-of-two length n. The values are copied into
        /// the real parts of a new complex vector, FFT runs on that vector, and the result is
        /// rotated by n/2 so that the zero-frequency term lands in the middle.
        /// </summary>
        public static VetorComplexo FFT1D(VectorR VtIn)
	/*
	 * O que esta rotina faz?
	 * Calcula a FFT do contraste do vetor, ou matriz, real da entrada.
	 */
	    {
	    /* 
	    EN
	    * Return a 1-D discrete Fourier transform of a real vector (MtIn).
	    */
		    int i,n=VtIn.GetSize();
            int n2 = n / 2;
            // π/(n/2) = 2π/n is the angle between consecutive twiddles, and the negative sine
            // gives the forward direction.
            double n22=3.141592653589793/n2;
            double cn2 = System.Math.Cos(n22), sn2 = -System.Math.Sin(n22), cn = cn2, sn = sn2, temp;
            VetorComplexo r = new VetorComplexo(n);
            VetorComplexo W = new VetorComplexo(n2 - 1);
            VetorComplexo temp2;

            // Builds W[i] at angle -2π(i+1)/n by repeated rotation. Each step multiplies (cn, sn)
            // by (cn2, sn2) using the angle-addition formulas, so no sine or cosine is called
            // inside the loop. The values are cast to float when stored.
            for (i = 0; i < n2 - 1; i++) { 
                W.Vetor[i].Real=(float)cn;
                W.Vetor[i].Imag=(float)sn;
                // temp holds the new cosine so that the sine update still reads the old cosine.
                temp = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2; 
                cn = temp;
            }
            for (i = 0; i < n; i++)
                r.Vetor[i].Real = VtIn[i]; 
	        r=FFT(r,W);
            temp2 = new VetorComplexo(n);
            // Swaps the two halves. For n = 8, output index 4 holds frequency 0 and output index 0
            // holds frequency 4.
            for (i = 0; i < n2; i++)
                temp2.Vetor[i] = r.Vetor[i + n2];
            for (i = n2; i < n; i++)
                temp2.Vetor[i] = r.Vetor[i - n2];
            return temp2;
	    }

        /// <summary>
        /// Forward 2-D transform of a real matrix. It runs FFT down every column with a table for
        /// length rows, then along every row of that result with a table for length cols, then
        /// swaps quadrants. Both dimensions must be powers of two or FFT throws.
        /// </summary>
        public static MatrizComplexa FFT2D(MatrixR MtIn)
        {
            int i, j, rows, cols;
            rows = MtIn.Rows;
            cols = MtIn.GetCols();
            int rows2 = rows / 2;
            int cols2 = cols / 2;
            double rows22=3.141592653589793/rows2,cols22=3.141592653589793/cols2,cn,sn,cn2,sn2,temp;
            MatrizComplexa r = new MatrizComplexa(rows,cols); 
            VetorComplexo W = new VetorComplexo(rows2-1);

            cn2 = System.Math.Cos(rows22);
            sn2 = -System.Math.Sin(rows22);
            cn = cn2;
            sn = sn2;
            // Column twiddles come from the same rotation recurrence as in FFT1D. One table serves
            // every column because FFT only reads W.
            for (j = 0; j < rows2 - 1; j++)
            {
                W.Vetor[j].Real = cn;
                W.Vetor[j].Imag = sn;
                temp = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2;
                cn = temp;
            }
            for (j = 0; j < cols; j++)
            {
                // A new vector is made for each column because FFT overwrites the vector it is
                // given.
                VetorComplexo temp2 = new VetorComplexo(rows);
                for (i = 0; i < rows; i++)
                    temp2.Vetor[i].Real = MtIn[i, j];
                temp2 = FFT(temp2, W);
                for(i=0;i<rows;i++)   
                   r.Matriz[i,j] = temp2.Vetor[i];
            }

            // W is replaced by a table for the row length, because both the table length and its
            // angle depend on the transform length.
            W = new VetorComplexo(cols2 - 1);
            cn2 = System.Math.Cos(cols22);
            sn2 = -System.Math.Sin(cols22);
            cn = cn2;
            sn = sn2;
            for(j=0;j<cols2-1;j++) 
            { 
                W.Vetor[j].Real = cn;
                W.Vetor[j].Imag = sn;
                temp = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2;
                cn = temp;
            }

            for (i = 0; i < rows; i++)
            {
                VetorComplexo temp2 = new VetorComplexo(cols);
                for (j = 0; j < cols; j++)
                    temp2.Vetor[j] = r.Matriz[i, j];
                temp2 = FFT(temp2, W);
                for (j = 0; j < cols; j++)
                    r.Matriz[i, j] = temp2.Vetor[j];
            }

            
            // Quadrant swap: output (i, j) takes input ((i + rows/2) mod rows, (j + cols/2) mod
            // cols), so frequency (0, 0) ends up at (rows/2, cols/2). For a 4×4 matrix, output (0,
            // 0) takes input (2, 2) and output (2, 3) takes input (0, 1).
            MatrizComplexa temp3 = new MatrizComplexa(rows, cols);
            for (i = 0; i < rows2; i++)
            {
                for (j = 0; j < cols2; j++)
                    temp3.Matriz[i, j] = r.Matriz[i + rows2, j + cols2];
                for (j = cols2; j < cols; j++)
                    temp3.Matriz[i, j] = r.Matriz[i + rows2, j - cols2];
            }
            for (i = rows2; i < rows; i++)
            {
                for (j = 0; j < cols2; j++)
                    temp3.Matriz[i, j] = r.Matriz[i - rows2, j + cols2];
                for (j = cols2; j < cols; j++)
                    temp3.Matriz[i, j] = r.Matriz[i - rows2, j - cols2];
            }
            
            return temp3;
        }


        /// <summary>
        /// Inverse of FFT2D. It undoes the quadrant swap, runs IFFT down the columns and then along
        /// the rows with positive-angle twiddles, and returns only the real parts.
        /// </summary>
        public static MatrixR IFFT2D(MatrizComplexa MtIn)
        {
            int i, j, rows, cols;
            rows = MtIn.Matriz.GetLength(0);
            cols = MtIn.Matriz.GetLength(1); 
            int rows2 = rows / 2;
            int cols2 = cols / 2;

            MatrizComplexa r = new MatrizComplexa(rows, cols);
            VetorComplexo W = new VetorComplexo(rows2-1);
            VetorComplexo W2 = new VetorComplexo(cols2 - 1);
            // A positive sine here gives the inverse-direction twiddles that IFFT expects.
            double rows22=3.141592653589793/rows2,cols22,cn2=System.Math.Cos(rows22),sn2=System.Math.Sin(rows22),cn=cn2,sn=sn2,temp;

            for (j = 0; j < rows2 - 1; j++)
            {
                W.Vetor[j].Real = cn;
                W.Vetor[j].Imag = sn;
                temp = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2;
                cn = temp;
            }
            // Rotating by half an even length is its own inverse, so these copies set r((a +
            // rows/2) mod rows, (b + cols/2) mod cols) = MtIn(a, b), which reverses the mapping
            // used in FFT2D.
            for (j = 0; j < rows2; j++)
            {
                for (i = 0; i < cols2; i++)
                    r.Matriz[j + rows2, i + cols2] = MtIn.Matriz[j, i];
                for (i = cols2; i < cols; i++)
                    r.Matriz[j + rows2, i - cols2] = MtIn.Matriz[ j, i];
            }
            for (j = rows2; j < rows; j++)
            {
                for (i = 0; i < cols2; i++)
                    r.Matriz[j - rows2, i + cols2] = MtIn.Matriz[j, i];
                for (i = cols2; i < cols; i++)
                    r.Matriz[j - rows2, i - cols2] = MtIn.Matriz[j, i];
            }
            // The column inverses run first. Each pass divides by its own length, so the total
            // scaling is 1/(rows·cols).
            for (j = 0; j < cols; j++)
            {
                VetorComplexo temp2 = new VetorComplexo(rows);
                for (i = 0; i < rows; i++)
                    temp2.Vetor[i] = r.Matriz[i, j];
                VetorComplexo temp3 = IFFT(temp2, W);
                for (i = 0; i < rows; i++)
                    r.Matriz[i, j] = temp3.Vetor[i];
            }
            
            // W2 uses the angle π/(cols/2) = 2π/cols, with a positive sine as for W.
            cols22=3.141592653589793/cols2; 
            cn2 = System.Math.Cos(cols22);
            sn2 = System.Math.Sin(cols22);
            cn = cn2;
            sn = sn2;
            for (j = 0; j < cols2 - 1; j++)
            {
                W2.Vetor[j].Real = cn;
                W2.Vetor[j].Imag = sn;
                temp = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2;
                cn = temp;
            }

            for (i = 0; i < rows; i++)
            {
                VetorComplexo temp2 = new VetorComplexo(cols);
                for (j = 0; j < cols; j++)
                    temp2.Vetor[j] = r.Matriz[i, j];
                VetorComplexo temp3 = IFFT(temp2, W2);
                for (j = 0; j < cols; j++)
                    r.Matriz[i, j] = temp3.Vetor[j];
            }
            
            // Imaginary parts are dropped. When MtIn is the spectrum of a real matrix, as FFT2D
            // produces, they are zero up to rounding.
            MatrixR res = new MatrixR(rows, cols);
            for (i = 0; i < rows; i++)
            {
                for (j = 0; j < cols; j++)
                    // usa-se os valores do Real
                    res[i,j] = r.Matriz[i,j].Real;
            }
            return res;
            }


        /// <summary>
        /// Forward 2-D transform of a real matrix that does its column pass with half-length
        /// complex FFTs. Each column's even rows become real parts and its odd rows imaginary
        /// parts. The packed length-rows/2 result is split into the true spectrum for frequencies
        /// 0..rows/2, and then the rows of that half spectrum are transformed. The output uses
        /// FFT2D's quadrant layout, and the missing half is rebuilt from the conjugate symmetry
        /// X(-u, -v) = conj X(u, v).
        /// </summary>
        public static MatrizComplexa FFT2DReal(MatrixR MtIn)
        {
            int i, j, rows, cols;
            rows = MtIn.Rows;
            cols = MtIn.Cols;
            int rows2 = rows / 2;
            int cols2 = cols / 2;
            // Only rows/2 + 1 frequency rows are computed; the other half follows from symmetry.
            MatrizComplexa r = new MatrizComplexa((rows2+1), cols);
            // The twiddles are for the packed length rows/2, with angle π/(rows/4) = 2π/(rows/2),
            // so rows must be a power of two of at least 4.
            double rows22 = 3.141592653589793 / (rows2>>1), cols22, cn2=System.Math.Cos(rows22), sn2 = -System.Math.Sin(rows22), cn = cn2, sn = sn2, temp;
            VetorComplexo W = new VetorComplexo((rows2>>1)-1),temp3;

            for (j = 0; j < (rows2 >> 1) - 1; j++)
            {
                W.Vetor[j].Real= cn;
                W.Vetor[j].Imag= sn;
                temp = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2;
                cn = temp;
            }
            for (i = 0; i < cols; i++)
            {
                VetorComplexo temp2 = new VetorComplexo(rows2);
                // Packing example: for rows = 8, column values 0, 2, 4 and 6 fill the real parts,
                // and values 1, 3, 5 and 7 fill the imaginary parts of a length-4 vector.
                for (j = 0; j < rows2; j++) { 
                    temp2.Vetor[j].Real = MtIn[j<<1,i]; 
                    temp2.Vetor[j].Imag = MtIn[(j<<1)+1, i];
                }
                temp2 = FFT(temp2,W); 

                // Z(0) = E + i·O, where E and O are the sums of the even and odd samples. The real
                // column's frequency 0 is therefore E + O = Re + Im, and its frequency rows/2 is E
                // - O = Re - Im; both are real.
                r.Matriz[0,i].Real=temp2.Vetor[0].Real+temp2.Vetor[0].Imag; r.Matriz[0, i].Imag = 0.0;
                // cn2, j, rows22 and cols22 are reused here as scratch. cn2 is the step angle
                // 2π/rows, j walks down as the mirror index rows/2 - j1, and rows22 and cols22
                // hold the cosine and sine of 2π·j1/rows.
                cn2=3.141592653589793/rows2; j = rows2-1;
                for (int j1=1;j1<rows2;j1++,j--) { 
                    cols22 = cn2 * j1;
                    rows22 = System.Math.Cos(cols22);
                    cols22 = System.Math.Sin(cols22);
                    // Split formula. With A = (Im Z(j1) + Im Z(j))/2 and B = (Re Z(j1) - Re
                    // Z(j))/2, E = ((Re Z(j1) + Re Z(j)) + i(Im Z(j1) - Im Z(j)))/2 and O = A -
                    // iB. X(j1) = E + e^(-2πi·j1/rows)·O then has real part Re E + cos·A - sin·B
                    // and imaginary part Im E - sin·A - cos·B.
                    r.Matriz[j1,i].Real = (temp2.Vetor[j1].Real+temp2.Vetor[j].Real)/2.0+rows22*((temp2.Vetor[j1].Imag+temp2.Vetor[j].Imag)/2.0)-cols22*((temp2.Vetor[j1].Real-temp2.Vetor[j].Real)/2.0);
                    r.Matriz[j1,i].Imag = (temp2.Vetor[j1].Imag-temp2.Vetor[j].Imag)/2.0-cols22*((temp2.Vetor[j1].Imag+temp2.Vetor[j].Imag)/2.0)-rows22*((temp2.Vetor[j1].Real-temp2.Vetor[j].Real)/2.0);
                }
                r.Matriz[rows2,i].Real = temp2.Vetor[0].Real-temp2.Vetor[0].Imag; r.Matriz[rows2,i].Imag = 0.0;
            }

            // Row twiddles are for the full column count and use the same forward recurrence.
            VetorComplexo W2 = new VetorComplexo(cols2 - 1);
            cols22=3.141592653589793/cols2; 
            cn2 = System.Math.Cos(cols22);
            sn2 = -System.Math.Sin(cols22);
            cn = cn2;
            sn = sn2;
            for (j=0;j<cols2-1;j++) 
            { 
                W2.Vetor[j].Real = cn;
                W2.Vetor[j].Imag = sn;
                temp = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2;
                cn = temp;
            }
            // temp3 is allocated once and FFT transforms it in place. After the loop it still
            // holds the transformed last row, frequency rows/2, which the layout step below reads.
            temp3 = new VetorComplexo(cols);
            for (j=0;j<rows2+1;j++)
            {
                for(i=0;i<cols;i++)
                    temp3.Vetor[i] = r.Matriz[j,i];
                temp3 = FFT(temp3,W2);
                for(i=0;i<cols;i++)
                    r.Matriz[j,i] = temp3.Vetor[i];
            }
            // Output rows rows/2..rows-1 take frequency rows 0..rows/2-1, with their columns
            // rotated by cols/2. Output row 0 takes the frequency-rows/2 row from temp3 with the
            // same column rotation, filled during the first pass, when i == rows/2. Rows
            // 1..rows/2-1 are left for the symmetry step.
            MatrizComplexa resp = new MatrizComplexa(rows, cols);
            for(i=rows2;i<rows;i++)
            {
                for (j = 0; j < cols2; j++) {
                    resp.Matriz[i, j] = r.Matriz[i - rows2, j + cols2];
                    if (i == rows2) resp.Matriz[0, j] = temp3.Vetor[j + cols2];
                }
                for (j = cols2; j < cols; j++) {
                    resp.Matriz[i, j] = r.Matriz[i-rows2, j-cols2];
                    if (i == rows2) resp.Matriz[0, j] = temp3.Vetor[j-cols2];
                }
            }
            // Fills output rows 1..rows/2-1, the negative row frequencies, from X(-u, -v) = conj
            // X(u, v). In the shifted layout, rows i and rows-i hold opposite frequencies, as do
            // columns j and cols-j. Column 0 holds frequency cols/2, which is its own opposite, so
            // it mirrors onto itself, and repeating that for every j writes the same values. For
            // rows = 8, row 1 (frequency -3) comes from row 7 (frequency 3).
            for(j=1;j<cols;j++)
                for(i=1;i<rows2;i++)
                {
                    resp.Matriz[i,cols-j].Real = resp.Matriz[rows-i,j].Real;
                    resp.Matriz[i,cols-j].Imag = -resp.Matriz[rows-i,j].Imag;
                    resp.Matriz[i, 0].Real = resp.Matriz[rows - i, 0].Real;
                    resp.Matriz[i, 0].Imag = -resp.Matriz[rows - i, 0].Imag;
                }
            return resp;
        }

        /// <summary>
        /// Turns FFT2DReal's shifted spectrum into display values. Each entry becomes |0.5 +
        /// log10(1 + |X|)·255 / log10(1 + max|X|)|, so the largest magnitude maps to 255.5 and a
        /// zero magnitude to 0.5.
        /// </summary>
        public static MatrixR EspectroFourier(MatrixR MtIn)
        {
            /* 
             * Esta rotina faz a FFT real em duas dimensões da matriz de entrada.
             */
            int i, j, rows, cols;
            rows = MtIn.Rows;
            cols = MtIn.GetCols();
            MatrizComplexa res = FFT2DReal(MtIn);
            MatrixR resp = new MatrixR(rows,cols);
            double max=0,temp2;
            // The first pass stores magnitudes in resp and tracks their maximum, which the scale
            // factor needs before any value is mapped.
            for (j = 0; j < cols; j++)
            {
                for (i = 0; i < rows; i++)
                {
                    double temp3 = res.Matriz[i, j].Real;
                    double temp4 = res.Matriz[i, j].Imag;
                    resp[i, j] = System.Math.Sqrt(temp3 * temp3 + temp4 * temp4);
                    if (resp[i, j] > max) max = resp[i, j];
                }
            }
            // Example: with max = 999 the factor is 255 / 3 = 85, and a magnitude of 9 becomes 0.5
            // + 1·85 = 85.5.
            temp2 = 255.0 / System.Math.Log10((1.0 + max));
            for (j = 0; j < cols; j++)
                for (i = 0; i < rows; i++)
                    resp[i, j] = System.Math.Abs((0.5 + System.Math.Log10((1 + resp[i, j])) * temp2));
             return resp;   
        }

        /// <summary>
        /// Forward 3-D transform of a real volume into the caller-provided MtOut, which must have
        /// the same three sizes. For each row index it transforms along the columns and then along
        /// the levels. It then transforms along the rows for every (column, level) pair and finally
        /// rotates all three axes by half their length. All sizes must be powers of two.
        /// </summary>
        public static void FFT3D(Mtreal3D MtIn,MatrizComplexa3D MtOut)
        {
            int i, j, k,rows,cols,levs;
            rows = MtIn.MTR3D.GetLength(0);
            cols = MtIn.MTR3D.GetLength(1);
            levs = MtIn.MTR3D.GetLength(2);
            // temp holds the unshifted spectrum so that the final rotation reads from one array
            // and writes to another.
            MatrizComplexa3D temp = new MatrizComplexa3D(rows, cols, levs);
            int rows2 = rows >> 1;
            int cols2 = cols >> 1;
            int levs2 = levs >> 1;
            double rows22 = 3.141592653589793 / rows2, cols22 = 3.141592653589793 / cols2, levs22 = 3.141592653589793 / levs2;
            double cn2 = System.Math.Cos(cols22);
            double sn2 = -System.Math.Sin(cols22);
            double cn = cn2, sn = sn2, aux;
            VetorComplexo W = new VetorComplexo(cols2-1);

            // These are the column twiddles. W2 below is for the levels, and W3, built later, is
            // for the rows.
            for (j = 0; j < cols2 - 1; j++)
            {
                W.Vetor[j].Real = cn;
                W.Vetor[j].Imag = sn;
                aux = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2;
                cn = aux;
            }

            VetorComplexo W2 = new VetorComplexo(levs2-1);
            cn2 = System.Math.Cos(levs22);
            sn2 = -System.Math.Sin(levs22);
            cn = cn2;
            sn = sn2;

            for(j=0;j<levs2-1;j++)
            {
                W2.Vetor[j].Real = cn;
                W2.Vetor[j].Imag = sn;
                aux = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2;
                cn = aux;
            }

            // The column and level passes for one row index touch only that row's plane, so they
            // run together for each i. The row pass needs both passes finished for every i, so it
            // comes after.
            for(i=0;i<rows;i++)
            {
                for (k = 0; k < levs; k++)
                {
                    VetorComplexo temp2 = new VetorComplexo(cols);
                    for (j = 0; j < cols; j++)
                        temp2.Vetor[j].Real = MtIn.MTR3D[i, j, k];
                    temp2 = FFT(temp2, W);
                    for (j = 0; j < cols; j++)
                        temp.Mt3D[i, j, k] = temp2.Vetor[j];
                }
                for (j = 0; j < cols; j++)
                {
                    VetorComplexo temp2 = new VetorComplexo(levs);
                    for (k = 0; k < levs; k++)
                        temp2.Vetor[k] = temp.Mt3D[i, j, k];
                    temp2 = FFT(temp2, W2);
                    for (k = 0; k < levs; k++)
                        temp.Mt3D[i, j, k] = temp2.Vetor[k];
                }
            }
 
            VetorComplexo W3 = new VetorComplexo(rows2-1);
            cn2 = System.Math.Cos(rows22);
            sn2 = -System.Math.Sin(rows22);
            cn = cn2;
            sn = sn2;
            for(j=0;j<rows2-1;j++)
            {
                W3.Vetor[j].Real = cn;
                W3.Vetor[j].Imag = sn;
                aux = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2;
                cn = aux;
            }

            for(j=0;j<cols;j++)
            {
                for(k=0;k<levs;k++)
                {
                    VetorComplexo temp2 = new VetorComplexo(rows);
                    for (i = 0; i < rows; i++)
                        temp2.Vetor[i] = temp.Mt3D[i, j, k];
                    temp2 = FFT(temp2, W3);
                    for (i = 0; i < rows; i++)
                        temp.Mt3D[i, j, k] = temp2.Vetor[i];
                }
            }

            // Each iteration fills one cell in each of the eight octants: MtOut(a, b, c) = temp((a
            // + rows/2) mod rows, (b + cols/2) mod cols, (c + levs/2) mod levs), so frequency (0,
            // 0, 0) lands at (rows/2, cols/2, levs/2).
            for (i = 0; i < rows2; i++)
                for (j = 0; j < cols2; j++)
                    for (k = 0; k < levs2; k++)
                    {
                        MtOut.Mt3D[i, j, k] = temp.Mt3D[i + rows2, j + cols2, k + levs2];
                        MtOut.Mt3D[i, j, k + levs2] = temp.Mt3D[i + rows2, j + cols2, k];
                        MtOut.Mt3D[i, j + cols2, k] = temp.Mt3D[i + rows2, j, k + levs2];
                        MtOut.Mt3D[i, j + cols2, k + levs2] = temp.Mt3D[i + rows2, j, k];
                        
                        MtOut.Mt3D[i + rows2, j, k] = temp.Mt3D[i, j + cols2, k + levs2];
                        MtOut.Mt3D[i + rows2, j, k + levs2] = temp.Mt3D[i, j + cols2, k];
                        MtOut.Mt3D[i + rows2, j + cols2, k] = temp.Mt3D[i, j, k + levs2];
                        MtOut.Mt3D[i + rows2, j + cols2, k + levs2] = temp.Mt3D[i, j, k];
                    }
        }


        /// <summary>
        /// Inverse of FFT3D. It undoes the three-axis rotation into a work array, applies IFFT
        /// along the columns and levels for each row index and then along the rows, and writes the
        /// real parts into the caller-provided MtOut of the same sizes. Each pass divides by its
        /// length, giving 1/(rows·cols·levs) overall.
        /// </summary>
        public static void IFFT3D(MatrizComplexa3D MtIn, Mtreal3D MtOut)
        {
            int i, j, k, rows, cols, levs;
            rows = MtIn.Mt3D.GetLength(0);
            cols = MtIn.Mt3D.GetLength(1);
            levs = MtIn.Mt3D.GetLength(2);
            MatrizComplexa3D temp = new MatrizComplexa3D(rows, cols, levs);
            int rows2 = rows >> 1;
            int cols2 = cols >> 1;
            int levs2 = levs >> 1;
            double rows22 = 3.141592653589793 / rows2, cols22 = 3.141592653589793 / cols2, levs22 = 3.141592653589793 / levs2;
            
            // Uses the same octant mapping as FFT3D with source and destination exchanged;
            // rotating by half an even length is its own inverse.
            for (i = 0; i < rows2; i++)
            {
                for (j = 0; j < cols2; j++)
                    for (k = 0; k < levs2; k++)
                    {
                        temp.Mt3D[i + rows2, j + cols2, k + levs2] = MtIn.Mt3D[i, j, k];
                        temp.Mt3D[i + rows2, j + cols2, k] = MtIn.Mt3D[i, j, k + levs2];
                        temp.Mt3D[i + rows2, j, k + levs2] = MtIn.Mt3D[i, j + cols2, k];
                        temp.Mt3D[i + rows2, j, k] = MtIn.Mt3D[i, j + cols2, k + levs2];
                        
                        temp.Mt3D[i, j + cols2, k + levs2] = MtIn.Mt3D[i + rows2, j, k];
                        temp.Mt3D[i, j + cols2, k] = MtIn.Mt3D[i + rows2, j, k + levs2];
                        temp.Mt3D[i, j, k + levs2] = MtIn.Mt3D[i + rows2, j + cols2, k];
                        temp.Mt3D[i, j, k] = MtIn.Mt3D[i + rows2, j + cols2, k + levs2];
                    }
            }

            VetorComplexo W = new VetorComplexo(cols2-1), W2 = new VetorComplexo(levs2-1), W3 = new VetorComplexo(rows2-1);
            // The twiddles here use a positive sine, as IFFT requires for the inverse direction.
            double cn2 = System.Math.Cos(cols22), sn2 = System.Math.Sin(cols22), cn = cn2, sn = sn2, aux;

            for (j = 0; j < cols2 - 1; j++)
            {
                W.Vetor[j].Real = cn;
                W.Vetor[j].Imag = sn;
                aux = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2;
                cn = aux;
            }

            cn2 = System.Math.Cos(levs22);
            sn2 = System.Math.Sin(levs22);
            cn = cn2;
            sn = sn2;

            for (j = 0; j < levs2 - 1; j++)
            {
                W2.Vetor[j].Real = cn;
                W2.Vetor[j].Imag = sn;
                aux = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2;
                cn = aux;
            }

            for (i = 0; i < rows; i++)
            {
                for (k = 0; k < levs; k++)
                {
                    VetorComplexo temp2 = new VetorComplexo(cols);
                    for (j = 0; j < cols; j++)
                        temp2.Vetor[j] = temp.Mt3D[i, j, k];
                    temp2 = IFFT(temp2, W);
                    for (j = 0; j < cols; j++)
                        temp.Mt3D[i, j, k] = temp2.Vetor[j];
                }
                for (j = 0; j < cols; j++)
                {
                    VetorComplexo temp2 = new VetorComplexo(levs);
                    for (k = 0; k < levs; k++)
                        temp2.Vetor[k] = temp.Mt3D[i, j, k];
                    temp2 = IFFT(temp2, W2);
                    for (k = 0; k < levs; k++)
                        temp.Mt3D[i, j, k] = temp2.Vetor[k];
                }
            }

            cn2 = System.Math.Cos(rows22);
            sn2 = System.Math.Sin(rows22);
            cn = cn2;
            sn = sn2;

            for (j = 0; j < rows2 - 1; j++)
            {
                W3.Vetor[j].Real = cn;
                W3.Vetor[j].Imag = sn;
                aux = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2;
                cn = aux;
            }

            for (j = 0; j < cols; j++)
            {
                for (k = 0; k < levs; k++)
                {
                    VetorComplexo temp2 = new VetorComplexo(rows);
                    for (i = 0; i < rows; i++)
                        temp2.Vetor[i] = temp.Mt3D[i, j, k];
                    temp2 = IFFT(temp2, W3);
                    for (i = 0; i < rows; i++)
                        temp.Mt3D[i, j, k] = temp2.Vetor[i];
                }
            }

            for (i = 0; i < rows; i++)
            {
                for (j = 0; j < cols; j++)
                {
                    for (k = 0; k < levs; k++)
                        MtOut.MTR3D[i, j, k] = temp.Mt3D[i, j, k].Real;
                }
            }
        }


        /// <summary>
        /// Forward 3-D transform of a real volume that uses half-length complex FFTs along the
        /// columns. Even and odd columns are packed as real and imaginary parts and split into
        /// column frequencies 0..cols/2. The levels and rows are then transformed on that half
        /// volume only. The result is laid out in MtOut as FFT3D lays it out, and the omitted
        /// columns are rebuilt by conjugate symmetry. MtOut must be preallocated with the input's
        /// sizes, and cols must be a power of two of at least 4.
        /// </summary>
        public static void FFT3DReal(Mtreal3D MtIn, MatrizComplexa3D MtOut)
        {
            int i, j, k, rows, cols, levs;
            rows = MtIn.MTR3D.GetLength(0);
            cols = MtIn.MTR3D.GetLength(1);
            levs = MtIn.MTR3D.GetLength(2);
            int rows2 = rows >> 1;
            int cols2 = cols >> 1;
            int levs2 = levs >> 1;
            // The second size is cols/2 + 1 to hold column frequencies 0 through cols/2.
            MatrizComplexa3D temp = new MatrizComplexa3D(rows, cols2 + 1, levs);
            // The column twiddles are for the packed length cols/2, with angle π/(cols/4) =
            // 2π/(cols/2).
            double rows22, cols22 = 3.141592653589793 / (cols2>>1), levs22 = 3.141592653589793 / levs2;
            double cn2 = System.Math.Cos(cols22), sn2 = -System.Math.Sin(cols22), cn = cn2, sn = sn2, aux;
            VetorComplexo W = new VetorComplexo((cols2>>1)-1), W2 = new VetorComplexo(levs2-1), W3 = new VetorComplexo(rows2-1);

            for (j = 0; j < (cols2 >> 1) - 1; j++)
            {
                W.Vetor[j].Real = cn;
                W.Vetor[j].Imag = sn;
                aux = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2;
                cn = aux;
            }

            cn2 = System.Math.Cos(levs22);
            sn2 = -System.Math.Sin(levs22);
            cn = cn2;
            sn = sn2;
            for (j = 0; j < levs2 - 1; j++)
            {
                W2.Vetor[j].Real = cn;
                W2.Vetor[j].Imag = sn;
                aux = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2;
                cn = aux;
            }

            for (i = 0; i < rows; i++)
            {
                for (k = 0; k < levs; k++)
                {
                    VetorComplexo temp2 = new VetorComplexo((cols2));
                    for (j = 0; j < cols2; j++)
                    {
                        temp2.Vetor[j].Real = MtIn.MTR3D[i, j<<1, k];
                        temp2.Vetor[j].Imag = MtIn.MTR3D[i, (j<<1)+1, k];
                    }
                    temp2 = FFT(temp2, W);

                    // This is the same unpacking as in FFT2DReal, applied along columns. Re + Im
                    // gives column frequency 0, Re - Im gives frequency cols/2, and each j1 in
                    // between combines Z(j1) with its mirror Z(cols/2 - j1) rotated by 2π·j1/cols.
                    // Here rows22 holds the step angle and cols22 the current angle.
                    temp.Mt3D[i, 0, k].Real = temp2.Vetor[0].Real + temp2.Vetor[0].Imag;
                    temp.Mt3D[i, 0, k].Imag = 0.0;
                    rows22 = 3.141592653589793 / cols2;
                    j = cols2 - 1;
                    for (int j1 = 1; j1 < cols2; j1++, j--)
                    {
                        cols22 = rows22 * j1;
                        double rows23 = System.Math.Cos(cols22), cols23 = System.Math.Sin(cols22);
                        temp.Mt3D[i, j1, k].Real = (temp2.Vetor[j1].Real + temp2.Vetor[j].Real) / 2.0 + rows23 * ((temp2.Vetor[j1].Imag + temp2.Vetor[j].Imag) / 2.0) - cols23 * ((temp2.Vetor[j1].Real - temp2.Vetor[j].Real) / 2.0);
                        temp.Mt3D[i, j1, k].Imag = (temp2.Vetor[j1].Imag - temp2.Vetor[j].Imag) / 2.0 - cols23 * ((temp2.Vetor[j1].Imag + temp2.Vetor[j].Imag) / 2.0) - rows23 * ((temp2.Vetor[j1].Real - temp2.Vetor[j].Real) / 2.0);
                    }
                    temp.Mt3D[i, cols2, k].Real = temp2.Vetor[0].Real - temp2.Vetor[0].Imag;
                    temp.Mt3D[i, cols2, k].Imag = 0.0;
                }

                // The level pass covers all cols/2 + 1 column frequencies of the current row
                // index.
                for (j = 0; j < cols2 + 1; j++)
                {
                    VetorComplexo temp2 = new VetorComplexo(levs);
                    for (k = 0; k < levs; k++)
                        temp2.Vetor[k] = temp.Mt3D[i, j, k];
                    temp2 = FFT(temp2, W2);
                    for (k = 0; k < levs; k++)
                        temp.Mt3D[i, j, k] = temp2.Vetor[k];
                }
            }

            rows22 = 3.141592653589793 / rows2;
            cn2 = System.Math.Cos(rows22);
            sn2 = -System.Math.Sin(rows22);
            cn = cn2;
            sn = sn2;
            for (j = 0; j < rows2 - 1; j++)
            {
                W3.Vetor[j].Real = cn;
                W3.Vetor[j].Imag = sn;
                aux = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2;
                cn = aux;
            }

            // temp3 saves the frequency-cols/2 plane transposed as (level, row), because the
            // layout step below writes it into column 0 while it works on the other columns.
            MatrizComplexa temp3 = new MatrizComplexa(levs, rows);
            for (j = 0; j < cols2 + 1; j++)
            {
                for (k = 0; k < levs; k++)
                {
                    VetorComplexo temp2 = new VetorComplexo(rows);
                    for (i = 0; i < rows; i++)
                        temp2.Vetor[i] = temp.Mt3D[i, j, k];
                    temp2 = FFT(temp2, W3);
                    for (i = 0; i < rows; i++)
                    {
                        temp.Mt3D[i, j, k] = temp2.Vetor[i];
                        if (j == cols2) temp3.Matriz[k, i] = temp2.Vetor[i];
                    }
                }
            }

            // Output columns cols/2..cols-1 take column frequencies 0..cols/2-1, with rows and
            // levels rotated by half. Output column 0 holds frequency cols/2, which equals its own
            // opposite; it is filled from temp3 once per (i, k) during the pass j == cols/2 + 1.
            // Output columns 1..cols/2-1 are left for the symmetry step.
            for (j = cols2; j < cols; j++)
            {
                for (i = 0; i < rows2; i++)
                    for (k = 0; k < levs2; k++)
                    {
                        MtOut.Mt3D[i, j, k] = temp.Mt3D[i + rows2, j - cols2, k + levs2];
                        if (j == cols2 + 1) MtOut.Mt3D[i + rows2, 0, k + levs2] = temp3.Matriz[k, i];

                        MtOut.Mt3D[i, j, k + levs2] = temp.Mt3D[i + rows2, j - cols2, k];
                        if (j == cols2 + 1) MtOut.Mt3D[i, 0, k + levs2] = temp3.Matriz[k, i + rows2];

                        MtOut.Mt3D[i + rows2, j, k] = temp.Mt3D[i, j - cols2, k + levs2];
                        if (j == cols2 + 1) MtOut.Mt3D[i + rows2, 0, k] = temp3.Matriz[k + levs2, i];


                        MtOut.Mt3D[i + rows2, j, k + levs2] = temp.Mt3D[i, j - cols2, k];
                        if (j == cols2 + 1) MtOut.Mt3D[i, 0, k] = temp3.Matriz[k + levs2, i + rows2];
                    }
            }

            // Rebuilds output columns 1..cols/2-1, the negative column frequencies, from X(-u, -v,
            // -w) = conj X(u, v, w). On each axis, indices a and size-a hold opposite frequencies,
            // and index 0 holds the half frequency, which is its own opposite, so the row-0 and
            // level-0 planes mirror onto themselves. The sources are columns cols/2+1..cols-1,
            // which are already final.
            for (i = 1; i < rows; i++)
            {
                for (j = 1; j < cols2; j++)
                {
                    for (k = 1; k < levs; k++)
                    {
                        MtOut.Mt3D[rows - i, j, levs - k].Real = MtOut.Mt3D[i, cols - j, k].Real;
                        MtOut.Mt3D[rows - i, j, levs - k].Imag = -MtOut.Mt3D[i, cols - j, k].Imag;
                        MtOut.Mt3D[rows - i, j, 0].Real = MtOut.Mt3D[i, cols - j, 0].Real;
                        MtOut.Mt3D[rows - i, j, 0].Imag = -MtOut.Mt3D[i, cols - j, 0].Imag;
                        MtOut.Mt3D[0, j, levs - k].Real = MtOut.Mt3D[0, cols - j, k].Real;
                        MtOut.Mt3D[0, j, levs - k].Imag = -MtOut.Mt3D[0, cols - j, k].Imag;
                        MtOut.Mt3D[0, j, 0].Real = MtOut.Mt3D[0, cols - j, 0].Real;
                        MtOut.Mt3D[0, j, 0].Imag = -MtOut.Mt3D[0, cols - j, 0].Imag;
                    }
                }
            }
        }


        /// <summary>
        /// 3-D counterpart of EspectroFourier, built on the FFT3DReal pipeline. It computes the
        /// half spectrum and log-scales its magnitudes so that the largest becomes 255.5. The
        /// result is laid out with all three axes rotated by half, and columns 1..cols/2-1 are
        /// filled by mirroring. MtOut must have the input's sizes, and it also holds the unshifted
        /// magnitudes before the layout pass.
        /// </summary>
        public static void EspectroFourier3D(Mtreal3D MtIn, Mtreal3D MtOut)
        {
            int i, j, k, rows, cols, levs;
            rows = MtIn.MTR3D.GetLength(0);
            cols = MtIn.MTR3D.GetLength(1);
            levs = MtIn.MTR3D.GetLength(2);
            int rows2 = rows >> 1;
            int cols2 = cols >> 1;
            int levs2 = levs >> 1;
            MatrizComplexa3D temp = new MatrizComplexa3D(rows, cols2 + 1, levs);
            double rows22, cols22 = 3.141592653589793 / (cols2>>1), levs22 = 3.141592653589793 / levs2;
            double cn2 = System.Math.Cos(cols22), sn2 = -System.Math.Sin(cols22), cn = cn2, sn = sn2, aux;
            VetorComplexo W = new VetorComplexo((cols2>>1)-1), W2 = new VetorComplexo(levs2-1), W3 = new VetorComplexo(rows2-1);

            for (j = 0; j < (cols2 >> 1) - 1; j++)
            {
                W.Vetor[j].Real = cn;
                W.Vetor[j].Imag = sn;
                aux = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2;
                cn = aux;
            }

            cn2 = System.Math.Cos(levs22);
            sn2 = -System.Math.Sin(levs22);
            cn = cn2;
            sn = sn2;
            for (j = 0; j < levs2 - 1; j++)
            {
                W2.Vetor[j].Real = cn;
                W2.Vetor[j].Imag = sn;
                aux = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2;
                cn = aux;
            }

            for (i = 0; i < rows; i++)
            {
                for (k = 0; k < levs; k++)
                {
                    VetorComplexo temp2 = new VetorComplexo(cols2);
                    for (j = 0; j < cols2; j++)
                    {
                        temp2.Vetor[j].Real = MtIn.MTR3D[i, j << 1, k];
                        temp2.Vetor[j].Imag = MtIn.MTR3D[i, (j << 1) + 1, k];
                    }
                    temp2 = FFT(temp2, W);

                    temp.Mt3D[i, 0, k].Real = temp2.Vetor[0].Real + temp2.Vetor[0].Imag;
                    temp.Mt3D[i, 0, k].Imag = 0.0;
                    rows22 = 3.141592653589793 / (cols2);
                    j = cols2 - 1;   
                    for (int j1 = 1; j1 < cols2; j1++, j--)
                    {
                        cols22 = rows22 * j1;
                        double rows23 = System.Math.Cos(cols22), cols23 = System.Math.Sin(cols22);
                        temp.Mt3D[i, j1, k].Real = (temp2.Vetor[j1].Real + temp2.Vetor[j].Real) / 2.0 + rows23 * ((temp2.Vetor[j1].Imag + temp2.Vetor[j].Imag) / 2.0) - cols23 * ((temp2.Vetor[j1].Real - temp2.Vetor[j].Real) / 2.0);
                        temp.Mt3D[i, j1, k].Imag = (temp2.Vetor[j1].Imag - temp2.Vetor[j].Imag) / 2.0 - cols23 * ((temp2.Vetor[j1].Imag + temp2.Vetor[j].Imag) / 2.0) - rows23 * ((temp2.Vetor[j1].Real - temp2.Vetor[j].Real) / 2.0);
                    }
                    // Unlike in FFT3DReal, the frequency-cols/2 value goes into the imaginary part
                    // here. The later transforms are linear, so this multiplies that column's
                    // results by i and leaves their magnitudes, the only values used below,
                    // unchanged.
                    temp.Mt3D[i, cols2, k].Real = 0.0;
                    temp.Mt3D[i, cols2, k].Imag = temp2.Vetor[0].Real - temp2.Vetor[0].Imag;
                }

                for (j = 0; j < cols2 + 1; j++)
                {
                    VetorComplexo temp2 = new VetorComplexo(levs);
                    for (k = 0; k < levs; k++)
                        temp2.Vetor[k] = temp.Mt3D[i, j, k];
                    temp2 = FFT(temp2, W2);
                    for (k = 0; k < levs; k++)
                        temp.Mt3D[i, j, k] = temp2.Vetor[k];
                }
            }

            rows22 = 3.141592653589793 / rows2;
            cn2 = System.Math.Cos(rows22);
            sn2 = -System.Math.Sin(rows22);
            cn = cn2;
            sn = sn2;
            for (j = 0; j < rows2 - 1; j++)
            {
                W3.Vetor[j].Real = cn;
                W3.Vetor[j].Imag = sn;
                aux = cn * cn2 - sn * sn2;
                sn = cn * sn2 + sn * cn2;
                cn = aux;
            }
            double max, re, im, mag, escala;
            // temp6 keeps the magnitudes of the frequency-cols/2 plane as (level, row), because
            // MtOut has no unused column to hold them until the layout pass.
            MatrixR temp6 = new MatrixR(levs, rows);
            for (j = 0; j < cols2 + 1; j++)
            {
                for (k = 0; k < levs; k++)
                {
                    VetorComplexo temp4 = new VetorComplexo(rows);
                    for (i = 0; i < rows; i++) temp4.Vetor[i] = temp.Mt3D[i, j, k];
                    temp4 = FFT(temp4, W3);
                    for (i = 0; i < rows; i++)
                        temp.Mt3D[i, j, k] = temp4.Vetor[i];
                }
            }
            // Magnitudes for column frequencies 0..cols/2-1 are parked unshifted in MtOut columns
            // 0..cols/2-1. The maximum is taken over all cols/2 + 1 frequencies.
            max = 0.0;
            for (i = 0; i < rows; i++)
            {
                for (k = 0; k < levs; k++)
                {
                    for (j = 0; j < cols2 + 1; j++)
                    {
                        re = temp.Mt3D[i, j, k].Real;
                        im = temp.Mt3D[i, j, k].Imag;
                        mag = System.Math.Sqrt(re * re + im * im);
                        if (j != cols2) MtOut.MTR3D[i, j, k] = mag;
                        if (mag > max) max = mag;
                        if (j == cols2) temp6[k, i] = mag;
                    }
                }
            }
            // Using the natural logarithm here, against log10 in EspectroFourier, gives the same
            // values, because the base cancels in the ratio log(1 + mag) / log(1 + max).
            escala = 255.0 / System.Math.Log(1.0 + max);

            // Reads the parked magnitudes from columns 0..cols/2-1 and writes scaled values to
            // columns cols/2..cols-1, so reads and writes do not overlap. Column 0 is overwritten
            // only when j == cols/2 + 1, after the pass j == cols/2 has already read it.
            for (j = cols2; j < cols; j++)
            {
                for (i = 0; i < rows2; i++)
                    for (k = 0; k < levs2; k++)
                    {
                        MtOut.MTR3D[i, j, k] = System.Math.Abs(0.5 + System.Math.Log(1 + MtOut.MTR3D[i + rows2, j - cols2, k + levs2]) * escala);
                        if (j == cols2 + 1) MtOut.MTR3D[i + rows2, 0, k + levs2] = System.Math.Abs(0.5 + System.Math.Log(1 + temp6[k, i]) * escala);

                        MtOut.MTR3D[i, j, k + levs2] = System.Math.Abs(0.5 + System.Math.Log(1 + MtOut.MTR3D[i + rows2, j - cols2, k]) * escala);
                        if (j == cols2 + 1) MtOut.MTR3D[i, 0, k + levs2] = System.Math.Abs(0.5 + System.Math.Log(1 + temp6[k, i + rows2]) * escala);

                        MtOut.MTR3D[i + rows2, j, k] = System.Math.Abs(0.5 + System.Math.Log(1 + MtOut.MTR3D[i, j - cols2, k + levs2]) * escala);
                        if (j == cols2 + 1) MtOut.MTR3D[i + rows2, 0, k] = System.Math.Abs(0.5 + System.Math.Log(1 + temp6[k + levs2, i]) * escala);


                        MtOut.MTR3D[i + rows2, j, k + levs2] = System.Math.Abs(0.5 + System.Math.Log(1 + MtOut.MTR3D[i, j - cols2, k]) * escala);
                        if (j == cols2 + 1) MtOut.MTR3D[i, 0, k] = System.Math.Abs(0.5 + System.Math.Log(1 + temp6[k + levs2, i + rows2]) * escala);
                    }
            }

            // The spectrum of a real volume has symmetric magnitudes, |X(-u, -v, -w)| = |X(u, v,
            // w)|, so columns 1..cols/2-1 copy the mirrored entries without conjugation, replacing
            // the parked unscaled magnitudes.
            for (i = 1; i < rows; i++)
            {
                for (j = 1; j < cols2; j++)
                {
                    for (k = 1; k < levs; k++)
                    {
                        MtOut.MTR3D[rows - i, j, levs - k] = MtOut.MTR3D[i, cols - j, k];
                        MtOut.MTR3D[rows - i, j, 0] = MtOut.MTR3D[i, cols - j, 0];
                        MtOut.MTR3D[0, j, levs - k] = MtOut.MTR3D[0, cols - j, k];
                        MtOut.MTR3D[0, j, 0] = MtOut.MTR3D[0, cols - j, 0];
                    }
                }
            }
        }
    }
}
