using System.Drawing;

namespace QualaLor
{
    public partial class CForm
    {
        /// <summary>
        /// Cuts the same rectangle out of every image (CortaAreaSalva). The form gives the location
        /// "X Y" (field 0) and the dimensions "largura altura" (field 1), separated by a space.
        /// </summary>
        public void CortaAreaSalva_Fclf(FormaCLF fclf, string[] strsNomesCompletosArquivosEntradaBMP)
        {
            int[] vtiLocalizacao = fclf.ToArray1DInt_TextBox(0);
            int[] vtiDimensoes = fclf.ToArray1DInt_TextBox(1);
            CortaAreaSalva(new Rectangle(vtiLocalizacao[0], vtiLocalizacao[1], vtiDimensoes[0], vtiDimensoes[1]), strsNomesCompletosArquivosEntradaBMP);
        }
    }
}
