/*
 * Asks for a binary input file and a text output file, then calls Converte with the type index,
 * header size and values-per-line read from the form. InitializeComponent builds the form in code
 * using CFormFerramenta helpers. Converte skips the header, reads one value at a time with
 * BinaryReader and writes each in invariant culture. Any exception, from bad input or from file
 * access, is shown in a message box, the caption is restored, and the window stays open.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace QualaLor
{
	/// <summary>
	/// Converts a binary file into a text file: the bytes after an optional header are read as
	/// little-endian values of the chosen type and written NValoresPorLinha per line, separated by
	/// tabs, with '.' as the decimal point.
	/// </summary>
	public class ConvertBinaryTxt : CFormFerramenta
	{
		private static readonly string[] strsTipos = new string[] { "Byte", "Int16", "UInt16", "Int32", "Single", "Double" };

		private GroupBox groupBoxFormato;
		private Label labelTipo, labelCabecalho, labelValoresPorLinha;
		private ComboBox comboBoxTipo;
		private TextBox textBoxCabecalho, textBoxValoresPorLinha;
		private Button buttonConverter;

		public ConvertBinaryTxt(Icon icone)
		{
			InitializeComponent();
			Icon = icone;
			strPadrao = Text;
		}

		private void ButtonConverter_Click(object sender, EventArgs e)
		{
			string strNomeEntrada = string.Empty;
			using (OpenFileDialog ofd = new OpenFileDialog() { Title = "Abrir o arquivo binário...", Filter = "Todos os Arquivos (*.*)|*.*" })
				if (ofd.ShowDialog() == DialogResult.OK)
					strNomeEntrada = ofd.FileName;
			// Cancelling the open dialog leaves the name empty, so nothing is converted.
			if (!CStringMistas.EStringNaoNulaENaoVazia(strNomeEntrada))
				return;
			string strNomeSaida = CStringWF.ObtemNomeCompletoArquivoTexto_Save(EnumTextFormat.txt, "Salvar o arquivo de texto como...");
			if (!CStringMistas.EStringNaoNulaENaoVazia(strNomeSaida))
				return;
			try
			{
				AtualizaJanelaEFixaCursorEspera("Convertendo o arquivo binário em texto...");
				// Both counts are parsed from the text boxes; a values-per-line count below 1
				// makes Converte throw, which is caught below.
				long nValores = Converte(strNomeEntrada, strNomeSaida, comboBoxTipo.SelectedIndex,
										 CConverteMistas.ToInt(textBoxCabecalho.Text), CConverteMistas.ToInt(textBoxValoresPorLinha.Text));
				RestabeleceLegendaCursorPadroes(strPadrao);
				FechaJanelaSecundariaWF(string.Format("{0} valores foram salvos em {1}.\nDeseja fechar a janela?", nValores, Path.GetFileName(strNomeSaida)));
			}
			catch (Exception excp)
			{
				RestabeleceLegendaCursorPadroes(strPadrao);
				MessageBox.Show(excp.Message);
			}
		}

		/// <summary>
		/// Returns the number of values written. Trailing bytes that do not fill a whole value are
		/// left out.
		/// </summary>
		public static long Converte(string strNomeEntrada, string strNomeSaida, int indiceTipo, int nBytesCabecalho, int nValoresPorLinha)
		{
			// This guard also keeps the modulo operations below from dividing by zero.
			if (nValoresPorLinha < 1)
				throw new ArgumentException("O nº de valores por linha deve ser maior que zero!");
			// Byte sizes by type index; they must stay in the same order as strsTipos and the
			// switch cases, e.g. index 3 is Int32 with 4 bytes.
			int[] vtiTamanhos = new int[] { 1, 2, 2, 4, 4, 8 };
			int tamanho = vtiTamanhos[indiceTipo];
			long nValores = 0;
			using (BinaryReader br = new BinaryReader(File.OpenRead(strNomeEntrada)))
			using (StreamWriter sw = new StreamWriter(strNomeSaida))
			{
				// A negative header size makes Seek throw; seeking past the end leaves no full
				// value, so the output file stays empty and 0 is returned.
				br.BaseStream.Seek(nBytesCabecalho, SeekOrigin.Begin);
				// Reads only while a whole value remains, e.g. 10 data bytes as Int32 give 2
				// values and the last 2 bytes are skipped.
				while (br.BaseStream.Length - br.BaseStream.Position >= tamanho)
				{
					string strValor;
					switch (indiceTipo)
					{
						case 0: strValor = br.ReadByte().ToString(CultureInfo.InvariantCulture); break;
						case 1: strValor = br.ReadInt16().ToString(CultureInfo.InvariantCulture); break;
						case 2: strValor = br.ReadUInt16().ToString(CultureInfo.InvariantCulture); break;
						case 3: strValor = br.ReadInt32().ToString(CultureInfo.InvariantCulture); break;
						// The "R" format writes floating-point values so that the text parses back
						// to the same number.
						case 4: strValor = br.ReadSingle().ToString("R", CultureInfo.InvariantCulture); break;
						default: strValor = br.ReadDouble().ToString("R", CultureInfo.InvariantCulture); break;
					}
					nValores++;
					sw.Write(strValor);
					// A newline follows every nValoresPorLinha-th value; otherwise a tab follows
					// only if another whole value remains, so lines never end in a tab. For
					// example, 5 values at 2 per line give a\tb, c\td, and e.
					sw.Write(nValores % nValoresPorLinha == 0 ? Environment.NewLine : br.BaseStream.Length - br.BaseStream.Position >= tamanho ? "\t" : string.Empty);
				}
				// Ends a last, partial line, so any output that has values finishes with a
				// newline.
				if (nValores % nValoresPorLinha != 0)
					sw.WriteLine();
			}
			return nValores;
		}

		#region Designer

		/// <summary>
		/// The type list is a DropDownList with index 0 selected, so SelectedIndex always stays
		/// within the six types. The header defaults to 0 and values-per-line to 1.
		/// </summary>
		private void InitializeComponent()
		{
			groupBoxFormato = new GroupBox() { Location = new Point(12, 12), Size = new Size(330, 115), Text = "Formato do Arquivo Binário", TabIndex = 0 };
			labelTipo = CriaRotulo(10, 22, 180, "Tipo dos valores:");
			labelCabecalho = CriaRotulo(10, 52, 180, "Bytes do cabeçalho ignorados:");
			labelValoresPorLinha = CriaRotulo(10, 82, 180, "Valores por linha:");
			comboBoxTipo = new ComboBox() { Location = new Point(200, 22), Size = new Size(110, 21), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 0 };
			comboBoxTipo.Items.AddRange(strsTipos);
			comboBoxTipo.SelectedIndex = 0;
			textBoxCabecalho = CriaCaixaTexto(200, 52, 110, 1, "0");
			textBoxValoresPorLinha = CriaCaixaTexto(200, 82, 110, 2, "1");
			groupBoxFormato.Controls.AddRange(new Control[] { labelTipo, labelCabecalho, labelValoresPorLinha, comboBoxTipo, textBoxCabecalho, textBoxValoresPorLinha });
			buttonConverter = new Button() { Location = new Point(72, 137), Size = new Size(210, 30), Text = "&Abrir, Converter e Salvar...", TabIndex = 1 };
			buttonConverter.Click += new EventHandler(ButtonConverter_Click);
			MontaJanela("Converter Arquivo Binário em Texto", new Size(354, 179), buttonConverter, false, groupBoxFormato, buttonConverter);
		}

		#endregion
	}
}
