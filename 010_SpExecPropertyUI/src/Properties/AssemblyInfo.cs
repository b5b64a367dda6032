using System.Windows;

// The default style of DictationPropertyControl (and the templates of the property view models)
// lives in this assembly's Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
