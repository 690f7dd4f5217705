// Tells WPF that the DataPresenter assembly holds its default styles in themes/generic.xaml.
using System.Windows;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
