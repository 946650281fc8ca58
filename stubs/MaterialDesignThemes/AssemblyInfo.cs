// Stand-in for the MaterialDesignThemes package (assembly MaterialDesignThemes.Wpf): the XAML
// namespace the app's views import, and where WPF finds the default templates.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
