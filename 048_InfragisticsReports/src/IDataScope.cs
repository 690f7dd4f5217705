namespace Infragistics.Reports
{
	/// <summary>
	/// Interface definition for RTE data scopes.
	/// </summary>
	internal interface IDataScope : IHierarchy
	{
			/// <summary>
			/// Expression naming the data this scope binds to.
			/// </summary>
			string DataContext { get; set; }
	}
}
