/*
 * Animates a double from From to To over IntervalMilliseconds, timing it with a Stopwatch and
 * driving it from the WPF per-frame CompositionTarget.Rendering event. Start resets the state,
 * subscribes to Rendering and emits the starting value. Each frame calls Update, which throttles
 * work, turns elapsed time into a 0–1 fraction and hands it to Tick, which sets TransitionProgress
 * and raises PropertyChanged. When the fraction reaches 1 it is clamped and Stop unsubscribes.
 */
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Media;
using System;

namespace Infragistics
{
    /// <summary>
    /// Provides an implementation for <see cref="DoubleAnimator"/> that
    /// uses <see cref="System.Windows.Media.CompositionTarget"/> Rendering to produce animations.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class CompositionDoubleAnimator : DoubleAnimator
    {
        #region Private fields

        /// <summary>
        /// Stopwatch time of the last update that was not throttled, used to measure the gap to the
        /// next one.
        /// </summary>
        private TimeSpan _lastElapsed;
        /// <summary>
        /// Normalized animation position, clamped to at most 1 before easing is applied.
        /// </summary>
        private double _currentTime;
        
        #endregion Private fields

        #region Constructor

        public CompositionDoubleAnimator(double from, double to, int intervalMilliseconds)
        {
            this.From = from;
            this.To = to;
            this.IntervalMilliseconds = intervalMilliseconds;

            // Update is hooked to rendered frames from Start until Stop.
        }
        #endregion Constructor       

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region Methods

        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            Update();
        }        

        /// <summary>
        /// Throttle updates to event rendering to this many Milliseconds
        /// </summary>
        private int _throttleMilliseconds = 10;

        private Stopwatch _watch = new Stopwatch();

        public override bool NeedsFlush
        {
            get
            {
                // True only while TransitionProgress is exactly zero; Flush then forces an Update
                // outside the frame loop.
                return (this.TransitionProgress == 0);
            }
        }

        public override void Flush()
        {
            Update();
        }

        /// <summary>
        /// Update the animator
        /// </summary>
        internal void Update()
        {
            if (Active)
            {
                TimeSpan elapsed = _watch.Elapsed;

                // Frames arriving less than _throttleMilliseconds after the last accepted update
                // are ignored.
                if (elapsed.TotalMilliseconds - _lastElapsed.TotalMilliseconds < _throttleMilliseconds)
                {
                    return;
                }
                else
                {
                    _lastElapsed = elapsed;
                }

                // Example: 250 ms elapsed with IntervalMilliseconds 1000 gives 0.25.
                _currentTime = elapsed.TotalMilliseconds / this.IntervalMilliseconds;

                if (_currentTime >= 1)
                {
                    _currentTime = 1;
                    // Stop runs before Tick, so the final value at fraction 1 is still set and
                    // announced once.
                    Stop();
                }

                Tick();
            }
        }
        private void Tick()
        {
            if (this.EasingFunction == null)
            {
                // Linear case: From 0, To 200, fraction 0.25 gives 50.
                this.TransitionProgress = this.From + ((this.To - this.From) * _currentTime);
            }
            else
            {
                this.TransitionProgress = this.From + ((this.To - this.From) * this.EasingFunction.Ease(_currentTime));
            }

            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs("TransitionProgress"));
        }

        /// <summary>
        /// Start an animation 
        /// </summary>
        public override void Start()
        {
            if (Active)
            {
                Active = false;
                _watch.Reset();
            }

            // Zeroing this means frames in the first 10 ms after Start are throttled.
            _lastElapsed = TimeSpan.FromSeconds(0);

            Active = true;
            _watch.Start();
            // Removing before adding keeps a single subscription when Start is called repeatedly.
            CompositionTarget.Rendering -= new EventHandler(CompositionTarget_Rendering);
            CompositionTarget.Rendering += new EventHandler(CompositionTarget_Rendering);
 

            _currentTime = 0;
            // Publishes From immediately, before the first frame.
            Tick();
        }

        /// <summary>
        /// Stop an animation 
        /// </summary>
        public override void Stop()
        {
            if (Active)
            {
                Active = false;
                // Reset stops and zeroes the watch, so the next Start times from zero.
                _watch.Reset();
                CompositionTarget.Rendering -= new EventHandler(CompositionTarget_Rendering);
            }
        }
        #endregion Methods
    }
}
