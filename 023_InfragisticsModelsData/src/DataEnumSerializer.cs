namespace Infragistics.Models.Data
{
    using Infragistics.Models.Data.Serialization;
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Serializes enum values.
    /// </summary>
    public class DataEnumSerializer : DataSerializer
    {
        private static readonly DataEnumSerializer _SerializerInstance = new DataEnumSerializer();

        /// <summary>
        /// The private constructor keeps Instance as the only instance.
        /// </summary>
        private DataEnumSerializer()
        {
        }

        /// <summary>
        /// Gets a singleton <see cref="DataEnumSerializer"/> instance.
        /// </summary>
        public static DataEnumSerializer Instance { get { return _SerializerInstance; } }

        /// <summary>
        /// Returns an integer representation of the given string.
        /// </summary>
        /// <param name="type">The type of the enum.</param>
        /// <param name="value">The logical string representation of the value.</param>
        /// <returns>The integer representation of the enum.</returns>
        public static int ValueFromString(DataType type, string value)
        {
            var enumType = (DataEnumType)type;
            // The first value in declaration order whose name matches exactly wins, so duplicate
            // names resolve to the earliest one.
            for (int i = 0; i < enumType.Values.Count; ++i)
            {
                if (enumType.Values[i].Name == value)
                {
                    return enumType.Values[i].Value;
                }
            }

            // No trimming or case folding is done, so any mismatch throws.
            throw new ArgumentException(SR.EnumNameNotDefined(value, type.FullName));
        }

        /// <summary>
        /// Returns a logical string representation of the given integer.
        /// </summary>
        /// <param name="type">The type of the enum.</param>
        /// <param name="enumValue">The integer representation of the enum.</param>
        /// <returns>The logical string representation of the enum.</returns>
        public static string ValueToString(DataType type, int enumValue)
        {
            var enumType = (DataEnumType)type;
            // If several names share a value, the first declared name is returned.
            for (int i = 0; i < enumType.Values.Count; ++i)
            {
                var value = enumType.Values[i];
                if (value.Value == enumValue)
                {
                    return value.Name;
                }
            }
            // Unlike the flags serializer, 0 has no special case and throws when no value is
            // defined as 0.
            throw new ArgumentException(SR.EnumValueNotDefined(enumValue, type.FullName));
        }

        /// <summary>
        /// Converts the given logical string representation of the value for the specified type to an actual object.
        /// Implementors can assume that the value string will never be null.
        /// </summary>
        /// <param name="type">The type of the object.</param>
        /// <param name="value">The logical representation of the object.</param>
        /// <returns>An instance of an object for the given logical value.</returns>
        public override object ObjectFromString(DataType type, string value)
        {
            return DataEnumSerializer.ValueFromString(type, value);
        }

        /// <summary>
        /// Converts the given object to its logical string representation given its type.
        /// </summary>
        /// <param name="type">The type of the object.</param>
        /// <param name="obj">The value to convert.</param>
        /// <returns>The logical string representation of the object for the given type.</returns>
        public override string ObjectToString(DataType type, object obj)
        {
            // Requires a boxed int; the unboxing cast throws for other types.
            return DataEnumSerializer.ValueToString(type, (int)obj);
        }
    }
}
