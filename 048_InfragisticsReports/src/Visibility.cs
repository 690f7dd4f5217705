using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Serialization;

namespace Infragistics.Reports
{
    /// <summary>
    /// Represents the visibility settings of a report item.
    /// </summary>
    [GeneratedCode("Infragistics.Models.Data.Language", "1.0.0.0")]
    internal class Visibility : Infragistics.Models.Data.DataObject
    {
        /// <summary>
        /// The data type instance.
        /// </summary>
        public static readonly DataType DataTypeInstance = new DataType("Infragistics.Reports", "Visibility", DataTypeKind.Class, typeof(Visibility), typeof(DataObject), null,
            (t) => { return new Visibility(); },  LoadTypeMembers, null);




        /// <summary>
        /// The member used to store the Hidden property value.
        /// </summary> 
        private bool _hidden;

        /// <summary>
        /// Called by the Framework to load members on the instance's type.
        /// </summary>
        private static void LoadTypeMembers(DataType type, Infragistics.Models.Data.DataCollection<DataMember> collection)
        {


            collection.Capacity = 2;
            collection.Add(HiddenProperty);
            collection.Add(ToggleItemProperty);
        }

        /// <summary>
        /// Gets DataType the value for this instance.
        /// </summary>
        public override DataType GetDataType() { return DataTypeInstance; }

        /// <summary>
        /// Called to write all the non-default values of this instance.
        /// </summary>
        protected override void WriteValues(global::Infragistics.Models.Data.Serialization.IDataPropertyWriter writer)
        {

            writer.WriteBool(HiddenProperty, _hidden);
            writer.WriteString(ToggleItemProperty, _toggleItem);
            base.WriteValues(writer);
        }

        /// <summary>
        /// Gets the value of the Property.
        /// </summary>
        protected override object GetValue(DataProperty prop, bool createDefaultInstance)
        {

            switch (prop.Name.Length)
            {

                case 6: if (object.ReferenceEquals(prop, HiddenProperty)) return this.Hidden; break;
                case 10: if (object.ReferenceEquals(prop, ToggleItemProperty)) return this.ToggleItem; break;
            }


            return base.GetValue(prop, createDefaultInstance);
        }

        /// <summary>
        /// Sets the value of the Property.
        /// </summary>
        protected override void SetValue(DataProperty prop, object value)
        {

            switch (prop.Name.Length)
            {

                case 6: if (object.ReferenceEquals(prop, HiddenProperty)) { this.Hidden = (bool)value; return; } break;
                case 10: if (object.ReferenceEquals(prop, ToggleItemProperty)) { this.ToggleItem = (string)value; return; } break;
            }


            base.SetValue(prop, value);
        }





        #region Constructor
        /// <summary>
        /// Initializes an instance of Visibility
        /// </summary>
        public Visibility()
        {
            this.Initialize();
        }
        #endregion


        #region Hidden

        /// <summary>
        /// The data property instance.
        /// </summary> 
        public static readonly DataProperty HiddenProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "Hidden", typeof(bool), false, 0);

        /// <summary>
        /// Gets/Sets whether the item is hidden.
        /// </summary>
        public bool Hidden
        {
            get { return _hidden; }
            set
            {
                if (this._hidden != value)
                {

                    Infragistics.Models.Data.DataObjectImpl.SetValue(this, HiddenProperty, value, null, ref _hidden);

                }
            }
        }
        #endregion // Hidden



        #region ToggleItem

        /// <summary>
        /// The data property instance.
        /// </summary> 
        public static readonly DataProperty ToggleItemProperty = Infragistics.Models.Data.DataProperty.Create(DataTypeInstance, "ToggleItem", typeof(string), string.Empty, 0);

        /// <summary>
        /// The member used to store the ToggleItem property value.
        /// </summary> 
        private string _toggleItem;

        /// <summary>
        /// Gets/Sets the toggle item.
        /// </summary>
        public string ToggleItem
        {
            get { return _toggleItem; }
            set
            {
                if (this._toggleItem != value)
                {
                    Infragistics.Models.Data.DataObjectImpl.ValidateStringValue(value, "ToggleItem");



                    Infragistics.Models.Data.DataObjectImpl.SetValue(this, ToggleItemProperty, value, null, ref _toggleItem);

                }
            }
        }
        #endregion // ToggleItem

        #region Methods
        /// <summary>
        /// Called during construction to initialize the new instance. Normally generated code calls this.
        /// </summary>
        private void Initialize()
        {
            this.ToggleItem = string.Empty;
        }
        #endregion
    }
}
