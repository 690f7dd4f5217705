namespace Infragistics.Reports
{
	/// <summary>
	/// Interface definition for RTE control that can be located.
	/// </summary>
	internal interface ILocatableElement
	{
		/// <summary>
		/// Name by which the element can be located.
		/// </summary>
		string Name { get; set; }
	}
}
