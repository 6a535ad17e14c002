/*
 * Shows one file dialog from CriaOpenFileDialogSGI, with STRColunas and true as arguments. On OK
 * it hands STRLinhas, STRFatias, that dialog and fdi to fde.
 */
using System.Windows.Forms;

namespace QualaLor
{
    public partial class CIO
    {
        public static void OpenSGIs(Form forma, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrOpen_FDSGIOPEN fde, fdToSgi_Open fdi)
        {
            OpenFileDialog ofdSGIs = CriaOpenFileDialogSGI(szs3_LegsDlgInicioFim.STRColunas, true);

            if (ofdSGIs.ShowDialog() == DialogResult.OK)
            {
                fde(forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, ofdSGIs, fdi);
            }
            else
            { }
        }
    }
}
