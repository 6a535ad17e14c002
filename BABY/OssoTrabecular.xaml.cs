/*
 * Dialog window that closes once a radio button is checked, storing that button's Tag as an
 * integer in IdOssoTrabecular for the caller to read.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BABY
{
	/// <summary>
	/// Lógica interna para OssoTrabecular.xaml
	/// </summary>
	public partial class OssoTrabecular : Window
	{
		public OssoTrabecular()
		{
			this.InitializeComponent();
		}

		private void radioButton_Checked(object sender, RoutedEventArgs e) {
			RadioButton radioButton = sender as RadioButton;
			if (radioButton.IsChecked == true) {
				IdOssoTrabecular = Convert.ToInt32(radioButton.Tag);
				base.Close();
			}
		}

		public int IdOssoTrabecular;
	}
}
