using System;
using System.Collections.Generic;
using Infragistics.Models.Data.Bindings.Evaluation;

namespace Infragistics.Models.Data.Bindings
{
    /// <summary>
    /// A read/write data binding which allows for property synchronization between object.
    /// </summary>
    public class DataBinding : IEvaluationSource, IDataUnbindable
    {
        #region Members

        private readonly DataBindingRelation _relation;
        private readonly DataBindingDefinition _definition;
        private IEvaluationDependency[] _dependencies;
        #endregion //Members	
    
        #region Constructor

        /// <summary>
        /// Binding instances are created by their definition's CreateBinding; the relation supplies
        /// source, target and context, and the definition supplies the update behaviour.
        /// </summary>
        internal DataBinding(DataBindingRelation relation, DataBindingDefinition definition)
        {
            _relation = relation;
            _definition = definition;
        }
        
        #endregion //Constructor	

        #region Properties

        internal DataBindingRelation Relation
        {
            get { return _relation; }
        }

        internal DataBindingDefinition Definition
        {
            get { return _definition; }
        }

        internal DataBindingContext Context
        {
            get { return _relation.Context; }
        }

        internal IEvaluationDependency[] Dependencies
        {
            get { return _dependencies; }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// This method checks if the specified object has a value stored or if the value will be bound on demand the first time the property is read.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// <see cref="DataObject"/> instances create <see cref="DataBinding"/> objects only on demand and the first time the property is accessed to optimize performance.
        /// </p>
        /// </remarks>
        public static bool HasBindingValue(DataObject obj, DataProperty property)
        {
            return obj.HasBindingValue(property);
        }

        /// <summary>
        /// Returns a string representation of the current binding.
        /// </summary>
        public override string ToString()
        {
            return _definition.GetType().Name + ": " + _relation;
        }

        /// <summary>
        /// Remove all bindings.
        /// </summary>
        public virtual void Unbind()
        {
            RemoveDependencies();
        }

        #endregion //Methods		

        #region IEvaluationSource Members

        void IEvaluationSource.Update()
        {
            UpdateTarget();
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Grows the jagged per-item array on demand. With a null array and count 2 it starts with
        /// 4 slots; with 4 slots, index 5 and count 3 it grows to 8 slots, keeping the old rows.
        /// The new length is only the larger of double the old length and count, so an index beyond
        /// that would still fail.
        /// </summary>
        internal static void SetItemBindings(int index, DataBinding[] bindings, int count, ref DataBinding[][] itemBindings)
        {
            if (itemBindings == null)
            {
                // At least 4 slots, so the first few items do not force an immediate resize.
                itemBindings = new DataBinding[Math.Max(4, count)][];
            }
            else if (index >= itemBindings.Length)
            {
                var tmp = new DataBinding[Math.Max(itemBindings.Length * 2, count)][];
                itemBindings.CopyTo(tmp, 0);
                itemBindings = tmp;
            }

            itemBindings[index] = bindings;
        }

        /// <summary>
        /// Old dependencies must be dropped first, or the observers registered by the previous
        /// evaluation would keep calling this binding.
        /// </summary>
        internal void UpdateSource()
        {
            RemoveDependencies();
            _dependencies = _definition.UpdateSource(this);
        }

        /// <summary>
        /// Same order as UpdateSource: release the previous dependency set, then store the one the
        /// definition returns.
        /// </summary>
        internal void UpdateTarget()
        {
            RemoveDependencies();
            _dependencies = _definition.UpdateTarget(this);
        }

        /// <summary>
        /// Only bindings that push values back to the source override this; by default a binding
        /// can update its target only.
        /// </summary>
        internal virtual IEvaluationSource GetUpdateSource()
        {
            throw new NotSupportedException();
        }

        internal virtual IEvaluationSource GetUpdateTarget()
        {
            return this;
        }

        /// <summary>
        /// Detaches this binding from each observer but leaves the array in place;
        /// RemoveDependencies releases the array afterwards.
        /// </summary>
        internal virtual void UnregisterDependencies()
        {
            if (_dependencies != null)
            {
                for (var i = 0; i < _dependencies.Length; ++i)
                    _dependencies[i].UnregisterDependencies(this, null);
            }
        }

        #endregion //Internal methods

        #region Private methods

        /// <summary>
        /// Unregistering must come before the array goes back to the pool, because subclasses
        /// compare Dependencies by reference in UnregisterDependencies.
        /// </summary>
        private void RemoveDependencies()
        {
            UnregisterDependencies();
            if (_dependencies != null)
            {
                DataEvaluation.ReleaseDependencyArray(_dependencies);
                _dependencies = null;
            }
        }
        #endregion //Private methods
    }
}
