/*
 * Dialog window that closes as soon as a radio button is checked, leaving the caller to read the
 * choice from bFDPParametrico afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BABY
{
	/// <summary>
	/// Lógica interna para BU_OU_FV.xaml
	/// </summary>
	public partial class BU_OU_FV : Window
	{
		public BU_OU_FV()
		{
			this.InitializeComponent();
		}

		private void radioButton_Checked(object sender, RoutedEventArgs e) {
			RadioButton radioButton = sender as RadioButton;
			if (radioButton.IsChecked == true) {
				int iControleFDP = Convert.ToInt32(radioButton.Tag);
				// A Tag of 0 gives true; any other number, such as 1, gives false.
				bFDPParametrico = iControleFDP == 0 ? true : false;
				base.Close();
			}
		}

        public bool bFDPParametrico;
    }
}
