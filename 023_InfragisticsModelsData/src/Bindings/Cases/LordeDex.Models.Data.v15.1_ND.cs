/*
 * Defines how values are copied or linked between a source object and a target object, and the
 * context, relation, group and converter types those definitions use. A DataBindingContext turns a
 * source/target pair into a relation, asks a definition to create a binding for it, and runs that
 * binding's UpdateTarget once. The three value-copying definitions each borrow a pooled
 * DataEvaluation and read the source side through a getter delegate, treating a
 * NullReferenceException as an invalid result. They then convert the value, optionally bind nested
 * values, write the other side, and return the recorded dependencies before resetting and
 * releasing the evaluation. Conditional "when" definitions decide at creation time whether child
 * bindings exist, and forward updates and unbinding to them. Binding groups act as converters that
 * build a fresh object and bind it with their own definitions.
 */
namespace Infragistics.Models.Data.Bindings.Cases
{
	using Evaluation;
	using System;
	using System.Linq;
	/// <summary>
	/// One-way binding: reads a value from the source, optionally converts it, optionally binds
	/// nested objects between the two values, and writes the result to the target.
	/// </summary>
	class SourceToTargetBindingDefinition<TSource, TTarget, TSourceValue, TTargetValue> : DataBindingDefinition
	{
		readonly Func<TSource, DataEvaluation, TSourceValue> _getSourceValue;
		readonly Action<TTarget, DataEvaluation, TTargetValue> _setTargetValue;
		/// <summary>
		/// Stays null when the constructor gets no converter; otherwise holds the typed converter
		/// the catalog returns for the given one, so UpdateTarget can call the typed Convert
		/// directly.
		/// </summary>
		readonly DataConverter<TSourceValue, TTargetValue> _converter;
		/// <summary>
		/// Definitions applied between the raw source value and the converted target value through
		/// eval.Bind; null means no nested bindings are made.
		/// </summary>
		readonly DataBindingDefinition[] _valueBindings;
		public SourceToTargetBindingDefinition(Func<TSource, DataEvaluation, TSourceValue> getSourceValue, Action<TTarget, DataEvaluation, TTargetValue> setTargetValue, IDataConverter converter, DataBindingDefinition[] valueBindings)
		{
			this._getSourceValue = getSourceValue;
			this._setTargetValue = setTargetValue;
			this._converter = converter == null ? null : DataConverterCatalog.GetConcreteConverter<TSourceValue, TTargetValue>(converter);
			this._valueBindings = valueBindings;
		}

		public override DataBindingMode Mode
		{
			get
			{
				return DataBindingMode.SourceToTarget;
			}
		}
		internal override DataBinding CreateBinding(DataBindingRelation relation)
		{
			return new DataBinding(relation, this);
		}

		internal override IEvaluationDependency[] UpdateTarget(DataBinding binding)
		{
			DataBindingRelation relation = binding.Relation;

			// The relation's source must be a TSource; any other type throws InvalidCastException
			// here, before an evaluation is taken from the pool.
			TSource source = (TSource)relation.Source;

			// The evaluation comes from a pool, so every path below must reach Reset and Release;
			// an exception other than NullReferenceException would skip both.
			DataEvaluation eval = DataPool.Get<DataEvaluation>();
			eval.Prepare(binding);

			TSourceValue sourceValue;

			// A getter that dereferences a null intermediate object throws here; instead of
			// propagating, the evaluation is marked invalid and the target is left untouched.
			try
			{
				sourceValue = this._getSourceValue.Invoke(source, eval);
			}
			catch (System.NullReferenceException)
			{
				eval.MarkInvalid();
				sourceValue = default(TSourceValue);
			}

			// When invalid, nothing is converted or written, but dependencies gathered during the
			// read are still returned.
			if (eval.IsValid)
			{
				TTarget target = (TTarget)relation.Target;

				TTargetValue targetValue;

				if (this._converter == null)
				{
					// Without a converter the value is cast through object, so the two value types
					// must match at run time: a boxed int cannot be unboxed as long, and that
					// throws InvalidCastException.
					targetValue = (TTargetValue)(object)sourceValue; 
				}
				else
				{
					targetValue = this._converter.Convert(sourceValue, eval);
				}

				if (this._valueBindings != null)
				{
					// Create data bindings for resulting objects
					eval.Bind(sourceValue, targetValue, this._valueBindings);
				}

				this._setTargetValue.Invoke(target, eval, targetValue);

				if (this._converter != null)
				{
					// The converter is told about the result only after the target has been
					// written.
					this._converter.NotifyConvertBindingApplied(sourceValue, targetValue, eval);
				}
			}

			// Dependencies are taken before Reset and Release, because the evaluation object may
			// be handed to another update once it is back in the pool.
			var dependencies = eval.GetDependencies();

			eval.Reset();
			DataPool.Release(eval);

			return dependencies;
		}
	}
	/// <summary>
	/// Same flow as the definition above, but with no converter and no nested bindings, so source
	/// and target share one value type.
	/// </summary>
	class SourceToTargetSimpleBindingDefinition<TSource, TTarget, TValue> : DataBindingDefinition
	{
		readonly Func<TSource, DataEvaluation, TValue> _getSourceValue;
		readonly Action<TTarget, DataEvaluation, TValue> _setTargetValue;
		public SourceToTargetSimpleBindingDefinition(Func<TSource, DataEvaluation, TValue> getSourceValue, Action<TTarget, DataEvaluation, TValue> setTargetValue)
		{
			this._getSourceValue = getSourceValue;
			this._setTargetValue = setTargetValue;
		}

		public override DataBindingMode Mode
		{
			get
			{
				return DataBindingMode.SourceToTarget;
			}
		}
		internal override DataBinding CreateBinding(DataBindingRelation relation)
		{
			return new DataBinding(relation, this);
		}

		internal override IEvaluationDependency[] UpdateTarget(DataBinding binding)
		{
			DataBindingRelation relation = binding.Relation;

			TSource source = (TSource)relation.Source;

			DataEvaluation eval = DataPool.Get<DataEvaluation>();
			eval.Prepare(binding);

			TValue value;

			try
			{
				value = this._getSourceValue.Invoke(source, eval);
			}
			catch (System.NullReferenceException)
			{
				eval.MarkInvalid();
				value = default(TValue);
			}

			if (eval.IsValid)
			{
				TTarget target = (TTarget)relation.Target;
				this._setTargetValue.Invoke(target, eval, value);
			}

			var dependencies = eval.GetDependencies();

			eval.Reset();
			DataPool.Release(eval);

			return dependencies;
		}
	}

	/// <summary>
	/// Binding for subscribe-style definitions; unregistering defers to the definition so that it
	/// can run its unsubscribe delegate.
	/// </summary>
	class TargetSubscribeBinding : DataBinding
	{
		internal TargetSubscribeBinding(DataBindingRelation relation, DataBindingDefinition definition)
			: base(relation, definition)
		{

		}

		internal override void UnregisterDependencies()
		{
			var td = (TargetSubscribeBindingDefinition)Definition;
			td.UnregisterDependencies(this);
		}
	}
	/// <summary>
	/// Non-generic base that lets TargetSubscribeBinding call UnregisterDependencies without
	/// knowing the source and target type arguments.
	/// </summary>
	abstract class TargetSubscribeBindingDefinition : DataBindingDefinition
	{
		public abstract void UnregisterDependencies(DataBinding binding);
	}
	/// <summary>
	/// Instead of copying a value, UpdateTarget runs the subscribe delegate and
	/// UnregisterDependencies runs the unsubscribe delegate, each given the context, source and
	/// target.
	/// </summary>
	class TargetSubscribeBindingDefinition<TSource, TTarget> : TargetSubscribeBindingDefinition
	{
		readonly Action<DataBindingContext, TSource, TTarget> _subscribe;
		readonly Action<DataBindingContext, TSource, TTarget> _unsubscribe;
		public TargetSubscribeBindingDefinition(Action<DataBindingContext, TSource, TTarget> subscribe, Action<DataBindingContext, TSource, TTarget> unsubscribe)
		{
			this._subscribe = subscribe;
			this._unsubscribe = unsubscribe;
		}

		public override DataBindingMode Mode
		{
			get
			{
				return DataBindingMode.TargetSubscribe;
			}
		}

		public override void UnregisterDependencies(DataBinding binding)
		{
			DataBindingRelation relation = binding.Relation;

			TSource source = (TSource)relation.Source;
			TTarget target = (TTarget)relation.Target;

			this._unsubscribe(binding.Context, source, target);
		}

		internal override DataBinding CreateBinding(DataBindingRelation relation)
		{
			TargetSubscribeBinding binding = new TargetSubscribeBinding(relation, this);
			return binding;
		}

		internal override IEvaluationDependency[] UpdateTarget(DataBinding binding)
		{
			DataBindingRelation relation = binding.Relation;

			TSource source = (TSource)relation.Source;
			TTarget target = (TTarget)relation.Target;

			this._subscribe(binding.Context, source, target);
			// No evaluation is used, so no dependencies are recorded; cleanup relies on
			// UnregisterDependencies calling the unsubscribe delegate.
			return null;
		}
	}
	/// <summary>
	/// Binding for two-way definitions; it owns an UpdateSource object built around itself, which
	/// is what GetUpdateSource returns to UpdateSource/UpdateTarget.
	/// </summary>
	class TwoWayBinding : DataBinding
	{
		readonly UpdateSource _updateSource;
		internal TwoWayBinding(DataBindingRelation relation, DataBindingDefinition definition)
			: base(relation, definition)
		{
			this._updateSource = new UpdateSource(this);
		}

		internal override IEvaluationSource GetUpdateSource()
		{
			return this._updateSource;
		}
		internal override void UnregisterDependencies()
		{
			if (this.Dependencies != null)
			{
				// Each recorded dependency is told to drop both this binding and its update
				// source.
				for (int i = 0; i < this.Dependencies.Length; i++)
				{
					this.Dependencies[i].UnregisterDependencies(this, this._updateSource);
				}
			}
		}
	}
	/// <summary>
	/// Two-way binding: UpdateTarget copies source to target with Convert, and UpdateSource copies
	/// target to source with ConvertBack; both run through UpdateValue.
	/// </summary>
	class TwoWayBindingDefinition<TSource, TTarget, TSourceValue, TTargetValue> : DataBindingDefinition
	{
		readonly Func<TSource, DataEvaluation, TSourceValue> _getSourceValue;
		readonly Func<TTarget, DataEvaluation, TTargetValue> _getTargetValue;
		readonly Action<TSource, DataEvaluation, TSourceValue> _setSourceValue;
		readonly Action<TTarget, DataEvaluation, TTargetValue> _setTargetValue;
		/// <summary>
		/// Unlike the one-way definition, the converter is kept untyped, and UpdateValue casts its
		/// object result to the destination value type.
		/// </summary>
		readonly IDataConverter _converter;
		readonly DataBindingDefinition[] _valueBindings;
		public TwoWayBindingDefinition(Func<TSource, DataEvaluation, TSourceValue> getSourceValue, Func<TTarget, DataEvaluation, TTargetValue> getTargetValue, Action<TSource, DataEvaluation, TSourceValue> setSourceValue, Action<TTarget, DataEvaluation, TTargetValue> setTargetValue, IDataConverter converter, DataBindingDefinition[] valueBindings)
		{
			this._getSourceValue = getSourceValue;
			this._getTargetValue = getTargetValue;
			this._setSourceValue = setSourceValue;
			this._setTargetValue = setTargetValue;
			this._converter = converter;
			this._valueBindings = valueBindings;
		}

		public override DataBindingMode Mode
		{
			get
			{
				return DataBindingMode.TwoWay;
			}
		}
		internal override DataBinding CreateBinding(DataBindingRelation relation)
		{
			return new TwoWayBinding(relation, this);
		}

		internal override IEvaluationDependency[] UpdateSource(DataBinding binding)
		{
			DataBindingRelation relation = binding.Relation;
			// Reverse direction: the target is the "from" side and the source the "to" side, and
			// the two update sources are swapped to match.
			return this.UpdateValue(binding, relation.Target, relation.Source, binding.GetUpdateSource(), binding.GetUpdateTarget(), this._getTargetValue, this._setSourceValue, this._converter, false);
		}
		internal override IEvaluationDependency[] UpdateTarget(DataBinding binding)
		{
			DataBindingRelation relation = binding.Relation;
			return this.UpdateValue(binding, relation.Source, relation.Target, binding.GetUpdateTarget(), binding.GetUpdateSource(), this._getSourceValue, this._setTargetValue, this._converter, true);
		}

		/// <summary>
		/// Shared copy routine for both directions; fromSourceToTarget selects Convert or
		/// ConvertBack, the argument order of the nested bind, and which converter notification is
		/// sent.
		/// </summary>
		IEvaluationDependency[] UpdateValue<TFrom, TTo, TFromValue, TToValue>(DataBinding binding, object from, object to, IEvaluationSource fromSource, IEvaluationSource toSource, Func<TFrom, DataEvaluation, TFromValue> getFromValue, Action<TTo, DataEvaluation, TToValue> setToValue, IDataConverter converter, bool fromSourceToTarget)
		{
			TFrom fromObject = (TFrom)from;

			DataEvaluation eval = DataPool.Get<DataEvaluation>();
			eval.Prepare(binding);
			// The evaluation is pointed at fromSource while the getter runs, switched to toSource
			// before conversion and writing, and cleared to null before it returns to the pool.
			eval.SetSource(fromSource);

			TFromValue fromValue;

			try
			{
				fromValue = getFromValue.Invoke(fromObject, eval);
			}
			catch (System.NullReferenceException)
			{
				eval.MarkInvalid();
				fromValue = default(TFromValue);
			}
			
			if (eval.IsValid)
			{
				TTo toObject = (TTo)to;

				eval.SetSource(toSource);

				TToValue toValue;

				if (converter == null)
				{
					toValue = (TToValue)(object)fromValue;
				}
				else
				{
					if (fromSourceToTarget)
					{
						// Both converter calls return object, so a result that is not a TToValue
						// throws InvalidCastException here.
						toValue = (TToValue)converter.Convert(fromValue, eval);
					}
					else
					{
						toValue = (TToValue)converter.ConvertBack(fromValue, eval);
					}
				}

				if (this._valueBindings != null)
				{
					// Create data bindings for resulting objects
					if (fromSourceToTarget)
					{
						eval.Bind(fromValue, toValue, this._valueBindings);
					}
					else
					{
						eval.Bind(toValue, fromValue, this._valueBindings);
					}
				}

				setToValue.Invoke(toObject, eval, toValue);

				// Tests the field rather than the converter parameter; both callers pass
				// this._converter, so the two always agree.
				if (this._converter != null)
				{
					if (fromSourceToTarget)
					{
						_converter.NotifyConvertBindingApplied(fromValue, toValue, eval);
					}
					else
					{
						_converter.NotifyConvertBackBindingApplied(fromValue, toValue, eval);
					}

				}
			}

			var dependencies = eval.GetDependencies();

			eval.SetSource(null);
			eval.Reset();
			DataPool.Release(eval);

			return dependencies;
		}
	}

	/// <summary>
	/// Holds the child bindings the conditional definition created; the array is null when the
	/// condition failed at construction.
	/// </summary>
	class WhenBinding : DataBinding
	{
		readonly DataBinding[] _bindings;
		public WhenBinding(DataBindingRelation relation, DataBindingDefinition definition)
			: base(relation, definition)
		{
			WhenBindingDefinition wd = (WhenBindingDefinition)definition;
			// The condition is checked once here, and the result is kept in a readonly field, so
			// it holds for the life of this binding.
			this._bindings = wd.CreateConditionalBindings(relation);
		}

		public DataBinding[] Bindings
		{
			get
			{
				return this._bindings;
			}
		}

		public override void Unbind()
		{
			// Unbinds itself first, then each child; a null array means there are no children to
			// release.
			base.Unbind();

			if (this._bindings != null)
			{
				for (int i = 0; i < this._bindings.Length; i++)
				{
					this._bindings[i].Unbind();
				}
			}
		}
	}
	/// <summary>
	/// Creates its child bindings only when the condition accepts the source's DataType; the source
	/// must be a DataObject, or the cast in CreateConditionalBindings throws.
	/// </summary>
	class WhenBindingDefinition : DataBindingDefinition
	{
		readonly Func<DataType, bool> _condition;
		readonly DataBindingDefinition[] _bindingDefinitions;
		public WhenBindingDefinition(Func<DataType, bool> condition, DataBindingDefinition[] bindingDefinitions)
		{
			this._condition = condition;
			this._bindingDefinitions = bindingDefinitions;
		}

		public override DataBindingMode Mode
		{
			get
			{
				return DataBindingMode.When;
			}
		}

		public DataBinding[] CreateConditionalBindings(DataBindingRelation relation)
		{
			DataType dt = ((DataObject)relation.Source).GetDataType();

			if (this._condition.Invoke(dt) == false)
			{
				return null;
			}

			// One child per definition, in the same order, all sharing this relation. For example,
			// three definitions with a passing condition give a three-element array.
			DataBinding[] result = new DataBinding[this._bindingDefinitions.Length];
			for (int i = 0; i < this._bindingDefinitions.Length; i++)
			{
				result[i] = this._bindingDefinitions[i].CreateBinding(relation);
			}

			return result;
		}

		internal override DataBinding CreateBinding(DataBindingRelation relation)
		{
			return new WhenBinding(relation, this);
		}

		/// <summary>
		/// Forwards the update to each child and records no dependencies of its own; a child that
		/// CreateBinding returned as null is skipped.
		/// </summary>
		internal override IEvaluationDependency[] UpdateTarget(DataBinding binding)
		{
			WhenBinding wb = (WhenBinding)binding;

			var bindings = wb.Bindings;
			if (bindings != null)
			{
				for (int i = 0; i < bindings.Length; i++)
				{
					var b = bindings[i];
					if (b != null)
						b.UpdateTarget();
				}
			}

			return null;
		}
	}
	/// <summary>
	/// Single-child form of WhenBinding; _binding is null when the condition failed at
	/// construction.
	/// </summary>
	class WhenSingleBinding : DataBinding
	{
		readonly DataBinding _binding;
		public WhenSingleBinding(DataBindingRelation relation, DataBindingDefinition definition)
			: base(relation, definition)
		{
			WhenSingleBindingDefinition wd = (WhenSingleBindingDefinition)definition;
			this._binding = wd.CreateConditionalBinding(relation);
		}

		public DataBinding Binding
		{
			get
			{
				return this._binding;
			}
		}

		public override void Unbind()
		{
			base.Unbind();

			if (this._binding != null)
			{
				this._binding.Unbind();
			}
		}
	}
	class WhenSingleBindingDefinition : DataBindingDefinition
	{
		/// <summary>
		/// Unlike WhenBindingDefinition, the condition receives the raw source object rather than
		/// its DataType, so the source need not be a DataObject.
		/// </summary>
		readonly Func<object, bool> _condition;
		readonly DataBindingDefinition _bindingDefinition;
		public WhenSingleBindingDefinition(Func<object, bool> condition, DataBindingDefinition bindingDefinition)
		{
			this._condition = condition;
			this._bindingDefinition = bindingDefinition;
		}

		public override DataBindingMode Mode
		{
			get
			{
				return DataBindingMode.When;
			}
		}

		public DataBinding CreateConditionalBinding(DataBindingRelation relation)
		{
			if (this._condition.Invoke(relation.Source) == false)
			{
				return null;
			}

			// The child is created directly from the wrapped definition; it is neither updated nor
			// tracked until the WhenSingleBinding forwards calls to it.
			return this._bindingDefinition.CreateBinding(relation);
		}

		internal override DataBinding CreateBinding(DataBindingRelation relation)
		{
			return new WhenSingleBinding(relation, this);
		}

		internal override IEvaluationDependency[] UpdateTarget(DataBinding binding)
		{
			WhenSingleBinding sb = (WhenSingleBinding)binding;
			if (sb.Binding != null)
				sb.Binding.UpdateTarget();

			return null;
		}
	}
}
namespace Infragistics.Models.Data.Bindings
{
	using Evaluation;
	using System;
	/// <summary>
	/// Entry point for binding: it creates relations and bindings, and exposes overridable hooks
	/// that evaluations and binding groups call into.
	/// </summary>
	public class DataBindingContext
	{
		readonly DataObject _settings;
		/// <summary>
		/// One-entry cache of the most recent relation, compared by reference on source and target.
		/// </summary>
		DataBindingRelation _lastRelation;
		public DataBindingContext(DataObject settings)
		{
			this._settings = settings;
		}

		public DataObject Settings
		{
			get
			{
				return this._settings;
			}
		}


		/// <summary>
		/// Reuses the cached relation only when both objects are the same instances. For example,
		/// Bind(a,b) then Bind(a,b) share one relation; Bind(a,c) replaces the cache, so a later
		/// Bind(a,b) gets a new relation.
		/// </summary>
		public DataBindingRelation GetRelation(object source, object target)
		{
			if (this._lastRelation != null && this._lastRelation.Source == source && this._lastRelation.Target == target)
			{
				return this._lastRelation;
			}

			this._lastRelation = new DataBindingRelation(this, source, target);

			return this._lastRelation;
		}

		public DataBinding Bind(object source, object target, DataBindingDefinition definition)
		{
			DataBindingRelation relation = this.GetRelation(source, target);
			return this.Bind(relation, definition);
		}
		public DataBinding Bind(DataBindingRelation relation, DataBindingDefinition definition)
		{
			// The definition decides the binding type; a non-null binding is updated once
			// immediately, so the target reflects the source as soon as Bind returns.
			DataBinding binding = definition.CreateBinding(relation);

			if (binding != null)
			{
				binding.UpdateTarget();
			}

			return binding;
		}


		/// <summary>
		/// These internal notifiers forward to protected virtual hooks that do nothing by default;
		/// subclasses override the hooks to react to group-created objects and action brackets.
		/// </summary>
		internal void NotifyBindingGroupCreatedObject(object source, object newObject, DataEvaluation evaluation)
		{
			this.OnBindingGroupCreatedObject(source, newObject, evaluation);
		}
		internal void NotifyBindingGroupAppliedObject(object source, object newObject, DataEvaluation evaluation)
		{
			this.OnBindingGroupAppliedObject(source, newObject, evaluation);
		}
		internal void NotifyBeginInvokeAction()
		{
			this.OnBeginInvokeAction();
		}
		internal void NotifyEndInvokeAction()
		{
			this.OnEndInvokeAction();
		}

		protected virtual void OnBindingGroupCreatedObject(object source, object newObject, DataEvaluation evaluation)
		{

		}
		protected virtual void OnBindingGroupAppliedObject(object source, object newObject, DataEvaluation evaluation)
		{

		}
		protected virtual void OnBeginInvokeAction()
		{

		}
		protected virtual void OnEndInvokeAction()
		{

		}
	}
	public class DataBindingElement
	{
		readonly string _elementName;
		readonly DataBindingDefinition _binding;

		public DataBindingElement(string elementName, DataBindingDefinition binding)
		{
			this._elementName = elementName;
			this._binding = binding;
		}

		public string ElementName
		{
			get
			{
				return this._elementName;
			}
		}
		public DataBindingDefinition Binding
		{
			get
			{
				return this._binding;
			}
		}
	}
	/// <summary>
	/// A set of binding definitions applied between an existing value and a newly created object;
	/// subclasses decide how each side's instance is created.
	/// </summary>
	public abstract class DataBindingGroup
	{
		readonly DataBindingDefinition[] _bindings;
		public abstract Type ToType { get; }

		protected abstract object CreateFromInstance();
		protected abstract object CreateToInstance();

		protected DataBindingGroup(DataBindingDefinition[] bindings)
		{
			this._bindings = bindings;
		}

		public DataBindingDefinition[] Bindings
		{
			get
			{
				return this._bindings;
			}
		}
	}
	/// <summary>
	/// Acts as a converter: Convert builds a TTo and binds the incoming value to it, and
	/// ConvertBack builds a TFrom and binds it to the incoming value, both using this group's
	/// definitions.
	/// </summary>
	public class DataBindingGroup<TFrom, TTo> : DataBindingGroup, IDataConverter
		where TFrom : new()
	{
		public DataBindingGroup(DataBindingDefinition[] definitions)
			: base(definitions)
		{

		}

		public override Type ToType
		{
			get
			{
				return typeof(TTo);
			}
		}

		public object Convert(object value, IConvertContext context)
		{
			// The new TTo becomes the target side. If it implements IDataBindingSource it first
			// gets the value as its DataSource, and a DataEvaluation context is notified before
			// the bindings are made.
			object localResult = this.CreateToInstance();

			IDataBindingSource dbs = localResult as IDataBindingSource;
			if (dbs != null)
			{
				dbs.DataSource = value;
			}

			DataEvaluation eval = context as DataEvaluation;
			if (eval != null)
			{
				eval.NotifyBindingGroupCreatedObject(value, localResult);
			}

			context.Bind(value, localResult, this.Bindings);
			return localResult;
		}
		public object ConvertBack(object value, IConvertContext context)
		{
			// Here the newly created TFrom is the source side and the incoming value the target,
			// so the Bind arguments are reversed compared with Convert, and no DataSource is
			// assigned.
			object localResult = CreateFromInstance();

			DataEvaluation eval = context as DataEvaluation;
			if (eval != null)
			{
				eval.NotifyBindingGroupCreatedObject(value, localResult);
			}

			context.Bind(localResult, value, this.Bindings);
			return localResult;
		}

		public void NotifyConvertBindingApplied(object value, object result, IConvertContext context)
		{
			// Both notifications make the same call and only act when the context is a
			// DataEvaluation; any other IConvertContext is ignored.
			DataEvaluation eval = context as DataEvaluation;
			if (eval != null)
			{
				eval.NotifyBindingGroupAppliedObject(value, result);
			}
		}
		public void NotifyConvertBackBindingApplied(object value, object result, IConvertContext context)
		{
			DataEvaluation eval = context as DataEvaluation;
			if (eval != null)
			{
				eval.NotifyBindingGroupAppliedObject(value, result);
			}
		}


		protected override object CreateFromInstance()
		{
			return new TFrom();
		}
		protected override object CreateToInstance()
		{
			// Activator.CreateInstance needs a public parameterless constructor on TTo and throws
			// at run time if there is none, since TTo carries no new() constraint.
			Type t = typeof(TTo);
			return Activator.CreateInstance(t);
		}
	}
	/// <summary>
	/// Group whose result type comes from a DataType at run time; only the "to" side can be
	/// created.
	/// </summary>
	public class DataBindingGroupDynamic : DataBindingGroup
	{
		readonly DataType _toType;
		public DataBindingGroupDynamic(DataType toType, DataBindingDefinition[] definitions)
			: base(definitions)
		{
			this._toType = toType;
		}

		public override Type ToType
		{
			get
			{
				return this._toType.InstanceType;
			}
		}

		protected override object CreateFromInstance()
		{
			// There is no "from" type to construct, so this group cannot build the source side.
			throw new NotSupportedException();
		}
		protected override object CreateToInstance()
		{
			return this._toType.CreateInstance();
		}

	}
	/// <summary>
	/// Fixed source/target pair plus its owning context; ToString yields "source -&gt; target" from
	/// each object's own ToString.
	/// </summary>
	public class DataBindingRelation
	{
		readonly DataBindingContext _context;
		readonly object _source;
		readonly object _target;
		public DataBindingRelation(DataBindingContext context, object source, object target)
		{
			this._context = context;
			this._source = source;
			this._target = target;
		}

		public DataBindingContext Context
		{
			get
			{
				return this._context;
			}
		}

		public object Source
		{
			get
			{
				return this._source;
			}
		}
		public object Target
		{
			get
			{
				return this._target;
			}
		}
		public override string ToString()
		{
			return this._source + " -> " + this._target;
		}
	}
	/// <summary>
	/// Typed converter base; the explicit interface members cast object arguments, so a wrong type
	/// throws InvalidCastException, and null for a value-type parameter throws
	/// NullReferenceException on unboxing.
	/// </summary>
	public abstract class DataConverter<TFrom, TTo> : IDataConverter
	{
		public abstract TTo Convert(TFrom value, IConvertContext context);
		public abstract TFrom ConvertBack(TTo value, IConvertContext context);

		object IDataConverter.Convert(object value, IConvertContext context)
		{
			return this.Convert((TFrom)value, context);
		}
		object IDataConverter.ConvertBack(object value, IConvertContext context)
		{
			return this.ConvertBack((TTo)value, context);
		}

		/// <summary>
		/// Empty hooks that bindings call after writing a converted value; subclasses override them
		/// to observe applied conversions.
		/// </summary>
		public virtual void NotifyConvertBindingApplied(object value, object result, IConvertContext context)
		{

		}
		public virtual void NotifyConvertBackBindingApplied(object value, object result, IConvertContext context)
		{

		}
	}
}
