using System.Drawing;

namespace QualaLor
{
	/// <summary>
	/// Cuts a block (location and dimensions) out of a CSGI stack, or splits the stack into NPartes
	/// blocks of slices, through CForm.CortaVolumeRGB.
	/// </summary>
	public class CortarVolumeCSGI : CortarVolumeBase
	{
		public CortarVolumeCSGI(Icon icone) : base(icone, "CSGI", false)
		{
		}

		protected override string ObtemNomeArquivoEntrada(string strTitulo)
		{
			return NomeEscolhido(CIO.CriaOpenFileDialogCSGI(strTitulo));
		}

		protected override CFantomaBASE AbreFantoma(string strNome)
		{
			return new CFantomaRGB(strNome);
		}

		protected override string ObtemNomeArquivoSaida(string strTitulo)
		{
			return NomeEscolhido(CIO.CriaSaveFileDialogCSGI());
		}

		protected override void CortaPilha(int nPartes, VolumeOfInterest voi, string strMensagemFinal, string strNomeCompletoArquivoEntrada, string strNomeBaseCompletoSaida)
		{
			CortaVolumeRGB(nPartes, voi, strMensagemFinal, strNomeCompletoArquivoEntrada, strNomeBaseCompletoSaida);
		}
	}
}
