using System.Drawing;

namespace QualaLor
{
	/// <summary>
	/// Cuts a block (location and dimensions) out of a BIN stack, or splits the stack into NPartes
	/// blocks of slices, through CForm.CortaVolumeBIN.
	/// </summary>
	public class CortarVolumeBIN : CortarVolumeBase
	{
		#region Construtores

		public CortarVolumeBIN(Icon icone) : base(icone, "BIN", true)
		{
		}
		/// <summary>
		/// The dialog's first value is the number of parts.
		/// </summary>
		public CortarVolumeBIN(Icon icone, FormaCLF fclfNPartes) : this(icone)
		{
			textBoxNPartes.Text = fclfNPartes.ToInt().ToString();
		}

		#endregion

		protected override string ObtemNomeArquivoEntrada(string strTitulo)
		{
			return NomeEscolhido(CIO.CriaOpenFileDialogBIN(strTitulo, false));
		}

		protected override CFantomaBASE AbreFantoma(string strNome)
		{
			return new CFantomaBIN(strNome);
		}

		protected override string ObtemNomeArquivoSaida(string strTitulo)
		{
			return NomeEscolhido(CIO.CriaSaveFileDialogBIN());
		}

		protected override void CortaPilha(int nPartes, VolumeOfInterest voi, string strMensagemFinal, string strNomeCompletoArquivoEntrada, string strNomeBaseCompletoSaida)
		{
			CortaVolumeBIN(checkBoxContar.Checked, nPartes, voi, strMensagemFinal, strNomeCompletoArquivoEntrada, strNomeBaseCompletoSaida);
		}
	}
}
