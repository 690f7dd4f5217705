/*
 * Collects the pieces that describe one custom attribute (its type, the constructor argument types
 * and values, and optional named property assignments) and turns them into a
 * CustomAttributeBuilder for Reflection.Emit. DynamicTypeBuilder calls Build for each entry in a
 * property's attribute list and applies the result to the generated property.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Infragistics.Olap
{
    public class DynamicCustomAttributeBuilder
    {
        Type[] _constructorParametersTypes;
        object[] _constructorParameters;
        public DynamicCustomAttributeBuilder( Type attributeType)
        {
            this.AttributeType = attributeType;

        }

        public Type AttributeType { get; private set; }
        public Type[] ConstructorParametersTypes
        {
            get
            {
                // Substitutes an empty type array when nothing was set, so by default Build looks
                // up the attribute's parameterless constructor.
                if ( this._constructorParametersTypes == null)
                {
                    this._constructorParametersTypes = Type.EmptyTypes;
                }

                return this._constructorParametersTypes;
            }
            set
            {
                this._constructorParametersTypes = value;
            }
        }

        public object[] ConstructorParameters
        {
            get
            {
                // Lazily replaced with an empty array so the argument list stays aligned with the
                // default empty parameter types.
                if ( this._constructorParameters == null)
                {
                    this._constructorParameters = new object[] { };
                }
                return this._constructorParameters;
            }
            set
            {
                this._constructorParameters = value;
            }
        }
        /// <summary>
        /// Represents an array of property names which should be assigned values.
        /// </summary>
        public string[] NamedProperties { get; set; }

        /// <summary>
        /// Represents the array with the values to be assigned to the NamedProperties array.
        /// </summary>
        public object[] NamedPropertiesValues { get; set; }

        public CustomAttributeBuilder Build()
        {
            CustomAttributeBuilder builder = null;
            // Named properties are used only when both arrays are non-null and non-empty; if
            // either is missing, the else branch applies and any assignments are ignored.
            if (this.NamedProperties != null && this.NamedProperties.Length > 0
                && this.NamedPropertiesValues != null && this.NamedPropertiesValues.Length > 0)
            {
                // Names are resolved against the attribute type and paired by index with
                // NamedPropertiesValues, so element i of each array must describe the same
                // property.
                PropertyInfo[] properties = new PropertyInfo[this.NamedProperties.Length];
                for (int i = 0; i < this.NamedProperties.Length; i++)
                {
                    string name = this.NamedProperties[i];
                    properties[i] = this.AttributeType.GetProperty(name);
                }

                // GetConstructor returns null when no public constructor matches
                // ConstructorParametersTypes.
                builder = new CustomAttributeBuilder(this.AttributeType.GetConstructor(this.ConstructorParametersTypes),
                    this.ConstructorParameters,
                    properties,
                    this.NamedPropertiesValues);
            }
            else
            {
                builder = new CustomAttributeBuilder(this.AttributeType.GetConstructor(this.ConstructorParametersTypes), this.ConstructorParameters);
            }

            return builder;

        }
    }
}
