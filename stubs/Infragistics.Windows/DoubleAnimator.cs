// Stands in for the control library's DoubleAnimator (core assembly): the base of 040's CompositionDoubleAnimator, which drives a double from From to To over an interval.
using System.Windows.Media.Animation;

namespace Infragistics
{
	/// <summary>
	/// Base for an object that moves <see cref="TransitionProgress"/> from <see cref="From"/> to <see cref="To"/> over <see cref="IntervalMilliseconds"/>.
	/// </summary>
	public abstract class DoubleAnimator
	{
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
		public double TransitionProgress { get; protected set; }

		/// <summary>True when a pending value should be pushed out with <see cref="Flush"/>.</summary>
		public abstract bool NeedsFlush { get; }

		public abstract void Flush();

		public abstract void Start();

		public abstract void Stop();
	}
}
