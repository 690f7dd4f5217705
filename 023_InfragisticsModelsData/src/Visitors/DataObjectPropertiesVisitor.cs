namespace Infragistics.Models.Data.Visitors
{
    using Infragistics.Models.Data.Serialization;
    using System;

    /// <summary>
    /// Provides a base class for visitors that walk the properties of a DataObject.
    /// </summary>
    /// <typeparam name="TArgument">The type of data if any is visited with.</typeparam>
    public abstract class DataObjectPropertiesVisitor<TArgument>
    {
        /// <summary>
        /// Adapts the property writer interface so that serializing an object walks its properties;
        /// only object-valued properties reach OnVisit, and every other write is ignored.
        /// </summary>
        private class VisitorWriter<TVisitorArgument> : IDataPropertyWriter
        {
            private readonly DataObjectPropertiesVisitor<TVisitorArgument> _visitor;
            private readonly TVisitorArgument _argument;
            private VisitorAction _action;

            public VisitorWriter(DataObjectPropertiesVisitor<TVisitorArgument> visitor, TVisitorArgument argument)
            {
                _visitor = visitor;
                _argument = argument;
                _action = VisitorAction.Continue;
            }

            public VisitorAction Action { get { return _action; } }

            public void WriteBool(DataProperty property, bool value)
            {
            }

            public void WriteByte(DataProperty property, byte value)
            {
            }

            public void WriteByteArray(DataProperty property, byte[] buffer)
            {
            }

            public void WriteByteArray(DataProperty property, byte[] buffer, int offset, int count)
            {
            }

            public void WriteChar(DataProperty property, char value)
            {
            }

            public void WriteDataObject(DataProperty property, DataObject obj)
            {
                // Once OnVisit returns an action that is a result, the remaining object properties
                // are skipped but the serializer still finishes the walk.
                if (!_action.IsResult)
                {
                    _action = _visitor.OnVisit(property, obj, _argument);
                }
            }

            public void WriteDateTime(DataProperty property, DateTime value)
            {
            }

            public void WriteDecimal(DataProperty property, decimal value)
            {
            }

            public void WriteDouble(DataProperty property, double value)
            {
            }

            public void WriteEnum(DataProperty property, int value, bool flags)
            {
            }

            public void WriteFloat(DataProperty property, float value)
            {
            }

            public void WriteGuid(DataProperty property, Guid value)
            {
            }

            public void WriteInt(DataProperty property, int value)
            {
            }

            public void WriteLong(DataProperty property, long value)
            {
            }

            public void WriteObject(DataProperty property, object obj)
            {
                // Untyped values are visited only when they hold a DataObject; any other value is
                // dropped.
                var dataObj = obj as DataObject;
                if (dataObj != null)
                {
                    WriteDataObject(property, dataObj);
                }
            }

            public void WriteShort(DataProperty property, short value)
            {
            }

            public void WriteString(DataProperty property, string value)
            {
            }
        }

        /// <summary>
        /// Visits the properties of the given DataObject.
        /// </summary>
        /// <param name="obj">The object whole properties will be visited.</param>
        /// <param name="argument">The argument passed on to the OnVisit method.</param>
        /// <returns>The result of the visit.</returns>
        public VisitorAction Visit(DataObject obj, TArgument argument)
        {
            // A fresh writer per call keeps the action state from one visit out of the next, so
            // one visitor instance can be reused.
            var writer = new VisitorWriter<TArgument>(this, argument);
            DataSerializer.Write(writer, obj);
            // Continue unless OnVisit returned a result, in which case that result is returned.
            return writer.Action;
        }

        /// <summary>
        /// Called for each property visited in the DataObject.
        /// </summary>
        /// <param name="property">The metadata for the property.</param>
        /// <param name="obj">The value of the property if it is an object, otherwise null.</param>
        /// <param name="argument">The argument passed by the initial call to Visit.</param>
        /// <returns>A VisitorAction value indicating if the visit will continue or not.</returns>
        protected abstract VisitorAction OnVisit(DataProperty property, DataObject obj, TArgument argument);
    }
}
