using System.Collections.Generic;

namespace Infragistics.Reports
{
	// Type SectionGroupIterator
	//--------------------------------------------------------------------------------------
	[System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class SectionGroupIterator : SectionScope, IGroupIterator, IDataScope, IHierarchy
	{
		//--------------------------------------------------------------------------------------
		public static readonly new Infragistics.Models.Data.DataType DataTypeInstance =
			new Infragistics.Models.Data.DataType(
				"Infragistics.Reports",
				"SectionGroupIterator",
				Infragistics.Models.Data.DataTypeKind.Object,
				typeof(Infragistics.Reports.SectionGroupIterator),
				typeof(Infragistics.Reports.SectionScope),
				null,
				t => new Infragistics.Reports.SectionGroupIterator(),
				LoadTypeMembers,
				null);

        #region Properties

        #region GroupExpressionsProperty

        private Infragistics.Models.Data.DataCollection<GroupExpression> _groupExpressions;
        public static readonly Infragistics.Models.Data.DataProperty GroupExpressionsProperty = Infragistics.Models.Data.DataProperty.Create(
            DataTypeInstance,
            "GroupExpressions",
            typeof(Infragistics.Models.Data.DataCollection<GroupExpression>),
            null,
            (Infragistics.Models.Data.DataPropertyFlags)0);
        public Infragistics.Models.Data.DataCollection<GroupExpression> GroupExpressions
        {
            get
            {
                if (_groupExpressions == null)
                {
                    _groupExpressions = new Infragistics.Models.Data.DataCollection<GroupExpression>(this, GroupExpressionsProperty);
                    Infragistics.Models.Data.DataObjectImpl.NotifyCollectionCreated(this, GroupExpressionsProperty, _groupExpressions);
                }

                return _groupExpressions;
            }
        }

        #endregion

        #region SortExpressionsProperty

        private Infragistics.Models.Data.DataCollection<SortExpression> _sortExpressions;
        public static readonly Infragistics.Models.Data.DataProperty SortExpressionsProperty = Infragistics.Models.Data.DataProperty.Create(
            DataTypeInstance,
            "SortExpressions",
            typeof(Infragistics.Models.Data.DataCollection<SortExpression>),
            null,
            (Infragistics.Models.Data.DataPropertyFlags)0);
        public Infragistics.Models.Data.DataCollection<SortExpression> SortExpressions
        {
            get
            {
                if (_sortExpressions == null)
                {
                    _sortExpressions = new Infragistics.Models.Data.DataCollection<SortExpression>(this, SortExpressionsProperty);
                    Infragistics.Models.Data.DataObjectImpl.NotifyCollectionCreated(this, SortExpressionsProperty, _sortExpressions);
                }

                return _sortExpressions;
            }
        }

        #endregion

        #region GroupByProperty

        public override IEnumerable<GroupExpression> GroupBy
        {
            get { return GroupExpressions; }
        }

        #endregion

        #region OrderByProperty

        public override IEnumerable<SortExpression> OrderBy
        {
            get { return SortExpressions; }
        }

        #endregion

        #endregion

        //--------------------------------------------------------------------------------------
        public SectionGroupIterator()
		{
		}

		//--------------------------------------------------------------------------------------
		private static void LoadTypeMembers(
			Infragistics.Models.Data.DataType type,
			Infragistics.Models.Data.DataCollection<Infragistics.Models.Data.DataMember> collection)
		{
			collection.Capacity = 2;
			collection.Add(GroupExpressionsProperty);
			collection.Add(SortExpressionsProperty);
		}

        //--------------------------------------------------------------------------------------
        public override Infragistics.Models.Data.DataType GetDataType()
		{
			return DataTypeInstance;
		}

		//--------------------------------------------------------------------------------------
		protected override void WriteValues(
			Infragistics.Models.Data.Serialization.IDataPropertyWriter writer)
		{
			if (_groupExpressions != null)
				writer.WriteDataObject(GroupExpressionsProperty, _groupExpressions);
			if (_sortExpressions != null)
				writer.WriteDataObject(SortExpressionsProperty, _sortExpressions);
			base.WriteValues(writer);
		}

		//--------------------------------------------------------------------------------------
		protected override object GetValue(
			Infragistics.Models.Data.DataProperty prop,
			bool createDefaultInstance)
		{
			switch (prop.Name.Length)
			{
				case 15:
				{
					if (prop == Infragistics.Reports.SectionGroupIterator.SortExpressionsProperty)
						return this.SortExpressions;
					break;
				}

				case 16:
				{
					if (prop == Infragistics.Reports.SectionGroupIterator.GroupExpressionsProperty)
						return this.GroupExpressions;
					break;
				}
			}

			return base.GetValue(prop, createDefaultInstance);
		}

		//--------------------------------------------------------------------------------------
		protected override void SetValue(
			Infragistics.Models.Data.DataProperty prop,
			object value)
		{
			switch (prop.Name.Length)
			{
				case 15:
				{
					if (prop == Infragistics.Reports.SectionGroupIterator.SortExpressionsProperty)
						Infragistics.Models.Data.DataObjectImpl.ThrowCannotSetCollectionProperty("SortExpressions");

					break;
				}

				case 16:
				{
					if (prop == Infragistics.Reports.SectionGroupIterator.GroupExpressionsProperty)
						Infragistics.Models.Data.DataObjectImpl.ThrowCannotSetCollectionProperty("GroupExpressions");

					break;
				}
			}

			base.SetValue(prop, value);
		}

		//--------------------------------------------------------------------------------------
	}
}
