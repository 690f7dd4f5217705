/*
 * Supplies one shared, lazily created DataPrimitiveType<T> instance for each of eighteen built-in
 * CLR types, each backed by a private subclass that turns its values into text and back. Each
 * property getter builds its instance on first read and publishes it with
 * Interlocked.CompareExchange, so every caller gets the same object. The subclasses supply
 * ValueFromString and ValueToString, which DataPrimitiveType<T> calls from ConvertFromString,
 * ConvertToString and its serializer; ObjectToString first passes the boxed value through
 * ConvertFromObject. Most conversions use the invariant culture, so the stored text does not
 * depend on the machine's locale.
 */
using System;
using System.CodeDom.Compiler;
using System.Globalization;
using System.Threading;
using Infragistics.Models;

namespace Infragistics.Models.Data {
    public static class DataBuiltInTypes {
        
		#region Static Fields
        
        /// <summary>
        /// Each field stays null until its property is first read; the getters treat null as
        /// meaning the instance has not been created yet.
        /// </summary>
        private static DataPrimitiveType<bool> _BoolType;
        
        private static DataPrimitiveType<byte> _ByteType;
        
        private static DataPrimitiveType<char> _CharType;
        
        private static DataPrimitiveType<DateTime> _DateTimeType;
        
        private static DataPrimitiveType<decimal> _DecimalType;
        
        private static DataPrimitiveType<double> _DoubleType;
        
        private static DataPrimitiveType<float> _FloatType;
        
        private static DataPrimitiveType<Guid> _GuidType;
        
        private static DataPrimitiveType<int> _IntType;
        
        private static DataPrimitiveType<long> _LongType;
        
        private static DataPrimitiveType<object> _ObjectType;
        
        private static DataPrimitiveType<sbyte> _SbyteType;
        
        private static DataPrimitiveType<short> _ShortType;
        
        private static DataPrimitiveType<string> _StringType;
        
        private static DataPrimitiveType<Type> _TypeType;
        
        private static DataPrimitiveType<uint> _UIntType;
        
        private static DataPrimitiveType<ulong> _ULongType;
        
        private static DataPrimitiveType<ushort> _UShortType;
		#endregion //Static Fields

		#region Properties
        
        /// <summary>
        /// Gets a DataPrimitiveType that represents a primitive type of type <see cref="System.Boolean"/>.
        /// </summary>
        public static DataPrimitiveType<bool> Bool {
            get {
                // Two threads may both see null and both construct a BoolDataType; CompareExchange
                // stores only the first one and discards the other. Because the getter then
                // returns the field rather than its own new object, both threads return the stored
                // instance.
                if ((_BoolType == null)) {
                    Interlocked.CompareExchange(ref _BoolType, new BoolDataType(), null);
                }
                return _BoolType;
            }
        }
        
        /// <summary>
        /// Gets a DataPrimitiveType that represents a primitive type of type <see cref="System.Byte"/>.
        /// </summary>
        public static DataPrimitiveType<byte> Byte {
            get {
                // Every getter in this region uses the same check-then-CompareExchange pattern;
                // only the field and the subclass change.
                if ((_ByteType == null)) {
                    Interlocked.CompareExchange(ref _ByteType, new ByteDataType(), null);
                }
                return _ByteType;
            }
        }
        
        /// <summary>
        /// Gets a DataPrimitiveType that represents a primitive type of type <see cref="System.Char"/>.
        /// </summary>
        public static DataPrimitiveType<char> Char {
            get {
                if ((_CharType == null)) {
                    Interlocked.CompareExchange(ref _CharType, new CharDataType(), null);
                }
                return _CharType;
            }
        }
        
        /// <summary>
        /// Gets a DataPrimitiveType that represents a primitive type of type <see cref="System.DateTime"/>.
        /// </summary>
        public static DataPrimitiveType<DateTime> DateTime {
            get {
                if ((_DateTimeType == null)) {
                    Interlocked.CompareExchange(ref _DateTimeType, new DateTimeDataType(), null);
                }
                return _DateTimeType;
            }
        }
        
        /// <summary>
        /// Gets a DataPrimitiveType that represents a primitive type of type <see cref="System.Decimal"/>.
        /// </summary>
        public static DataPrimitiveType<decimal> Decimal {
            get {
                if ((_DecimalType == null)) {
                    Interlocked.CompareExchange(ref _DecimalType, new DecimalDataType(), null);
                }
                return _DecimalType;
            }
        }
        
        /// <summary>
        /// Gets a DataPrimitiveType that represents a primitive type of type <see cref="System.Double"/>.
        /// </summary>
        public static DataPrimitiveType<double> Double {
            get {
                if ((_DoubleType == null)) {
                    Interlocked.CompareExchange(ref _DoubleType, new DoubleDataType(), null);
                }
                return _DoubleType;
            }
        }
        
        /// <summary>
        /// Gets a DataPrimitiveType that represents a primitive type of type <see cref="System.Single"/>.
        /// </summary>
        public static DataPrimitiveType<float> Float {
            get {
                if ((_FloatType == null)) {
                    Interlocked.CompareExchange(ref _FloatType, new FloatDataType(), null);
                }
                return _FloatType;
            }
        }
        
        /// <summary>
        /// Gets a DataPrimitiveType that represents a primitive type of type <see cref="System.Guid"/>.
        /// </summary>
        public static DataPrimitiveType<Guid> Guid {
            get {
                if ((_GuidType == null)) {
                    Interlocked.CompareExchange(ref _GuidType, new GuidDataType(), null);
                }
                return _GuidType;
            }
        }
        
        /// <summary>
        /// Gets a DataPrimitiveType that represents a primitive type of type <see cref="System.Int32"/>.
        /// </summary>
        public static DataPrimitiveType<int> Int {
            get {
                if ((_IntType == null)) {
                    Interlocked.CompareExchange(ref _IntType, new IntDataType(), null);
                }
                return _IntType;
            }
        }
        
        /// <summary>
        /// Gets a DataPrimitiveType that represents a primitive type of type <see cref="System.Int64"/>.
        /// </summary>
        public static DataPrimitiveType<long> Long {
            get {
                if ((_LongType == null)) {
                    Interlocked.CompareExchange(ref _LongType, new LongDataType(), null);
                }
                return _LongType;
            }
        }
        
        /// <summary>
        /// Gets a DataPrimitiveType that represents a primitive type of type <see cref="System.Object"/>.
        /// </summary>
        public static DataPrimitiveType<object> Object {
            get {
                if ((_ObjectType == null)) {
                    Interlocked.CompareExchange(ref _ObjectType, new ObjectDataType(), null);
                }
                return _ObjectType;
            }
        }
        
        /// <summary>
        /// Gets a DataPrimitiveType that represents a primitive type of type <see cref="System.SByte"/>.
        /// </summary>
        [CLSCompliant(false)]
        public static DataPrimitiveType<sbyte> Sbyte {
            // CLSCompliant(false) is needed because sbyte is not a Common Language Specification
            // type; UInt, ULong and UShort carry the same attribute for the same reason.
            get {
                if ((_SbyteType == null)) {
                    Interlocked.CompareExchange(ref _SbyteType, new SbyteDataType(), null);
                }
                return _SbyteType;
            }
        }
        
        /// <summary>
        /// Gets a DataPrimitiveType that represents a primitive type of type <see cref="System.Int16"/>.
        /// </summary>
        public static DataPrimitiveType<short> Short {
            get {
                if ((_ShortType == null)) {
                    Interlocked.CompareExchange(ref _ShortType, new ShortDataType(), null);
                }
                return _ShortType;
            }
        }
        
        /// <summary>
        /// Gets a DataPrimitiveType that represents a primitive type of type <see cref="System.String"/>.
        /// </summary>
        public static DataPrimitiveType<string> String {
            get {
                if ((_StringType == null)) {
                    Interlocked.CompareExchange(ref _StringType, new StringDataType(), null);
                }
                return _StringType;
            }
        }
        
        /// <summary>
        /// Gets a DataPrimitiveType that represents a primitive type of type <see cref="System.Type"/>.
        /// </summary>
        public static DataPrimitiveType<Type> Type {
            get {
                if ((_TypeType == null)) {
                    Interlocked.CompareExchange(ref _TypeType, new TypeDataType(), null);
                }
                return _TypeType;
            }
        }
        
        /// <summary>
        /// Gets a DataPrimitiveType that represents a primitive type of type <see cref="System.UInt32"/>.
        /// </summary>
        [CLSCompliant(false)]
        public static DataPrimitiveType<uint> UInt {
            get {
                if ((_UIntType == null)) {
                    Interlocked.CompareExchange(ref _UIntType, new UIntDataType(), null);
                }
                return _UIntType;
            }
        }
        
        /// <summary>
        /// Gets a DataPrimitiveType that represents a primitive type of type <see cref="System.UInt64"/>.
        /// </summary>
        [CLSCompliant(false)]
        public static DataPrimitiveType<ulong> ULong {
            get {
                if ((_ULongType == null)) {
                    Interlocked.CompareExchange(ref _ULongType, new ULongDataType(), null);
                }
                return _ULongType;
            }
        }
        
        /// <summary>
        /// Gets a DataPrimitiveType that represents a primitive type of type <see cref="System.UInt16"/>.
        /// </summary>
        [CLSCompliant(false)]
        public static DataPrimitiveType<ushort> UShort {
            get {
                if ((_UShortType == null)) {
                    Interlocked.CompareExchange(ref _UShortType, new UShortDataType(), null);
                }
                return _UShortType;
            }
        }
		#endregion //Properties
        
        /// <summary>
        /// The base constructor builds the type's name by removing the DataType suffix from the
        /// class name, so this class registers as Bool in the Infragistics.Models.Data namespace.
        /// The parameterless base constructor makes default(T), here false, the DefaultValue.
        /// </summary>
        private class BoolDataType : DataPrimitiveType<bool> {
            
            protected override bool ValueFromString(string str) {
                // Boolean.Parse accepts True or False in any letter case, with surrounding white
                // space, and throws FormatException for anything else, such as 1 or yes.
                return Boolean.Parse(str);
            }
            
            protected override string ValueToString(bool obj) {
                // Writes True or False, which the parser above reads back.
                return obj.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        private class ByteDataType : DataPrimitiveType<byte> {
            
            protected override byte ValueFromString(string str) {
                // Text outside 0 to 255, such as 256 or -1, throws OverflowException; text that is
                // not a number throws FormatException.
                return byte.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
            }
            
            protected override string ValueToString(byte obj) {
                return obj.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        private class CharDataType : DataPrimitiveType<char> {
            
            protected override char ValueFromString(string str) {
                // Exactly one character is required: both empty text and text such as ab throw
                // ArgumentException, so a char round-trips as a one-character string.
                if ((str.Length != 1)) {
                    throw new ArgumentException(Infragistics.Models.Data.SR.StringMustHaveLength1);
                }
                return str[0];
            }
            
            protected override string ValueToString(char obj) {
                return obj.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        private class DateTimeDataType : DataPrimitiveType<DateTime> {
            
            protected override DateTime ValueFromString(string str) {
                // Parsing with the invariant culture reads both forms that ValueToString writes.
                // Because the text carries no offset, parsed values come back with
                // DateTimeKind.Unspecified.
                return System.DateTime.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
            }
            
            protected override string ValueToString(DateTime value) {
                // Only a value whose time is exactly midnight, down to the millisecond, takes the
                // date-only "d" form, which the invariant culture writes as MM/dd/yyyy. Any other
                // time uses the long pattern, where FFFFFFF drops trailing zero digits of the
                // fraction: 250 milliseconds is written as .25.
                if ((((value.Hour == 0) 
                            && ((value.Minute == 0) 
                            && (value.Second == 0))) 
                            && (value.Millisecond == 0))) {
                    return value.ToString("d", System.Globalization.CultureInfo.InvariantCulture);
                }
                else {
                    // The invariant "G" pattern with the fraction of a second added when it is not
                    // zero. Parse reads both forms. DateTimeKind is not written.
                    return value.ToString("MM/dd/yyyy HH:mm:ss.FFFFFFF", System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }
        
        private class DecimalDataType : DataPrimitiveType<decimal> {
            
            protected override decimal ValueFromString(string str) {
                // With only a provider, decimal.Parse uses NumberStyles.Number. Thousands
                // separators such as 1,234.5 are accepted, but exponent notation such as 1E3
                // throws FormatException.
                return decimal.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
            }
            
            protected override string ValueToString(decimal value) {
                // decimal keeps its scale in the text, so 1.50m is written as 1.50 and parses back
                // with the same scale.
                return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        private class DoubleDataType : DataPrimitiveType<double> {
            
            protected override double ValueFromString(string str) {
                // double.Parse with only a provider accepts exponent notation such as 1E-05 and
                // thousands separators, as well as the invariant NaN and Infinity symbols.
                return double.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
            }
            
            protected override string ValueToString(double value) {
                return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        private class FloatDataType : DataPrimitiveType<float> {
            
            protected override float ValueFromString(string str) {
                // Text is parsed to single precision, so digits beyond what a float can hold are
                // rounded to the nearest float value.
                return Single.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
            }
            
            protected override string ValueToString(float value) {
                return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        private class GuidDataType : DataPrimitiveType<Guid> {
            
            protected override Guid ValueFromString(string str) {
                // new Guid(string) accepts several layouts: 32 plain digits, hyphenated, in braces
                // or in parentheses. Other text throws FormatException. ValueToString writes the
                // hyphenated form.
                return new Guid(str);
            }
            
            protected override string ValueToString(Guid value) {
                return value.ToString();
            }
        }
        
        private class IntDataType : DataPrimitiveType<int> {
            
            protected override int ValueFromString(string str) {
                // Values outside the Int32 range, such as 2147483648, throw OverflowException.
                return Int32.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
            }
            
            protected override string ValueToString(int obj) {
                return obj.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        private class LongDataType : DataPrimitiveType<long> {
            
            protected override long ValueFromString(string str) {
                return Int64.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
            }
            
            protected override string ValueToString(long value) {
                return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        private class ObjectDataType : DataPrimitiveType<object> {

            /// <summary>
            /// Both directions throw NotSupportedException, so values of this type can never be
            /// turned into text. The instance still works as a DataType whose DefaultValue is null;
            /// only text conversion is refused.
            /// </summary>
            protected override object ValueFromString(string str) {
                throw new NotSupportedException(Infragistics.Models.Data.SR.ObjectDataTypeIsNotSerializable);
            }

            protected override string ValueToString(object obj) {
                throw new NotSupportedException(Infragistics.Models.Data.SR.ObjectDataTypeIsNotSerializable);
            }
        }
        
        private class SbyteDataType : DataPrimitiveType<sbyte> {
            
            protected override sbyte ValueFromString(string str) {
                // Only -128 through 127 parse; other numbers throw OverflowException.
                return SByte.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
            }
            
            protected override string ValueToString(sbyte value) {
                return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        private class ShortDataType : DataPrimitiveType<short> {
            
            protected override short ValueFromString(string str) {
                return Int16.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
            }
            
            protected override string ValueToString(short value) {
                return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        private class StringDataType : DataPrimitiveType<string> {
            
            protected override string ValueFromString(string str) {
                // Both directions return the text unchanged, and a null string passes through as
                // null.
                return str;
            }
            
            protected override string ValueToString(string value) {
                return value;
            }
        }
        
        private class TypeDataType : DataPrimitiveType<Type> {
            
            protected override Type ValueFromString(string str) {
                // Type.GetType with one argument returns null instead of throwing when no type
                // matches. A name without an assembly is resolved only against the currently
                // executing assembly and the core library. The assembly-qualified name written
                // below also lets it find types in other assemblies.
                return System.Type.GetType(str);
            }
            
            protected override string ValueToString(Type value) {
                // AssemblyQualifiedName adds the assembly's display name to the full type name,
                // which is what the single-argument GetType above needs.
                return value.AssemblyQualifiedName;
            }
        }
        
        private class UIntDataType : DataPrimitiveType<uint> {
            
            /// <summary>
            /// A boxed int cannot be unboxed straight to uint, because that throws
            /// InvalidCastException. It is unboxed as int first and then converted, so in the
            /// default unchecked context a boxed -1 becomes 4294967295. ObjectToString goes through
            /// this method, so int values reach ValueToString as uint. Any other boxed type must be
            /// exactly uint, or the unbox throws.
            /// </summary>
            public override uint ConvertFromObject(object value) {
                if ((value is int)) {
                    return ((uint)(((int)(value))));
                }
                else {
                    return ((uint)(value));
                }
            }
            
            protected override uint ValueFromString(string str) {
                return UInt32.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
            }
            
            protected override string ValueToString(uint value) {
                return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        private class ULongDataType : DataPrimitiveType<ulong> {
            
            public override ulong ConvertFromObject(object value) {
                // Same reason as UInt: a boxed long is unboxed as long and then converted, so -1
                // becomes 18446744073709551615. Anything else must be a boxed ulong.
                if ((value is long)) {
                    return ((ulong)(((long)(value))));
                }
                else {
                    return ((ulong)(value));
                }
            }
            
            protected override ulong ValueFromString(string str) {
                return UInt64.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
            }
            
            protected override string ValueToString(ulong value) {
                return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        
        private class UShortDataType : DataPrimitiveType<ushort> {
            
            public override ushort ConvertFromObject(object value) {
                // A boxed short is unboxed as short and then converted, so -1 becomes 65535. Any
                // other boxed type, including int, must be exactly ushort, or the unbox throws
                // InvalidCastException.
                if ((value is short)) {
                    return ((ushort)(((short)(value))));
                }
                else {
                    return ((ushort)(value));
                }
            }
            
            protected override ushort ValueFromString(string str) {
                return UInt16.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
            }
            
            protected override string ValueToString(ushort value) {
                return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
