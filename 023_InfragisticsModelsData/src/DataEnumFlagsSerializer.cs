namespace Infragistics.Models.Data
{
    using Infragistics.Models.Data.Serialization;
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Serializes flag enum values.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags", Justification = "The term flags is used to indicate that the enum contains flags.")]
    public class DataEnumFlagsSerializer : DataSerializer
    {
        private static readonly DataEnumFlagsSerializer _SerializerInstance = new DataEnumFlagsSerializer();

        /// <summary>
        /// Gets a singleton <see cref="DataEnumFlagsSerializer"/> instance.
        /// </summary>
        public static DataEnumFlagsSerializer Instance { get { return _SerializerInstance; } }

        /// <summary>
        /// Returns an integer representation of the given string which is assumed to contain a list of string flag values separated by the '|' character.
        /// </summary>
        /// <param name="type">The type of the enum.</param>
        /// <param name="value">The logical string representation of the value.</param>
        /// <returns>The integer representation of the enum flags.</returns>
        public static int ValueFromString(DataType type, string value)
        {
            // The cast throws when the type is not an enum type, so callers must pass the enum's
            // own DataType.
            DataEnumType enumType = (DataEnumType)type;

            int start = 0;
            int result = 0;
            // An empty string skips the loop and yields 0.
            while (start < value.Length)
            {
                int end = value.IndexOf('|', start);
                if (end == -1)
                {
                    end = value.Length;
                }

                // These trims assume each segment holds a non-blank name; an empty or all-blank
                // segment, as in "A||B" or a trailing '|', runs the index outside the segment.
                while (char.IsWhiteSpace(value[start]))
                {
                    ++start;
                }
                int nameEnd = end;
                while (char.IsWhiteSpace(value[nameEnd - 1]))
                {
                    --nameEnd;
                }
                string name = value.Substring(start, nameEnd - start);

                // Every value with a matching name is ORed in, so duplicate names combine their
                // bits rather than the first winning.
                bool found = false;
                for (int i = 0; i < enumType.Values.Count; i++)
                {
                    if (enumType.Values[i].Name == name)
                    {
                        result |= enumType.Values[i].Value;
                        found = true;
                    }
                }
                if (!found)
                {
                    // Names are matched by exact, case-sensitive comparison after trimming.
                    throw new ArgumentException(SR.EnumNameNotDefined(name, type.FullName));
                }

                // Skip past the separator; when end equals the length this ends the loop.
                start = end + 1;
            }

            return result;
        }

        /// <summary>
        /// Returns a logical string representation of the given integer which contains one or more flags, separated by the '|' character.
        /// </summary>
        /// <param name="type">The type of the enum.</param>
        /// <param name="enumValue">The integer representation of the enum flags.</param>
        /// <returns>The logical string representation of the enum flags.</returns>
        public static string ValueToString(DataType type, int enumValue)
        {
            DataEnumType enumType = (DataEnumType)type;
                        
            string result = String.Empty;
            // Zero maps to an empty string, even if the enum defines a name for 0.
            if (enumValue != 0)
            {
                // An exact match is preferred, so a combined value with its own name, such as All
                // = 7, is written as that single name.
                bool found = false;
                for (int i = 0; i < enumType.Values.Count; i++)
                {
                    var value = enumType.Values[i];
                    if (value.Value == enumValue)
                    {
                        result = value.Name;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    // Otherwise names are added in declaration order, and each matched value's
                    // bits are cleared so overlapping values are not named twice. Example: with A
                    // = 1, B = 2, C = 4, the value 5 becomes "A|C".
                    int fullValue = enumValue;
                    for (int i = 0; i < enumType.Values.Count; i++)
                    {
                        var value = enumType.Values[i];
                        if ((value.Value & enumValue) != 0 && (value.Value & fullValue) == value.Value)
                        {
                            if (String.IsNullOrEmpty(result))
                            {
                                result = value.Name;
                            }
                            else
                            {
                                result = result + "|" + value.Name;
                            }

                            enumValue &= ~value.Value;
                        }
                    }
                    // Leftover bits mean the value cannot be fully expressed by defined names.
                    if (enumValue != 0)
                    {
                        throw new ArgumentException(SR.EnumValueNotDefined(enumValue, type.FullName));
                    }
                }
            }

            return result;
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
            return DataEnumFlagsSerializer.ValueFromString(type, value);
        }

        /// <summary>
        /// Converts the given object to its logical string representation given its type.
        /// </summary>
        /// <param name="type">The type of the object.</param>
        /// <param name="obj">The value to convert.</param>
        /// <returns>The logical string representation of the object for the given type.</returns>
        public override string ObjectToString(DataType type, object obj)
        {
            // The unboxing cast requires a boxed int; a boxed enum or other integral type throws.
            return DataEnumFlagsSerializer.ValueToString(type, (int)obj);
        }
    }
}
