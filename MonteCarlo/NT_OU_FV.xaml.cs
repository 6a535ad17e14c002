using System;
using System.Windows;
using System.Windows.Controls;

namespace MonteCarlo
{
    /// <summary>
    /// Escolha modal entre a FDP normal transladada (NT) e a de frequências (FV) dos tamanhos de
    /// clusters. GeraFantomasFDPNTouFV lê bFDPNT depois de ShowDialog.
    /// </summary>
    public partial class NT_OU_FV : Window
    {
        /// <summary>
        /// true quando o botão NT (Tag 0) é escolhido; fechar a janela sem escolha deixa false (FV).
        /// </summary>
        public bool bFDPNT;

        public NT_OU_FV()
        {
            InitializeComponent();
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton.IsChecked == true)
            {
                bFDPNT = Convert.ToInt32(radioButton.Tag) == 0;
                Close();
            }
        }
    }
}
