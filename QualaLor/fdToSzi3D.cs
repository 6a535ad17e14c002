using System;

namespace QualaLor
{
    // Delegate que retorna uma szi 3D e aceita variável reamostragem, enum visual, FormaCLF e array de string
    public unsafe delegate Szi3D fdToSzi3D_2EnumFclfArray1DStr(EnumTipoReamostragem enumvalor1,
        EnumVisualBMP enumvalor2,
        FormaCLF fclf, string[] strs);

    // Delegate que retorna uma szi 3D e aceita variável reamostragem, FormaCLF e array de string
    public unsafe delegate Szi3D fdToSzi3D_EnumFclfArray1DStr(EnumTipoReamostragem enumvalor1,
        FormaCLF fclf, string[] strs);
}
