namespace Infragistics.Reports
{
	// Type SortExpression
	//--------------------------------------------------------------------------------------
	[System.CodeDom.Compiler.GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
	internal class SortExpression : Infragistics.Models.Data.DataObject
	{
		//--------------------------------------------------------------------------------------
		public static readonly Infragistics.Models.Data.DataType DataTypeInstance =
			new Infragistics.Models.Data.DataType(
				"Infragistics.Reports",
                "SortExpression",
				Infragistics.Models.Data.DataTypeKind.Object,
				typeof(SortExpression),
				typeof(Infragistics.Models.Data.DataObject),
				null,
				t => new Infragistics.Reports.SortExpression(),
				LoadTypeMembers,
				new Infragistics.Reports.SortExpressionSerializer());

        #region Properties

        #region ExpressionProperty

        private string _expression;
        public static readonly Infragistics.Models.Data.DataProperty ExpressionProperty = Infragistics.Models.Data.DataProperty.Create(
            DataTypeInstance,
            "Expression",
            typeof(string),
            string.Empty,
            (Infragistics.Models.Data.DataPropertyFlags)0);
        public string Expression
        {
            get { return _expression; }
            set
            {
                if (_expression != value)
                {
                    Infragistics.Models.Data.DataObjectImpl.ValidateStringValue(value, "Expression");
                    Infragistics.Models.Data.DataObjectImpl.SetValue(this, ExpressionProperty, value, null, ref _expression);
                }
            }
        }

        #endregion

        #region SortExpressionTypeProperty

        private Infragistics.Reports.ReportExpressionType _sortExpressionType;
        public static readonly Infragistics.Models.Data.DataProperty SortExpressionTypeProperty = Infragistics.Models.Data.DataProperty.Create(
            DataTypeInstance,
            "SortExpressionType",
            Infragistics.Reports.ReportExpressionTypeDataType.Instance,
            Infragistics.Reports.ReportExpressionType.Expression,
            (Infragistics.Models.Data.DataPropertyFlags)0);
        public Infragistics.Reports.ReportExpressionType SortExpressionType
        {
            get { return _sortExpressionType; }
            set
            {
                if (_sortExpressionType != value)
                {
                    Infragistics.Models.Data.DataObjectImpl.SetValue(this, SortExpressionTypeProperty, value, null, ref _sortExpressionType);
                }
            }
        }

        #endregion

        #region IsDescendingProperty

        private bool _isDescending;
        public static readonly Infragistics.Models.Data.DataProperty IsDescendingProperty = Infragistics.Models.Data.DataProperty.Create(
            DataTypeInstance,
            "IsDescending",
            typeof(bool),
            false,
            (Infragistics.Models.Data.DataPropertyFlags)0);
        public bool IsDescending
        {
            get { return _isDescending; }
            set
            {
                if (_isDescending != value)
                {
                    Infragistics.Models.Data.DataObjectImpl.SetValue(this, IsDescendingProperty, value, null, ref _isDescending);
                }
            }
        }

        #endregion

        #region LinqExpressionProperty

        public System.Linq.Expressions.LambdaExpression LinqExpression { get; set; }

        #endregion

        #endregion

        #region Constructors

        //--------------------------------------------------------------------------------------
        public SortExpression()
		{
			this.Initialize();
		}

        #endregion

        //--------------------------------------------------------------------------------------
        public override string ToString()
        {
            return string.Format(
              System.Globalization.CultureInfo.InvariantCulture,
              "{0}:{1}",
              this.IsDescending ? "DSC" : "ASC",
              this.Expression);
        }

        //--------------------------------------------------------------------------------------
		private static void LoadTypeMembers(
			Infragistics.Models.Data.DataType type,
			Infragistics.Models.Data.DataCollection<Infragistics.Models.Data.DataMember> collection)
		{
			collection.Capacity = 3;
			collection.Add(ExpressionProperty);
			collection.Add(SortExpressionTypeProperty);
			collection.Add(IsDescendingProperty);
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
			writer.WriteString(ExpressionProperty, this._expression);
			writer.WriteEnum(SortExpressionTypeProperty, (int)this._sortExpressionType, ReportExpressionTypeDataType.Instance.Flags);
			writer.WriteBool(IsDescendingProperty, this._isDescending);
			base.WriteValues(writer);
		}

		//--------------------------------------------------------------------------------------
		protected override object GetValue(
			Infragistics.Models.Data.DataProperty prop,
			bool createDefaultInstance)
		{
			switch (prop.Name.Length)
			{
				case 10:
				{
					if (prop == Infragistics.Reports.SortExpression.ExpressionProperty)
						return this.Expression;
					break;
				}

				case 12:
				{
					if (prop == Infragistics.Reports.SortExpression.IsDescendingProperty)
						return this.IsDescending;
					break;
				}

				case 18:
				{
					if (prop == Infragistics.Reports.SortExpression.SortExpressionTypeProperty)
						return this.SortExpressionType;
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
				case 10:
				{
					if (prop == Infragistics.Reports.SortExpression.ExpressionProperty)
					{
						this.Expression = (string) value;
						return;
					}

					break;
				}

				case 12:
				{
					if (prop == Infragistics.Reports.SortExpression.IsDescendingProperty)
					{
						this.IsDescending = (bool) value;
						return;
					}

					break;
				}

				case 18:
				{
					if (prop == Infragistics.Reports.SortExpression.SortExpressionTypeProperty)
					{
						this.SortExpressionType = (Infragistics.Reports.ReportExpressionType) value;
						return;
					}

					break;
				}
			}

			base.SetValue(prop, value);
		}

        //--------------------------------------------------------------------------------------
        private void Initialize()
        {
            this.Expression = string.Empty;
        }

        //--------------------------------------------------------------------------------------
		}
}
