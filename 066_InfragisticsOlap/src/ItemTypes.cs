namespace Infragistics.Olap
{
	/// <summary>
	/// Defines types of items available in data sourcs.
	/// </summary>
	public enum ItemTypes
	{
		/// <summary>
		/// Cube type
		/// </summary>
		Cube,

		/// <summary>
		/// Dimension type.
		/// </summary>
		Dimension,

		/// <summary>
		/// Group type.
		/// </summary>
		Group,

		/// <summary>
		/// UserDefinedHierarchy type.
		/// </summary>
		UserDefinedHierarchy,

		/// <summary>
		/// SystemEnabledHierarchy type.
		/// </summary>
		SystemEnabledHierarchy,

		/// <summary>
		/// ParentChildHierarchy type.
		/// </summary>
		ParentChildHierarchy,

		/// <summary>
		/// Measure type
		/// </summary>
		Measure,

		/// <summary>
		/// Level1 type
		/// </summary>
		Level1,

		/// <summary>
		/// Level2 type
		/// </summary>
		Level2,

		/// <summary>
		/// Level3 type
		/// </summary>
		Level3,

		/// <summary>
		/// Level4 type
		/// </summary>
		Level4,

		/// <summary>
		/// Level5 type
		/// </summary>
		Level5
	}
}
