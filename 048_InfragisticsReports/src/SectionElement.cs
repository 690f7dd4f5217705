namespace Infragistics.Reports
{
	using System.Windows;
	using System.ComponentModel.DataAnnotations;
	using System.Diagnostics.CodeAnalysis;
	using System.Xml.Serialization;
	using System.CodeDom.Compiler;
	using Infragistics.Models.Data;
	using Infragistics.Models.Data.Serialization;
	using DataType = Infragistics.Models.Data.DataType;
	
	[GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class SectionElement : ReportItem, IHierarchy
	{
		public static readonly DataType DataTypeInstance = new DataType(
			"Infragistics.Reports", 
			"SectionElement", 
			DataTypeKind.Class, 
			typeof(Infragistics.Reports.SectionElement),
			typeof(ReportItem),
			null,
			(_type) => { return new SectionElement(); }, 
			null, 
			null);

		public virtual void ConfigureMargins(Report report)
		{
		}
		public IHierarchy HierarchyParent 
		{
			get 
			{
				return this.Parent as IHierarchy;
			}
		}

		private void OnInitialized()
		{
			this.HierarchyChildren = new CastReadOnlyObservableCollection<ModelItem, ModelItem>(this.Children);
		}
		public virtual IReadOnlyObservableCollection<ModelItem> HierarchyChildren 
		{ 
			get; protected set;
		}
		public SectionElement() 
		{ 
			this.OnInitialized();
		}
		public override DataType GetDataType() 
		{ 
			return DataTypeInstance; 
		}
	}
}
