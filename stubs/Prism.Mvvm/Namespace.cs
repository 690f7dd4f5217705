// Stands in for Prism's Mvvm assembly: only its namespace, which 079's WpfApplication2 imports without using a type of it.
namespace Microsoft.Practices.Prism.Mvvm
{
	internal static class NamespaceMarker
	{
	}
}
