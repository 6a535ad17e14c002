using System;

namespace QualaLor
{
    public partial class CFantomaSGI : CFantomaBASE
    {
        #region Adições (menu Adições do DIP)
        /// <summary>
        /// Stacks two SGI stacks with the same cross-section: the slices of fanTopo first, then those of
        /// fanBase. The output is named after fanTopo.
        /// </summary>
        public static CFantomaSGI Empilha(CFantomaSGI fanTopo, CFantomaSGI fanBase)
        {
            if (fanTopo.Colunas != fanBase.Colunas || fanTopo.Linhas != fanBase.Linhas)
                throw new Exception("As duas pilhas SGI devem ter a mesma seção transversal (colunas e linhas)!");
            CFantomaSGI fanSaida = AdicaoAxial(fanTopo, fanBase);
            fanSaida.Nome = fanTopo.Nome;
            return fanSaida;
        }
        #endregion
    }
}
