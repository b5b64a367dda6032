// Stand-in for the Infragistics WPF controls: maps their XAML namespace onto the stand-in types.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://infragistics.com/Windows", "Infragistics.Windows.Controls")]
