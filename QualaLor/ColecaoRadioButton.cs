/*
 * Builds a dialog that stacks one radio button per label inside the designer's group box, and
 * closes the form as soon as any button becomes checked. The chosen index, its label and the full
 * list of labels are left in public fields for the caller to read after the form closes. The
 * constructors differ in where the labels and captions come from and in whether some buttons are
 * disabled, and all of them run the same layout code. Static helpers map a button label back to an
 * enum value or a key through the arrays and dictionaries in CEstatistica.
 */
using System;
using System.Drawing;
using System.Management;
using System.Security.Permissions;
using System.Windows.Forms;
using Button=System.Windows.Forms.Button;
using TextBox=System.Windows.Forms.TextBox;

namespace QualaLor
{
    public partial class ColecaoRadioButton : CForm
    {
        public bool bFecharPrograma=false;
        private readonly int NBotoes;
        /// <summary>
        /// Index of the checked button within groupBoxOpcoes.Controls; it stays 0 if the form
        /// closes without a choice.
        /// </summary>
        public int tagRadioButton=0;
        public string strLegendaRadioButton;
        /// <summary>
        /// Filled only when a button is checked.
        /// </summary>
        public CListString listaStrLegendasRadioButton;
        private readonly RadioButton[] vtRadioButton;

        public ColecaoRadioButton(Icon icone, string strLegendaJanela, string[] strsLegendasBotoes)
        {
            InitializeComponent();
            this.Icon = icone;

            this.Text = strLegendaJanela;
            this.ContextMenuStrip =
                CControlesWF.AdicionaMenuDeContexto_Pt(new[] {false, false, true, true, true, true},
                                                       MenuContextoToolStripMenuItem_Click);

            int strLenJanela = strLegendaJanela.Length > CStringMistas.StrComprimentoMaximo(strsLegendasBotoes)
                                   ? strLegendaJanela.Length
                                   : CStringMistas.StrComprimentoMaximo(strsLegendasBotoes);

            // Allows two thirds of the font height per character, using integer arithmetic, so 30
            // characters at height 13 give 2*30*13/3 = 260. The form is only ever widened, never
            // narrowed.
            int larguraJanela = 2*strLenJanela*this.Font.Height/3;
            if (this.Width<larguraJanela) this.Width = larguraJanela;

            NBotoes = strsLegendasBotoes.Length;
            vtRadioButton = new RadioButton[NBotoes];
            // The default height of a new RadioButton sets both the inset and the vertical step,
            // so button k sits at y = H + k*H.
            int HBotao= new RadioButton().Height;

            int xPos = HBotao;
            int yPos = HBotao;

            // Clearing first makes Controls[k] match vtRadioButton[k], which the CheckedChanged
            // handler relies on to recover the index.
            groupBoxOpcoes.Controls.Clear();
            for (int k=0; k<NBotoes; k++)
            {
                vtRadioButton[k] = new RadioButton();
                vtRadioButton[k].Location = new Point(xPos, yPos+k*vtRadioButton[k].Height);
                vtRadioButton[k].Text = strsLegendasBotoes[k];
                vtRadioButton[k].Width = groupBoxOpcoes.Width - 10;
                groupBoxOpcoes.Controls.Add(vtRadioButton[k]);
            }

            for (int k=0; k<NBotoes; k++) vtRadioButton[k].CheckedChanged += RadioButton_CheckedChanged;
        }

        public ColecaoRadioButton(Icon icone, string strLegendaJanela, EnumTipoColecaoRadioButton enumTipoColecaoRadioButton)
        {
            InitializeComponent();
            this.Icon = icone;

            this.Text = strLegendaJanela;
            this.ContextMenuStrip =
                CControlesWF.AdicionaMenuDeContexto_Pt(new[] {false, false, true, true, true, true},
                                                       MenuContextoToolStripMenuItem_Click);

            // Labels come from the enum, and the rest repeats the layout of the string-array
            // constructor.
            string[] strsLegendasBotoes = CStringWF.ToArray1DString(enumTipoColecaoRadioButton);

            int strLenJanela = strLegendaJanela.Length > CStringMistas.StrComprimentoMaximo(strsLegendasBotoes)
                                   ? strLegendaJanela.Length
                                   : CStringMistas.StrComprimentoMaximo(strsLegendasBotoes);

            int larguraJanela = 2 * strLenJanela * this.Font.Height / 3;
            if (this.Width < larguraJanela) this.Width = larguraJanela;

            NBotoes = strsLegendasBotoes.Length;
            vtRadioButton = new RadioButton[NBotoes];
            int HRadioButton = new RadioButton().Height;

            int xPos = HRadioButton;
            int yPos = xPos;

            groupBoxOpcoes.Controls.Clear();
            for (int k = 0; k < NBotoes; k++)
            {
                vtRadioButton[k] = new RadioButton();
                vtRadioButton[k].Location = new Point(xPos, yPos + k * vtRadioButton[k].Height);
                vtRadioButton[k].Text = strsLegendasBotoes[k];
                vtRadioButton[k].Width = groupBoxOpcoes.Width - 10;
                groupBoxOpcoes.Controls.Add(vtRadioButton[k]);
            }

            for (int k = 0; k < NBotoes; k++) vtRadioButton[k].CheckedChanged += RadioButton_CheckedChanged;
        }

       
        public ColecaoRadioButton(Icon icone, string strLegendaJanela, string[] strsLegendasBotoes, bool[] vtbHabitaBotoes)
            : this(icone, strLegendaJanela, strsLegendasBotoes)
        {
            //Habilita botões desejados
            RadioButton[] vRbuttons = new RadioButton[vtbHabitaBotoes.Length];
            // The chained constructor has already built every button; flag k enables or disables
            // button k.
            for (int k = 0; k < vtbHabitaBotoes.Length; k++)
                if (groupBoxOpcoes.Controls[k] is RadioButton)
                {
                    vRbuttons[k] = groupBoxOpcoes.Controls[k] as RadioButton;
                    vRbuttons[k].Enabled = vtbHabitaBotoes[k];
                }
            // The group box is rebuilt from vRbuttons, so any buttons past the length of
            // vtbHabitaBotoes are left out of it. The flags array must not be longer than the
            // button count, because Controls[k] would then be out of range.
            groupBoxOpcoes.Controls.Clear();
            for (int k = 0; k < vRbuttons.Length; k++) groupBoxOpcoes.Controls.Add(vRbuttons[k]);
        }

        public ColecaoRadioButton(Icon icone, string strLegendaJanela, string strLegendaGrupoBotoes, string[] strsLegendasBotoes)
            : this(icone, strLegendaJanela, strsLegendasBotoes)
        {
            groupBoxOpcoes.Text = strLegendaGrupoBotoes;
        }

        /// <summary>
        /// With no column label, the row label becomes the window title and the slice label the
        /// group caption. Otherwise the column label becomes the title and the row label the
        /// caption.
        /// </summary>
        public ColecaoRadioButton(Icon icone, AxisLabels3D szs3_LegsDlgJanGrp, string[] strsLegendasBotoes)
            : this(icone,
                   string.IsNullOrEmpty(szs3_LegsDlgJanGrp.STRColunas)
                       ? szs3_LegsDlgJanGrp.STRLinhas
                       : szs3_LegsDlgJanGrp.STRColunas,
                   string.IsNullOrEmpty(szs3_LegsDlgJanGrp.STRColunas)
                       ? szs3_LegsDlgJanGrp.STRFatias
                       : szs3_LegsDlgJanGrp.STRLinhas, strsLegendasBotoes)
        {
        }

        private void MenuContextoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SalvarImagemJanelaOuFechar(new Point(this.Width, 0), sender);
        }

        //return the returned click button
        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            var rButton = sender as RadioButton;
            // CheckedChanged also fires on the button that gets unchecked, so only the newly
            // checked one is handled.
            if (rButton.Checked)
            {
                // Compares by reference against the group box controls to find the position that
                // tagRadioButton reports.
                for (var k = 0; k < NBotoes; k++)
                    if (rButton == groupBoxOpcoes.Controls[k] as RadioButton)
                    {
                        this.tagRadioButton = k;
                        this.strLegendaRadioButton = rButton.Text;
                        break;
                    }
                    
                this.listaStrLegendasRadioButton=CStringWF.ToListString(groupBoxOpcoes.Controls,
                                                                        EnumTipoColecaoControles.RadioButtonWF);
                
                // Closes the form at once, so a single click both selects and dismisses.
                bCalcular = true;
                Close();
            }
        }

        /// <summary>
        /// Obtém a enum do voi válida correspondente à legenda do botão radio
        /// </summary>
        /// <param name="strLegendaBotaoRadio"></param>
        /// <returns></returns>
        public static EnumFacesVoi ObtemBotaoFacesVoi(string strLegendaBotaoRadio)
        {
            EnumFacesVoi enumFacesVoi = default(EnumFacesVoi);

            // Linear search for the face whose dictionary label exactly equals the text. If no
            // label matches, default(EnumFacesVoi) is returned.
            for (int i = 0; i < CEstatistica.vtEnumFacesParalelepipedo.Length; i++)
                if (CEstatistica.dicionarioEnumFacesParalelepipedo[CEstatistica.vtEnumFacesParalelepipedo[i]] ==
                    strLegendaBotaoRadio)
                {
                    enumFacesVoi = CEstatistica.vtEnumFacesParalelepipedo[i];
                    break;
                }

            return enumFacesVoi;
        }

        public static EnumNomesDimensoesFantoma ObtemBotaoNomesDimensoesFantoma(string strLegendaBotaoRadio)
        {
            // Falls back to Colunas when no label matches.
            EnumNomesDimensoesFantoma enumNomesDimensoesFantoma = EnumNomesDimensoesFantoma.Colunas;

            for (int i = 0; i < CEstatistica.vtEnumNomesDimensoesFantoma.Length; i++)
                if (CEstatistica.dicionarioEnumNomesDimensoesFantoma[CEstatistica.vtEnumNomesDimensoesFantoma[i]] ==
                    strLegendaBotaoRadio)
                {
                    enumNomesDimensoesFantoma = CEstatistica.vtEnumNomesDimensoesFantoma[i];
                    break;
                }

            return enumNomesDimensoesFantoma;
        }

        public static string ObtemChaveAssociadaAoBotaoRadioSelecionado(string strLegendaBotaoRadio, CListString listStrProcura)
        {
            string strChaveDesejada=string.Empty;

            // listStrProcura must be ordered in parallel with vtEnumFacesParalelepipedo, because
            // the matching face's position indexes it. A label with no match returns an empty
            // string.
            for (int i = 0; i < CEstatistica.vtEnumFacesParalelepipedo.Length; i++)
                if (CEstatistica.dicionarioEnumFacesParalelepipedo[CEstatistica.vtEnumFacesParalelepipedo[i]] ==
                    strLegendaBotaoRadio)
                {
                    strChaveDesejada = listStrProcura[i];
                    break;
                }

            return strChaveDesejada;
        }
    }
}
