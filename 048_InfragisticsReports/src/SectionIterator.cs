namespace Infragistics.Reports
{
	// Type SectionIterator
	//--------------------------------------------------------------------------------------
	[System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class SectionIterator : SectionScope, IIterator, IDataScope, IHierarchy
	{
		//--------------------------------------------------------------------------------------
		public SectionIterator()
		{
		}

		//--------------------------------------------------------------------------------------
		public static readonly new Infragistics.Models.Data.DataType DataTypeInstance =
			new Infragistics.Models.Data.DataType(
				"Infragistics.Reports",
				"SectionIterator",
				Infragistics.Models.Data.DataTypeKind.Object,
				typeof(Infragistics.Reports.SectionIterator),
				typeof(Infragistics.Reports.SectionScope),
				null,
				t => new Infragistics.Reports.SectionIterator(),
				null,
				null);
        //--------------------------------------------------------------------------------------
        public override Infragistics.Models.Data.DataType GetDataType()
		{
			return DataTypeInstance;
		}

		//--------------------------------------------------------------------------------------
	}
}
