namespace QualaLor
{
    public partial class ColecaoRadioButton
    {
        /// <summary>
        /// Default caption of the window that asks for one of the options.
        /// </summary>
        public static string strLegandaGrp = "Escolha uma Opção";
    }
}
