// Stand-in for HelixToolkit.Wpf: XAML finds its controls under the helix-toolkit URI.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://helix-toolkit.org/wpf", "HelixToolkit.Wpf")]
