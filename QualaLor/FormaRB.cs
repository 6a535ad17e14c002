using System.Drawing;

namespace QualaLor
{
    /// <summary>
    /// Radio-button dialog captioned by a CSzs2D (STRColunas the window, STRLinhas the group of buttons); the
    /// caption of the button chosen is strLegSelecionada. The dialog itself is ColecaoRadioButton's.
    /// </summary>
    public class FormaRB : ColecaoRadioButton
    {
        public FormaRB(Icon icone, CSzs2D szs2_LegsJanGrp, string[] strsLegendasBotoes)
            : base(icone, szs2_LegsJanGrp.STRColunas, szs2_LegsJanGrp.STRLinhas, strsLegendasBotoes) { }

        public string strLegSelecionada => strLegendaRadioButton;
    }
}
