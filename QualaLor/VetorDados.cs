using System;
using System.Drawing;
using System.Windows.Forms;

namespace QualaLor
{
    /// <summary>
    /// Dialog that reads a list of integers (identities or slice numbers) typed in one text box,
    /// separated by commas and/or spaces. After ShowDialog, bCalcular tells whether the list was
    /// applied; the values are then read through Length and the indexer, in the typed order.
    /// </summary>
    public class VetorDados : CForm
    {
        private TextBox textBoxValores;
        private Label labelValores;
        private Button buttonCalcular;
        private int[] valores = new int[0];

        /// <summary>
        /// STRColunas is the window title. With three texts (szs3_FclfLegLabelValor) STRLinhas is
        /// the label and STRFatias the initial list; with two (szs3_VDLegValores0) STRLinhas is the
        /// initial list.
        /// </summary>
        public VetorDados(Icon icone, CSzs3D szs3_LegValores0)
        {
            InitializeComponent();
            Icon = icone;
            Text = szs3_LegValores0.STRColunas;
            bool bComRotulo = CStringMistas.EStringNaoNulaENaoVazia(szs3_LegValores0.STRFatias);
            if (bComRotulo) labelValores.Text = szs3_LegValores0.STRLinhas;
            textBoxValores.Text = bComRotulo ? szs3_LegValores0.STRFatias : szs3_LegValores0.STRLinhas;
        }

        public int Length => valores.Length;

        public int this[int n] => valores[n];

        private void ButtonCalcular_Click(object sender, EventArgs e)
        {
            string str = CStringMistas.StrComApenasUmEspaco((textBoxValores.Text ?? string.Empty).Replace(CStringMistas.cVirgula, CStringMistas.cEspacoBranco)).Trim();
            try
            {
                if (str.Length == 0) throw new Exception("Entre com dados!");
                valores = CConverteWF.ToArray1DInt(str, CStringMistas.cEspacoBranco);
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message);
                textBoxValores.Focus();
                return;
            }
            bCalcular = true;
            Close();
        }

        private void InitializeComponent()
        {
            textBoxValores = new TextBox();
            labelValores = new Label();
            buttonCalcular = new Button();
            SuspendLayout();
            labelValores.Location = new Point(12, 15);
            labelValores.Name = "labelValores";
            labelValores.Size = new Size(440, 18);
            labelValores.TabIndex = 2;
            labelValores.Text = "Valores:";
            textBoxValores.Location = new Point(12, 38);
            textBoxValores.Name = "textBoxValores";
            textBoxValores.Size = new Size(440, 20);
            textBoxValores.TabIndex = 0;
            buttonCalcular.Location = new Point(166, 70);
            buttonCalcular.Name = "buttonCalcular";
            buttonCalcular.Size = new Size(133, 34);
            buttonCalcular.TabIndex = 1;
            buttonCalcular.Text = "&Aplicar";
            buttonCalcular.Click += new EventHandler(ButtonCalcular_Click);
            AcceptButton = buttonCalcular;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(464, 116);
            Controls.Add(labelValores);
            Controls.Add(textBoxValores);
            Controls.Add(buttonCalcular);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "VetorDados";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Dados de Entrada";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
