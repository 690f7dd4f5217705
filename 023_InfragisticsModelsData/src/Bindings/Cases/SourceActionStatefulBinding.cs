/*
 * Stateful variant of the source-action binding: subscribing the target returns a handler object
 * that the binding keeps and later uses to unsubscribe. BindAction either subscribes the target
 * through the definition's delegate and stores the returned ICustomEventHandler, or registers an
 * observer dependency on the action's event name. A shared empty array marks the subscribed case
 * so that UnregisterDependencies knows to call Unsubscribe on the stored handler rather than
 * release observer dependencies. Invoke and Raise both run the action on the source DataObject
 * between begin/end notifications on the context.
 */
using System;
using Infragistics.Models.Data.Bindings.Evaluation;

namespace Infragistics.Models.Data.Bindings.Cases
{
    class SourceActionStatefulBinding : DataBinding, IActionInvoker
    {
        /// <summary>
        /// Handler returned by the subscribe delegate. It is kept only while the sentinel is this
        /// binding's dependency array and is cleared on unsubscribe.
        /// </summary>
        private object _handler;

        public SourceActionStatefulBinding(DataBindingRelation relation, DataBindingDefinition definition) :
            base(relation, definition)
        { }

        void IActionInvoker.Invoke(params object[] args)
        {
            var definition = (SourceActionStatefulBindingDefinition)Definition;
            Relation.Context.NotifyBeginInvokeAction();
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
        /// No conversion step exists here: the event args object is wrapped as the only action
        /// argument and the sender is ignored.
        /// </summary>
        void IActionInvoker.Raise(object sender, object args)
        {
            var definition = (SourceActionStatefulBindingDefinition)Definition;
            Relation.Context.NotifyBeginInvokeAction();
            try
            {
                // An args value X yields the argument array { X }.
                definition.InvokeAction(this, new[] { args });
            }
            finally
            {
                Relation.Context.NotifyEndInvokeAction();
            }
        }
        
        private static readonly IEvaluationDependency[] _SubscribedToken = new IEvaluationDependency[0];

        public IEvaluationDependency[] BindAction(DataAction sourceAction)
        {
            var dataObject = (DataObject)Relation.Source;
            var evt = sourceAction.AssociatedEvent;

            // A missing event, or an event that already has a handler on the source, leads to
            // immediate subscription.
            if (evt == null || evt.HasHandler(dataObject))
            {
                var definition = (SourceActionStatefulBindingDefinition)Definition;
                // Overwrites any earlier handler. UpdateTarget calls RemoveDependencies first,
                // which unsubscribes the old one through UnregisterDependencies.
                _handler = definition.SubscribeTarget(this, this);
                return _SubscribedToken;
            }
            else
            {
                var token = DataEvaluation.GetObserver(dataObject);
                token.RegisterDependency(dataObject, null, evt.Name, this);
                return new IEvaluationDependency[] { token };
            }
        }

        internal override void UnregisterDependencies()
        {
            if (Dependencies == _SubscribedToken)
            {
                var definition = (SourceActionStatefulBindingDefinition)Definition;
                // The stored handler must be passed back because unsubscription goes through that
                // object, not through the target alone.
                definition.UnsubscribeTarget(this, _handler);
                _handler = null;

                return;
            }
            base.UnregisterDependencies();
        }
    }

    abstract class SourceActionStatefulBindingDefinition : DataBindingDefinition
    {
        public abstract void InvokeAction(DataBinding binding, object[] args);
        public abstract object SubscribeTarget(DataBinding binding, IActionInvoker invoker);
        public abstract void UnsubscribeTarget(DataBinding binding, object handler);
    }

    class SourceActionStatefulBindingDefinition<TTarget> : SourceActionStatefulBindingDefinition
    {
        private readonly DataAction _action;
        private readonly Func<TTarget, IActionInvoker, ICustomEventHandler<TTarget>> _subscribeTarget;

        public SourceActionStatefulBindingDefinition(DataAction action,
            Func<TTarget, IActionInvoker, ICustomEventHandler<TTarget>> subscribeTarget
        )
        {
            // Same guard as the stateless definition: an action without an associated event throws
            // ArgumentException.
            if (action.AssociatedEvent == null)
                throw new ArgumentException(SR.ActionBindingCannotBeUsedWithActionsWithoutAssociatedEvent(action.Name));

            _action = action;
            _subscribeTarget = subscribeTarget;
        }

        public override DataBindingMode Mode
        {
            get { return DataBindingMode.SourceEvent; }
        }

        public override object SubscribeTarget(DataBinding binding, IActionInvoker invoker)
        {
            var relation = binding.Relation;
            var target = (TTarget)relation.Target;
            return _subscribeTarget(target, invoker);
        }

        public override void UnsubscribeTarget(DataBinding binding, object handler)
        {
            var relation = binding.Relation;
            var target = (TTarget)relation.Target;
            // A null or differently typed handler is silently ignored, so unsubscribing twice, or
            // after a subscribe delegate returned null, does nothing.
            var customEventHandler = handler as ICustomEventHandler<TTarget>;
            if (customEventHandler != null)
                customEventHandler.Unsubscribe(target);
        }

        public override void InvokeAction(DataBinding binding, object[] args)
        {
            _action.Invoke((DataObject)binding.Relation.Source, args);
        }

        internal override DataBinding CreateBinding(DataBindingRelation relation)
        {
            return new SourceActionStatefulBinding(relation, this);
        }

        internal override IEvaluationDependency[] UpdateTarget(DataBinding binding)
        {
            // Delegates to BindAction, which returns either the sentinel or a one-element observer
            // array.
            return ((SourceActionStatefulBinding)binding).BindAction(_action);
        }
    }
}
