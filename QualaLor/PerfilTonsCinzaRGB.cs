using System.Drawing;

namespace QualaLor
{
	/// <summary>
	/// The profile window with one curve for each of the R, G and B components.
	/// </summary>
	public class PerfilTonsCinzaRGB : PerfilTonsCinza
	{
		public PerfilTonsCinzaRGB(Icon icone) : base(icone, true) { }
	}
}
