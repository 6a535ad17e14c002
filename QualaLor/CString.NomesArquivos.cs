using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace QualaLor
{
	public partial class CString
	{
		public static char cBarraInclinadaEsquerda = '\\';
		public static string strBarraInclinadaEsquerda = "\\";
		public static string strF2 = "F2";
		public static string strF3 = "F3";
		public static string strF4 = "F4";
		public static string strF5 = "F5";
		/// <summary>
		/// Same message as strFormatoCLFSaidaSalvarSGI: {0} rows, {1} columns, {2} slices.
		/// </summary>
		public static string strFormatoCLFSaidaSGI => strFormatoCLFSaidaSalvarSGI;

		/// <summary>
		/// True when some element of listStr contains strProcurada (as CListString.STRContem).
		/// </summary>
		public static bool STRContem(string strProcurada, List<string> listStr) => listStr.Exists(s => s.Contains(strProcurada));
		/// <summary>
		/// File name without folder, extension and trailing digits: "C:\img\corte_0012.bmp" gives "corte_".
		/// A name made only of digits is kept whole.
		/// </summary>
		public static string StrNomeBase(string strNomeCompletoArquivo)
		{
			string strNome = Path.GetFileNameWithoutExtension(strNomeCompletoArquivo);
			string strBase = strNome.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
			return strBase.Length == 0 ? strNome : strBase;
		}
		/// <summary>
		/// The files in the folder of the chosen file, with its extension, whose names are its base name
		/// (StrNomeBase) followed by a number, sorted by name.
		/// </summary>
		public static string[] ObtemNomesArquivosNumerados(FileDialog dlg)
		{
			string strNomeBase = StrNomeBase(dlg.FileName);
			List<string> listNomes = new List<string>();
			foreach (string strArquivo in Directory.GetFiles(Path.GetDirectoryName(dlg.FileName), "*" + Path.GetExtension(dlg.FileName)))
			{
				string strNome = Path.GetFileNameWithoutExtension(strArquivo);
				if (strNome.Length > strNomeBase.Length && strNome.StartsWith(strNomeBase) &&
					strNome.Substring(strNomeBase.Length).TrimStart('0', '1', '2', '3', '4', '5', '6', '7', '8', '9').Length == 0)
					listNomes.Add(strArquivo);
			}
			listNomes.Sort(StringComparer.Ordinal);
			return listNomes.ToArray();
		}
		/// <summary>
		/// Removes the term at zero-based position posicao0: "f 1 2 3" with ' ' and 0 gives "1 2 3".
		/// </summary>
		public static string DeletaUmTermo(string strEntrada, char cSeparador, int posicao0)
		{
			List<string> listTermos = new List<string>(strEntrada.Split(cSeparador));
			if (posicao0 >= 0 && posicao0 < listTermos.Count) listTermos.RemoveAt(posicao0);
			return string.Join(cSeparador.ToString(), listTermos);
		}
		/// <summary>
		/// Format "Dn" wide enough for the number NComMaisDigitos (as CStringMistas.StrDnMax): 250 gives "D3".
		/// </summary>
		public static string StrFormato(int NComMaisDigitos) => CStringMistas.StrDnMax(NComMaisDigitos);
		/// <summary>
		/// Shows strLegendaExecutando with the wait cursor, then returns, sorted, the files of the chosen file's
		/// folder with its extension (as the two-argument overload).
		/// </summary>
		public static string[] ToArray1DStringEntrada(Form forma, OpenFileDialog dlgOpen, string strLegendaExecutando)
		{
			forma.Text = strLegendaExecutando;
			return ToArray1DStringEntrada(forma, dlgOpen);
		}
		public static string[] ToArray1DStringEntrada(Form forma, OpenFileDialog dlgOpen)
		{
			CControles.AtualizaJanelaEFixaCursorEspera(forma);
			string[] strsNomesMesmaExtensao = Directory.GetFiles(Path.GetDirectoryName(dlgOpen.FileName), StrExtensaoComAsteriscoEPonto(dlgOpen.FileName));
			Array.Sort(strsNomesMesmaExtensao);
			return strsNomesMesmaExtensao;
		}
	}
}
