/*
 * Holds text data as CListString instances: a main list, supplied or created empty by the
 * constructors, plus one list per data set, each built from a static list inherited from
 * CArquivosDados.
 */
using ArquivosDeDados;
using System.Collections.Generic;

namespace QualaLor
{
  public class CDados : CArquivosDados
  {
    public CListString listStrDados;
    /// <summary>
    /// Field initializers run before either constructor body, so every instance builds these lists
    /// from the inherited static members whichever constructor is used.
    /// </summary>
    public CListString listStrCDados_DI = CListString.ToCListString(listStrArquivoDados_DI);
    public CListString listStrCDados_VOI_Prostata = CListString.ToCListString(listStrArquivoDados_VOI_Prostata);
    public CListString listStrCDados_ATV_Prostata = CListString.ToCListString(listStrArquivoDados_ATV_Prostata);
    public CListString listStrCDados_CALDose = CListString.ToCListString(listStrArquivoDados_CALDose);
    public CListString listStrCDados_DE_WT = CListString.ToCListString(listStrArquivoDados_DE_WT);
    public CListString listStrCDados_DE_Testes = CListString.ToCListString(listStrArquivoDados_DE_Testes);
    public CListString listStrCDados_DA_N17 = CListString.ToCListString(listStrArquivoDados_DA_N17);
    public CListString listStrCDados_DA_E0417 = CListString.ToCListString(listStrArquivoDados_DA_E0417);
    public CListString listStrCDados_Mi_Rho_ElementsNIST = CListString.ToCListString(listStrMi_Rho_ElementsNIST);
    public CListString listStrCDados_EnergyDiscreteSpectra = CListString.ToCListString(listStrEnergyDiscreteSpectra);
    public CListString listStrCDados_EnergyContinuousSpectra = CListString.ToCListString(listStrEnergyContinuousSpectra);
    public CListString listStrCDados_BetaEmitterSpectra = CListString.ToCListString(listStrBetaEmitterSpectra);

    public CDados()
    {
      // Starts listStrDados empty; the other constructor converts the caller's list instead.
      listStrDados = new CListString();
    }

    public CDados(List<string> listStrDadosEntrada)
    {
      listStrDados = CListString.ToCListString(listStrDadosEntrada);
    }
  }
}
