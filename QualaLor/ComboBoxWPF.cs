/*
 * Builds a small fixed-size dialog entirely in code: a combo box filled from the given list, with
 * OK and Cancel buttons below it. Only OK has a click handler, so only OK writes a result. Cancel
 * and closing the window leave both the static value and bCalcular untouched. After the window
 * closes, the caller checks bCalcular on the instance and reads the chosen text from the static
 * field.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QualaLor
{
    /// <summary>
    /// Modal choice of one value from a list (e.g. the rmax or Δr of a simulation). On confirm the
    /// chosen text goes to the static strValorSelecionado and bCalcular becomes true; closing the
    /// window otherwise leaves bCalcular false.
    /// </summary>
    public class ComboBoxWPF : Window
    {
        /// <summary>
        /// Static, so it is shared by every instance and keeps the last confirmed value even after
        /// a later cancel; read it only when bCalcular is true.
        /// </summary>
        public static string strValorSelecionado;
        public bool bCalcular = false;

        private readonly ComboBox comboBox;

        public ComboBoxWPF(ImageSource icone, string strLegendaJanela, List<string> listStrValores)
        {
            Icon = icone;
            Title = strLegendaJanela;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            comboBox = new ComboBox { Margin = new Thickness(10), MinWidth = 250, ItemsSource = listStrValores };
            // Preselecting the first item lets OK confirm at once; with a null or empty list
            // nothing is selected.
            if (listStrValores != null && listStrValores.Count > 0) comboBox.SelectedIndex = 0;

            Button buttonCalcular = new Button { Content = "OK", Margin = new Thickness(10), Width = 100, IsDefault = true };
            buttonCalcular.Click += buttonCalcular_Click;
            Button buttonCancelar = new Button { Content = "Cancelar", Margin = new Thickness(10), Width = 100, IsCancel = true };

            StackPanel stackPanelBotoes = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
            stackPanelBotoes.Children.Add(buttonCalcular);
            stackPanelBotoes.Children.Add(buttonCancelar);

            StackPanel stackPanelPrincipal = new StackPanel();
            stackPanelPrincipal.Children.Add(comboBox);
            stackPanelPrincipal.Children.Add(stackPanelBotoes);
            Content = stackPanelPrincipal;
        }

        private void buttonCalcular_Click(object sender, RoutedEventArgs e)
        {
            // With no selection, OK leaves the window open and bCalcular false.
            if (comboBox.SelectedItem == null) return;
            strValorSelecionado = comboBox.SelectedItem as string;
            bCalcular = true;
            Close();
        }
    }
}
