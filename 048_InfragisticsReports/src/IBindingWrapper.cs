namespace Infragistics.Reports {
    using System.ComponentModel;
    
    
    internal interface IBindingWrapper {
        
        /// <summary>
        /// Holds the binding expression text for the wrapped property.
        /// </summary>
        string DataBinding {
            get;
            set;
        }
        
        TypeConverter Converter {
            get;
            set;
        }
        
        object Item {
            get;
        }

        /// <summary>
        /// Gives the text to show for the wrapped value in the given culture.
        /// </summary>
        string DisplayValue(ITypeDescriptorContext context, System.Globalization.CultureInfo cultureInfo);

        /// <summary>
        /// Gets a value of the default property (which doesn't have a Bindable Wrapper)
        /// </summary>
        /// <value>
        /// The default property value.
        /// </value>
        object DefaultPropertyValue { get; }

        string PropertyName { get; }

        void RemoveBinding();

        object ConvertFromString(ITypeDescriptorContext context, System.Globalization.CultureInfo cultureInfo, string value);    

        /// <summary>
        /// Sets a fixed value in place of a binding. The return value reports whether it was
        /// accepted.
        /// </summary>
        bool SetFixedValue(object value);
    }
}
