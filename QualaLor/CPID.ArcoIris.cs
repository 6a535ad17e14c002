/*
 * Paints a strip of equal-width color bands from a text table of colors, in list order from left
 * to right, and turns it upright when vertical is chosen. The public overload parses the text and
 * reads the radio-button choice; the private one sizes the picture from the FormaCLF point (X as
 * columns, Y as rows) and paints it.
 */
using AForge;
using AForge.Imaging;
using AForge.Imaging.Filters;
using System;
using System.Windows.Controls;
using System.Drawing;
using System.Collections.Generic;
using System.Windows;

namespace QualaLor
{
    public partial class CPID
    {
        public static Bitmap ImagemDoArcoIris(FormaCLF fclf, ColecaoRadioButton crb, string strDadosSobreArcoIris)
        {
            var liStrArcoIrisTxtDocsCoresHexRGB = CString.ToListString(CString.StrComApenasUmEspaco ( strDadosSobreArcoIris ), CString.cProximaLinha);
            var liColorArcoIris = CRGB.TabelaCoresArcoIris(liStrArcoIrisTxtDocsCoresHexRGB, CString.cEspacoBranco);
            // The first legend of the radio group means horizontal; any other selection gives a
            // vertical strip.
            var bHorizontal = crb.strLegendaRadioButton.Equals(crb.listaStrLegendasRadioButton[0]);
            return ImagemDoArcoIris(bHorizontal, fclf, liColorArcoIris);
        }
        private static Bitmap ImagemDoArcoIris( bool bHorizontal, FormaCLF fclf, List<Color> listaCoresArcoIris)
        {
            var ptr2dColumasLinhas = fclf.ToPointWPF();
            int icolumas = (int)ptr2dColumasLinhas.X;
            int ilinhas = (int)ptr2dColumasLinhas.Y;

            var bmpArcoIrisH = new Bitmap(listaCoresArcoIris.Count, 1);
            for (int i = 0; i < bmpArcoIrisH.Height; i++)
            {
                for (int j = 0; j < bmpArcoIrisH.Width; j++)
                    bmpArcoIrisH.SetPixel(j, i, listaCoresArcoIris[j]);
            }

            // The color index grows with the column: 7 colors over 350 columns give dK = 0.02, so
            // column 100 uses color 2; the last column always stays below the color count, so the
            // index is in range.
            double dK = ((double)bmpArcoIrisH.Width) / icolumas;
            var bmpOut = new Bitmap(icolumas, ilinhas);
            for (int i = 0; i < bmpOut.Height; i++)
            {
                for (int j = 0; j < bmpOut.Width; j++)
                {
                    int iCor = (int)(dK * j);
                    bmpOut.SetPixel(j, i, listaCoresArcoIris[iCor]);
                }
            }
            // Rotating by 270 degrees swaps width and height, leaving the first color at the
            // bottom.
            if (!bHorizontal)
                bmpOut.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
            return bmpOut;
        }
    }   // fim da classe
}       // fim do namespace
