/*
 * Lets a target object trigger a DataAction on a source DataObject, or lets that action be raised
 * from an event on the target. When the target is updated, SourceActionBinding.BindAction either
 * hooks the target up through the definition's subscribe delegate or, if the action's event has no
 * handler on the source, registers an observer dependency on the event name instead. Both
 * invocation paths route through SourceActionBindingDefinition.InvokeAction, bracketed by
 * begin/end notifications on the binding context. UnregisterDependencies tells which of the two
 * branches was taken by checking for a shared sentinel array.
 */
using System;
using Infragistics.Models.Data.Bindings.Evaluation;

namespace Infragistics.Models.Data.Bindings.Cases
{
    /// <summary>
    /// Binding created by SourceActionBindingDefinition.CreateBinding, acting as the IActionInvoker
    /// passed to the target's subscribe and unsubscribe delegates.
    /// </summary>
    class SourceActionBinding : DataBinding, IActionInvoker
    {
        public SourceActionBinding(DataBindingRelation relation, DataBindingDefinition definition) :
            base(relation, definition)
        { }

        /// <summary>
        /// Calls the action on the relation's source DataObject with the arguments exactly as
        /// given.
        /// </summary>
        void IActionInvoker.Invoke(params object[] args)
        {
            var definition = (SourceActionBindingDefinition)Definition;
            Relation.Context.NotifyBeginInvokeAction();
            // The try/finally keeps every NotifyBeginInvokeAction paired with a
            // NotifyEndInvokeAction even when the action throws.
            try
            {
                definition.InvokeAction(this, args);
            }
            finally
            {
                Relation.Context.NotifyEndInvokeAction();
            }
        }

        /// <summary>
        /// The sender is not used; only the event arguments are converted into the action's
        /// argument array.
        /// </summary>
        void IActionInvoker.Raise(object sender, object args)
        {
            var definition = (SourceActionBindingDefinition)Definition;
            Relation.Context.NotifyBeginInvokeAction();
            try
            {
                definition.InvokeAction(this, definition.GetArgumentsFromEventArgs(args));
            }
            finally
            {
                Relation.Context.NotifyEndInvokeAction();
            }
        }
        
        /// <summary>
        /// Shared empty array used purely as a marker. Its reference, not its contents, identifies
        /// a binding that subscribed the target directly.
        /// </summary>
        private static readonly IEvaluationDependency[] _SubscribedToken = new IEvaluationDependency[0];

        public IEvaluationDependency[] BindAction(DataAction sourceAction)
        {
            var dataObject = (DataObject)Relation.Source;
            var evt = sourceAction.AssociatedEvent;

            // With no associated event, or with a handler already attached to the source's event,
            // the target is subscribed right away and the sentinel is stored as this binding's
            // dependencies.
            if (evt == null || evt.HasHandler(dataObject))
            {
                var definition = (SourceActionBindingDefinition)Definition;
                definition.SubscribeTarget(this, this);
                return _SubscribedToken;
            }
            else
            {
                // Otherwise the binding registers itself with the source's observer under the
                // event name, so that observer now holds it as the dependent source;
                // IEvaluationSource.Update re-runs UpdateTarget and so this method.
                var token = DataEvaluation.GetObserver(dataObject);
                token.RegisterDependency(dataObject, null, evt.Name, this);
                return new IEvaluationDependency[] { token };
            }
        }

        internal override void UnregisterDependencies()
        {
            // Reference comparison: only the sentinel returned by the subscribe branch matches,
            // never an observer array, even an empty one.
            if (Dependencies == _SubscribedToken)
            {
                var definition = (SourceActionBindingDefinition)Definition;
                definition.UnsubscribeTarget(this, this);

                return;
            }
            base.UnregisterDependencies();
        }
    }

    abstract class SourceActionBindingDefinition : DataBindingDefinition
    {
        public abstract void InvokeAction(DataBinding binding, object[] args);
        public abstract void SubscribeTarget(DataBinding binding, IActionInvoker invoker);
        public abstract void UnsubscribeTarget(DataBinding binding, IActionInvoker invoker);
        public abstract object[] GetArgumentsFromEventArgs(object eventArgs);
    }

    class SourceActionBindingDefinition<TTarget, TEventArgs> : SourceActionBindingDefinition
    {
        private readonly DataAction _action;
        private readonly Action<TTarget, IActionInvoker> _subscribeTarget;
        private readonly Action<TTarget, IActionInvoker> _unsubscribeTarget;
        private readonly Func<TEventArgs, object[]> _getArgumentsFromEventArgs;

        public SourceActionBindingDefinition(DataAction action,
            Action<TTarget, IActionInvoker> subscribeTarget,
            Action<TTarget, IActionInvoker> unsubscribeTarget,
            Func<TEventArgs, object[]> getArgumentsFromEventArgs
        )
        {
            // Rejected at construction, so every definition of this type holds an action with an
            // associated event.
            if (action.AssociatedEvent == null)
                throw new ArgumentException(SR.ActionBindingCannotBeUsedWithActionsWithoutAssociatedEvent(action.Name));

            _action = action;
            _subscribeTarget = subscribeTarget;
            _unsubscribeTarget = unsubscribeTarget;
            _getArgumentsFromEventArgs = getArgumentsFromEventArgs;
        }

        public override DataBindingMode Mode
        {
            get { return DataBindingMode.SourceEvent; }
        }

        public override void SubscribeTarget(DataBinding binding, IActionInvoker invoker)
        {
            var relation = binding.Relation;
            var target = (TTarget)relation.Target;
            _subscribeTarget(target, invoker);
        }

        public override void UnsubscribeTarget(DataBinding binding, IActionInvoker invoker)
        {
            var relation = binding.Relation;
            var target = (TTarget)relation.Target;
            _unsubscribeTarget(target, invoker);
        }

        public override void InvokeAction(DataBinding binding, object[] args)
        {
            _action.Invoke((DataObject)binding.Relation.Source, args);
        }

        public override object[] GetArgumentsFromEventArgs(object eventArgs)
        {
            // Without a converter, the raw event-args object becomes the single action argument,
            // e.g. args X gives { X }.
            if (_getArgumentsFromEventArgs == null)
                return new[] { eventArgs };

            // Throws InvalidCastException if the event args are not a TEventArgs.
            return _getArgumentsFromEventArgs((TEventArgs)eventArgs);
        }

        internal override DataBinding CreateBinding(DataBindingRelation relation)
        {
            return new SourceActionBinding(relation, this);
        }

        internal override IEvaluationDependency[] UpdateTarget(DataBinding binding)
        {
            // Each target update re-decides between subscribing and observing for the stored
            // action.
            return ((SourceActionBinding)binding).BindAction(_action);
        }
    }
}
