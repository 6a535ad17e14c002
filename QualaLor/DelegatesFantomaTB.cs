using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Media;

using Microsoft.Win32;
using System.Windows.Forms;

using System.Collections.Generic;
using System.Windows.Controls;
using Caliburn.Micro;


namespace QualaLor
{
    // Delegates void com 2 sgis e 2 str
    public delegate void fdToVoid_2Sgi2Str(CFantomaSGI fansgi1, CFantomaSGI fansgi2,
        string str1, string str2);

    // Delegates void com 2 str
    public delegate void fdToVoid_2Str(string str1, string str2);

    // Delegates void com 3 str
    public delegate void fdToVoid_3Str(string str1, string str2, string str3);

    // Delegates que não retorna nada e tem array 1D com parâmetro
    public delegate void fdToVoid_Array1DStr(string[] strs);

    // Delegates que não retorna nada e tem array 1D e string com parâmetro
    public delegate void fdToVoid_Array1DStrStr(string[] strs, string str);

    // Delegates void com 2 bool e array 1D
    public delegate void fdToVoid_2BoolArray1DStr(bool boolvalor1,
            bool boolvalor2, string[] strs);

    // Delegates void com 2 bool e str
    public delegate void fdToVoid_2BoolStr(bool boolvalor1, bool boolvalor2, string str);

    // Delegates void com bool e str
    public delegate void fdToVoid_BoolStr(bool boolvalor, string str);

    // Delegates que não retorna nada e com EnumVisualBMP, fclf, mt e str
    public delegate void fdToVoid_2EnumVisualFclfStr(EnumVisualBMP enumvalor1,
        EnumMedidasTendencia enumvalor2, FormaCLF fclf, string str);

    // Delegates que não retorna nada e com EnumVisualBMP, fclf, mt e array 1D string
    public delegate void fdToVoid_2EnumVisualFclfArray1DStr(EnumVisualBMP enumvalor1,
        EnumMedidasTendencia enumvalor2, FormaCLF fclf, string[] strs);

    // Delegates que não retorna nada e com EnumVisualBMP, fclf e array 1D string
    public delegate void fdToVoid_EnumVisualFclfArray1DStr(EnumVisualBMP enumvalor,
        FormaCLF fclf, string[] strs);

    // Delegates que não retorna nada e com fclf 2 sgi e 2 str
    public delegate void fdToVoid_Fclf2Sgi2Str(FormaCLF fclf, CFantomaSGI fansgi1,
        CFantomaSGI fansgi2, string str1, string str2);

    // Delegates que não retorna nada e com fclf 2 str
    public delegate void fdToVoid_Fclf2Str(FormaCLF fclf, string str1, string str2);

    // Delegates que não retorna nada e com fclf e 3 str
    public delegate void fdToVoid_Fclf3Str(FormaCLF fclf, string str1, string str2, string str3);

    // Delegates que não retorna nada e com fclf e array 1D de string
    public delegate void fdToVoid_FclfArray1DStr(FormaCLF fclf, string[] strs);

    // Delegates que não retorna nada e com fclf, array 1D de string e string
    public delegate void fdToVoid_FclfArray1DStrStr(FormaCLF fclf, string[] strs, string str);

    // Delegates que não retorna nada
    public delegate void fdToVoid_kitGraficos(kitGraficos kit);

    // Delegates que não retorna nada e com fclf e radiobutton e array 1D de string
    public delegate void fdToVoid_FclfCrbArray1DStr(FormaCLF fclf, ColecaoRadioButton crb, string[] strs);

    // Delegates que não retorna nada e com fclf e radiobutton e str
    public delegate void fdToVoid_FclfCrbStr(FormaCLF fclf, ColecaoRadioButton crb, string str);

    // Delegates que não retorna nada e com fclf, planilha e string
    public delegate void fdToVoid_FclfPlhStr(FormaCLF fclf, Planilha plh, string str);

    // Delegates que não retorna nada e com fclf, sgi e string
    public delegate void fdToVoid_FclfSgiStr(FormaCLF fclf, CFantomaSGI fansgi, string str);

    // Delegates que não retorna nada e com fclf, sgi e delegate PhantomSgiFromDoubleAndSgi
    public delegate void ActionClfSgiAndDoubleFunction(FormaCLF fclf, CFantomaSGI fan, PhantomSgiFromDoubleAndSgi fd);

    // Delegates que não retorna nada e com fclf e array 1D de string e string
    public delegate void fdToVoid_FclfStrsStr(FormaCLF fclf, string[] strs, string str);

    // Delegates que não retorna nada e com fclf, string e dois arrays 1D de string
    public delegate void fdToVoid_FclfStr2Array1DStr(FormaCLF fclf, string str, string[] strs1, string[] strs2);

    // Delegates que não retorna nada e com bool, fclf, sgi e string
    public delegate void fdToVoid_BoolFclfSgiStr(bool boolvalor, FormaCLF fclf, CFantomaSGI fansgi, string str);

    // Delegates que não retorna nada e com fclf e string
    public delegate void fdToVoid_FclfStr(FormaCLF fclf, string str);

    // Delegates que não retorna nada e com 2 fclf, str e delegate
    public delegate void fdToVoid_2FclfStrFD(FormaCLF fclf1, FormaCLF fclf2,
        string str, fdToSgi_Point3DRStr fd);

    // Delegates que não retorna nada e com planilha e 2 string
    public delegate void fdToVoid_Plh2Str(Planilha plh, string str1, string str2);

    // Delegates que não retorna nada e com planilha e string
    public delegate void fdToVoid_PlhStr(Planilha plh, string str);

    // Delegates que não retorna nada e com forma e 2 string
    public delegate void fdToVoid_CForm2Str(CForm forma, string str1, string str2);

    // Delegates que não retorna nada e com forma, planilha e string
    public delegate void fdToVoid_CFormPlhStr(CForm forma, Planilha plh, string str);

    // Delegates que não retorna nada e com planilha, lista de strings, string e sgi referenciado
    public delegate void fdToVoid_PlhCListStringStrRefSgi(Planilha plh,
        CListString lista, string str, ref CFantomaSGI fan);

    // Delegates que não retorna nada e com planilha e sgi
    public delegate void fdToVoid_PlhSgi(Planilha plh, CFantomaSGI fan);

    // Delegates que não retorna nada e com planilha, sgi e string
    public delegate void fdToVoid_PlhSgiStr(Planilha plh, CFantomaSGI fan, string str);

    // Delegates que não retorna nada e com chart
    public delegate void fdToVoid_ChartWF(CChartWF chart);

    // Delegates que não retorna nada
    public delegate void fdToVoid_Str(string str);

    // Delegates que não retorna nada e com reamostrage, fclf e sgi
    public delegate void fdToVoid_EnumFclfSgi(EnumTipoReamostragem enumvalor,
        FormaCLF fclf, CFantomaSGI fan);

    // Delegates que não retorna nada e com reamostragem, fclf e string
    public delegate void fdToVoid_EnumFclfStr(EnumTipoReamostragem enumvalor,
        FormaCLF fclf, string str);

    // Delegates que não retorna nada e com reamostragem, dobulze e string
    public delegate void fdToVoid_EnumRStr(EnumTipoReamostragem enumvalor,
        double valor, string str);

    // Delegates que não retorna nada e com reamostragem, fclf e array de str
    public delegate void fdToVoid_EnumReamostragemFclfArray1DStr(
        EnumTipoReamostragem enumReamostragem, FormaCLF fclf, string[] strs);

    // Delegates que não retorna nada e com enum Visualizar e sgi
    public delegate void fdToVoid_EnumSgi(EnumVisualBMP enumVisual, CFantomaSGI fansgi);

    // Delegates que não retorna nada e com enum Visualizar, fclf e array de str
    public delegate void fdToVoid_EnumVisualBmpFclfArray1DStr(EnumVisualBMP enumVisual,
        FormaCLF fclf, string[] strs);

    // Delegates que não retorna nada e com array de sgi
    public delegate void fdToVoid_Array1DSgi(CFantomaSGI[] vtfan);

    // Delegates que não retorna nada e com vetor da CChartWF tendo um vetor como parametro
    public delegate void fdToVoid_CChart2VectorRFD(CChartWF cchart, VectorR vtrXu1, VectorR vtrXu2, fdToR_RVectorR fd);

    // Delegates que não retorna nada e com vetor da CChartWF tendo um vetor como parametro
    public delegate void fdToVoid_CChartVectorRFD(CChartWF cchart, VectorR vtrXu, fdToR_RVectorR fd);

    // Delegates que não retorna nada e com vetor da CChartWF tendo um vetor como parametro
    public delegate void fdToVoid_CChartListVectorRFD(CChartWF cchart, List<VectorR> listVectorR, fdToR_RVectorR fd);

    // Delegates que não retorna nada e com planilha e sgi e 2 lists de string
    public delegate void fdToVoid_PlhSgi2CListString(Planilha plh, CFantomaSGI fan, CListString listStr1, CListString listStr2);

    // Delegates que não retorna nada e com método que retorna abertura pelo openfile
    public delegate void fdToVoid_Open(System.Windows.Forms.OpenFileDialog dlg);

    // Delegates que não retorna nada e com retangulo e array de string
    public delegate void fdToVoid_RetArray1DStr(System.Drawing.Rectangle retCorte, string[] strs);

    // Delegates que não retorna nada e com dois objetos
    public delegate void fdToVoid_ObjEventArgs(object sender, EventArgs e);

    // Delegates que não retorna nada e com dois objetos
    public delegate void fdToVoid_ObjRoutedEventArgs(object sender, RoutedEventArgs e);

    // Delegates que aceita uma string e duas delegates diferentes
    public delegate void fdToVoid_Str2FD(string str,
        fdToArray1DCBmp_CBmp fdi1, fdToVoid_StrArray1DCBmp fdi2);

    // Delegates que aceita uma string e array de cbmp diferentes
    public delegate void fdToVoid_StrArray1DCBmp(string str, CBitmap[] vtcbmp);

    // Delegates void que aceita planilha, Sgi e 2 string
    public delegate void fdToVoid_PlhSgi2Str(Planilha plh, CFantomaSGI fan, string str1, string str2);
}
