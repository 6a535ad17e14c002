using System.Drawing;

namespace QualaLor
{
	/// <summary>
	/// Cuts a block (location and dimensions) out of an SGI stack, or splits the stack into NPartes
	/// blocks of slices, through CForm.CortaVolumeSGI.
	/// </summary>
	public class CortarVolumeSGI : CortarVolumeBase
	{
		private bool bSalvarFantomaCompleto;

		#region Construtores

		public CortarVolumeSGI(Icon icone) : base(icone, "SGI", true)
		{
		}
		/// <summary>
		/// With bSalvarFantomaCompleto the single block is saved inside an empty stack of the
		/// original size, at its original location.
		/// </summary>
		public CortarVolumeSGI(Icon icone, bool bSalvarFantomaCompleto) : this(icone)
		{
			this.bSalvarFantomaCompleto = bSalvarFantomaCompleto;
			Text = strPadrao = Text + " (fantoma completo)";
		}
		/// <summary>
		/// The dialog's first value is the number of parts.
		/// </summary>
		public CortarVolumeSGI(Icon icone, FormaCLF fclfNPartes) : this(icone)
		{
			textBoxNPartes.Text = fclfNPartes.ToInt().ToString();
		}

		#endregion

		protected override string ObtemNomeArquivoEntrada(string strTitulo)
		{
			return CFantomaSGI.ObtemNomeCompletoArquivoSGI_Open(strTitulo);
		}

		protected override CFantomaBASE AbreFantoma(string strNome)
		{
			return new CFantomaSGI(strNome);
		}

		protected override string ObtemNomeArquivoSaida(string strTitulo)
		{
			return CFantomaSGI.ObtemNomeCompletoArquivoSGI_Save(strTitulo);
		}

		protected override void CortaPilha(int nPartes, VolumeOfInterest voi, string strMensagemFinal, string strNomeCompletoArquivoEntrada, string strNomeBaseCompletoSaida)
		{
			CortaVolumeSGI(checkBoxContar.Checked, bSalvarFantomaCompleto, nPartes, voi, strMensagemFinal, strNomeCompletoArquivoEntrada, strNomeBaseCompletoSaida);
		}
	}
}
