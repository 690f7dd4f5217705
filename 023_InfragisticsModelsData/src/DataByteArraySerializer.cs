/*
 * Converts byte arrays to and from Base64 text. The DataType argument is ignored; an object that
 * is not a byte[] makes the cast throw, and malformed Base64 throws FormatException.
 */
using System;
using Infragistics.Models;

namespace Infragistics.Models.Data {
    public class DataByteArraySerializer : Infragistics.Models.Data.Serialization.DataSerializer {
        
        public static byte[] ValueFromString(string str) {
            return Convert.FromBase64String(str);
        }
        
        public static string ValueToString(byte[] value) {
            return System.Convert.ToBase64String(value);
        }
        
        public override object ObjectFromString(DataType type, string value) {
            return ValueFromString(value);
        }
        
        public override string ObjectToString(DataType type, object obj) {
            return ValueToString(((byte[])(obj)));
        }
    }
}
