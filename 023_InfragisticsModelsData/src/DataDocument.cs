namespace Infragistics.Models.Data
{
    using Infragistics.Models.Data.Serialization;
    using Infragistics.Models.Data.Visitors;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Provides a runtime view on a linked set of <see cref="DataObject"/>s.
    /// </summary>
#if DEBUG
    [DebuggerDisplay("Document Root={RootObject}")]
#endif
    public class DataDocument
    {
        // When this property is true then all DataObjects in the document is required to have
        // a UUID. These ids are generated when the document is loaded or created/modified.
        private readonly bool _generateUuids;
        private readonly Infragistics.Models.Data.DataObject _rootObject;

        private EventHandler<DataCollectionChangedEventArgs> _collectionChanged;
        private EventHandler<DataCollectionCreatedEventArgs> _collectionCreated;
        private EventHandler<DataObjectAttachedEventArgs> _dataObjectAttached;
        private EventHandler<DataObjectDetachedEventArgs> _dataObjectDetached;
        private Dictionary<DataObject, object> _objects;
        private Dictionary<Guid, DataObject> _objectsById;
        private EventHandler<DataPropertyChangedEventArgs> _propertyChanged;
        private bool _rootAttached;

        private DetachChildrenVisitor _detachVisitor;
        private AttachChildrenVisitor _attachVisitor;

        /// <summary>
        /// Initializes a data document that wraps the given root object.
        /// </summary>
        /// <param name="rootObject">The root object of this document.</param>
        public DataDocument(Infragistics.Models.Data.DataObject rootObject)
            : this(rootObject, false)
        { }

        /// <summary>
        /// Initializes a data document that wraps the given root object.
        /// </summary>
        /// <param name="rootObject">The root object of this document.</param>
        /// <param name="generateUuids">
        /// If true then all DataObjects that passes thought document has their UUID generated.
        /// </param>
        public DataDocument(Infragistics.Models.Data.DataObject rootObject, bool generateUuids)
        {
            _rootObject = rootObject;
            _generateUuids = generateUuids;
            if (_generateUuids)
            {
                AttachRoot();
            }
        }

        /// <summary>
        /// Gets the root object for the document.
        /// </summary>
        public Infragistics.Models.Data.DataObject RootObject
        {
            get { return _rootObject; }
        }

        /// <summary>
        /// Indicates whether the specified object is attached to the document.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>
        /// True if the object is currently attached to this document; otherwise, false.
        /// </returns>
        public bool Contains( Infragistics.Models.Data.DataObject obj)
        {
            if (_objects == null)
            {
                AttachRoot();
            }
            return _objects.ContainsKey(obj);
        }

        /// <summary>
        /// Indicates whether any object with the specified UUID is attached to the document.
        /// </summary>
        /// <param name="id">The UUID to look for.</param>
        /// <returns>
        /// True if the there is an object with the specified UUID attached to this document; otherwise, false.
        /// </returns>
        public bool Contains(Guid id)
        {
            if (_objectsById == null)
            {
                LoadObjectsById();
            }
            return _objectsById.ContainsKey(id);
        }

        /// <summary>
        /// Finds an object with the specified UUID.
        /// </summary>
        /// <param name="id">The UUID to look for.</param>
        /// <returns>
        /// The object with the specified UUID or <c>null</c> if no such object is attached to this document.
        /// </returns>
        public Infragistics.Models.Data.DataObject GetByUuid(Guid id)
        {
            if (_objectsById == null)
            {
                LoadObjectsById();
            }
            
            Infragistics.Models.Data.DataObject obj;
            if (_objectsById.TryGetValue(id, out obj))
            {
                return obj;
            }
            return null;
        }

        /// <summary>
        /// Gets all objects that are assignable to the given type and are linked via properties as ancestors to the specified object.
        /// </summary>
        /// <typeparam name="T">The data object type.</typeparam>
        /// <param name="obj">The data object to start searching with.</param>
        /// <returns>The ancestors.</returns>
        public IEnumerable<T> GetAncestors<T>(Infragistics.Models.Data.DataObject obj) where T : DataObject
        {
            return this.GetAncestors<T>(obj, false);
        }

        /// <summary>
        /// Gets all objects that are assignable to the given type and are linked via properties as ancestors to the specified object.
        /// </summary>
        /// <typeparam name="T">The data object type.</typeparam>
        /// <param name="obj">The data object to start searching with.</param>
        /// <param name="assumeNoCycles">Used to indicating if any cycles should be detected and taken account for.</param>
        /// <returns>The ancestors.</returns>
        public IEnumerable<T> GetAncestors<T>(Infragistics.Models.Data.DataObject obj, bool assumeNoCycles) where T : DataObject
        {
            if (_objects == null)
            {
                AttachRoot();
            }

            return this.GetAncestors<T>(obj, assumeNoCycles ? null : new HashSet<Infragistics.Models.Data.DataObject>(), new Queue<Infragistics.Models.Data.DataObject>());
        }

        /// <summary>
        /// Returns the parent of the specified object that is of the specified type.
        /// </summary>
        /// <typeparam name="T">The type of the parent to search for.</typeparam>
        /// <param name="obj">The object to start with.</param>
        /// <returns>Returns the parent of type T or null if not found. If more than one parent of type T is found an exception will be thrown.</returns>
        public T GetParent<T>(Infragistics.Models.Data.DataObject obj) where T : DataObject
        {
            if (_objects == null)
            {
                AttachRoot();
            }

            // If the obj is not here, we don't know how to help you
            object item;
            if (_objects.TryGetValue(obj, out item))
            {
                // If there are multiple parents...
                var parentArray = item as Infragistics.Models.Data.DataObject[];
                if (parentArray != null)
                {
                    // ...collect them in each store...
                    T found = default(T);
                    for (int i = 0; i < parentArray.Length; i++)
                    {
                        var current = parentArray[i] as T;
                        if (current != null)
                        {
                            if (found != null)
                            {
                                // ...until we have too many...
                                throw new InvalidOperationException(
                                    SR.ThereAreMoreThanOneParentOfTypeT(typeof(T).FullName));
                            }

                            // ...and then return the one...
                            found = current;
                        }
                    }

                    // ...if and only if there is only one...
                    return found;
                }

                // ...or the one and only returned directly.
                return item as T;
            }

            return null;
        }

        /// <summary>
        /// Gets all objects currently in the document.
        /// </summary>
        /// <returns>An enumeration of all objects currently in the document.</returns>
        public IEnumerable<Infragistics.Models.Data.DataObject> GetObjects()
        {
            if (_objects == null)
            {
                AttachRoot();
            }
            foreach (var obj in _objects.Keys)
            {
                yield return obj;
            }
        }

        /// <summary>
        /// Gets all objects of a specific type currently in the document.
        /// </summary>
        /// <typeparam name="T">The type of objects to return.</typeparam>
        /// <param name="condition">The optional condition to test objects against. If null, all objects of the given type are returned.</param>
        /// <returns>An enumeration of all objects that passes the specified condition currently in the document.</returns>
        public IEnumerable<T> GetObjects<T>(Func<T, bool> condition = null) where T : DataObject
        {
            if (_objects == null)
            {
                AttachRoot();
            }
            foreach (var obj in _objects.Keys)
            {
                T item = obj as T;
                if (item != null)
                {
                    if (condition == null || condition(item))
                    {
                        yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// Returns an xml string of the current document following the Models XML format.
        /// </summary>
        /// <returns>An xml string.</returns>
        public string ToXml()
        {
            return this.ToXml(new DataXmlWriterSettings(false, DataXmlFormat.ModelsXml));
        }

        /// <summary>
        /// Returns an xml string of the current document following the writerSettings given.
        /// </summary>
        /// <param name="writerSettings">The xml writerSettings to use.</param>
        /// <returns>An xml string.</returns>
        public string ToXml(DataXmlWriterSettings writerSettings)
        {
            return DataXmlWriter.SaveToString(_rootObject, writerSettings);
        }

        private IEnumerable<T> GetAncestors<T>(Infragistics.Models.Data.DataObject obj, HashSet<Infragistics.Models.Data.DataObject> seen, Queue<Infragistics.Models.Data.DataObject> pending) where T : DataObject
        {
            if (obj == null || (seen != null && !seen.Add(obj)))
            {
                yield break;
            }

            object item;
            if (_objects.TryGetValue(obj, out item))
            {
                var objArray = item as Infragistics.Models.Data.DataObject[];
                if (objArray != null)
                {
                    for (int i = 0; i < objArray.Length; i++)
                    {
                        pending.Enqueue(objArray[i]);
                        var current = objArray[i] as T;
                        if (current != null)
                        {
                            yield return current;
                        }
                    }
                }
                else
                {
                    pending.Enqueue((Infragistics.Models.Data.DataObject)item);
                    var parent = item as T;
                    if (parent != null)
                    {
                        yield return parent;
                    }
                }
            }
            else
            {
                yield break;
            }

            while (pending.Count > 0)
            {
                var parent = pending.Dequeue();
                foreach (var ancestor in this.GetAncestors<T>(parent, seen, pending))
                {
                    yield return ancestor;
                }
            }
        }

        private void AddParent(Infragistics.Models.Data.DataObject obj, Infragistics.Models.Data.DataObject parent, object data)
        {
            // If there is no existing parent, associate the single parent.
            if (data == null)
            {
                _objects[obj] = parent;
                return;
            }

            // If there is one existing parent...
            var existingParent = data as Infragistics.Models.Data.DataObject;
            if (existingParent != null)
            {
                // ...choose the optimized two parent form.
                var array = new Infragistics.Models.Data.DataObject[2];
                array[0] = parent;
                array[1] = existingParent;
                _objects[obj] = array;
                return;
            }

            // If there are multiple existing parents:
            // Make sure the last index pointed to is actually null. Due to removal operations, it may
            // have been filled already.
            var currentParents = (Infragistics.Models.Data.DataObject[])data;
            int count = currentParents.Length;
            for (; count > 0; count--)
            {
                if (currentParents[count - 1] != null)
                {
                    break;
                }
            }

            // There is room in the array after a removal; store the parent in the first free slot.
            if (count < currentParents.Length)
            {
                currentParents[count] = parent;
                return;
            }

            // There's no room in the array so simply copy to a new array of twice the size.
            var newParents = new Infragistics.Models.Data.DataObject[currentParents.Length * 2];
            Array.Copy(currentParents, 0, newParents, 0, currentParents.Length);
            newParents[currentParents.Length] = parent;
            _objects[obj] = newParents;
        }

        private void Attach(Infragistics.Models.Data.DataObject obj, Infragistics.Models.Data.DataObject parent)
        {
            object value;
            if (_objects.TryGetValue(obj, out value))
            {
                AddParent(obj, parent, value);
            }
            else
            {
                AddToDocument(obj, parent);
            }
        }

        private void Detach(Infragistics.Models.Data.DataObject obj, Infragistics.Models.Data.DataObject parent)
        {
            object value;
            if (!_objects.TryGetValue(obj, out value))
            {
                return;
            }

            if (object.ReferenceEquals(value, parent))
            {
                // The parent is the only one linked with the object.
                RemoveFromDocument(obj);
                return;
            }

            var parents = value as Infragistics.Models.Data.DataObject[];
            if (parents == null)
            {
                throw new ArgumentException(SR.CantDetachFromAnUnregisteredParent(parent), "parent");
            }

            bool parentFound = false;
            for (int i = 0; i < parents.Length; i++)
            {
                if (object.ReferenceEquals(parents[i], parent))
                {
                    Array.Copy(parents, i + 1, parents, i, parents.Length - i - 1);
                    parents[parents.Length - 1] = null;
                    parentFound = true;
                    break;
                }
            }

            if (!parentFound)
            {
                throw new ArgumentException(SR.CantDetachFromAnUnregisteredParent(parent), "parent");
            } 

            // The root object always stays in the document.
            if (obj == this.RootObject)
            {
                return;
            }

            // If parents remain, the object is kept only if one of them can still reach the root.
            if (parents[0] != null)
            {
                bool reachesRoot = false;
                var visitedObjects = DataPool.Get<HashSet<Infragistics.Models.Data.DataObject>>();
                for (int i = 0; i < parents.Length; i++)
                {
                    var parentObj = parents[i];
                    if (parentObj == null)
                    {
                        break;
                    }

                    visitedObjects.Clear();
                    if (this.CanReachRoot(parentObj, visitedObjects))
                    {
                        reachesRoot = true;
                        break;
                    }
                }
                visitedObjects.Clear();
                DataPool.Release(visitedObjects);

                if (!reachesRoot)
                {
                    this.RemoveFromDocument(obj);
                }
            }
            else
            {
                this.RemoveFromDocument(obj);
            }
        }

        private void AttachRoot()
        {
            if (!_rootAttached)
            {
                _objects = new Dictionary<Infragistics.Models.Data.DataObject, object>();

                if (_attachVisitor == null)
                {
                    _attachVisitor = new AttachChildrenVisitor(this);
                    _detachVisitor = new DetachChildrenVisitor(this);
                }

                this.Attach(_rootObject, null);
                _rootAttached = true;
            }
        }

        private void DetachRoot()
        {
            if (_rootAttached)
            {
                this.Detach(_rootObject, null);
                _objects = null;
                _objectsById = null;
                _rootAttached = false;
            }
        }

        private bool CanReachRoot(Infragistics.Models.Data.DataObject obj, HashSet<Infragistics.Models.Data.DataObject> visitedObjects)
        {
            if (obj == this._rootObject)
            {
                return true;
            }

            if (!visitedObjects.Add(obj))
            {
                return false;
            }

            object value;
            if (_objects.TryGetValue(obj, out value))
            {
                var parent = value as Infragistics.Models.Data.DataObject;
                if (parent != null)
                {
                    return CanReachRoot(parent, visitedObjects);
                }

                var parents = (Infragistics.Models.Data.DataObject[])value;
                for (int i = 0; i < parents.Length; i++)
                {
                    if (parents[i] == null)
                    {
                        break;
                    }

                    if (CanReachRoot(parents[i], visitedObjects))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private bool HasListeners()
        {
            return _propertyChanged != null
                || _collectionChanged != null
                || _collectionCreated != null
                || _dataObjectAttached != null
                || _dataObjectDetached != null;
        }

        private void LoadObjectsById()
        {
            if (_objectsById == null)
            {
                AttachRoot();
                _objectsById = new Dictionary<Guid, Infragistics.Models.Data.DataObject>();

                foreach (var obj in _objects.Keys)
                {
                    if (_generateUuids)
                    {
                        _objectsById.Add(DataId.GenerateUuid(obj), obj);
                    }
                    else
                    {
                        var uuid = DataId.GetUuid(obj);
                        if (uuid != Guid.Empty)
                        {
                            _objectsById.Add(uuid, obj);
                        }
                    }
                }
            }
        }

        private void AddToDocument(Infragistics.Models.Data.DataObject obj, Infragistics.Models.Data.DataObject parent)
        {
            _objects.Add(obj, parent);
            if (_generateUuids)
            {
                DataId.GenerateUuid(obj);
            }
            if (_objectsById != null)
            {
                this.AddObjectByIdMapping(obj);
            }
            var objProxy = obj as IDataProxy;
            if (objProxy != null)
            {
                objProxy.ProxyPropertyFirstGet += OnProxyPropertyFirstGet;
            }
            var objCollection = obj as IDataCollection;
            if (objCollection != null)
            {
                objCollection.CollectionChanged += OnObjectCollectionChanged;

                int count = objCollection.Count;
                for (int i = 0; i < count; i++)
                {
                    var item = objCollection[i] as Infragistics.Models.Data.DataObject;
                    if (item != null)
                    {
                        Attach(item, obj);
                    }
                }
            }

            obj.PropertyChanged += OnObjectPropertyChanged;
            obj.CollectionCreated += OnObjectCollectionCreated;
            if (_dataObjectAttached != null)
            {
                _dataObjectAttached(this, new DataObjectAttachedEventArgs(parent, obj));
            }

            _attachVisitor.Visit(obj, obj);
        }

        private void AddObjectByIdMapping(Infragistics.Models.Data.DataObject obj)
        {
            Guid id = DataId.GetUuid(obj);
            if (id != Guid.Empty)
            {
                Infragistics.Models.Data.DataObject obj2;
                if (_objectsById.TryGetValue(id, out obj2))
                {
                    if (!object.ReferenceEquals(obj2, obj))
                    {
                        throw new InvalidOperationException(SR.IdAlreadyAssigned(id));
                    }
                }
                else
                {
                    _objectsById.Add(id, obj);
                }
            }
        }

        private void RemoveFromDocument(Infragistics.Models.Data.DataObject obj)
        {
            if (_objectsById != null)
            {
                RemoveObjectByIdMapping(obj);
            }
            obj.PropertyChanged -= OnObjectPropertyChanged;
            obj.CollectionCreated -= OnObjectCollectionCreated;
            _objects.Remove(obj);

            var objProxy = obj as IDataProxy;
            if (objProxy != null)
            {
                objProxy.ProxyPropertyFirstGet -= OnProxyPropertyFirstGet;
            }

            var objCollection = obj as IDataCollection;
            if (objCollection != null)
            {
                objCollection.CollectionChanged -= OnObjectCollectionChanged;

                // Only try to detach collections of user records.
                if (!objCollection.ItemType.IsPrimitiveType || objCollection.ItemType == DataBuiltInTypes.Object)
                {
                    for (int i = 0; i < objCollection.Count; i++)
                    {
                        var item = objCollection[i] as Infragistics.Models.Data.DataObject;
                        if (item != null)
                        {
                            Detach(item, obj);
                        }
                    }
                }
            }

            _detachVisitor.Visit(obj, obj);

            if (_dataObjectDetached != null)
            {
                _dataObjectDetached(this, new DataObjectDetachedEventArgs(obj));
            }
        }

        private void RemoveObjectByIdMapping(Infragistics.Models.Data.DataObject obj)
        {
            var uuid = DataId.GetUuid(obj);
            if (uuid != Guid.Empty)
            {
                _objectsById.Remove(uuid);
            }
        }

        private void OnProxyPropertyFirstGet(object sender, DataProxyPropertyGetEventArgs e)
        {
            Attach((Infragistics.Models.Data.DataObject)e.Value, (Infragistics.Models.Data.DataObject)e.Object);
        }

        private void OnObjectCollectionChanged(object sender, DataCollectionChangedEventArgs e)
        {
            var objCollection = (Infragistics.Models.Data.DataObject)sender;
            if (e.OldItems.Length > 0)
            {
                for (int i = 0; i < e.OldItems.Length; i++)
                {
                    var oldItem = e.OldItems[i] as Infragistics.Models.Data.DataObject;
                    if (oldItem != null)
                    {
                        Detach(oldItem, objCollection);
                    }
                }
            }
            if (e.NewItems.Length > 0)
            {
                for (int i = 0; i < e.NewItems.Length; i++)
                {
                    var newItem = e.NewItems[i] as Infragistics.Models.Data.DataObject;
                    if (newItem != null)
                    {
                        Attach(newItem, objCollection);
                    }
                }
            }

            if (_collectionChanged != null)
            {
                _collectionChanged(sender, e);
            }
        }

        private void OnObjectCollectionCreated(object sender, DataCollectionCreatedEventArgs e)
        {
            Attach((Infragistics.Models.Data.DataObject)e.Collection, (Infragistics.Models.Data.DataObject)sender);

            if (_collectionCreated != null)
            {
                _collectionCreated(sender, e);
            }
        }

        private void OnObjectPropertyChanged(object sender, DataPropertyChangedEventArgs e)
        {
            // As calculated properties are ALWAYS recalculated, thus creating a new object thus
            // causing this to attach those child objects to the document and never detach the old
            // ones. We can avoid this by simply never attaching a calculated property.
            // We can also skip checking all the calculated properties to see if their values are
            // objects.
            if (!e.Property.IsCalculated)
            {
                // If the previous value was an object...
                var obj = (Infragistics.Models.Data.DataObject)sender;
                var previousValue = e.OldValue as Infragistics.Models.Data.DataObject;
                if (previousValue != null)
                {
                    // ... detach it from the document.
                    Detach(previousValue, obj);
                }

                // If the new value is an object...
                var value = e.NewValue as Infragistics.Models.Data.DataObject;
                if (value != null)
                {
                    // ... attach it to the document.
                    Attach(value, obj);
                }
                else
                {
                    // If the new value is not an object and we are maintaining ids...
                    if (_objectsById != null)
                    {
                        // ... is this the uuid extension property being set?
                        if (e.Property == DataId.UuidExtensionProperty)
                        {
                            // ...if so, perform the move on the mappings.
                            var prevUuid = (Guid)e.OldValue;
                            if (prevUuid != Guid.Empty)
                            {
                                _objectsById.Remove(prevUuid);
                            }
                            var newUuid = (Guid)e.NewValue;
                            if (newUuid != Guid.Empty)
                            {
                                _objectsById.Add(newUuid, obj);
                            }
                        }
                    }
                }
            }

            if (_propertyChanged != null)
            {
                _propertyChanged(sender, e);
            }
        }

        /// <summary>
        /// Fires when a collection attached to the document changes.
        /// </summary>
        public event EventHandler<DataCollectionChangedEventArgs> CollectionChanged
        {
            add
            {
                _collectionChanged += value;
                if (_collectionChanged != null)
                {
                    AttachRoot();
                }
            }
            remove 
            {
                if (_collectionChanged != null)
                {
                    _collectionChanged -= value;
                    if (!HasListeners())
                    {
                        DetachRoot();
                    }
                }
            }
        }

        /// <summary>
        /// Fires when a collection is detected in an object attached to the document.
        /// </summary>
        public event EventHandler<DataCollectionCreatedEventArgs> CollectionCreated
        {
            add
            {
                _collectionCreated += value;
                if (_collectionCreated != null)
                {
                    AttachRoot();
                }
            }
            remove
            {
                if (_collectionCreated != null)
                {
                    _collectionCreated -= value;
                    if (!HasListeners())
                    {
                        DetachRoot();
                    }
                }
            }
        }

        /// <summary>
        /// Fires when an object is attached to the document.
        /// </summary>
        public event EventHandler<DataObjectAttachedEventArgs> DataObjectAttached
        {
            add
            {
                _dataObjectAttached += value;
                if (_dataObjectAttached != null)
                {
                    AttachRoot();
                }
            }
            remove
            {
                if (_dataObjectAttached != null)
                {
                    _dataObjectAttached -= value;
                    if (!HasListeners())
                    {
                        DetachRoot();
                    }
                }
            }
        }

        /// <summary>
        /// Fires when an object is detached from the document.
        /// </summary>
        public event EventHandler<DataObjectDetachedEventArgs> DataObjectDetached
        {
            add
            {
                _dataObjectDetached += value;
                if (_dataObjectDetached != null)
                {
                    AttachRoot();
                }
            }
            remove
            {
                if (_dataObjectDetached != null)
                {
                    _dataObjectDetached -= value;
                    if (!HasListeners())
                    {
                        DetachRoot();
                    }
                }
            }
        }

        /// <summary>
        /// Fires when a property value changes in an attached <see cref="DataObject"/>.
        /// </summary>
        public event EventHandler<DataPropertyChangedEventArgs> PropertyChanged
        {
            add
            {
                _propertyChanged += value;
                if (_propertyChanged != null)
                {
                    AttachRoot();
                }
            }
            remove
            {
                if (_propertyChanged != null)
                {
                    _propertyChanged -= value;
                    if (!HasListeners())
                    {
                        DetachRoot();
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification="The class is instantiated by the data pool.")]
        internal sealed class AttachChildrenVisitor : DataObjectPropertiesVisitor<DataObject>
        {
            private readonly DataDocument _document;

            public AttachChildrenVisitor(DataDocument document)
            {
                _document = document;
            }

            protected override VisitorAction OnVisit(DataProperty property, DataObject obj, DataObject parent)
            {
                if (obj != null && !property.IsCalculated)
                {
                    _document.Attach(obj, parent);
                }

                return VisitorAction.Continue;
            }
        }

        private class DetachChildrenVisitor : DataObjectPropertiesVisitor<DataObject>
        {
            private readonly DataDocument _document;

            public DetachChildrenVisitor(DataDocument document)
            {
                _document = document;
            }

            protected override VisitorAction OnVisit(DataProperty property, DataObject obj, DataObject parent)
            {
                if (obj != null && !property.IsCalculated)
                {
                    _document.Detach(obj, parent);
                }

                return VisitorAction.Continue;
            }
        }
    }
}
