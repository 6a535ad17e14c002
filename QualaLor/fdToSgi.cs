using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Media;
using System.Windows.Controls.DataVisualization.Charting;
using Microsoft.Win32;
using HelixToolkit;
using HelixToolkit.Wpf;

namespace QualaLor
{
    // Delegate que retorna um sgi e não recebe parâmetro
    public unsafe delegate CFantomaSGI GetPhantomSgi();

    // Delegate que retorna um sgi e aceita variável reamostragem, enum visual e FormaCLF
    public unsafe delegate CFantomaSGI PhantomSgiFromTwoEnumsAndClf(EnumTipoReamostragem enumvalor1, EnumVisualBMP enumvalor2,
        FormaCLF fclf);

    // Delegate que retorna um sgi e aceita duas variáveis FormaCLF
    public unsafe delegate CFantomaSGI PhantomSgiFromTwoClfs(FormaCLF fclf1, FormaCLF fclf2);

    // Delegate que retorna um sgi e aceita duas variáveis FormaCLF e Sgi
    public unsafe delegate CFantomaSGI PhantomSgiFromTwoClfsAndSgi(FormaCLF fclf1, FormaCLF fclf2,
        CFantomaSGI fan);

    // Delegate que retorna um sgi e aceita dois Sgi
    public unsafe delegate CFantomaSGI PhantomSgiFromTwoSgi(CFantomaSGI fan1, CFantomaSGI fan2);

    // Delegate que retorna um sgi e aceita vetor de double e dois Sgi
    public unsafe delegate CFantomaSGI fdToSgi_Array1DR2Sgi(double[] vtr, CFantomaSGI fan1, CFantomaSGI fan2);

    // Delegate que retorna um sgi e aceita vetor de double e Sgi
    public unsafe delegate CFantomaSGI fdToSgi_Array1DRSgi(double[] vtr, CFantomaSGI fan);

    // Delegate que retorna um sgi e aceita array de string
    public unsafe delegate CFantomaSGI fdToSgi_Array1DStr(string[] strs);

    // Delegate que retorna um sgi e aceita array de string e string
    public unsafe delegate CFantomaSGI fdToSgi_Array1DStrStr(
        string[] strs, string str);

    // Delegate que retorna um sgi e aceita variável ArrayList e Sgi
    public unsafe delegate CFantoma fdToSgi_ArrayListSgi(System.Collections.ArrayList lista, CFantoma fan);

    // Delegate que retorna um sgi e aceita variável AdicoesSGIXYZ
    public unsafe delegate CFantomaSGI PhantomSgiFromAxes(AdicoesSGIXYZ axyz);

    // Delegate que retorna um sgi e aceita variável Bool
    public unsafe delegate CFantomaSGI fdToSgi_Bool(bool boolvalor);

    // Delegate que retorna um sgi e aceita variável Bool, ArrayList e Sgi
    public unsafe delegate CFantoma fdToSgi_BoolArrayListSgi(bool boolvalor,
            System.Collections.ArrayList lista, CFantoma fan);

    // Delegate que retorna um sgi e aceita variável FClf e Bool
    public unsafe delegate CFantomaSGI fdToSgi_BoolFclf(bool boolValor, FormaCLF fclf);

    // Delegate que retorna um sgi e aceita variável Bool, FormaCLF, planilha e Sgi
    public unsafe delegate CFantomaSGI PhantomSgiFromBoolClfSpreadsheetSgi(bool boolvalor,
        FormaCLF fclf, Planilha plh, CFantomaSGI fan);

    // Delegate que retorna um sgi e aceita variável Bool, FormaCLF e Sgi
    public unsafe delegate CFantomaSGI PhantomSgiFromBoolClfAndSgi(bool boolvalor, FormaCLF fclf, CFantomaSGI fan);

    // Delegate que retorna um sgi e aceita variável Bool e OutTime
    public unsafe delegate CFantomaSGI fdToSgi_BoolOutTimeSpan(bool boolvalor, out TimeSpan difTempo);

    // Delegate que retorna um sgi e aceita variável Bool e planilha
    public unsafe delegate CFantomaSGI fdToSgi_BoolPlh(bool boolvalor, Planilha plh);

    // Delegate que retorna um sgi e aceita variável Bool e Sgi
    public unsafe delegate CFantoma fdToSgi_BoolSgi(bool boolvalor, CFantoma fan);

    // Delegate que retorna um sgi e aceita variável Bool, string, FormaCLF e crb
    public unsafe delegate CFantomaSGI fdToSgi_BoolStrFclfCrb(
        bool boolvalor, string str, FormaCLF fclf, ColecaoRadioButton crb);

    // Delegate que retorna um sgi e aceita variável Byte
    public unsafe delegate CFantomaSGI fdToSgi_Byte(byte valor);

    // Delegate que retorna um sgi e aceita variável CBitmap e Sgi
    public unsafe delegate CFantomaSGI PhantomSgiFromBitmapAndSgi(CBitmap cbmp, CFantomaSGI fan);

    // Delegate que retorna um sgi e aceita variável Forma e mt
    public unsafe delegate CFantomaSGI fdToSgi_CFormEnumMT(CForm forma, EnumMedidasTendencia enumvalor);

    // Delegate que retorna um sgi e aceita variável Forma e fclf
    public unsafe delegate CFantomaSGI fdToSgi_CFormFclf(CForm forma, FormaCLF fclf);

    // Delegate que retorna um sgi e aceita variável Forma e planilha
    public unsafe delegate CFantomaSGI fdToSgi_CFormPlh(CForm forma, Planilha plh);

    // Delegate que retorna um sgi e aceita variável Forma e string
    public unsafe delegate CFantomaSGI fdToSgi_CFormStr(CForm forma, string str);

    // Delegate que retorna um sgi e aceita variável crb e dois sgi
    public unsafe delegate CFantomaSGI PhantomSgiFromRadiosAndTwoSgi(ColecaoRadioButton crb,
        CFantomaSGI fan1, CFantomaSGI fan2);

    // Delegate que retorna um sgi e aceita variável crb e Sgi
    public unsafe delegate CFantomaSGI PhantomSgiFromRadiosAndSgi(ColecaoRadioButton crb, CFantomaSGI fan);

    // Delegate que retorna um sgi e aceita variável tendência central e duas FormaCLF
    public unsafe delegate CFantomaSGI fdToSgi_Enum2Fclf(
        EnumMedidasTendenciaCentral enumvalor,
        FormaCLF fclf1, FormaCLF fclf2);

    // Delegate que retorna um sgi e aceita variável tendência central e três FormaCLF
    public unsafe delegate CFantomaSGI fdToSgi_Enum3Fclf(
        EnumMedidasTendenciaCentral enumvalor,
        FormaCLF fclf1, FormaCLF fclf2, FormaCLF fclf3);

    // Delegate que retorna um sgi e aceita variável reamostragem, Fclf e array de string
    public unsafe delegate CFantomaSGI fdToSgi_EnumFclfArray1DStr(
        EnumTipoReamostragem enumvalor,
        FormaCLF fclf, string[] strs);

    // Delegate que retorna um sgi e aceita variável EnumMT
    public unsafe delegate CFantomaSGI fdToSgi_EnumMT(EnumMedidasTendencia enumvalor);
    
    // Delegate que retorna um sgi e aceita variável de projeção
    public unsafe delegate CFantomaSGI fdToSgi_EnumProjecao(EnumTipoProjecao enumProjecao);

    // Delegate que retorna um sgi e aceita variável reamostragem, Pt2d e Sgi
    public unsafe delegate CFantomaSGI fdToSgi_EnumPtSgi(EnumTipoReamostragem enumvalor, System.Windows.Point ptr2d, CFantomaSGI fan);

    // Delegate que retorna um sgi e aceita variável reamostragem, dimensão e FormaCLF
    public unsafe delegate CFantomaSGI fdToSgi_EnumReamostragemEnumCLFFclf(
        EnumTipoReamostragem enumvalor1, EnumNomesDimensoesFantoma enumvalor2, FormaCLF fclf);

    // Delegate que retorna um sgi e aceita variável FormaCLF e reamostragem
    public unsafe delegate CFantomaSGI fdToSgi_EnumReamostragemFclf(EnumTipoReamostragem enumvalor, FormaCLF fclf);

    // Delegate que retorna um sgi e aceita variável EnumMT e Sgi
    public unsafe delegate CFantoma fdToSgi_EnumSgi(EnumMedidasTendencia enumvalor, CFantoma fan);

    // Delegate que retorna um sgi e aceita variável Reamostragem e szs3
    public unsafe delegate CFantomaSGI PhantomSgiFromSamplingAndSzs3(EnumTipoReamostragem enumvalor, CSzs3D szs3);

    // Delegate que retorna um sgi e aceita variável FormaCLF
    public unsafe delegate CFantomaSGI PhantomSgiFromClf(FormaCLF fclf);

    // Delegate que retorna um sgi e aceita variável FormaCLF e dois Sgi
    public unsafe delegate CFantomaSGI PhantomSgiFromClfAndTwoSgi(FormaCLF fclf,
        CFantomaSGI fan1, CFantomaSGI fan2);

    // Delegate que retorna um sgi e aceita variável FormaCLF e array de string
    public unsafe delegate CFantomaSGI fdToSgi_FclfArray1DStr(
        FormaCLF fclf, string[] strs);

    // Delegate que retorna um sgi e aceita variável FormaCLF e bitmap
    public unsafe delegate CFantomaSGI PhantomSgiFromClfAndBitmap(FormaCLF fclf, CBitmap cbmp);

    // Delegate que retorna um sgi e aceita variável FormaCLF e crb
    public unsafe delegate CFantomaSGI PhantomSgiFromClfAndRadios(
        FormaCLF fclf, ColecaoRadioButton crb);

    // Delegate que retorna um sgi e aceita variável FormaCLF, crb e Sgi
    public unsafe delegate CFantomaSGI PhantomSgiFromClfRadiosAndSgi(
        FormaCLF fclf, ColecaoRadioButton crb, CFantomaSGI fan);

    // Delegate que retorna um sgi e aceita variável FormaCLF e delegate de volume
    public unsafe delegate CFantomaSGI PhantomSgiFromClfAndVolumeFunction(FormaCLF fclf, fdToByte_Array1DRVolSgi fd);

    // Delegate que retorna um sgi e aceita variável FormaCLF e delegate de buffer de byte
    public unsafe delegate CFantomaSGI PhantomSgiFromClfAndByteFunction(FormaCLF fclf, fdToByte_Array3DByte fd);

    // Delegate que retorna um sgi e aceita variável fclf e ListaStr
    public unsafe delegate CFantomaSGI fdToSgi_FclfListStr(FormaCLF fclf, CListString strsList);

    // Delegate que retorna um sgi e aceita variável FormaCLF e planilha
    public unsafe delegate CFantomaSGI PhantomSgiFromClfAndSpreadsheet(FormaCLF fclf, Planilha plh);

    // Delegate que retorna um sgi e aceita variável FormaCLF, double e Sgi
    public unsafe delegate CFantomaSGI PhantomSgiFromClfDoubleAndSgi(
        FormaCLF fclf, double valor, CFantomaSGI fan);

    // Delegate que retorna um sgi e aceita variável FormaCLF e Sgi
    public unsafe delegate CFantomaSGI PhantomSgiFromClfAndSgi(FormaCLF fclf, CFantomaSGI fan);

    // Delegate que retorna um sgi e aceita variável fclf, sgi e delegate que retorna byte e aceita ptr de byte
    public unsafe delegate CFantomaSGI fdToSgi_FclfSgi_FDBYTE3D(
        FormaCLF fclf, CFantomaSGI fan, fdToByte_Array3DByte fd);

    // Delegate que retorna um sgi e aceita variável fclf, sgi e delegate que retorna double e aceita buffer de double
    public unsafe delegate CFantomaSGI PhantomSgiFromClfSgiAndDoubleFunction(
        FormaCLF fclf, CFantomaSGI fan, fdToR_Array3DR fd);

    // Delegate que retorna um sgi e aceita variável FormaCLF e string
    public unsafe delegate CFantomaSGI fdToSgi_FclfStr(FormaCLF fclf, string str);

    // Delegate que retorna um sgi e aceita variável ícone e dois Sgi
    public unsafe delegate CFantomaSGI fdToSgi_Icon2Sgi(
        System.Drawing.Icon icone, CFantomaSGI fan1, CFantomaSGI fan2);

    // Delegate que retorna um sgi e aceita variável lista de strings
    public unsafe delegate CFantoma fdToSgi_ListStr(System.Collections.Generic.List<string> strsList);

    // Delegate que retorna um sgi e aceita variável planilha
    public unsafe delegate CFantomaSGI PhantomSgiFromSpreadsheet(Planilha plh);

    // Delegate que retorna um sgi e aceita variável planilha e dois Sgi
    public unsafe delegate CFantomaSGI PhantomSgiFromSpreadsheetAndTwoSgi(
        Planilha plh, CFantomaSGI fan1, CFantomaSGI fan2);

    // Delegate que retorna um sgi e aceita variável planilha e duas string
    public unsafe delegate CFantomaSGI fdToSgi_Plh2Str(
        Planilha plh, string str1, string str2);

    // Delegate que retorna um sgi e aceita variável planilha, lista de strings e dois Sgi
    public unsafe delegate CFantomaSGI fdToSgi_PlhCListString2Sgi(
        Planilha plh, CListString lista, CFantomaSGI fan1, CFantomaSGI fan2);

    // Delegate que retorna um sgi e aceita variável planilha, lista de strings e Sgi
    public unsafe delegate CFantomaSGI fdToSgi_PlhCListStringSgi(
        Planilha plh, CListString lista, CFantomaSGI fan);

    // Delegate que retorna um sgi e aceita variável planilha e Sgi
    public unsafe delegate CFantomaSGI PhantomSgiFromSpreadsheetAndSgi(Planilha plh, CFantomaSGI fan);

    // Delegate que retorna um sgi e aceita variável planilha, Sgi e string
    public unsafe delegate CFantomaSGI fdToSgi_PlhSgiStr(Planilha plh, CFantomaSGI fan, string str);

    // Delegate que retorna um sgi e aceita variável planilha e string
    public unsafe delegate CFantomaSGI fdToSgi_PlhStr(Planilha plh, string str);

    // Delegate que retorna um sgi e aceita variável ponto 3D, double e string
    public unsafe delegate CFantomaSGI fdToSgi_Point3DRStr(Point3D ptr3d,
        double valor, string str);

    // Delegate que retorna um sgi e aceita variável coleção de pontos e Sgi
    public unsafe delegate CFantomaSGI fdToSgi_PointCollectionSgi(
        System.Windows.Media.PointCollection colecaoPtr2d, CFantomaSGI fan);

    // Delegate que retorna um sgi e aceita variável Pt4d dois sgi
    public unsafe delegate CFantomaSGI PhantomSgiFromPoint4DAndTwoSgi(System.Windows.Media.Media3D.Point4D ptr4d,
        CFantomaSGI fan1, CFantomaSGI fan2);

    // Delegate que retorna um sgi e aceita variável Pt2d e array de string
    public unsafe delegate CFantomaSGI fdToSgi_PtArray1DStr(System.Windows.Point ptr2d, string[] strs);

    // Delegate que retorna um sgi e aceita variável Pt2d e Sgi
    public unsafe delegate CFantomaSGI PhantomSgiFromPointAndSgi(System.Windows.Point ptr2d, CFantomaSGI fan);

    // Delegate que retorna um sgi e aceita variável RGB
    public unsafe delegate CFantomaSGI PhantomSgiFromRgb(CFantomaRGB fanrgb);

    // Delegate que retorna um sgi e aceita variável Double e Sgi
    public unsafe delegate CFantomaSGI PhantomSgiFromDoubleAndSgi(double valor, CFantomaSGI fan);
    
    // Delegate que retorna um sgi e aceita variável Sgi 
    public unsafe delegate CFantomaSGI PhantomSgiFromSgi(CFantomaSGI fan);

    // Delegate que retorna um sgi e aceita variável string
    public unsafe delegate CFantomaSGI fdToSgi_Str(string str);

    // Delegate que retorna um sgi e aceita variável string e dois Sgi
    public unsafe delegate CFantomaSGI fdToSgi_Str2Sgi(string str, CFantomaSGI fan1, CFantomaSGI fan2);

    // Delegate que retorna um sgi e aceita variável vetor de dados
    public unsafe delegate CFantomaSGI PhantomSgiFromVectorData(VetorDados vetor);
}
