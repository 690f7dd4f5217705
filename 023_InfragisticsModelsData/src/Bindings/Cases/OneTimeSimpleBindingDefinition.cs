/*
 * A one-time binding for identical value types with no converter and no value bindings. The value
 * is copied from source to target once, inside CreateBinding, and no DataBinding is kept.
 */
using System;
using Infragistics.Models.Data.Bindings.Evaluation;

namespace Infragistics.Models.Data.Bindings.Cases
{
  internal class OneTimeSimpleBindingDefinition<TSource, TTarget, TValue> :
		DataBindingDefinition
	{
		private readonly Func<TSource, DataEvaluation, TValue> _getSourceValue;
		private readonly Action<TTarget, DataEvaluation, TValue> _setTargetValue;

		public OneTimeSimpleBindingDefinition(
			Func<TSource, DataEvaluation, TValue> getSourceValue, Action<TTarget, DataEvaluation, TValue> setTargetValue)
		{
			_getSourceValue = getSourceValue;
			_setTargetValue = setTargetValue;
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
			DataEvaluation evaluation = DataPool.Get<DataEvaluation>();

			// No DataBinding exists at this point, so the evaluation is prepared without one.
			evaluation.Prepare(null);

			TSource source = (TSource)relation.Source;

			try
			{
				TValue value = _getSourceValue(source, evaluation);

				if (evaluation.IsValid)
				{
					TTarget target = (TTarget)relation.Target;

					_setTargetValue(target, evaluation, value);
				}
			}
			catch (NullReferenceException)
			{
				// A NullReferenceException from the getter or setter marks the evaluation invalid
				// instead of propagating. Other exceptions are not caught here.
				evaluation.MarkInvalid();
			}

			evaluation.Reset();
			DataPool.Release(evaluation);

			return null;
		}


		/// <summary>
		/// CreateBinding returns null, so there is no binding to update and this path is
		/// unsupported.
		/// </summary>
		internal override Infragistics.Models.Data.Bindings.Evaluation.IEvaluationDependency[] UpdateTarget(DataBinding binding)
		{
			throw new NotSupportedException();
		}
	}
}
