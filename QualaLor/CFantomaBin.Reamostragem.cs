namespace QualaLor
{
    public partial class CFantomaBin
    {
        /// <summary>
        /// This stack resampled as the form and enumvalor ask (ReamostragemXYZ_FclfR(enumvalor, fclf, this)).
        /// </summary>
        public CFantomaBin ReamostragemXYZ_FclfR(EnumTipoReamostragem enumvalor, FormaCLF fclf) => ReamostragemXYZ_FclfR(enumvalor, fclf, this);
    }
}
