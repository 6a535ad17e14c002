/*
 * Shows a grid of radio buttons, each labelled and tagged from the matching entry of a shared
 * constants list; checking one parses its tag into the public id field and closes the window, so
 * callers read the id once the window has closed.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;

#endregion


namespace QualaLor
{
    /// <summary>
    ///     Lógica interna para OssoTrabecular.xaml
    /// </summary>    
    public partial class OssoTrabecular : Window
    {
        /// <summary>
        ///     Variável que Armazena o identificador do osso na matriz de densidades do fantóma
        /// </summary>
        public int IdOssoTrabecular;

        public OssoTrabecular()
        {
            InitializeComponent();

            // Pairs child xInt with list entry xInt, so every child must be a RadioButton and the
            // list needs at least as many entries as the grid has children.
            for (int xInt = 0; xInt < gridOssos.Children.Count; xInt++)
            {
                ((RadioButton)gridOssos.Children[xInt]).Content = ConstantesRENVOTRA.listCSz2D_NomeIdOT[xInt].STRColunas;
                ((RadioButton)gridOssos.Children[xInt]).Tag = ConstantesRENVOTRA.listCSz2D_NomeIdOT[xInt].STRLinhas;
            }
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton ros = sender as RadioButton;

            if (ros.IsChecked.Value == true)
            {
                // The tag holds the entry's STRLinhas string set in the constructor, parsed here
                // as the bone's integer id.
                IdOssoTrabecular = Convert.ToInt32(ros.Tag); 
               
              this.Close();
                

            }

        }

    }
}
