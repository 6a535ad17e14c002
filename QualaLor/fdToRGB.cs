using System;

namespace QualaLor
{
    // Delegate que retorna um RGB e não recebe parâmetro
    public unsafe delegate CFantomaRGB fdToRGB();

    // Delegate que retorna um RGB e aceita duas variáveis RGB
    public unsafe delegate CFantomaRGB fdToRGB_2RGB(CFantomaRGB fanrgb1, CFantomaRGB fanrgb2);

    // Delegate que retorna um RGB e aceita array de string
    public unsafe delegate CFantomaRGB fdToRGB_Array1DStr(string[] strs);

    // Delegate que retorna um RGB e aceita variável ListaRGB e RGB
    public unsafe delegate CFantomaRGB fdToRGB_ArrayListRGB(System.Collections.ArrayList lista, CFantomaRGB fanrgb);

    // Delegate que retorna um RGB e aceita variável de FormaCLF
    public unsafe delegate CFantomaRGB fdToRGB_Fclf(FormaCLF fclf);

    // Delegate que retorna um RGB e aceita variável de FormaCLF e array de string
    public unsafe delegate CFantomaRGB fdToRGB_FclfArray1DStr( FormaCLF fclf, string[] strs);

    // Delegate que retorna um RGB e aceita variável de FormaCLF e RGB
    public unsafe delegate CFantomaRGB RgbFromClfAndRgb(
        FormaCLF fclf, 
        CFantomaRGB fanrgb);

    // Delegate que retorna um RGB e aceita variável de planilha
    public unsafe delegate CFantomaRGB fdToRGB_Plh(Planilha plh);

    // Delegate que retorna um RGB e aceita variável de RGB e CBitmap
    public unsafe delegate CFantomaRGB RgbFromRgbAndBitmap(CFantomaRGB fanrgb, CBitmap cbmp);

    // Delegate que retorna um RGB e aceita variável String
    public unsafe delegate CFantomaRGB fdToRGB_Str(string str);
}
