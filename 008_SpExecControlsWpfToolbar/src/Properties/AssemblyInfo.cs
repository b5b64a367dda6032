using System.Windows;

// The theme styles (NonDisplayedItemsControl's template) are in this assembly's themes/generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
