/*
 * Base type for binding definitions, plus the static factory methods that build them. Each
 * definition reports its Mode and creates a DataBinding for a source/target relation. It overrides
 * UpdateSource or UpdateTarget for the directions it supports. The OneTime and SourceToTarget
 * factories fill in a catalog converter when none is given. They choose a lighter simple variant
 * when no conversion or value bindings are needed. Overloads that take default instances or an
 * unused target getter exist only so the compiler can infer generic arguments from call sites.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Models.Data.Bindings.Cases;
using Infragistics.Models.Data.Bindings.Evaluation;

namespace Infragistics.Models.Data.Bindings
{
	public abstract class DataBindingDefinition
	{
		/// <summary>
		/// Each concrete definition returns a fixed mode. For example, both one-time classes return
		/// OneTime.
		/// </summary>
		public abstract DataBindingMode Mode
		{
			get;
		}

		/// <summary>
		/// Builds the runtime binding for a relation. An implementation may return null: the simple
		/// one-time definition copies the value here and returns nothing.
		/// </summary>
		internal abstract DataBinding CreateBinding(DataBindingRelation relation);

		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "OneTime", Justification = "It is defined in the same way that BindingMode enum in Silverlight.")]
		public static DataBindingDefinition OneTime<TSource, TTarget, TSourceValue, TTargetValue>(
			Func<TSource, DataEvaluation, TSourceValue> getSourceValue, Action<TTarget, DataEvaluation, TTargetValue> setTargetValue,
			IDataConverter converter, DataBindingDefinition[] valueBindings)
		{
			// An explicit converter wins. Otherwise the catalog's converter for the two value
			// types is used, and that can also be null.
			if (converter == null)
				converter = DataConverterCatalog.GetConverter<TSourceValue, TTargetValue>();

			// The simple variant is used only when no converter was found, no value bindings exist
			// and both value types are identical. Example: int to int with no catalog converter
			// gives OneTimeSimpleBindingDefinition. Int to string, or int to int with value
			// bindings, gives the full definition. The setter cast through object succeeds
			// because, with equal type arguments, both delegate types are the same closed type.
			if (converter == null && valueBindings == null && typeof(TSourceValue) == typeof(TTargetValue))
				return new OneTimeSimpleBindingDefinition<TSource, TTarget, TSourceValue>(getSourceValue, (Action<TTarget, DataEvaluation, TSourceValue>)(object)setTargetValue);
			return new OneTimeBindingDefinition<TSource, TTarget, TSourceValue, TTargetValue>(getSourceValue, setTargetValue, converter, valueBindings);
		}

		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "OneTime", Justification = "It is defined in the same way that BindingMode enum in Silverlight.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "getTargetValue", Justification = "It is defined to be able to infer the value types with its ussage without specifing all the generic types.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "sourceDefault", Justification = "It is defined to be able to infer the value types with its ussage without specifing all the generic types.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "targetDefault", Justification = "It is defined to be able to infer the value types with its ussage without specifing all the generic types.")]
		public static DataBindingDefinition OneTime<TSource, TTarget, TSourceValue, TTargetValue>(TSource sourceDefault, TTarget targetDefault,
			Func<TSource, DataEvaluation, TSourceValue> getSourceValue, Func<TTarget, TTargetValue> getTargetValue, Action<TTarget, DataEvaluation, TTargetValue> setTargetValue,
			IDataConverter converter, DataBindingDefinition[] valueBindings)
		{
			// sourceDefault, targetDefault and getTargetValue are ignored. They only let the
			// compiler infer the four generic arguments.
			return OneTime<TSource, TTarget, TSourceValue, TTargetValue>(getSourceValue, setTargetValue, converter, valueBindings);
		}

		public static DataBindingDefinition SourceToTarget<TSource, TTarget, TSourceValue, TTargetValue>(
			Func<TSource, DataEvaluation, TSourceValue> getSourceValue, Action<TTarget, DataEvaluation, TTargetValue> setTargetValue,
			IDataConverter converter, DataBindingDefinition[] valueBindings)
		{
			// Uses the same converter fallback and simple-variant choice as OneTime, but produces
			// source-to-target definitions.
			if (converter == null)
				converter = DataConverterCatalog.GetConverter<TSourceValue, TTargetValue>();

			if (converter == null && valueBindings == null && typeof(TSourceValue) == typeof(TTargetValue))
				return new SourceToTargetSimpleBindingDefinition<TSource, TTarget, TSourceValue>(getSourceValue, (Action<TTarget, DataEvaluation, TSourceValue>)(object)setTargetValue);
			return new SourceToTargetBindingDefinition<TSource, TTarget, TSourceValue, TTargetValue>(getSourceValue, setTargetValue, converter, valueBindings);
		}

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "getTargetValue", Justification = "It is defined to be able to infer the value types with its ussage without specifing all the generic types.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "targetDefault", Justification = "It is defined to be able to infer the value types with its ussage without specifing all the generic types.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "sourceDefault", Justification = "It is defined to be able to infer the value types with its ussage without specifing all the generic types.")]
		public static DataBindingDefinition SourceToTarget<TSource, TTarget, TSourceValue, TTargetValue>(TSource sourceDefault, TTarget targetDefault,
			Func<TSource, DataEvaluation, TSourceValue> getSourceValue, Func<TTarget, TTargetValue> getTargetValue, Action<TTarget, DataEvaluation, TTargetValue> setTargetValue,
			IDataConverter converter, DataBindingDefinition[] valueBindings = null)
		{
			// Forwards to the overload above and drops the inference-only arguments.
			return SourceToTarget<TSource, TTarget, TSourceValue, TTargetValue>(getSourceValue, setTargetValue, converter, valueBindings);
		}

		/// <summary>
		/// The only SourceItems overload without a sort comparison. It creates
		/// SourceItemsBindingDefinition, while every other overload creates the sorted variant.
		/// </summary>
		public static DataBindingDefinition SourceItems<TSource, TTarget>(Func<TSource, DataEvaluation, IEnumerable> getSourceCollection, Func<TTarget, DataEvaluation, IList> getTargetCollection, IDataConverter converter, DataBindingDefinition[] itemBindings = null)
		{
			return new SourceItemsBindingDefinition<TSource, TTarget>(getSourceCollection, getTargetCollection, converter, itemBindings);
		}

		public static DataBindingDefinition SourceItems<TSource, TTarget, TSourceItem>(
			Func<TSource, DataEvaluation, IEnumerable> getSourceCollection, Func<TTarget, DataEvaluation, IList> getTargetCollection,
			Func<TSourceItem, TSourceItem, int> sortComparison, IDataConverter converter, DataBindingDefinition[] itemBindings)
		{
			// Resolves to the overload that takes a fixed comparison and a filter, passing a null
			// match filter.
			return SourceItems<TSource, TTarget, TSourceItem>(getSourceCollection, getTargetCollection, sortComparison, null, converter, itemBindings);
		}

		/// <summary>
		/// This overload and the next differ only in whether the source getter returns
		/// IEnumerable&lt;TSourceItem&gt; or plain IEnumerable. Both take functions that build the
		/// comparison and the filter from a DataEvaluation rather than fixed delegates.
		/// </summary>
		public static DataBindingDefinition SourceItems<TSource, TTarget, TSourceItem>(
			Func<TSource, DataEvaluation, IEnumerable<TSourceItem>> getSourceCollection, Func<TTarget, DataEvaluation, IList> getTargetCollection,
			Func<DataEvaluation, Func<TSourceItem, TSourceItem, int>> getSortComparison, Func<DataEvaluation, Func<TSourceItem, DataEvaluation, bool>> getMatchFilter,
			IDataConverter converter, DataBindingDefinition[] itemBindings)
		{
			return new SourceItemsSortedBindingDefinition<TSource, TTarget, TSourceItem>(getSourceCollection, getTargetCollection, getSortComparison, getMatchFilter, converter, itemBindings);
		}

		public static DataBindingDefinition SourceItems<TSource, TTarget, TSourceItem>(
			Func<TSource, DataEvaluation, IEnumerable> getSourceCollection, Func<TTarget, DataEvaluation, IList> getTargetCollection,
			Func<DataEvaluation, Func<TSourceItem, TSourceItem, int>> getSortComparison, Func<DataEvaluation, Func<TSourceItem, DataEvaluation, bool>> getMatchFilter,
			IDataConverter converter, DataBindingDefinition[] itemBindings)
		{
			return new SourceItemsSortedBindingDefinition<TSource, TTarget, TSourceItem>(getSourceCollection, getTargetCollection, getSortComparison, getMatchFilter, converter, itemBindings);
		}

		public static DataBindingDefinition SourceItems<TSource, TTarget, TSourceItem>(
			Func<TSource, DataEvaluation, IEnumerable> getSourceCollection, Func<TTarget, DataEvaluation, IList> getTargetCollection,
			Func<TSourceItem, TSourceItem, int> sortComparison, Func<TSourceItem, DataEvaluation, bool> matchFilter,
			IDataConverter converter, DataBindingDefinition[] itemBindings)
		{
			// Takes fixed comparison and filter delegates and passes them on as given.
			return new SourceItemsSortedBindingDefinition<TSource, TTarget, TSourceItem>(getSourceCollection, getTargetCollection, sortComparison, matchFilter, converter, itemBindings);
		}

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "sourceDefault", Justification = "It is defined to be able to infer the item type with its ussage without specifing all the generic types.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "targetDefault", Justification = "It is defined to be able to infer the item type with its ussage without specifing all the generic types.")]
		public static DataBindingDefinition SourceItems<TSource, TTarget, TSourceItem>(TSource sourceDefault, TTarget targetDefault, Func<TSource, DataEvaluation, IEnumerable<TSourceItem>> getSourceCollection, Func<TTarget, DataEvaluation, IList> getTargetCollection,
			Func<TSourceItem, TSourceItem, int> sortComparison, IDataConverter converter, DataBindingDefinition[] itemBindings)
		{
			// The default instances only drive type inference, and the match filter is null.
			return new SourceItemsSortedBindingDefinition<TSource, TTarget, TSourceItem>(getSourceCollection, getTargetCollection, sortComparison, null, converter, itemBindings);
		}

		public static DataBindingDefinition TwoWay<TSource, TTarget, TSourceValue, TTargetValue>(
			Func<TSource, DataEvaluation, TSourceValue> getSourceValue, Func<TTarget, DataEvaluation, TTargetValue> getTargetValue,
			Action<TSource, DataEvaluation, TSourceValue> setSourceValue, Action<TTarget, DataEvaluation, TTargetValue> setTargetValue,
			IDataConverter converter, DataBindingDefinition[] valueBindings)
		{
			// Two-way bindings always use the full definition, even for equal value types without
			// a converter. Only the converter fallback matches OneTime.
			if (converter == null)
				converter = DataConverterCatalog.GetConverter<TSourceValue, TTargetValue>();

			return new TwoWayBindingDefinition<TSource, TTarget, TSourceValue, TTargetValue>(
				getSourceValue, getTargetValue, setSourceValue, setTargetValue, converter, valueBindings);
		}

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "sourceDefault", Justification = "It is defined to be able to infer the value types with its ussage without specifing all the generic types.")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "targetDefault", Justification = "It is defined to be able to infer the value types with its ussage without specifing all the generic types.")]
		public static DataBindingDefinition TwoWay<TSource, TTarget, TSourceValue, TTargetValue>(TSource sourceDefault, TTarget targetDefault,
			Func<TSource, DataEvaluation, TSourceValue> getSourceValue, Func<TTarget, DataEvaluation, TTargetValue> getTargetValue,
			Action<TSource, DataEvaluation, TSourceValue> setSourceValue, Action<TTarget, DataEvaluation, TTargetValue> setTargetValue,
			IDataConverter converter, DataBindingDefinition[] valueBindings)
		{
			// Forwards to the overload above. The default instances are unused.
			return TwoWay<TSource, TTarget, TSourceValue, TTargetValue>(getSourceValue, getTargetValue, setSourceValue, setTargetValue, converter, valueBindings);
		}

		/// <summary>
		/// Wraps subscribe and unsubscribe callbacks, each of which receives the binding context
		/// together with the source and the target.
		/// </summary>
		public static DataBindingDefinition TargetSubscribe<TSource, TTarget>(Action<DataBindingContext, TSource, TTarget> subscribe, Action<DataBindingContext, TSource, TTarget> unsubscribe)
		{
			return new TargetSubscribeBindingDefinition<TSource, TTarget>(subscribe, unsubscribe);
		}

		public static DataBindingDefinition SourceAction<TTarget>(
			DataAction action, Action<TTarget, IActionInvoker> subscribeTarget, Action<TTarget, IActionInvoker> unsubscribeTarget)
		{
			// Without an event-args type, EventArgs is used and no argument extractor is supplied.
			return new SourceActionBindingDefinition<TTarget, EventArgs>(action, subscribeTarget, unsubscribeTarget, null);
		}

		public static DataBindingDefinition SourceAction<TTarget, TEventArgs>(
			DataAction action, Action<TTarget, IActionInvoker> subscribeTarget, Action<TTarget, IActionInvoker> unsubscribeTarget,
			Func<TEventArgs, object[]> getArgumentsFromEventArgs)
		{
			// The same binding, but with a caller-supplied function that turns TEventArgs into an
			// object array.
			return new SourceActionBindingDefinition<TTarget, TEventArgs>(action, subscribeTarget, unsubscribeTarget, getArgumentsFromEventArgs);
		}

		public static DataBindingDefinition SourceAction<TTarget>(
			DataAction action, Func<TTarget, IActionInvoker, ICustomEventHandler<TTarget>> subscribeTarget)
		{
			// Stateful variant: the subscribe callback returns an ICustomEventHandler for the
			// target, and no separate unsubscribe callback is taken.
			return new SourceActionStatefulBindingDefinition<TTarget>(action, subscribeTarget);
		}

		public static DataBindingDefinition When<TSourceType>(DataBindingDefinition[] bindingDefinitions)
		{
			// The array overloads test a DataType. The condition passes when InstanceType is
			// TSourceType itself, or derives from or implements it.
			return new WhenBindingDefinition(t => typeof(TSourceType).IsAssignableFrom(t.InstanceType), bindingDefinitions);
		}

		public static DataBindingDefinition When(Func<DataType, bool> condition, DataBindingDefinition[] bindingDefinitions)
		{
			return new WhenBindingDefinition(condition, bindingDefinitions);
		}

		public static DataBindingDefinition When<TSourceType>(DataBindingDefinition bindingDefinition)
		{
			// The single-definition overloads test the object itself. This generic one checks the
			// object's runtime type with the same assignability rule.
			return new WhenSingleBindingDefinition(o => typeof(TSourceType).IsAssignableFrom(o.GetType()), bindingDefinition);
		}

		public static DataBindingDefinition When(Func<object, bool> condition, DataBindingDefinition bindingDefinition)
		{
			return new WhenSingleBindingDefinition(condition, bindingDefinition);
		}

		/// <summary>
		/// The default for definitions without a target-to-source direction. Derived classes
		/// override it where that direction is supported.
		/// </summary>
		internal virtual IEvaluationDependency[] UpdateSource(DataBinding binding)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Overridden by definitions that push values to the target. OneTimeBindingDefinition
		/// overrides it, while OneTimeSimpleBindingDefinition overrides it only to throw.
		/// </summary>
		internal virtual IEvaluationDependency[] UpdateTarget(DataBinding binding)
		{
			throw new NotSupportedException();
		}
	}
}
