/*
 * Wraps a DataBinding as an evaluation source; Update forwards to the binding's UpdateSource.
 */
namespace Infragistics.Models.Data.Bindings.Evaluation
{
	public class UpdateSource : IEvaluationSource
	{
		private readonly DataBinding _binding;

		public UpdateSource(DataBinding binding)
		{
			_binding = binding;
		}

		public void Update()
		{
			_binding.UpdateSource();
		}
	}
}
