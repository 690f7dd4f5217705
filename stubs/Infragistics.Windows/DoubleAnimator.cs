// Stands in for the control library's DoubleAnimator (core assembly): the base of 040's CompositionDoubleAnimator, which drives a double from From to To over an interval.
using System.Windows.Media.Animation;

namespace Infragistics
{
	/// <summary>
	/// Base for an object that moves <see cref="TransitionProgress"/> from <see cref="From"/> to <see cref="To"/> over <see cref="IntervalMilliseconds"/>.
	/// </summary>
	public abstract class DoubleAnimator
	{
		private double _transitionProgress;

		/// <summary>Start value.</summary>
		public double From { get; set; }

		/// <summary>End value.</summary>
		public double To { get; set; }

		/// <summary>Length of the animation in milliseconds.</summary>
		public int IntervalMilliseconds { get; set; }

		/// <summary>Easing applied to the normalized time; null for linear.</summary>
		public IEasingFunction EasingFunction { get; set; }

		/// <summary>True while the animation runs.</summary>
		public bool Active { get; protected set; }

		/// <summary>The current animated value.</summary>
		public double TransitionProgress
		{
			get { return _transitionProgress; }
			protected set
			{
				_transitionProgress = value;
				this.OnTransitionProgressChanged();
			}
		}

		/// <summary>Raised whenever <see cref="TransitionProgress"/> is set.</summary>
		public event System.EventHandler TransitionProgressChanged;

		protected virtual void OnTransitionProgressChanged()
		{
			System.EventHandler handler = this.TransitionProgressChanged;
			if (handler != null)
				handler(this, System.EventArgs.Empty);
		}

		/// <summary>True when a pending value should be pushed out with <see cref="Flush"/>.</summary>
		public abstract bool NeedsFlush { get; }

		public abstract void Flush();

		public abstract void Start();

		public abstract void Stop();
	}
}
