using System.Drawing;
using System.Windows.Forms;

namespace QualaLor
{
	public partial class CFantomaRGB
	{
		/// <summary>
		/// Reads the colour stack (RGB or CSGI) chosen in the dialog.
		/// </summary>
		public static CFantomaRGB ToCFantomaRGB(OpenFileDialog dlgOpen) => new CFantomaRGB(dlgOpen.FileName);
		/// <summary>
		/// Shows strLegendaExecucao with the wait cursor, then reads the stack chosen in the dialog.
		/// </summary>
		public static CFantomaRGB ToCFantomaRGBEntrada(Form forma, OpenFileDialog dlgOpen, string strLegendaExecucao)
		{
			CControles.AtualizaJanelaEFixaCursorEspera(forma, strLegendaExecucao);
			return ToCFantomaRGB(dlgOpen);
		}
		/// <summary>
		/// The image with margins of ci, cf columns and li, lf rows (see AdicionaContorno(CBitmap, ...)).
		/// </summary>
		public static Bitmap AdicionaContorno(Bitmap bmpEntrada, int ci, int cf, int li, int lf) => AdicionaContorno(new CBitmap(bmpEntrada), ci, cf, li, lf).Bmp;
		/// <summary>
		/// Slice fatia as a bitmap (see ObtemFatia(int)).
		/// </summary>
		public static Bitmap ObtemFatia(int fatia, CFantomaRGB fanrgb) => fanrgb.ObtemFatia(fatia).Bmp;
		/// <summary>
		/// Releases the stacks (and the image), then restores the cursor and the caption strLegendaPadrao.
		/// </summary>
		public static void LiberaObjetoVoltaLegedaCursorPadroes(Form forma, string strLegendaPadrao, CFantomaRGB fanrgb)
		{
			fanrgb?.Dispose(); CControles.RestabeleceLegendaCursorPadroes(forma, strLegendaPadrao);
		}
		public static void LiberaObjetoVoltaLegedaCursorPadroes(Form forma, string strLegendaPadrao, CFantomaRGB fanrgb1, CFantomaRGB fanrgb2)
		{
			fanrgb2?.Dispose(); LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaPadrao, fanrgb1);
		}
		public static void LiberaObjetoVoltaLegedaCursorPadroes(Form forma, string strLegendaPadrao, CFantomaRGB fanrgb, Bitmap bmp)
		{
			bmp?.Dispose(); LiberaObjetoVoltaLegedaCursorPadroes(forma, strLegendaPadrao, fanrgb);
		}
	}
}
