/*
 * Gets a bitmap file choice from the user and, in most overloads, more settings from modal
 * windows, then hands the work to delegates supplied by the caller. Each OpenBMP and OpenBMPs
 * overload builds an OpenFileDialog through CriaOpenFileDialogBMP and shows it. It stops without
 * calling anything unless the result is OK. Overloads that need settings then show a FormaCLF,
 * Planilha or ColecaoRadioButton window modally, and go on only when that window's bCalcular flag
 * is true; where two windows are chained, both must set it. The outer delegate fde gets the owner
 * form, the open dialog, any filled-in windows and the inner delegates unchanged, so the image
 * work happens inside fde. One overload instead opens a child window chosen by an enum.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Windows.Forms;
namespace QualaLor
{
	public partial class CIO
	{
		/// <summary>
		/// Simplest flow: the single CSzs3D gives its STRColunas to the dialog factory and its
		/// STRLinhas and STRFatias to fde, which also gets the open dialog and fdi. If the user
		/// cancels, no delegate runs.
		/// </summary>
		public static void OpenBMP (Form forma, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrOpen_FDBMPBMP fde, fdToBmp_Bmp fdi)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP (szs3_LegsDlgInicioFim.STRColunas);
			if (ret.ShowDialog () == DialogResult.OK) fde (forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, ret, fdi);
			else;
		}
		/// <summary>
		/// Same as the plain overload, but fde also gets the edge-detection choice and the
		/// monochrome flag after the two strings, in that order: the enum first, then the bool.
		/// </summary>
		public static void OpenBMP (Form forma, bool bSaidaMonocromatica, EnumDeteccaoFronteirasImagensColoridas enumAlgoritmoDeteccaoFronteira, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrEnumBoolOpen_FDBMP fde, fdToBmp_EnumBoolBmp fdi)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP (szs3_LegsDlgInicioFim.STRColunas);
			if (ret.ShowDialog () == DialogResult.OK) fde (forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, enumAlgoritmoDeteccaoFronteira, bSaidaMonocromatica, ret, fdi);
            else;
		}
		/// <summary>
		/// Same flow as the first overload. Only the delegate types differ, and those types decide
		/// which overload a call resolves to.
		/// </summary>
		public static void OpenBMP (Form forma, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrOpen_FDBMPFORM fde, fdToBmp_FormBmp fdi)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP (szs3_LegsDlgInicioFim.STRColunas);
			if (ret.ShowDialog () == DialogResult.OK) fde (forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, ret, fdi);
			else;
		}
		/// <summary>
		/// Passes three inner delegates unchanged to fde, in the order fdi1, fdi2, fdi3, after the
		/// open dialog.
		/// </summary>
		public static void OpenBMP (Form forma, CSzs3D szs3_LegsDlgInicioFim, fdToVoid_Form2StrOpen_FDARRAY1DBMP fde, fdToVoid_Open_FDARRAY1DBMP fdi1, fdToArray1DBmp_Bmp fdi2, fdToVoid_2StrArray1DBmp fdi3)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP (szs3_LegsDlgInicioFim.STRColunas);
			if (ret.ShowDialog () == DialogResult.OK) fde (forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias, ret, fdi1, fdi2, fdi3);
			else;
		}
		/// <summary>
		/// The FormaCLF window's widths come from vtiLargurasJanelaTextboxLabel, packed into a
		/// Point3D. Element 0 of the CSzs3D array serves only the file dialog, and the array passed
		/// through DeletaUmElemento at index 0 goes to FormaCLF.
		/// </summary>
		public static void OpenBMP (Form forma, int[] vtiLargurasJanelaTextboxLabel, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_FormFclfOpen_FDBMP fde, fdToBmp_FclfBmp fdi)
		{
			// Element 0 must exist. Its STRLinhas and STRFatias are not passed on here, because
			// fde takes no strings.
			OpenFileDialog ret = CriaOpenFileDialogBMP (vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF [0].STRColunas);
			if (ret.ShowDialog () == DialogResult.OK)
			{
				FormaCLF janCLF = null; 
				// One entry gives (w0, 0, 0) and two give (w0, w1, 0). Any other length reads the
				// first three entries, so the array needs one, two, or at least three entries, and
				// anything past the third is ignored. For example, {300, 120} gives (300, 120, 0).
				if (vtiLargurasJanelaTextboxLabel.Length == 1)
					janCLF = new FormaCLF (forma.Icon, new Point3D (vtiLargurasJanelaTextboxLabel[0], 0, 0), CSzs3D.DeletaUmElemento<CSzs3D> (vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0));
				else if (vtiLargurasJanelaTextboxLabel.Length == 2)
					janCLF = new FormaCLF (forma.Icon, new Point3D (vtiLargurasJanelaTextboxLabel[0], vtiLargurasJanelaTextboxLabel[1], 0), CSzs3D.DeletaUmElemento<CSzs3D> (vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0));
				else janCLF = new FormaCLF (forma.Icon, new Point3D (vtiLargurasJanelaTextboxLabel[0], vtiLargurasJanelaTextboxLabel[1], vtiLargurasJanelaTextboxLabel[2]), CSzs3D.DeletaUmElemento<CSzs3D> (vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0));
				// ShowDialog blocks until the window closes, so bCalcular is read only after the
				// user is done with it. A false value ends the call without running any delegate.
				janCLF.ShowDialog ();
				if (janCLF.bCalcular)
					fde (forma,janCLF, ret, fdi);
				else
					return;
			}
			else;
		}
		/// <summary>
		/// Element 0 feeds the file dialog and the two strings for fde, and element 1 alone sets up
		/// FormaCLF. The array needs at least two entries, and any after index 1 are ignored.
		/// </summary>
		public static void OpenBMP (Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_LegJanLegCValC, fdToVoid_Form2StrFclfOpen_FDBMPFORM fde, fdToBmp_FormFclfBmp fdi)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP (vtszs3_LegsDlgInicioFim_LegJanLegCValC [0].STRColunas);
			if (ret.ShowDialog () == DialogResult.OK)
			{
			    // The single-CSzs3D constructor is used here, unlike the overloads that pass a
			    // whole array.
			    FormaCLF janCLF = new FormaCLF (forma.Icon, vtszs3_LegsDlgInicioFim_LegJanLegCValC [1]);
				janCLF.ShowDialog ();
				if (janCLF.bCalcular)
					fde (forma, vtszs3_LegsDlgInicioFim_LegJanLegCValC [0].STRLinhas, vtszs3_LegsDlgInicioFim_LegJanLegCValC [0].STRFatias, janCLF, ret, fdi);
				else
					return;
			}
			else;
		}
		/// <summary>
		/// Uses the factory with no arguments, so the caller gives no dialog text. The single
		/// CSzs3D goes to FormaCLF along with CString.cEspacoBranco.
		/// </summary>
		public static void OpenBMP(Form forma, EnumTipoReamostragem enumvalor, CSzs3D szs3_LegJanLegClValC, fdToVoid_FormEnumFclfOpen_FDBMP fde, fdToBmp_EnumFclfBmp fdi)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP ();
			if (ret.ShowDialog () == DialogResult.OK)
			{
				FormaCLF janCLF = new FormaCLF (forma.Icon, szs3_LegJanLegClValC, CString.cEspacoBranco);
				janCLF.ShowDialog ();
				if (janCLF.bCalcular)
					fde (forma, enumvalor, janCLF, ret, fdi);
				else
					return;
			}
			else;
		}
		/// <summary>
		/// fd takes no inner delegate. It gets both enums, the filled FormaCLF and the dialog, and
		/// does all the work itself. The whole array, element 0 included, goes to FormaCLF.
		/// </summary>
		public static void OpenBMP(Form forma, EnumVisualBMP enumVisual, EnumMedidasTendencia enumMTSelecionada, CSzs3D[] vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF, fdToVoid_Form2EnumVisualFclfOpen fd)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP(vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF[0].STRColunas);
			if (ret.ShowDialog() == DialogResult.OK)
			{
				// Element 0 is used both for the dialog text and inside FormaCLF, because the
				// array is not trimmed here.
				FormaCLF janCLF = new FormaCLF(forma.Icon, vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF, CString.cEspacoBranco);
				janCLF.ShowDialog();
				if (janCLF.bCalcular)
					fd(forma,enumVisual, enumMTSelecionada, janCLF, ret);
				else
					return;
			}
			else;
		}
		/// <summary>
		/// Array overload with one inner delegate. Element 0 always stays with the file dialog and
		/// with the strings for fde.
		/// </summary>
		public static void OpenBMP (Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_FDBMPBMP fde, fdToBmp_FclfBmp fdi)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP (vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas);
			if (ret.ShowDialog () == DialogResult.OK)
			{
			    // With exactly two elements, FormaCLF gets element 1 alone, through the
			    // single-CSzs3D constructor. With any other length, it gets the array passed
			    // through DeletaUmElemento at index 0, through the array constructor. So a
			    // two-element array and a longer one reach different constructors.
			    FormaCLF janCLF = vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2 ? 
					new FormaCLF (forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1]) :
					new FormaCLF (forma.Icon, CSzs3D.DeletaUmElemento (vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0));
				janCLF.ShowDialog ();
				// fde gets STRLinhas and STRFatias of element 0, whichever branch built the
				// window.
				if (janCLF.bCalcular)
					fde (forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF [0].STRFatias, janCLF, ret, fdi);
				else
					return;
			}
			else;
		}
		/// <summary>
		/// The caller gives the FormaCLF layout point directly, not an int array, and the whole
		/// CSzs3D array goes to FormaCLF with it.
		/// </summary>
		public static void OpenBMP(Form forma, Point3D ptr3dJanTextBoxLabel, CSzs3D[] vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF, fdToVoid_FormFclfOpen_FDBMP fde, fdToBmp_FclfBmp fdi)
		{
			// If element 0's STRColunas is null or empty, the factory is called with no arguments
			// instead of being handed the empty text.
			OpenFileDialog ret = string.IsNullOrEmpty(vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF[0].STRColunas) ?
			CriaOpenFileDialogBMP() :
			CriaOpenFileDialogBMP(vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF[0].STRColunas);
			if (ret.ShowDialog() == DialogResult.OK)
			{
				// FormaCLF gets element 0 too, since the array is not trimmed before the
				// constructor.
				FormaCLF janCLF = new FormaCLF(forma.Icon, ptr3dJanTextBoxLabel, vtszs3_LegsDlgClfFim_LegsCLF_ValsCLF);
				janCLF.ShowDialog();
				if (janCLF.bCalcular)
					fde(forma, janCLF, ret,fdi);
				else
					return;
			}
			else;
		}

        /// <summary>
        /// Uses the same length rule for FormaCLF as the overload above, and passes a second inner
        /// delegate, fdi2, after fdi1.
        /// </summary>
        public static void OpenBMP(Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_FDBMP_FDR fde, fdToBmp_FclfBmp_FDR fdi1, fdToR_Array2DR fdi2)
        {
            OpenFileDialog ret = CriaOpenFileDialogBMP(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas);
            if (ret.ShowDialog() == DialogResult.OK)
            {
                // Exactly two elements gives element 1 alone; any other length gives the array
                // passed through DeletaUmElemento at index 0.
                FormaCLF janFCLF = vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2 ?
                    new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1]) :
                    new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0));
                janFCLF.ShowDialog();
                if (janFCLF.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRFatias, janFCLF, ret, fdi1,fdi2);
                else
                    return;
            }
            else;
        }

        /// <summary>
        /// Uses the factory with no arguments. FormaCLF gets the whole array plus the integer
        /// arguments 1, 3 and 4, which are read by that constructor.
        /// </summary>
        public static void OpenBMP(Form forma, CSzs3D[] vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_2FDBMPR fde, fdToBmp_FormFclfBmp_FDBMPR fdi1, fdToBmp_RBmp fdi2)
        {
            OpenFileDialog ret = CriaOpenFileDialogBMP();
            if (ret.ShowDialog() == DialogResult.OK)
            {
                FormaCLF janCLF = new FormaCLF(forma.Icon, vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF,1,3,4);
                janCLF.ShowDialog();
                // Unlike the other array overloads, fde gets element 0's STRColunas and STRFatias,
                // not STRLinhas. STRColunas is not used by the dialog factory here.
                if (janCLF.bCalcular)
                    fde(forma, vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF[0].STRColunas, vtszs3_LegsInicioClfFim_LegsCLF_ValsCLF[0].STRFatias, janCLF, ret, fdi1,fdi2);
                else
                    return;
            }
            else;
        }

        /// <summary>
        /// Same length-based choice for FormaCLF as the other array overloads. fde gets the window
        /// and two inner delegates.
        /// </summary>
        public static void OpenBMP(Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_Form2StrOpen_2FDBMPPLH fde, fdToBmp_FormFclfBmp_FDBMPPLH fdi1, fdToBmp_PlhBmp fdi2)
        {
            OpenFileDialog ret = CriaOpenFileDialogBMP(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRColunas);
            if (ret.ShowDialog() == DialogResult.OK)
            {
                FormaCLF janFCLF = vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2 ?
                    new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1]) :
                    new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0));
                janFCLF.ShowDialog();
                if (janFCLF.bCalcular)
                    fde(forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[0].STRFatias, janFCLF, ret, fdi1,fdi2);
				else
					return;
			}
			else;
		}
		/// <summary>
		/// Array form of the three-delegate overload. FormaCLF is built by the length rule, then
		/// fde gets fdi1, fdi2 and fdi3 in that order.
		/// </summary>
		public static void OpenBMP (Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, fdToVoid_Form2StrFclfOpen_FDARRAY1DBMP fde, fdToVoid_FclfOpen_FDARRAY1DBMP fdi1, fdToArray1DBmp_FclfBmp fdi2, fdToVoid_2StrArray1DBmp fdi3)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP (vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF [0].STRColunas);
			if (ret.ShowDialog () == DialogResult.OK)
			{
			    FormaCLF janCLF = vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF.Length == 2 ?
			        new FormaCLF(forma.Icon, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF[1]) :
			        new FormaCLF(forma.Icon, CSzs3D.DeletaUmElemento(vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF, 0));
			    janCLF.ShowDialog ();
				if (janCLF.bCalcular)
					fde (forma, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF [0].STRLinhas, vtszs3_LegsDlgInicioFim_Legs0Clf0_LegsCLF_ValsCLF [0].STRFatias, janCLF, ret, fdi1,fdi2,fdi3);
				else
					return;
			}
			else;
		}
		/// <summary>
		/// A Planilha window takes the place of FormaCLF. fde runs only if the Planilha's bCalcular
		/// is true. The monochrome flag reaches fde just before the window.
		/// </summary>
		public static void OpenBMP (Form forma, bool bMonoCromatica, CSzs3D[] vtszs3_LegsDlgInicioFim_LegsJanPlhBotao, double[,] mtr2dListaEntrada, string[] strsNomesColunas, fdVoid_Form2StrBoolPlhOpen_FDBMP fde, fdToBmp_BoolPlhBmp fdi)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP (vtszs3_LegsDlgInicioFim_LegsJanPlhBotao [0].STRColunas);
			if (ret.ShowDialog () == DialogResult.OK)
			{
				// The Planilha is filled from mtr2dListaEntrada, element 1 of the array and the
				// column names, so the array needs at least two entries.
				Planilha janPlh = new Planilha (forma.Icon, mtr2dListaEntrada, vtszs3_LegsDlgInicioFim_LegsJanPlhBotao [1], strsNomesColunas);
				janPlh.ShowDialog ();
				if (janPlh.bCalcular)
					fde (forma, vtszs3_LegsDlgInicioFim_LegsJanPlhBotao [0].STRLinhas, vtszs3_LegsDlgInicioFim_LegsJanPlhBotao [0].STRFatias, bMonoCromatica, janPlh, ret, fdi);
				else
					return;
			}
			else;
		}
		/// <summary>
		/// String-matrix version of the Planilha flow. The factory is called with no arguments, and
		/// the single CSzs3D's STRColunas goes to the Planilha instead, while STRLinhas and
		/// STRFatias go to fde.
		/// </summary>
		public static void OpenBMP(Form forma,CSzs3D szs3_LegsPlhInicioFim, string[,] mts2_Plh, string[] strsNomesColunas, fdToVoid_Form2StrPlhOpen_FDBMP fde, fdToBmp_PlhBmp fdi)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP ();
			if (ret.ShowDialog () == DialogResult.OK)
			{
				Planilha janPlh = new Planilha (forma.Icon, mts2_Plh, szs3_LegsPlhInicioFim.STRColunas, strsNomesColunas);
				janPlh.ShowDialog ();
				if (janPlh.bCalcular)
					fde (forma, szs3_LegsPlhInicioFim.STRLinhas, szs3_LegsPlhInicioFim.STRFatias, janPlh, ret, fdi);
				else
					return;
			}
			else;
		}
		/// <summary>
		/// Two windows are chained, FormaCLF first and then Planilha. fde runs only if both end
		/// with bCalcular set, and cancelling the first means the second is never built.
		/// </summary>
		public static void OpenBMP (Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF, string[,] mts2_Plh, string[] strsNomesColunas, fdToVoid_Form2StrFclfPlhOpen_FDBMP fde, fdToBmp_FclfPlhBmp fdi)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP (vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [0].STRColunas);
			if (ret.ShowDialog () == DialogResult.OK)
			{
				FormaCLF janCLF = new FormaCLF (forma.Icon, CSzs3D.DeletaUmElemento (vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF, 0));
				janCLF.ShowDialog ();
				if (janCLF.bCalcular)
				{
					// The Planilha takes element 1's STRColunas, together with the string matrix
					// and the column names.
					Planilha janPlh = new Planilha (forma.Icon, mts2_Plh, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [1].STRColunas, strsNomesColunas);
					janPlh.ShowDialog ();
					if (janPlh.bCalcular)
						fde (forma, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [0].STRLinhas, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [0].STRFatias, janCLF, janPlh, ret, fdi);
					else
						return;
				}
				else
					return;
			}
			else;
		}
		/// <summary>
		/// FormaCLF and then ColecaoRadioButton, both modal, with a fixed layout. Element 2 sets up
		/// FormaCLF, so the array needs at least three entries.
		/// </summary>
		public static void OpenBMP (Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_LegsCrb00_LegJanLegCValC, string[] strsLegsRadioButton, fdToVoid_Form2StrFclfCrbOpen_FDCRGB fde, fdToCRGB_FclfCrbBmp fdi)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP (vtszs3_LegsDlgInicioFim_LegsCrb00_LegJanLegCValC [0].STRColunas);
			if (ret.ShowDialog () == DialogResult.OK)
			{
				// Element 2 is always used here, whatever the array length, unlike the overloads
				// that check the length.
				FormaCLF janCLF = new FormaCLF (forma.Icon, vtszs3_LegsDlgInicioFim_LegsCrb00_LegJanLegCValC [2]);
				janCLF.ShowDialog ();
				if (janCLF.bCalcular)
				{
					// Element 1's STRColunas and the radio-button labels set up the second window.
					// It is built only after FormaCLF has been accepted.
					ColecaoRadioButton janCrb = new ColecaoRadioButton (forma.Icon, vtszs3_LegsDlgInicioFim_LegsCrb00_LegJanLegCValC [1].STRColunas, strsLegsRadioButton);
					janCrb.ShowDialog ();
					if (janCrb.bCalcular)
						fde (forma, vtszs3_LegsDlgInicioFim_LegsCrb00_LegJanLegCValC [0].STRLinhas, vtszs3_LegsDlgInicioFim_LegsCrb00_LegJanLegCValC [0].STRFatias, janCLF, janCrb, ret, fdi);
					else
						return;
				}
				else
					return;
			}
			else;
		}

		/// <summary>
		/// With exactly three elements, FormaCLF gets element 2 alone. With any other length, it
		/// gets the array passed through DeletaUmElemento at index 0. Element 1 supplies the
		/// ColecaoRadioButton text either way.
		/// </summary>
		public static void OpenBMP (Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF, string[] strsLegsRadioButton, fdToVoid_Form2StrFclfCrbOpen_FDBMPBMP fde, fdToBmp_FclfCrbBmp fdi)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP (vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [0].STRColunas);
			if (ret.ShowDialog () == DialogResult.OK)
			{
				FormaCLF janCLF = vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF.Length == 3 ?
					new FormaCLF (forma.Icon, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [2])
					: new FormaCLF (forma.Icon, CSzs3D.DeletaUmElemento (vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF, 0));
				janCLF.ShowDialog ();
				if (janCLF.bCalcular)
				{
					ColecaoRadioButton janCrb = new ColecaoRadioButton (forma.Icon, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [1].STRColunas, strsLegsRadioButton);
					janCrb.ShowDialog ();
					if (janCrb.bCalcular)
						fde (forma, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [0].STRLinhas, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [0].STRFatias, janCLF, janCrb, ret, fdi);
					else
						return;
				}
				else
					return;
			}
			else;
		}
		/// <summary>
		/// Same chain as the overload above. boolValor reaches fde between the two strings and the
		/// FormaCLF window.
		/// </summary>
		public static void OpenBMP (Form forma, bool boolValor, CSzs3D[] vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF, string[] strsLegsRadioButton, fdToVoid_Form2StrBoolFclfCrbOpen_FDBMPBMP fde, fdToBmp_FclfBoolCrbBmp fdi)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP (vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [0].STRColunas);
			if (ret.ShowDialog () == DialogResult.OK)
			{
				FormaCLF janCLF = vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF.Length == 3 ? 
					new FormaCLF (forma.Icon, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [2])
					: new FormaCLF (forma.Icon, CSzs3D.DeletaUmElemento (vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF, 0));
				janCLF.ShowDialog ();
				if (janCLF.bCalcular)
				{
					ColecaoRadioButton janCrb = new ColecaoRadioButton (forma.Icon, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [1].STRColunas, strsLegsRadioButton);
					janCrb.ShowDialog ();
					if (janCrb.bCalcular)
						fde (forma, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [0].STRLinhas, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [0].STRFatias, boolValor, janCLF, janCrb, ret, fdi);
					else
						return;
				}
				else
					return;
			}
			else;
		}
		/// <summary>
		/// Same chain again. Only the delegate types differ, and those decide which overload a call
		/// resolves to.
		/// </summary>
		public static void OpenBMP (Form forma, CSzs3D[] vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF, string[] strsLegsRadioButton, fdToVoid_Form2StrFclfCrbOpen_FDBMPOPEN fde, fdToBmp_FclfCrbOpen fdi)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP (vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [0].STRColunas);
			if (ret.ShowDialog () == DialogResult.OK)
			{
				FormaCLF janCLF = vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF.Length == 3 ?
					new FormaCLF (forma.Icon, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [2])
					: new FormaCLF (forma.Icon, CSzs3D.DeletaUmElemento (vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF, 0));
				janCLF.ShowDialog ();
				if (janCLF.bCalcular)
				{
					ColecaoRadioButton janCrb = new ColecaoRadioButton (forma.Icon, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [1].STRColunas, strsLegsRadioButton);
					janCrb.ShowDialog ();
					if (janCrb.bCalcular)
						fde (forma, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [0].STRLinhas, vtszs3_LegsDlgInicioFim_LegsCrbClf0_LegsCLF_ValsCLF [0].STRFatias, janCLF, janCrb, ret, fdi);
					else
						return;
				}
				else
					return;
			}
			else;
		}
		/// <summary>
		/// Fixed-layout chain like the first radio-button overload, with element 2 for FormaCLF.
		/// boolvalor reaches fde before the windows.
		/// </summary>
		public static void OpenBMP (Form forma,bool boolvalor, CSzs3D[] vtszs3_LegsDlgInicioFim_LegsCrb00_LegJanLegCValC, string[] strsLegsRadioButton, fdToVoid_Form2StrBoolFclfCrbOpen_FDBMP fde, fdToBmp_FormBoolFclfCrbBmp fdi)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP (vtszs3_LegsDlgInicioFim_LegsCrb00_LegJanLegCValC [0].STRColunas);
			if (ret.ShowDialog () == DialogResult.OK)
			{
				FormaCLF janCLF = new FormaCLF (forma.Icon, vtszs3_LegsDlgInicioFim_LegsCrb00_LegJanLegCValC [2]);
				janCLF.ShowDialog ();
				if (janCLF.bCalcular)
				{
					ColecaoRadioButton janCrb = new ColecaoRadioButton (forma.Icon, vtszs3_LegsDlgInicioFim_LegsCrb00_LegJanLegCValC [1].STRColunas, strsLegsRadioButton);
					janCrb.ShowDialog ();
					if (janCrb.bCalcular)
						fde (forma, vtszs3_LegsDlgInicioFim_LegsCrb00_LegJanLegCValC [0].STRLinhas, vtszs3_LegsDlgInicioFim_LegsCrb00_LegJanLegCValC [0].STRFatias, boolvalor, janCLF, janCrb, ret, fdi);
					else
						return;
				}
				else
					return;
			}
			else;
		}
		/// <summary>
		/// No file dialog here. The enum chooses a child window, which gets only the owner's icon,
		/// and any value not listed returns without creating one.
		/// </summary>
		public static void OpenBMP(Form forma, EnumMinhasJanelasWF enumTipoWF)
		{
			Form forma_filha = null;
			if (enumTipoWF == EnumMinhasJanelasWF.CortarArea)
				forma_filha = new CortarArea(forma.Icon);
			else if (enumTipoWF == EnumMinhasJanelasWF.EqualizacaoFuncao)
				forma_filha = new EqualizacaoFuncao(forma.Icon);
			else if (enumTipoWF == EnumMinhasJanelasWF.EstatisticaBinaria)
				forma_filha = new EstatisticaBinaria(forma.Icon);
			else if (enumTipoWF == EnumMinhasJanelasWF.MainForm_ImageArithmetic)
				forma_filha = new MainForm_ImageArithmetic(forma.Icon);
			else if (enumTipoWF == EnumMinhasJanelasWF.MainForm_ImageEdgeDetection)
				forma_filha = new MainForm_ImageEdgeDetection(forma.Icon);
			else if (enumTipoWF == EnumMinhasJanelasWF.ImagemPseudocolorida_ModuloSeno)
				forma_filha = new ImagemPseudocolorida_ModuloSeno(forma.Icon);
			else if (enumTipoWF == EnumMinhasJanelasWF.NGraficosFDA)
				forma_filha = new NGraficosFDA(forma.Icon);
			else if (enumTipoWF == EnumMinhasJanelasWF.PerfilTonsCinza)
				forma_filha = new PerfilTonsCinza(forma.Icon);
			else if (enumTipoWF == EnumMinhasJanelasWF.PerfilTonsCinzaRGB)
				forma_filha = new PerfilTonsCinzaRGB(forma.Icon);
			else if (enumTipoWF == EnumMinhasJanelasWF.TransformacoesCT)
				forma_filha = new TransformacoesCT(forma.Icon);
			else if (enumTipoWF == EnumMinhasJanelasWF.TransformacoesRGB)
				forma_filha = new TransformacoesRGB(forma.Icon);
			else if (enumTipoWF == EnumMinhasJanelasWF.TrocarRegioes)
				forma_filha = new TrocarRegioes(forma.Icon);
			else
				return;
			// Show is modeless, so this returns at once and the child window runs alongside the
			// owner. forma is not set as its owner.
			forma_filha.Show();
		}
        /// <summary>
        /// fd gets the two flags unchanged and the open dialog to read the chosen files from.
        /// </summary>
        public static void OpenBMPs(Form forma,bool bRetornarContagemNula, bool bUsarTabelaCoresSistema, fdToVoid_Form2BoolOpen fd)
        {
            // A fixed prompt string replaces caller-supplied text, and true is passed as the
            // second argument, as in every OpenBMPs overload.
            OpenFileDialog ret = CriaOpenFileDialogBMP("Selecione os arquivos...", true);
            if (ret.ShowDialog() == DialogResult.OK)
                fd(forma,bRetornarContagemNula,bUsarTabelaCoresSistema, ret);
            else;
        }
        /// <summary>
        /// Same shape as the first OpenBMP overload, except that true is passed to the factory
        /// after the text.
        /// </summary>
        public static void OpenBMPs(Form forma, CSzs3D szs3_LegsDlgIncioFim, fdToVoid_Form2StrOpen_FDBMPARRAY1DSTR fde, fdToBmp_Array1DStr fdi)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP (szs3_LegsDlgIncioFim.STRColunas, true);
			if (ret.ShowDialog () == DialogResult.OK)
				fde (forma, szs3_LegsDlgIncioFim.STRLinhas, szs3_LegsDlgIncioFim.STRFatias, ret, fdi);
			else;
		}
		/// <summary>
		/// Same as the overload above apart from the delegate types.
		/// </summary>
		public static void OpenBMPs (Form forma, CSzs3D szs3_LegsDlgIncioFim, fdToVoid_Form2StrOpen_FDSGIARRAY1DSTR fde, fdToSgi_Array1DStr fdi)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP (szs3_LegsDlgIncioFim.STRColunas, true);
			if (ret.ShowDialog () == DialogResult.OK)
				fde (forma, szs3_LegsDlgIncioFim.STRLinhas, szs3_LegsDlgIncioFim.STRFatias, ret, fdi);
			else;
		}
        /// <summary>
        /// The image format enum goes to the factory ahead of the text and true. The two strings
        /// and fdi are passed to fde as in the other overloads.
        /// </summary>
        public static void OpenBMPs(Form forma, CSzs3D szs3_LegsDlgInicioFim, EnumImageFormat enumFormatoImagem, fdToVoid_Form2StrOpen_FDBMP fde, fdToCsgi_Array1DStr fdi)
		{
			OpenFileDialog ret = CriaOpenFileDialogBMP(enumFormatoImagem,szs3_LegsDlgInicioFim.STRColunas, true);
			if (ret.ShowDialog() == DialogResult.OK)
				fde(forma, szs3_LegsDlgInicioFim.STRLinhas, szs3_LegsDlgInicioFim.STRFatias,ret, fdi);
			else;
		}
	}
}
