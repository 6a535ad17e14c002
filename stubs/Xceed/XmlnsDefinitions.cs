// Stand-in for Xceed.Wpf.Toolkit (Extended.Wpf.Toolkit): XAML finds its controls under the xceed URI.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
