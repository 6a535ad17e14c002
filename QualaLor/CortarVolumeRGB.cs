using System.Drawing;

namespace QualaLor
{
	/// <summary>
	/// Cuts a block (location and dimensions) out of an RGB stack, or splits the stack into NPartes
	/// blocks of slices, through CForm.CortaVolumeRGB.
	/// </summary>
	public class CortarVolumeRGB : CortarVolumeBase
	{
		public CortarVolumeRGB(Icon icone) : base(icone, "RGB", false)
		{
		}

		protected override string ObtemNomeArquivoEntrada(string strTitulo)
		{
			return CFantomaRGB.ObtemNomeCompletoArquivoRGB_Open(strTitulo);
		}

		protected override CFantomaBASE AbreFantoma(string strNome)
		{
			return new CFantomaRGB(strNome);
		}

		protected override string ObtemNomeArquivoSaida(string strTitulo)
		{
			return CFantomaRGB.ObtemNomeCompletoArquivoRGB_Save(strTitulo);
		}

		protected override void CortaPilha(int nPartes, VolumeOfInterest voi, string strMensagemFinal, string strNomeCompletoArquivoEntrada, string strNomeBaseCompletoSaida)
		{
			CortaVolumeRGB(nPartes, voi, strMensagemFinal, strNomeCompletoArquivoEntrada, strNomeBaseCompletoSaida);
		}
	}
}
