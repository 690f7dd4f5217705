/*
 * Walks a DataObject graph depth-first by handing each object to DataSerializer.Write with a
 * private writer in place of a real output. The writer ignores scalar values and calls back into
 * VisitDataObject for each non-null DataObject or collection value of a property that is not
 * calculated, and a collection's items are visited after its own properties. Subclasses hook in by
 * overriding VisitDataObject and calling the base to descend.
 */
using System;
using Infragistics.Models.Data.Serialization;

namespace Infragistics.Models.Data.Visitors
{
    #region ### DataObjectVisitorBase

    public abstract class DataObjectVisitorBase
    {
        /// <summary>
        /// One writer per visitor, bound to this instance so its callbacks land in the overridable
        /// VisitDataObject.
        /// </summary>
        private readonly VisitorWriter _writer;

        protected DataObjectVisitorBase()
        {
            _writer = new VisitorWriter(this);
        }

        #region ### Visit

        /// <summary>
        /// The root has no owning property, so null is passed.
        /// </summary>
        protected virtual void Visit(DataObject obj)
        {
            VisitDataObject(null, obj);
        }

        #endregion // ### Visit

        #region ### VisitDataObject

        protected virtual void VisitDataObject(DataProperty property, DataObject obj)
        {
            // Descent into object-valued properties happens inside this call, through the writer's
            // callbacks.
            DataSerializer.Write(_writer, obj);

            var collection = obj as IDataCollection;
            if (collection != null)
                VisitDataCollection(property, collection);
        }

        #endregion // ### VisitDataObject

        #region ### VisitDataCollection

        /// <summary>
        /// Items keep the property that held the collection; items that are not DataObjects, nulls
        /// included, are passed over.
        /// </summary>
        private void VisitDataCollection(DataProperty property, IDataCollection collection)
        {
            for (int i = 0; i < collection.Count; i++)
            {
                var item = collection[i] as DataObject;
                if(item != null)
                    this.VisitDataObject(property, item);
            }
        }

        #endregion // ### VisitDataCollection

        #region ### VisitorWriter

        private class VisitorWriter : IDataPropertyWriter
        {
            private readonly DataObjectVisitorBase _visitor;

            public VisitorWriter(DataObjectVisitorBase visitor)
            {
                _visitor = visitor;
            }

            /// <summary>
            /// Scalar values lead nowhere in the graph, so these writes do nothing.
            /// </summary>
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
                // Values of calculated properties are not descended into.
                if (obj != null && !property.IsCalculated)
                    _visitor.VisitDataObject(property, obj);
            }

            public void WriteDateTime(DataProperty property, System.DateTime value)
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

            public void WriteGuid(DataProperty property, System.Guid value)
            {
            }

            public void WriteInt(DataProperty property, int value)
            {
            }

            public void WriteLong(DataProperty property, long value)
            {
            }

            /// <summary>
            /// Handles untyped values: a DataObject is visited as a node, a collection that is not
            /// itself a DataObject is walked item by item, and anything else is ignored.
            /// </summary>
            public void WriteObject(DataProperty property, object obj)
            {
                if (obj != null && !property.IsCalculated)
                {
                    var dataObject = obj as DataObject;
                    if (dataObject != null)
                    {
                        _visitor.VisitDataObject(property, dataObject);
                    }
                    else
                    {
                        var collection = obj as IDataCollection;

                        if (collection != null)
                            _visitor.VisitDataCollection(property, collection);
                    }
                }
            }

            public void WriteShort(DataProperty property, short value)
            {
            }

            public void WriteString(DataProperty property, string value)
            {
            }
        }

        #endregion // ### VisitorWriter
    }

    #endregion // ### DataObjectVisitorBase
}
