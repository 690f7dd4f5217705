/*
 * Compares two data objects of the same runtime type property by property, by serializing the
 * first with this object as the writer: each write call reads the same property from the second
 * object and clears a shared flag on mismatch. Once the flag is false every later write is
 * ignored, and data-object values are compared recursively with the second object swapped in and
 * then restored. State lives in fields, so one instance runs one comparison at a time.
 */
using System;
using Infragistics.Models.Data.Serialization;

namespace Infragistics.Models.Data.Visitors
{
    public class EqualsVisitor : IDataPropertyWriter
    {
        /// <summary>
        /// Running verdict of the comparison in progress; set true on entry to each nested
        /// comparison.
        /// </summary>
        private bool _areEqual;
        /// <summary>
        /// The object whose values the writes are checked against; swapped for nested objects.
        /// </summary>
        private DataObject _objB;

        /// <summary>
        /// Optional filter; properties for which it returns true are left out of the comparison.
        /// </summary>
        private Func<DataProperty, bool> _ignore;

        public bool AreEqual(DataObject objA, DataObject objB, Func<DataProperty, bool> ignore)
        {
            _ignore = ignore;
            return this.AreEqualInternal(objA, objB);
        }

        public bool AreEqual(DataObject objA, DataObject objB)
        {
            _ignore = null;
            return this.AreEqualInternal(objA, objB);
        }

        void IDataPropertyWriter.WriteBool(DataProperty property, bool value)
        {
            if (this.Ingnore(property))
                return;

            // The value from the second object is unboxed to the written type, so the property
            // must hold that type there as well.
            if ((bool)property.GetValue(_objB) != value)
            {
                _areEqual = false;
            }
        }

        void IDataPropertyWriter.WriteByte(DataProperty property, byte value)
        {
            if (this.Ingnore(property))
                return;

            if ((byte)property.GetValue(_objB) != value)
            {
                _areEqual = false;
            }
        }

        void IDataPropertyWriter.WriteByteArray(DataProperty property, byte[] buffer)
        {
            if (this.Ingnore(property))
                return;

            var value = (byte[])property.GetValue(_objB);

            // The same array instance, or null on both sides, counts as equal without a byte loop.
            if (!ReferenceEquals(value, buffer))
            {
                // Example: a null array against an empty one, or lengths 3 and 4, is a mismatch.
                if (value == null || buffer == null || value.Length != buffer.Length)
                {
                    _areEqual = false;
                    return;
                }

                for (int i = 0; i < buffer.Length; i++)
                {
                    if (buffer[i] != value[i])
                    {
                        _areEqual = false;
                    }
                }
            }
        }

        void IDataPropertyWriter.WriteByteArray(DataProperty property, byte[] buffer, int offset, int count)
        {
            ((IDataPropertyWriter) this).WriteByteArray(property, buffer);
        }

        void IDataPropertyWriter.WriteChar(DataProperty property, char value)
        {
            if (this.Ingnore(property))
                return;

            if ((char)property.GetValue(_objB) != value)
            {
                _areEqual = false;
            }
        }

        void IDataPropertyWriter.WriteDataObject(DataProperty property, DataObject obj)
        {
            if (this.Ingnore(property))
                return;

            // A null on either side gives false unless both are null.
            var dataObject = (DataObject)property.GetValue(_objB);

            // Assigning the nested result is sound because this point is only reached while the
            // flag is true, since Ingnore returned false.
            _areEqual = this.AreEqualInternal(obj, dataObject);
        }

        void IDataPropertyWriter.WriteDateTime(DataProperty property, DateTime value)
        {
            if (this.Ingnore(property))
                return;

            if ((DateTime)property.GetValue(_objB) != value)
            {
                _areEqual = false;
            }
        }

        void IDataPropertyWriter.WriteDecimal(DataProperty property, decimal value)
        {
            if (this.Ingnore(property))
                return;

            if ((decimal)property.GetValue(_objB) != value)
            {
                _areEqual = false;
            }
        }

        void IDataPropertyWriter.WriteDouble(DataProperty property, double value)
        {
            if (this.Ingnore(property))
                return;

            // Plain == comparison, so NaN on both sides counts as a difference and 0.0 equals
            // -0.0.
            if ((double)property.GetValue(_objB) != value)
            {
                _areEqual = false;
            }
        }

        void IDataPropertyWriter.WriteEnum(DataProperty property, int value, bool flags)
        {
            if (this.Ingnore(property))
                return;

            if ((int)property.GetValue(_objB) != value)
            {
                _areEqual = false;
            }
        }
        void IDataPropertyWriter.WriteFloat(DataProperty property, float value)
        {
            if (this.Ingnore(property))
                return;

            if ((float)property.GetValue(_objB) != value)
            {
                _areEqual = false;
            }
        }

        void IDataPropertyWriter.WriteGuid(DataProperty property, Guid value)
        {
            if (this.Ingnore(property))
                return;

            if ((Guid)property.GetValue(_objB) != value)
            {
                _areEqual = false;
            }
        }

        void IDataPropertyWriter.WriteInt(DataProperty property, int value)
        {
            if (this.Ingnore(property))
                return;

            if ((int)property.GetValue(_objB) != value)
            {
                _areEqual = false;
            }
        }

        void IDataPropertyWriter.WriteLong(DataProperty property, long value)
        {
            if (this.Ingnore(property))
                return;

            if ((long)property.GetValue(_objB) != value)
            {
                _areEqual = false;
            }
        }

        void IDataPropertyWriter.WriteObject(DataProperty property, object obj)
        {
            if (this.Ingnore(property))
                return;

            // Data objects are compared structurally; any other value goes to
            // DataObject.EqualValues.
            var value = obj as DataObject;

            if (value != null)
            {
                ((IDataPropertyWriter)this).WriteDataObject(property, value);
            }
            else if (!DataObject.EqualValues(obj, property.GetValue(_objB)))
            {
                _areEqual = false;
            }
        }

        void IDataPropertyWriter.WriteShort(DataProperty property, short value)
        {
            if (this.Ingnore(property))
                return;

            if ((short)property.GetValue(_objB) != value)
            {
                _areEqual = false;
            }
        }

        void IDataPropertyWriter.WriteString(DataProperty property, string value)
        {
            if (this.Ingnore(property))
                return;

            if ((string)property.GetValue(_objB) != value)
            {
                _areEqual = false;
            }
        }

        /// <summary>
        /// Example: A{X=1, Child=c} against B{X=2, Child=c}: WriteInt for X finds 2 != 1 and clears
        /// the flag, then the Child write is ignored, so false is returned.
        /// </summary>
        private bool AreEqualInternal(DataObject objA, DataObject objB)
        {
            if (ReferenceEquals(objA, objB))
                return true;

            // Differing runtime types are unequal even when their shared properties match.
            if (objB == null || objA == null || objB.GetType() != objA.GetType())
                return false;

            _areEqual = true;

            // Saving and restoring _objB lets a nested comparison return into its parent with the
            // parent's second object back in place.
            var previous = _objB;
            _objB = objB;

            DataSerializer.Write(this, objA);

            _objB = previous;

            return _areEqual;
        }

        /// <summary>
        /// True when a mismatch was already found, which short-circuits the remaining properties,
        /// or when the filter excludes the property.
        /// </summary>
        private bool Ingnore(DataProperty property)
        {
            return (!_areEqual || (_ignore != null && _ignore(property)));
        }

        private void Prepare(DataObject objB)
        {
            _objB = objB;
            _areEqual = true;
        }

        private void Reset()
        {
            _objB = null; 
        }

    }
}
