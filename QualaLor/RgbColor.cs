using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace QualaLor
{
    /// <summary>
    /// Colour of a voxel of an RGB volume (CFantomaRGB), one byte per component, with the
    /// conversions to and from HSI, CMYK and System.Drawing.Color and the colour tables used to
    /// paint identities.
    /// HSI is the model of CBitmap.CriaImagensComponentesHSI, System.Drawing's GetHue,
    /// GetSaturation and GetBrightness (HSL): I = (max + min)/2 of R, G and B, S = (max − min)/(1 −
    /// |2I − 1|) and H is the angle in degrees (0..360). Stored as bytes (truncated), H = 0..255
    /// stands for 0°..360° and S and I for 0..1.
    /// </summary>
    public class RgbColor
    {
        public static readonly string[] strsNomesComponentesRGB = { "Vermelho", "Verde", "Azul" };
        public static readonly string[] strsNomesComponentesCMYK = { "Ciano", "Magenta", "Amarelo", "Preto" };

        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public RgbColor(byte r, byte g, byte b)
        {
            R = r;
            G = g;
            B = b;
        }

        public RgbColor(Color cor) : this(cor.R, cor.G, cor.B) { }

        public static Color ToColor(RgbColor crgb) => Color.FromArgb(crgb.R, crgb.G, crgb.B);

        /// <summary>
        /// Colour from three cells of a table row holding R, G and B (0..255).
        /// </summary>
        public static Color ToColor(CLinhaWF linha, int nColunaR, int nColunaG, int nColunaB)
            => Color.FromArgb(ToComponente(linha[nColunaR]), ToComponente(linha[nColunaG]), ToComponente(linha[nColunaB]));

        private static int ToComponente(string str) => (int)Math.Round(CConverteMistas.ToDouble(str));

        #region HSI
        /// <summary>
        /// Hue in degrees from its byte form (0..255 for 0°..360°).
        /// </summary>
        public static double ObtemMatizacao(byte bMatizacao) => bMatizacao * 360.0 / 255.0;

        /// <summary>
        /// Saturation or intensity (0..1) from its byte form (0..255).
        /// </summary>
        public static double ObtemSaturacaoOuIntensidade(byte bSaturacaoOuIntensidade) => bSaturacaoOuIntensidade / 255.0;

        /// <summary>
        /// Colour from hue (degrees), saturation and intensity (0..1) of the HSL model, the inverse
        /// of ToArray1DByte_HSI. Components are rounded and limited to 0..255.
        /// </summary>
        public static RgbColor ToCRGB(double matizacao, double saturacao, double intensidade)
        {
            double a = saturacao * Math.Min(intensidade, 1.0 - intensidade);
            // n = 0, 8 and 4 give R, G and B: each rises and falls over the hue in 30° steps.
            double Componente(double n)
            {
                double k = ((n + matizacao / 30.0) % 12.0 + 12.0) % 12.0;
                return intensidade - a * Math.Max(-1.0, Math.Min(1.0, Math.Min(k - 3.0, 9.0 - k)));
            }
            return new RgbColor(ToByte01(Componente(0)), ToByte01(Componente(8)), ToByte01(Componente(4)));
        }

        private static byte ToByte01(double valor01) => (byte)Math.Max(0, Math.Min(255, Math.Round(valor01 * 255.0)));

        /// <summary>
        /// H, S and I of the colour as bytes, in that order. Greys (R = G = B) have H = 0 and S =
        /// 0, and black has S = 0.
        /// </summary>
        public static byte[] ToArray1DByte_HSI(Color cor) => ToArray1DByte_HSI(cor.R, cor.G, cor.B);

        public static byte[] ToArray1DByte_HSI(RgbColor crgb) => ToArray1DByte_HSI(crgb.R, crgb.G, crgb.B);

        public byte[] ToArray1DByte_HSI() => ToArray1DByte_HSI(R, G, B);

        private static byte[] ToArray1DByte_HSI(byte bR, byte bG, byte bB)
        {
            // As CBitmap.CriaImagensComponentesHSI writes its three images.
            Color cor = Color.FromArgb(bR, bG, bB);
            return new byte[] { (byte)(cor.GetHue() * 255 / 360), (byte)(cor.GetSaturation() * 255), (byte)(cor.GetBrightness() * 255) };
        }
        #endregion

        /// <summary>
        /// C, M, Y and K of the colour as bytes, in that order: K = 255 − max(R, G, B) and each of
        /// C, M, Y is the share of the remaining range its component lacks. Black gives 0, 0, 0,
        /// 255.
        /// </summary>
        public static byte[] ToArray1DByte_CMYK(Color cor)
        {
            int max = Math.Max(cor.R, Math.Max(cor.G, cor.B));
            byte k = (byte)(255 - max);
            if (max == 0) return new byte[] { 0, 0, 0, k };
            return new byte[]
            {
                (byte)Math.Round(255.0 * (max - cor.R) / max),
                (byte)Math.Round(255.0 * (max - cor.G) / max),
                (byte)Math.Round(255.0 * (max - cor.B) / max),
                k
            };
        }

        /// <summary>
        /// Component-wise median of three colours.
        /// </summary>
        public static RgbColor CrgbMediana(RgbColor c1, RgbColor c2, RgbColor c3)
            => new RgbColor(Mediana(c1.R, c2.R, c3.R), Mediana(c1.G, c2.G, c3.G), Mediana(c1.B, c2.B, c3.B));

        private static byte Mediana(byte a, byte b, byte c) => Math.Max(Math.Min(a, b), Math.Min(Math.Max(a, b), c));

        /// <summary>
        /// Mean colour of each slice of the volume, element k for slice k.
        /// </summary>
        public static Color[] CoresMedias(CFantomaRGB fanrgb)
        {
            Color[] vtCoresMedias = new Color[fanrgb.Fatias];
            double nVoxelsFatia = (double)fanrgb.Linhas * fanrgb.Colunas;
            for (int k = 0; k < fanrgb.Fatias; k++)
            {
                double somaR = 0, somaG = 0, somaB = 0;
                for (int i = 0; i < fanrgb.Linhas; i++)
                    for (int j = 0; j < fanrgb.Colunas; j++)
                    {
                        RgbColor crgb = fanrgb[k, i, j];
                        somaR += crgb.R;
                        somaG += crgb.G;
                        somaB += crgb.B;
                    }
                vtCoresMedias[k] = nVoxelsFatia == 0
                    ? Color.Black
                    : Color.FromArgb((int)Math.Round(somaR / nVoxelsFatia), (int)Math.Round(somaG / nVoxelsFatia), (int)Math.Round(somaB / nVoxelsFatia));
            }
            return vtCoresMedias;
        }

        #region Tabelas de cores
        private static readonly byte[] niveisCoresSeguras = { 0, 51, 102, 153, 204, 255 };

        /// <summary>
        /// The 216 web-safe colours (each component 0, 51, 102, 153, 204 or 255). Entry
        /// 36·r + 6·g + b has the r-th, g-th and b-th level.
        /// </summary>
        public static RgbColor[] VtCRGBCoresSeguras()
        {
            RgbColor[] vt = new RgbColor[216];
            int n = 0;
            foreach (byte r in niveisCoresSeguras)
                foreach (byte g in niveisCoresSeguras)
                    foreach (byte b in niveisCoresSeguras)
                        vt[n++] = new RgbColor(r, g, b);
            return vt;
        }

        /// <summary>
        /// The system colour table: 256 distinct colours, entry i painting identity i. As in the
        /// Windows 256-colour palette, entries 0..9 and 246..255 are the 20 static colours (0 is
        /// black, 255 white). Entries 10..245 are the web-safe colours not already present, then
        /// greys not already present, from dark to light. Each colour appears once, so a colour
        /// read back from an image gives its identity.
        /// </summary>
        public static VtCores TabelaCoresSistema()
        {
            Color[] inicio =
            {
                Color.FromArgb(0, 0, 0), Color.FromArgb(128, 0, 0), Color.FromArgb(0, 128, 0), Color.FromArgb(128, 128, 0),
                Color.FromArgb(0, 0, 128), Color.FromArgb(128, 0, 128), Color.FromArgb(0, 128, 128), Color.FromArgb(192, 192, 192),
                Color.FromArgb(192, 220, 192), Color.FromArgb(166, 202, 240)
            };
            Color[] fim =
            {
                Color.FromArgb(255, 251, 240), Color.FromArgb(160, 160, 164), Color.FromArgb(128, 128, 128), Color.FromArgb(255, 0, 0),
                Color.FromArgb(0, 255, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(0, 0, 255), Color.FromArgb(255, 0, 255),
                Color.FromArgb(0, 255, 255), Color.FromArgb(255, 255, 255)
            };
            var usadas = new HashSet<int>(inicio.Concat(fim).Select(c => c.ToArgb()));
            var meio = new List<Color>(256 - inicio.Length - fim.Length);
            foreach (RgbColor crgb in VtCRGBCoresSeguras())
            {
                Color cor = ToColor(crgb);
                if (usadas.Add(cor.ToArgb())) meio.Add(cor);
            }
            for (int nivel = 0; nivel < 256 && meio.Count < 256 - inicio.Length - fim.Length; nivel += 8)
            {
                Color cinza = Color.FromArgb(nivel, nivel, nivel);
                if (usadas.Add(cinza.ToArgb())) meio.Add(cinza);
            }
            return new VtCores(inicio.Concat(meio).Concat(fim));
        }

        /// <summary>
        /// The seven colours of the rainbow, from red to violet.
        /// </summary>
        public static VtCores TabelaArcoIrisRGB()
        {
            return new VtCores(new[]
            {
                Color.FromArgb(255, 0, 0), Color.FromArgb(255, 127, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(0, 255, 0),
                Color.FromArgb(0, 0, 255), Color.FromArgb(75, 0, 130), Color.FromArgb(148, 0, 211)
            });
        }

        /// <summary>
        /// The colours listed in a rainbow text, one per line, in the order of the lines. In each
        /// line, split by cSeparador, the colour is the six-digit hexadecimal token RRGGBB (with
        /// or without '#' or "0x"); a line of integers only (at least three) is read as R G B
        /// from its last three. Other lines (titles, comments) are skipped.
        /// </summary>
        public static List<Color> TabelaCoresArcoIris(IEnumerable<string> linhasCoresHexRGB, char cSeparador)
        {
            var lista = new List<Color>();
            foreach (string linha in linhasCoresHexRGB)
            {
                if (TentaLerCor(linha, cSeparador, out Color cor))
                    lista.Add(cor);
            }
            return lista;
        }

        /// <summary>
        /// The rainbow of TabelaCoresArcoIris stretched to 256 entries by linear interpolation, so
        /// a grey level indexes it directly: entry 0 is the first colour and entry 255 the last.
        /// </summary>
        public static List<Color> Tabela256CoresArcoIris(IEnumerable<string> linhasCoresHexRGB, char cSeparador)
        {
            List<Color> cores = TabelaCoresArcoIris(linhasCoresHexRGB, cSeparador);
            if (cores.Count == 0)
                throw new ArgumentException("Nenhuma cor encontrada nos dados do arco-íris!");
            var lista256 = new List<Color>(256);
            for (int i = 0; i < 256; i++)
            {
                double posicao = cores.Count == 1 ? 0.0 : i * (cores.Count - 1) / 255.0;
                int i0 = (int)Math.Floor(posicao);
                int i1 = Math.Min(i0 + 1, cores.Count - 1);
                double t = posicao - i0;
                Color c0 = cores[i0], c1 = cores[i1];
                lista256.Add(Color.FromArgb(
                    (int)Math.Round(c0.R + t * (c1.R - c0.R)),
                    (int)Math.Round(c0.G + t * (c1.G - c0.G)),
                    (int)Math.Round(c0.B + t * (c1.B - c0.B))));
            }
            return lista256;
        }

        private static bool TentaLerCor(string linha, char cSeparador, out Color cor)
        {
            cor = Color.Empty;
            if (string.IsNullOrWhiteSpace(linha)) return false;
            string[] tokens = linha.Trim().Split(new[] { cSeparador, '\t', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string token in tokens)
            {
                string hex = token.Trim('\'', '"');
                if (hex.StartsWith("#")) hex = hex.Substring(1);
                else if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) hex = hex.Substring(2);
                if (hex != null && hex.Length == 6 && int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int rgb))
                {
                    cor = Color.FromArgb((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
                    return true;
                }
            }
            var inteiros = new List<int>();
            foreach (string token in tokens)
                if (int.TryParse(token, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) && v >= 0 && v <= 255)
                    inteiros.Add(v);
            if (inteiros.Count >= 3 && inteiros.Count == tokens.Length)
            {
                cor = Color.FromArgb(inteiros[inteiros.Count - 3], inteiros[inteiros.Count - 2], inteiros[inteiros.Count - 1]);
                return true;
            }
            return false;
        }
        #endregion
    }
}
