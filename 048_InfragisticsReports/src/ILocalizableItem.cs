namespace Infragistics.Reports
{
	/// <summary>
	/// Interface definition for RTE localizable items.
	/// </summary>
	internal interface ILocalizableItem
	{
		/// <summary>
		/// Language and calendar used when formatting this item's values.
		/// </summary>
		Language Language { get; set; }

		CalendarType Calendar { get; set; }
	}
}
