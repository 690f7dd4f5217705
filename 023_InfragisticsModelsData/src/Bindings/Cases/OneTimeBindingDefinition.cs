/*
 * A one-time binding that reads a source value, converts it and writes it to the target whenever
 * its binding's UpdateTarget runs. It uses a pooled DataEvaluation to track validity and collect
 * dependencies. DataBindingDefinition.OneTime picks this class when a converter or value bindings
 * are involved, or when the value types differ.
 */
using System;
using Infragistics.Models.Data.Bindings.Evaluation;

namespace Infragistics.Models.Data.Bindings.Cases
{
	internal class OneTimeBindingDefinition<TSource, TTarget, TSourceValue, TTargetValue> :
		DataBindingDefinition
	{
		private readonly Func<TSource, DataEvaluation, TSourceValue> _getSourceValue;
		private readonly Action<TTarget, DataEvaluation, TTargetValue> _setTargetValue;
		private readonly DataConverter<TSourceValue, TTargetValue> _converter;
		private readonly DataBindingDefinition[] _valueBindings;

		public OneTimeBindingDefinition(
			Func<TSource, DataEvaluation, TSourceValue> getSourceValue, Action<TTarget, DataEvaluation, TTargetValue> setTargetValue,
			IDataConverter converter, DataBindingDefinition[] valueBindings)
		{
			_getSourceValue = getSourceValue;
			_setTargetValue = setTargetValue;
			// The untyped converter is resolved once into a typed one. Null means the value passes
			// through by a cast instead.
			_converter = converter == null ? null : DataConverterCatalog.GetConcreteConverter<TSourceValue, TTargetValue>(converter);
			_valueBindings = valueBindings;
		}

		public override DataBindingMode Mode
		{
			get
			{
				return DataBindingMode.OneTime;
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

			DataEvaluation evaluation = DataPool.Get<DataEvaluation>();

			evaluation.Prepare(binding);

			// Any exception from the getter, converter or setter is caught, so the evaluation is
			// still reset and returned to the pool.
			try
			{
				TSourceValue value = _getSourceValue(source, evaluation);

				if (evaluation.IsValid)
				{
					TTarget target = (TTarget)relation.Target;

					TTargetValue convertedValue;

					if (_converter == null)
						convertedValue = (TTargetValue)(object)value;
					else
						convertedValue = _converter.Convert(value, evaluation);

					// Value bindings receive both the raw and the converted value before the
					// target is set. The converter is notified only after the setter has run.
					if (_valueBindings != null)
						evaluation.Bind(value, convertedValue, _valueBindings);

					_setTargetValue(target, evaluation, convertedValue);

					if (_converter != null)
						_converter.NotifyConvertBindingApplied(value, convertedValue, evaluation);
				}
			}
			catch
			{

			}

			// Dependencies are read before Reset and Release, because the pooled evaluation can be
			// reused elsewhere afterwards.
			var dependencies = evaluation.GetDependencies();

			evaluation.Reset();
			DataPool.Release(evaluation);

			return dependencies;
		}
	}
}
