/*
 * Estimates beta-shielding quantities from simple formulas and from two tabular text resources.
 * Alcance turns a beta energy into a range, and EspessuraRecipiente divides that range by density
 * to get a container wall thickness. NumeroAtomicoEfetivoAgua reads hydrogen and oxygen data from
 * the AtomicMass resource and feeds atom densities from NumeroAtomosPorCm3 into a Z-weighted mean.
 * The parameters chain from BremsstrahlungYield through the emission-rate and inverse-square
 * intensity methods to TaxaDoseLivreAr. That last step also takes a coefficient that
 * CoefAbsorcaoMassaEnergia or CoefAtenuacaoMassa interpolates from the CoefAtenuacaoMassaEnergia
 * resource. Every member is static, and no state is shared between calls.
 */
using QualaLor.Properties;
using C1.WPF.C1Chart;
using System;

namespace QualaLor
{
    public class CBlindagemBeta
    {
        /// <summary>
        /// Piecewise range-energy relation: a power law whose exponent falls with ln(energia)
        /// between 0.010 and 2.5, and a straight line above 2.5. For example, energia = 1 gives ln
        /// = 0 and 0.412·1^1.27 = 0.412, while energia = 3 gives 0.53·3 − 0.106 = 1.484.
        /// </summary>
        public static double Alcance(double energia)
        {
            double alc = 0;
            // Energies below 0.010, and also NaN, fall through both branches, so the method
            // returns 0.
            if (energia >= 0.010 && energia <= 2.5)
                alc = 0.412 * Math.Pow(energia, 1.27 - 0.0954 * Math.Log(energia));
            else if (energia > 2.5)
                alc = 0.53 * energia - 0.106;
            return (alc);
        }
        /// <summary>
        /// The result is in cm, so alcance must be a mass thickness that density in g/cm3 divides
        /// down; for example, 0.412 / 1.0 gives 0.412 cm.
        /// </summary>
        public static double EspessuraRecipiente(double alcance, double densidade) => alcance / densidade; // cm

        /// <summary>
        /// Cálcule o número de átomos por centímetro cúbico.
        /// </summary>
        /// <param name="rhogporcm3">Densidade [g/cm3]</param>
        /// <param name="umaMaterial">unidade massa atomica do material</param>
        /// <param name="natomosPorMolecula">Número de átomos na molécula do material</param>
        /// <returns>Número de átomos por centímetro cúbico</returns>
        public static double NumeroAtomosPorCm3(double rhogporcm3, double umaMaterial, int natomosPorMolecula) =>
                         rhogporcm3 * ConstantesRENVOTRA.NAvogadro * natomosPorMolecula / umaMaterial;

        /// <summary>
        /// Uses a density of 1.0, a molar mass of O plus 2·H, and 2 atoms per molecule, then
        /// weights Z² by Z over the two elements.
        /// </summary>
        public static double NumeroAtomicoEfetivoAgua()
        {
            //resources que contem os numeros atomio e massa dos elementos da tabela periodica
            string[] vtrAtomicMass = Resources.AtomicMass.Split('\n');
            string[] strs;
            double z1 = 0, z2 = 0, uma1 = 0, uma2 = 0;
            for (int i = 0; i < vtrAtomicMass.Length; i++)
            {
                // Each resource row is tab-separated: column 0 is read as atomic mass, column 2 as
                // the element symbol and column 3 as the atomic number. A row with fewer than four
                // fields would make strs[2] or strs[3] throw.
                strs = vtrAtomicMass[i].TrimEnd(new char[] { '\r' }).Split('\t');
                if (strs[2].Equals("H")) //Hidrogenio
                {
                    uma1 = CConverteMistas.ToDouble(strs[0]);
                    z1 = CConverteMistas.ToDouble(strs[3]);
                }
                else if (strs[2].Equals("O")) //Oxigenio
                {
                    uma2 = CConverteMistas.ToDouble(strs[0]);
                    z2 = CConverteMistas.ToDouble(strs[3]);
                    // The loop stops at the oxygen row, so hydrogen must appear earlier in the
                    // resource; otherwise z1 and uma1 stay 0.
                    break;
                }
            }

            // n1 counts hydrogen atoms only, because the molecular density is multiplied by 2.
            // Halving it gives the single oxygen atom per molecule.
            double n1 = NumeroAtomosPorCm3(1.0, uma2 + 2 * uma1, 2);
            double n2 = n1 / 2;
            double num = n1 * Math.Pow(z1, 2) + n2 * Math.Pow(z2, 2);
            double den = n1 * z1 + n2 * z2;
            // With z1 = 1 and z2 = 8, num = n1 + 32·n1 = 33·n1 and den = n1 + 4·n1 = 5·n1, so zef
            // = 6.6 whatever n1 is.
            double zef = num / den;
            return zef;
        }

        /// <summary>
        /// Equals kZE/(1 + kZE) with k = 6.0e-4; for zef = 6.6 and 1 MeV, kZE = 0.00396 and the
        /// yield is about 0.00394. A zero zef or energy gives 1/0 = infinity inside, so the double
        /// result is 0.
        /// </summary>
        public static double BremsstrahlungYield(double zef, double energiaMaxima) =>  1 / (1 + 1 / (6.0e-4 * zef * energiaMaxima));
        public static double TaxaEmissaoEnergiaBeta(double atividade, double energiaMedia) => atividade * energiaMedia; //MeV/s
        public static double TaxaEmissaoEnergiaBremsstrahlung(double yield, double taxaEmissaoEnergiaBeta) => yield * taxaEmissaoEnergiaBeta; //MeV/s
        /// <summary>
        /// Inverse-square spread of an isotropic point source; at r = 10 cm the rate is divided by
        /// 4π·100 ≈ 1256.6 cm².
        /// </summary>
        public static double IntensidadeEnergiaBremsstrahlungLivre(double taxaEmissaoEnergiaBremsstrahlung,
                                                            double r) =>
            taxaEmissaoEnergiaBremsstrahlung / (4 * Math.PI * Math.Pow(r, 2)); //MeV/s/cm2  Fluxo de energia
        /// <summary>
        /// Finds the first resource line containing strMaterial as a substring, then gathers its
        /// following numeric rows. It returns 0 when no line matches.
        /// </summary>
        public static double CoefAbsorcaoMassaEnergia(string strMaterial, double energia)
        {
            double coef = 0;
            string[] vtr = Resources.CoefAtenuacaoMassaEnergia.Split('\n');
            int i;
            string[] strs;
            CListString cLs = new CListString();
            string str;
            for (i = 0; i < vtr.Length; i++)
            {
                str = vtr[i];
                if (str.Contains(strMaterial))
                {
                    // Skips the header lines after the material name until it reaches a line
                    // holding a number in E notation.
                    while (!str.Contains("E-") && !str.Contains("E+"))
                        str = vtr[++i];
                    while (str.Contains("E-") || str.Contains("E+"))
                    {
                        // i is advanced here, so the while condition tests the line just read; a
                        // blank line or a line without E notation ends the block.
                        str = vtr[i++].TrimEnd(new char[] { '\r' });
                        if (!str.Equals(""))
                        {
                            strs = CStringMistas.StrComApenasUmEspaco(str).Split(' ');
                            // Keeps only the last three whitespace-separated fields of each row
                            // and rewrites '.' as ',' before they are stored as space-separated
                            // text for interpolation.
                            cLs.Add($"{strs[strs.Length - 3].Replace('.', ',')} {strs[strs.Length - 2].Replace('.', ',')} {strs[strs.Length - 1].Replace('.', ',')}");
                        }
                        else
                            break;
                    }
                    // Interpolates at energia with field 0 as x and field 2 as y.
                    coef = CMatematica.InterpolacaoLinear(cLs, ' ', energia, 0, 2);
                    break;
                }
            }

            return (coef);
        }

        /// <summary>
        /// Calcula mi/Rho para o material para o qual se deseja calcular o coeficiente de atenuação mássico.
        /// </summary>
        /// <param name="strMaterial">material para o qual se deseja calcular o mi/Rho</param>
        /// <param name="energia">energia em MeV</param>
        /// <returns></returns>
        public static double CoefAtenuacaoMassa(string strMaterial, double energia)
        {
            double coef = 0;
            string[] vtr = Resources.CoefAtenuacaoMassaEnergia.Split('\n');
            int i;
            string[] strs;
            CListString cLs = new CListString();
            string str;
            for (i = 0; i < vtr.Length; i++)
            {
                str = vtr[i];
                if (str.Contains(strMaterial))
                {
                    while (!str.Contains("E-") && !str.Contains("E+"))
                        str = vtr[++i];
                    while (str.Contains("E-") || str.Contains("E+"))
                    {
                        str = vtr[i++].TrimEnd(new char[] { '\r' });
                        if (!str.Equals(""))
                        {
                            strs = CStringMistas.StrComApenasUmEspaco(str).Split(' ');
                            cLs.Add($"{strs[strs.Length - 3].Replace('.', ',')} {strs[strs.Length - 2].Replace('.', ',')} {strs[strs.Length - 1].Replace('.', ',')}");
                        }
                        else
                            break;
                    }
                    // Same scan as CoefAbsorcaoMassaEnergia, but the interpolated y is field 1 of
                    // each row.
                    coef = CMatematica.InterpolacaoLinear(cLs, ' ', energia, 0, 1);
                    break;
                }
            }

            return (coef);
        }

        /// <summary>
        /// Calcula a Taxa de Dose Livre no Ar para Emissores Múltiplos.
        /// </summary>
        /// <param name="bMeVPorGamaSeg">Se verdadeira, Mev/gama/seg, caso contrário, Gy/Bq/mm.</param>
        /// <param name="miRho">Coeficiente de absorção massa da energia [cm2/g].</param>
        /// <param name="I">Intensidade de energia [MeV/cm2/s].</param>
        /// <returns></returns>
        public static double TaxaDoseLivreAr(bool bMeVPorGamaSeg,
                                             double miRho, 
                                             double I)
        {
            double dose = miRho * I;
            // When false, the product is multiplied by the MeV-to-joule constant, then by 1000 and
            // by 3600. These factors would carry a per-gram, per-second figure to a per-kilogram,
            // per-hour one.
            if (!bMeVPorGamaSeg)
                dose *= ConstantesRENVOTRA.converteMeVparJoule * 1000 * 3600;
            return (dose);
        }
    }
}
