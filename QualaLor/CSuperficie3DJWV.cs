/*
 * Builds a 3D surface over a square sampling grid from caller-supplied delegates, most often as a
 * pair: one turns a grid pixel and the grid's centre pixel into a scalar, and the other turns that
 * scalar, shape parameters and world x, z into a point. Each builder sizes the grid with
 * CFourier.DimensaoMaximaPotencia2 from the inherited Nx and Nz. It steps world coordinates from
 * Xmin and Zmin, shifts each point by the inherited Center and normalizes it into the inherited
 * extents before handing the grid to CreateFacesWireframes. All but the laplacian builder also
 * turn a percentage into a pixel radius measured against half the grid size. The inherited counts,
 * extents and Center must therefore be set before any builder runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace QualaLor
{
	/// <summary>
	/// Keeps no fields of its own, so every builder reads the grid counts, extents and Center
	/// inherited from SimpleSurface and returns its result only through CreateFacesWireframes.
	/// </summary>
	public class CSuperficie3DJWV : SimpleSurface
	{
        #region Construção de Superfícies
 
        #region Desobstrução do Trecho de um Percentual do Sinal
        ///////////////////////////////////////
        //funciona!! 15/04/2021 : VERSÃO BÁSICA
        public void CriaSuperficie(float[] vtrPercRaio, fdToFloat_2Pti2d fdint, fdToPtr3D_4R fdext)
        {
            // N serves both axes, so the grid is N by N even when Nx and Nz differ; the centre
            // pixel, the step sizes and every array index below derive from it.
            int N = CFourier.DimensaoMaximaPotencia2(Nx, Nz);
            int r0 = N / 2;//centro em pixels
            float Perc = vtrPercRaio[0];
            // R is the pixel radius that CEstatistica.ValorCorrespondenteAPercentual derives from
            // Perc with r0 as reference, so the radius follows half the grid size rather than the
            // world extents.
            int R = CEstatistica.ValorCorrespondenteAPercentual(Perc, r0);
            // fdint takes integer pixel points, and System.Windows also defines a Point type, so
            // the full System.Drawing name is needed here to avoid ambiguity with the imported
            // namespace.
            System.Drawing.Point Centro = new System.Drawing.Point(r0, r0);
            // Dividing by N rather than N - 1 leaves the last sample one step short of Xmax: with
            // Xmin = 0, Xmax = 1 and N = 4, x takes 0, 0.25, 0.5 and 0.75.
            double dX = (Xmax - Xmin) / N;
            double dZ = (Zmax - Zmin) / N;
            Point3D[,] Pontos3D = new Point3D[N, N];
            // ix walks the x axis and iz the z axis, so the first array index is x; the pixel
            // handed to fdint is (ix, iz) in the same order.
            for (int ix = 0; ix < N; ix++)
            {
                double x = Xmin + ix * dX;
                for (int iz = 0; iz < N; iz++)
                {
                    double z = Zmin + iz * dZ;
                    // fdint sees only pixel indices and the centre pixel, never world coordinates;
                    // its scalar is the input the shape delegate turns into a point.
                    float fPix = fdint(new System.Drawing.Point(ix, iz), Centro);
                    // fdext receives the pixel scalar with the pixel radius R as well as the world
                    // x and z, so it fixes the whole point, including the x and z it returns.
                    Pontos3D[ix, iz] = fdext(fPix, R, x, z);
                    // Center is added before normalizing, so GetNormalize sees the shifted point
                    // rather than the raw delegate output.
                    Pontos3D[ix, iz] += (Vector3D)Center;
                    // Every point is normalized against the same inherited extents, so all cells
                    // of one grid share one mapping.
                    Pontos3D[ix, iz] = Utility.GetNormalize(Pontos3D[ix, iz], Xmin, Xmax, Ymin, Ymax, Zmin, Zmax);
                }
            } //for ix

            // Faces and wireframes are built only after every cell of the N by N grid has been
            // filled.
            CreateFacesWireframes(Pontos3D);
        }//fd : f2pf1p1f
        /// <summary>
        /// Vector layout: [0] percentage, [1] AE, [2] AD; fdext takes AE and AD ahead of the pixel
        /// scalar and R.
        /// </summary>
        public void CriaSuperficie(float[] vtrPercRaioCoefsAngularLinear, fdToFloat_2Pti2d fdint, fdToPtr3D_6R fdext)
        {
            int N = CFourier.DimensaoMaximaPotencia2(Nx, Nz);
            int r0 = N / 2;//centro em pixels
            float Perc = vtrPercRaioCoefsAngularLinear[0];
            int R = CEstatistica.ValorCorrespondenteAPercentual(Perc, r0);
            float AE = vtrPercRaioCoefsAngularLinear[1];
            float AD = vtrPercRaioCoefsAngularLinear[2];
            System.Drawing.Point Centro = new System.Drawing.Point(r0, r0);
            double dX = (Xmax - Xmin) / N;
            double dZ = (Zmax - Zmin) / N;
            Point3D[,] Pontos3D = new Point3D[N, N];
            for (int ix = 0; ix < N; ix++)
            {
                double x = Xmin + ix * dX;
                for (int iz = 0; iz < N; iz++)
                {
                    double z = Zmin + iz * dZ;
                    float fPix = fdint(new System.Drawing.Point(ix, iz), Centro);
                    Pontos3D[ix, iz] = fdext(AE, AD, fPix, R, x, z);
                    Pontos3D[ix, iz] += (Vector3D)Center;
                    Pontos3D[ix, iz] = Utility.GetNormalize(Pontos3D[ix, iz], Xmin, Xmax, Ymin, Ymax, Zmin, Zmax);
                }
            } //for ix

            CreateFacesWireframes(Pontos3D);
        }//fd : f2pf3p1f
        /// <summary>
        /// Vector layout: [0] percentage, [1] width; the width is truncated to int, so 2.9 becomes
        /// 2, and fdext takes it first.
        /// </summary>
        public void CriaSuperficie(float[] vtrPercRaioLargura, fdToFloat_2Pti2d fdint, fdToPtr3D_Int4R fdext)
        {
            int N = CFourier.DimensaoMaximaPotencia2(Nx, Nz);
            int r0 = N / 2;//centro em pixels
            float Perc = vtrPercRaioLargura[0];
            int R = CEstatistica.ValorCorrespondenteAPercentual(Perc, r0);
            int L = (int)vtrPercRaioLargura[1];
            System.Drawing.Point Centro = new System.Drawing.Point(r0, r0);
            double dX = (Xmax - Xmin) / N;
            double dZ = (Zmax - Zmin) / N;
            Point3D[,] Pontos3D = new Point3D[N, N];
            for (int ix = 0; ix < N; ix++)
            {
                double x = Xmin + ix * dX;
                for (int iz = 0; iz < N; iz++)
                {
                    double z = Zmin + iz * dZ;
                    float fPix = fdint(new System.Drawing.Point(ix, iz), Centro);
                    Pontos3D[ix, iz] = fdext(L, fPix, R, x, z);
                    Pontos3D[ix, iz] += (Vector3D)Center;
                    Pontos3D[ix, iz] = Utility.GetNormalize(Pontos3D[ix, iz], Xmin, Xmax, Ymin, Ymax, Zmin, Zmax);
                }
            } //for ix

            CreateFacesWireframes(Pontos3D);
        }//fd : f2pI1p1f
        /// <summary>
        /// Vector layout: [0] percentage, [1] AE, [2] AD, [3] width truncated to int; fdext gets
        /// the width first, then AE, AD, the pixel scalar and R.
        /// </summary>
        public void CriaSuperficie(float[] vtrPercRaioCoefsAngularLinearLargura, fdToFloat_2Pti2d fdint, fdToPtr3D_Int6R fdext)
        {
            int N = CFourier.DimensaoMaximaPotencia2(Nx, Nz);
            int r0 = N / 2;//centro em pixels
            float Perc = vtrPercRaioCoefsAngularLinearLargura[0];
            int R = CEstatistica.ValorCorrespondenteAPercentual(Perc, r0);
            float AE = vtrPercRaioCoefsAngularLinearLargura[1];
            float AD = vtrPercRaioCoefsAngularLinearLargura[2];
            int L = (int)vtrPercRaioCoefsAngularLinearLargura[3];
            System.Drawing.Point Centro = new System.Drawing.Point(r0, r0);
            double dX = (Xmax - Xmin) / N;
            double dZ = (Zmax - Zmin) / N;
            Point3D[,] Pontos3D = new Point3D[N, N];
            for (int ix = 0; ix < N; ix++)
            {
                double x = Xmin + ix * dX;
                for (int iz = 0; iz < N; iz++)
                {
                    double z = Zmin + iz * dZ;
                    float fPix = fdint(new System.Drawing.Point(ix, iz), Centro);
                    Pontos3D[ix, iz] = fdext(L, AE, AD, fPix, R, x, z);
                    Pontos3D[ix, iz] += (Vector3D)Center;
                    Pontos3D[ix, iz] = Utility.GetNormalize(Pontos3D[ix, iz], Xmin, Xmax, Ymin, Ymax, Zmin, Zmax);
                }
            } //for ix

            CreateFacesWireframes(Pontos3D);
        }// fd : f2pf2pI1p1f
        /// <summary>
        /// Unlike the other overloads, the order sits at index 1, the coefficients at 2 and 3 and
        /// the width at 4, yet fdext takes them as L, AE, AD, fPix, R, Ordem, so vector order and
        /// call order differ.
        /// </summary>
        public void CriaSuperficie(float[] vtrPercRaioOrdemCoefsAngularLinearLargura, fdToFloat_2Pti2d fdint, fdToPtr3D_Int7R fdext)
        {
            int N = CFourier.DimensaoMaximaPotencia2(Nx, Nz);
            int r0 = N / 2;//centro em pixels
            float Perc = vtrPercRaioOrdemCoefsAngularLinearLargura[0];
            int R = CEstatistica.ValorCorrespondenteAPercentual(Perc, r0);
            float AE = vtrPercRaioOrdemCoefsAngularLinearLargura[2];
            float AD = vtrPercRaioOrdemCoefsAngularLinearLargura[3];
            float Ordem = vtrPercRaioOrdemCoefsAngularLinearLargura[1];
            int L = (int)vtrPercRaioOrdemCoefsAngularLinearLargura[4];
            System.Drawing.Point Centro = new System.Drawing.Point(r0, r0);
            double dX = (Xmax - Xmin) / N;
            double dZ = (Zmax - Zmin) / N;
            Point3D[,] Pontos3D = new Point3D[N, N];
            for (int ix = 0; ix < N; ix++)
            {
                double x = Xmin + ix * dX;
                for (int iz = 0; iz < N; iz++)
                {
                    double z = Zmin + iz * dZ;
                    float fPix = fdint(new System.Drawing.Point(ix, iz), Centro);
                    Pontos3D[ix, iz] = fdext(L, AE, AD, fPix, R, Ordem, x, z);
                    Pontos3D[ix, iz] += (Vector3D)Center;
                    Pontos3D[ix, iz] = Utility.GetNormalize(Pontos3D[ix, iz], Xmin, Xmax, Ymin, Ymax, Zmin, Zmax);
                }
            } //for ix

            CreateFacesWireframes(Pontos3D);
        }//fd : f2pf2pI1p2f

        /// <summary>
        /// Vector layout: [0] percentage, [1] order; the order stays a float and reaches fdext
        /// after the pixel scalar and R.
        /// </summary>
        public void CriaSuperficieButterworth(float[] vtrPercRaioOrdem, fdToFloat_2Pti2d fdint, fdToPtr3D_5R fdext)
        {
            int N = CFourier.DimensaoMaximaPotencia2(Nx, Nz);
            int r0 = N / 2;//centro em pixels
            float Perc = vtrPercRaioOrdem[0];
            int R = CEstatistica.ValorCorrespondenteAPercentual(Perc, r0);
            float Ordem = vtrPercRaioOrdem[1];
            System.Drawing.Point Centro = new System.Drawing.Point(r0, r0);
            double dX = (Xmax - Xmin) / N;
            double dZ = (Zmax - Zmin) / N;
            Point3D[,] Pontos3D = new Point3D[N, N];
            for (int ix = 0; ix < N; ix++)
            {
                double x = Xmin + ix * dX;
                for (int iz = 0; iz < N; iz++)
                {
                    double z = Zmin + iz * dZ;
                    float fPix = fdint(new System.Drawing.Point(ix, iz), Centro);
                    Pontos3D[ix, iz] = fdext(fPix, R, Ordem, x, z);
                    Pontos3D[ix, iz] += (Vector3D)Center;
                    Pontos3D[ix, iz] = Utility.GetNormalize(Pontos3D[ix, iz], Xmin, Xmax, Ymin, Ymax, Zmin, Zmax);
                }
            } //for ix

            CreateFacesWireframes(Pontos3D);
        }//fd : fBut1p1f2p
        /// <summary>
        /// Vector layout: [0] percentage, [1] order, [2] AE, [3] AD; fdext takes AE and AD first
        /// and the order after R.
        /// </summary>
        public void CriaSuperficieButterworth(float[] vtrPercRaioOrdemCoefsAngularLinear, fdToFloat_2Pti2d fdint, fdToPtr3D_7R fdext)
        {
            int N = CFourier.DimensaoMaximaPotencia2(Nx, Nz);
            int r0 = N / 2;//centro em pixels
            float Perc = vtrPercRaioOrdemCoefsAngularLinear[0];
            int R = CEstatistica.ValorCorrespondenteAPercentual(Perc, r0);
            float Ordem = vtrPercRaioOrdemCoefsAngularLinear[1];
            float AE = vtrPercRaioOrdemCoefsAngularLinear[2];
            float AD = vtrPercRaioOrdemCoefsAngularLinear[3];
            System.Drawing.Point Centro = new System.Drawing.Point(r0, r0);
            double dX = (Xmax - Xmin) / N;
            double dZ = (Zmax - Zmin) / N;
            Point3D[,] Pontos3D = new Point3D[N, N];
            for (int ix = 0; ix < N; ix++)
            {
                double x = Xmin + ix * dX;
                for (int iz = 0; iz < N; iz++)
                {
                    double z = Zmin + iz * dZ;
                    float fPix = fdint(new System.Drawing.Point(ix, iz), Centro);
                    Pontos3D[ix, iz] = fdext(AE, AD, fPix, R, Ordem, x, z);
                    Pontos3D[ix, iz] += (Vector3D)Center;
                    Pontos3D[ix, iz] = Utility.GetNormalize(Pontos3D[ix, iz], Xmin, Xmax, Ymin, Ymax, Zmin, Zmax);
                }
            } //for ix

            CreateFacesWireframes(Pontos3D);
        }//fd : fBut1p1f2p2f
        /// <summary>
        /// Vector layout: [0] percentage, [1] order, [2] width truncated to int; fdext takes the
        /// width first and the order after R.
        /// </summary>
        public void CriaSuperficieButterworth(float[] vtrPercRaioOrdemLargura, fdToFloat_2Pti2d fdint, fdToPtr3D_Int5R fdext)
        {
            int N = CFourier.DimensaoMaximaPotencia2(Nx, Nz);
            int r0 = N / 2;//centro em pixels
            float Perc = vtrPercRaioOrdemLargura[0];
            int R = CEstatistica.ValorCorrespondenteAPercentual(Perc, r0);
            float Ordem = vtrPercRaioOrdemLargura[1];
            int L = (int)vtrPercRaioOrdemLargura[2];
            System.Drawing.Point Centro = new System.Drawing.Point(r0, r0);
            double dX = (Xmax - Xmin) / N;
            double dZ = (Zmax - Zmin) / N;
            Point3D[,] Pontos3D = new Point3D[N, N];
            for (int ix = 0; ix < N; ix++)
            {
                double x = Xmin + ix * dX;
                for (int iz = 0; iz < N; iz++)
                {
                    double z = Zmin + iz * dZ;
                    float fPix = fdint(new System.Drawing.Point(ix, iz), Centro);
                    Pontos3D[ix, iz] = fdext(L, fPix, R, Ordem, x, z);
                    Pontos3D[ix, iz] += (Vector3D)Center;
                    Pontos3D[ix, iz] = Utility.GetNormalize(Pontos3D[ix, iz], Xmin, Xmax, Ymin, Ymax, Zmin, Zmax);
                }
            } //for ix

            CreateFacesWireframes(Pontos3D);
        }//fd : fBut1p1I1p1f

        /// <summary>
        /// Uses the same fdToPtr3D_4R signature as the first CriaSuperficie overload but reshapes
        /// the pixel scalar itself before calling fdext; vector [0] percentage, [1] width truncated
        /// to int.
        /// </summary>
        public void CriaSuperficieGaussiana(float[] vtrPercRaioLargura,fdToFloat_2Pti2d fdint, fdToPtr3D_4R fdext)
        {
            int N = CFourier.DimensaoMaximaPotencia2(Nx, Nz);
            int r0 = N / 2;//centro em pixels
            float Perc = vtrPercRaioLargura[0];
            int R = CEstatistica.ValorCorrespondenteAPercentual(Perc, r0);
            int L = (int)vtrPercRaioLargura[1];
            System.Drawing.Point Centro = new System.Drawing.Point(r0, r0);
            double dX = (Xmax - Xmin) / N;
            double dZ = (Zmax - Zmin) / N;
            Point3D[,] Pontos3D = new Point3D[N, N];
            for (int ix = 0; ix < N; ix++)
            {
                double x = Xmin + ix * dX;
                for (int iz = 0; iz < N; iz++)
                {
                    double z = Zmin + iz * dZ;
                    float fPix = fdint(new System.Drawing.Point(ix, iz), Centro);
                    // The scalar becomes the square of CMatematica.DiferencaDeQuadrados(fPix, R)
                    // divided by fPix * L, which folds the radius and the width into fPix here
                    // instead of in the delegate.
                    fPix = (float)Math.Pow(CMatematica.DiferencaDeQuadrados(fPix, R)/(fPix*L), 2);
                    // Because R and L are already folded into fPix, fdext gets 1 in the radius
                    // slot instead of R.
                    Pontos3D[ix, iz] = fdext(fPix, 1, x, z);
                    Pontos3D[ix, iz] += (Vector3D)Center;
                    Pontos3D[ix, iz] = Utility.GetNormalize(Pontos3D[ix, iz], Xmin, Xmax, Ymin, Ymax, Zmin, Zmax);
                }
            } //for ix

            CreateFacesWireframes(Pontos3D);
        }//fd : fG1p1I1p1f
        /// <summary>
        /// Vector layout: [0] percentage, [1] AE, [2] AD, [3] width truncated to int; the width is
        /// used only in the reshaping below, not passed to fdext.
        /// </summary>
        public void CriaSuperficieGaussiana(float[] vtrPercRaioCoefsAngularLinearLargura, fdToFloat_2Pti2d fdint, fdToPtr3D_6R fdext)
        {
            int N = CFourier.DimensaoMaximaPotencia2(Nx, Nz);
            int r0 = N / 2;//centro em pixels
            float Perc = vtrPercRaioCoefsAngularLinearLargura[0];
            int R = CEstatistica.ValorCorrespondenteAPercentual(Perc, r0);
            float AE = vtrPercRaioCoefsAngularLinearLargura[1];
            float AD = vtrPercRaioCoefsAngularLinearLargura[2];
            int L = (int)vtrPercRaioCoefsAngularLinearLargura[3];
            System.Drawing.Point Centro = new System.Drawing.Point(r0, r0);
            double dX = (Xmax - Xmin) / N;
            double dZ = (Zmax - Zmin) / N;
            Point3D[,] Pontos3D = new Point3D[N, N];
            for (int ix = 0; ix < N; ix++)
            {
                double x = Xmin + ix * dX;
                for (int iz = 0; iz < N; iz++)
                {
                    double z = Zmin + iz * dZ;
                    float fPix = fdint(new System.Drawing.Point(ix, iz), Centro);
                    // Same reshaping as the other gaussian builder: the radius and width are
                    // folded into the scalar before the delegate sees it.
                    fPix = (float)Math.Pow(CMatematica.DiferencaDeQuadrados(fPix, R) / (fPix * L), 2);
                    // AE and AD go ahead of the reshaped scalar, with 1 again standing in the
                    // radius slot.
                    Pontos3D[ix, iz] = fdext(AE, AD, fPix, 1, x, z);
                    Pontos3D[ix, iz] += (Vector3D)Center;
                    Pontos3D[ix, iz] = Utility.GetNormalize(Pontos3D[ix, iz], Xmin, Xmax, Ymin, Ymax, Zmin, Zmax);
                }
            } //for ix

            CreateFacesWireframes(Pontos3D);
        }//fd : fG1p1f2pf1p1f
        
        /// <summary>
        /// Vector layout: [0] percentage, [1] and [2] two gains, [3] a cutoff radius kept as a raw
        /// float.
        /// </summary>
        public void CriaSuperficieHomomorficaGaussiana(float[] vtrPercRaioGamaLGamaRc, fdToFloat_2Pti2d fdint, fdToPtr3D_7R fdext) 
        {
            int N = CFourier.DimensaoMaximaPotencia2(Nx, Nz);
            int r0 = N / 2;//centro em pixels
            float Perc = vtrPercRaioGamaLGamaRc[0];
            int R = CEstatistica.ValorCorrespondenteAPercentual(Perc, r0);
            float Ganhoa = vtrPercRaioGamaLGamaRc[1];
            float ganhob = vtrPercRaioGamaLGamaRc[2];
            // Unlike R, the cutoff is not passed through ValorCorrespondenteAPercentual, so it
            // reaches fdext in whatever units the caller stored.
            float raiocutoff = vtrPercRaioGamaLGamaRc[3];
            System.Drawing.Point Centro = new System.Drawing.Point(r0, r0);
            double dX = (Xmax - Xmin) / N;
            double dZ = (Zmax - Zmin) / N;
            Point3D[,] Pontos3D = new Point3D[N, N];
            for (int ix = 0; ix < N; ix++)
            {
                double x = Xmin + ix * dX;
                for (int iz = 0; iz < N; iz++)
                {
                    double z = Zmin + iz * dZ;
                    float fPix = fdint(new System.Drawing.Point(ix, iz), Centro);
                    
                    // fdext receives the pixel scalar, the pixel radius R, both gains and the raw
                    // cutoff, in that order, before x and z.
                    Pontos3D[ix, iz] = fdext(fPix, R, Ganhoa, ganhob, raiocutoff, x, z);
                    Pontos3D[ix, iz] += (Vector3D)Center;
                    Pontos3D[ix, iz] = Utility.GetNormalize(Pontos3D[ix, iz], Xmin, Xmax, Ymin, Ymax, Zmin, Zmax);
                }
            } //for ix

            CreateFacesWireframes(Pontos3D);
        }//fd : fHomomorfica1p4f2p
        
        /// <summary>
        /// Takes no parameter vector and no shape delegate: the single delegate yields the height
        /// directly from world positions, and the point is assembled here.
        /// </summary>
        public void CriaSuperficieLaplaciana(fdToR_2Ptr2d fd)
        {
            int N = CFourier.DimensaoMaximaPotencia2(Nx, Nz);
            // The centre here is the midpoint of the world extents as a System.Windows.Point, not
            // a pixel; Xmin = -2, Xmax = 2, Zmin = 0 and Zmax = 4 give (0, 2).
            Point Centro = new Point(0.5 * (Xmin + Xmax), 0.5 * (Zmin + Zmax));
            double dX = (Xmax - Xmin) / N;
            double dZ = (Zmax - Zmin) / N;
            Point3D[,] Pontos3D = new Point3D[N, N];
            
            for (int ix = 0; ix < N; ix++)
            {
                double x = Xmin + ix * dX;
                for (int iz = 0; iz < N; iz++)
                {
                    double z = Zmin + iz * dZ;

                    // fd is evaluated at world (x, z) against the world centre, so N affects its
                    // result only through where the samples fall.
                    double fPix = fd(new Point(x, z), Centro);
                    // The height is the negated delegate value, so a positive result from fd
                    // places the point below y = 0 before the shift and normalization.
                    Pontos3D[ix, iz] = new Point3D(x, -fPix, z);
                    Pontos3D[ix, iz] += (Vector3D)Center;
                    Pontos3D[ix, iz] = Utility.GetNormalize(Pontos3D[ix, iz], Xmin, Xmax, Ymin, Ymax, Zmin, Zmax);
                }
            } 

            // The grid passes to CreateFacesWireframes exactly as in the pixel-based builders,
            // only after every cell is set.
            CreateFacesWireframes(Pontos3D);
        }
        #endregion

        #endregion
        /// <summary>
        /// Adds nothing to construction; the counts, extents and Center the builders read all come
        /// from SimpleSurface.
        /// </summary>
        public CSuperficie3DJWV()
		{
		}
	}
}
