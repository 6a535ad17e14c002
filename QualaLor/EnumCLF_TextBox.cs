namespace QualaLor
{
    /// <summary>
    /// Índice (ordem) de uma caixa de texto da FormaCLF: Textbox0 é a primeira.
    /// </summary>
    public enum EnumCLF_TextBox
    {
        Textbox0 = 0
    }
}
