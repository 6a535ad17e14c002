namespace QualaLor
{
    public static class CArray
    {
        /// <summary>
        /// Onde começa a leitura das classes (ids) digitadas em uma FormaCLF: INICIANDO_TAB_1 lê a
        /// partir da primeira caixa de texto, na ordem de tabulação.
        /// </summary>
        public enum EObterClassTabIR
        {
            INICIANDO_TAB_1 = 1
        }
    }
}
