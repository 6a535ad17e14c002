/*
 * Delegate types whose names give the return type after fdTo (Bmp for Bitmap, Array1DBmp for
 * Bitmap[], Bin for CFantomaBin), then after the underscore the kinds of parameters in order. They
 * let callers pass image operations of matching shapes as values.
 */
using System.Windows.Media;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using C1.WPF.C1Chart;
using AForge.Imaging;
using HelixToolkit.Wpf;

namespace QualaLor

{
    // delegates de uso interno ao programa

    public delegate Bitmap fdToBmp_Open(OpenFileDialog dlgOpen);
    public delegate Bitmap fdToBmp_Fclf(FormaCLF fclf);
    
    public delegate Bitmap fdToBmp_FclfBmp(FormaCLF fclf, Bitmap bmp);
    public delegate Bitmap fdToBmp_FclfPlhBmp(FormaCLF fclf, Planilha plh, Bitmap bmp);
    public delegate Bitmap fdToBmp_FclfCrbBmp(FormaCLF fclf, ColecaoRadioButton crb, Bitmap bmp);
    public delegate Bitmap fdToBmp_FclfBoolCrbBmp(FormaCLF fclf, bool boolValor, ColecaoRadioButton crb, Bitmap bmp);

    /// <summary>
    /// Takes a flag, a two-dimensional double array and the Bitmap to work on.
    /// </summary>
    public delegate Bitmap fdToBmp_BoolArray2DRBmp(bool boolvalor, double[,] mtr2d, Bitmap bmp);


    public delegate Bitmap fdToBmp_Array2DRBmp(double[,] mtr2d, Bitmap bmp);


    public delegate Bitmap fdToBmp_PtBmp(System.Windows.Point ptr2d, Bitmap bmp);
    public delegate Bitmap fdToBmp_PlhBmp(Planilha plh, Bitmap bmp);
    public delegate Bitmap fdToBmp_RBmp(double valor, Bitmap bmp);

    /// <summary>
    /// Together with the next three, these build their Bitmap from a CFantoma, with no input
    /// Bitmap.
    /// </summary>
    public delegate Bitmap fdToBmp_EnumFclfSgi(EnumVisualBMP enumvalor, FormaCLF fclf, CFantoma fan);
    public delegate Bitmap fdToBmp_EnumFclfVDSgi(EnumProjecaoDeImagem enumvalor, FormaCLF fclf, VetorDados vetor, CFantoma fan);
    public delegate Bitmap fdToBmp_FclfSgi(FormaCLF fclf, CFantoma fan);
    public delegate Bitmap fdToBmp_PlhSgi(Planilha plh, CFantoma fan);
    /// <summary>
    /// Here and in the next two, the last parameter is itself a delegate, so the caller passes in
    /// the per-image operation to apply.
    /// </summary>
    public delegate Bitmap fdToBmp_FormFclfBmp_FDBMPR(Form forma, FormaCLF fclf, Bitmap bmp, fdToBmp_RBmp fd);
    public delegate Bitmap fdToBmp_FormFclfBmp_FDBMPPLH(Form forma, FormaCLF fclf, Bitmap bmp, fdToBmp_PlhBmp fd);
    public delegate Bitmap fdToBmp_FclfBmp_FDR(FormaCLF fclf, Bitmap bmp, fdToR_Array2DR fd);
    public delegate Bitmap fdToBmp_EnumBoolBmp(EnumDeteccaoFronteirasImagensColoridas enumvalor, bool boolvalor, Bitmap bmp);
    public delegate Bitmap fdToBmp_EnumOpen(EnumImplementacaoDICOM enumvalor, OpenFileDialog dlgOpen);
    public delegate Bitmap fdToBmp_Bool3Bmp(bool boolvalor, Bitmap bmp1, Bitmap bmp2, Bitmap bmp3);
    public delegate Bitmap fdToBmp_EnumFclfBmp(EnumTipoReamostragem enumvalor, FormaCLF fclf, Bitmap bmp);
    public delegate Bitmap fdToBmp_PointCollectionBmp(PointCollection colecaoPtr2d, Bitmap bmp);
    public delegate Bitmap fdToBmp_3Bmp(Bitmap bmp1, Bitmap bmp2, Bitmap bmp3);
    public delegate Bitmap fdToBmp_2Bmp(Bitmap bmp1, Bitmap bmp2);
    public delegate Bitmap fdToBmp_Bmp(Bitmap bmp);
    public delegate Bitmap fdToBmp_FormBmp(Form forma, Bitmap bmp);
    public delegate Bitmap fdToBmp_Form(Form forma);
    public delegate Bitmap fdToBmp_FclfCrbOpen(FormaCLF fclf, ColecaoRadioButton crb, OpenFileDialog dlgOpen);
    public delegate Bitmap fdToBmp_FormFclfBmp(Form forma, FormaCLF fclf, Bitmap bmp);
    /// <summary>
    /// These three return several Bitmaps in an array instead of one.
    /// </summary>
    public delegate Bitmap[] fdToArray1DBmp_FclfBmp(FormaCLF fclf, Bitmap bmp);
    public delegate Bitmap[] fdToArray1DBmp_Bmp(Bitmap bmp);
    public delegate Bitmap[] fdToArray1DBmp_RBmp(double valor, Bitmap bmp);
    public delegate Bitmap fdToBmp_FormBoolFclfCrbBmp(Form forma, bool boolvalor, FormaCLF fclf, ColecaoRadioButton crb, Bitmap bmp);
    public delegate Bitmap fdToBmp_FclfCrbStr(FormaCLF fclf, ColecaoRadioButton crb, string str);
    /// <summary>
    /// The only delegate taking a list of file names.
    /// </summary>
    public delegate Bitmap fdToBmp_Array1DStr(string[] strsNomesArquivosBMP);

    /// <summary>
    /// The only delegate here that returns a CFantomaBin rather than bitmaps.
    /// </summary>
    public delegate CFantomaBin fdToBin_EnumFclfBin(EnumTipoReamostragem enumvalor, FormaCLF fclf, CFantomaBin fanbit);

    public delegate Bitmap fdToBmp_Fclf2Bmp(FormaCLF fclf, Bitmap bmp1, Bitmap bmp2);

    public delegate Bitmap fdToBmp_BoolPlhBmp(bool boolvalor, Planilha plh, Bitmap bmp);

    public delegate Bitmap fdToBmp_Array1DRBmp(double[] vtr, Bitmap bmp);



}
