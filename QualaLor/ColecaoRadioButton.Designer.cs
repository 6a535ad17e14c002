using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QualaLor
{
    public partial class ColecaoRadioButton
    {
        /// <summary>
        /// Required designer variable
        /// </summary>
        private readonly IContainer components=null;


        private System.Windows.Forms.GroupBox groupBoxOpcoes;
        public static string strLegendaGrp="Escolha uma Opção";
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components!=null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            groupBoxOpcoes = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // groupBoxOpcoes
            // 
            groupBoxOpcoes.Anchor =
                ((System.Windows.Forms.AnchorStyles)
                 ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                    | System.Windows.Forms.AnchorStyles.Left)
                   | System.Windows.Forms.AnchorStyles.Right)));
            groupBoxOpcoes.AutoSize = true;
            groupBoxOpcoes.Location = new System.Drawing.Point(15, 12);
            groupBoxOpcoes.Name = "groupBoxOpcoes";
            groupBoxOpcoes.Size = new System.Drawing.Size(383, 238);
            groupBoxOpcoes.TabIndex = 0;
            groupBoxOpcoes.TabStop = false;
            groupBoxOpcoes.Text = "Escolha uma Opção";
            // 
            // ColecaoRadioButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(413, 262);
            this.Controls.Add(groupBoxOpcoes);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColecaoRadioButton";
            this.Text = "Escolha uma Opção";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
