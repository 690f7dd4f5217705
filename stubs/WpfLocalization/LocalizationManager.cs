// Stands in for WpfLocalization's LocalizationManager: refreshes the localized values that the library's markup
// extensions registered. No XAML in this code base uses those extensions, so there is nothing registered to refresh.
namespace WpfLocalization
{
	public static class LocalizationManager
	{
		/// <summary>
		/// Re-reads every registered localized value for the current UI culture.
		/// </summary>
		public static void UpdateValues()
		{
		}
	}
}
