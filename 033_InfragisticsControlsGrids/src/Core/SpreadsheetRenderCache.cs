/*
 * Keeps rendering resources for a spreadsheet in two keyed stores, one short-term and one
 * long-term, and tracks nested measure passes. BeginMeasure and EndMeasure move a depth counter.
 * While that counter is above zero, GetOrCreateDisplayTextMetricsProvider hands every caller one
 * shared wrapper instead of a new provider. When the outermost pass ends, the short-term items are
 * disposed and the wrapped provider is disposed. Derived classes supply the workbook, text
 * creation, metrics and extra clearing through ClearOverride.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Infragistics.Documents.Excel;

namespace Infragistics.Controls.Grids.Core
{
    internal abstract class SpreadsheetRenderCache
    {
        /// <summary>
        /// Depth of nested measure passes. BeginMeasure and EndMeasure calls must pair, because
        /// OnEndMeasure only runs when the count returns to exactly zero.
        /// </summary>
        private int _measureCount;
        /// <summary>
        /// Values here that implement IDisposable are disposed whenever the short-term store is
        /// released.
        /// </summary>
        private readonly Dictionary<object, object> _shortCachedResources;
        private readonly Dictionary<object, object> _longCachedResources;
        /// <summary>
        /// The provider shared during a measure pass. It is created on first request and dropped in
        /// OnEndMeasure.
        /// </summary>
        private MeasureTextMetricsProvider _measureTextProvider;
        private DisposableCache _disposableCache;

        internal readonly bool ShouldRemeasureAfterZoomLevelChanged;

        protected SpreadsheetRenderCache(bool shouldRemeasureAfterZoomLevelChanged)
        {
            this.ShouldRemeasureAfterZoomLevelChanged = shouldRemeasureAfterZoomLevelChanged;

            _shortCachedResources = new Dictionary<object, object>();
            _longCachedResources = new Dictionary<object, object>();
        }

        protected abstract Workbook Workbook { get; }

        public abstract double CalculateHeaderTextWidth(SpreadsheetScrollRegion scrollRegion, string text);
        protected abstract void ClearOverride();
        public abstract bool IsTransparentResource(SpreadsheetResourceId id);
        public abstract TextMetricsProviderBase CreateDisplayTextMetricsProvider();
        public abstract double GetUnderlineHeight(WorksheetCellFormatData format, double dpiY);
        public abstract SpreadsheetText CreateSpreadsheetText(FormattedString fs, WorksheetCellFormatData format, double availableWidth, IGTextAlignment textAlignment, 
            bool wrapText, bool isVisitedHyperlink, double zoomFactor, ref Color foreground);
        public abstract SpreadsheetText CreateSpreadsheetText(string text,WorksheetCellFormatData format, double availableWidth, IGTextAlignment textAlignment,
            bool wrapText, bool isVisitedHyperlink, double zoomFactor, ref Color foreground);

        protected bool IsInMeasure
        {
            get { return _measureCount > 0; }
        }

        internal void BeginMeasure()
        {
            ++_measureCount;
        }

        public T CacheResource<T>(bool isShortTerm, T value, object key = null)
            where T : class
        {
            // With no key, the key is the static type T, so each store holds one entry per type.
            // For example, a value cached as T = SolidColorBrush is not found by
            // GetCachedResource<Brush>, because the keys differ.
            return this.CacheResource(isShortTerm ? _shortCachedResources : _longCachedResources, value, key ?? typeof(T));
        }

        private T CacheResource<T>(Dictionary<object, object> dictionary, T value, object key)
            where T : class
        {
            // The indexer overwrites an existing entry, and the replaced value is not disposed.
            dictionary[key] = value;
            return value;
        }

        public void Clear()
        {
            // The long-term store is emptied without disposing anything. Short-term items are
            // disposed, and then the derived class clears its own state.
            _longCachedResources.Clear();
            this.ReleaseShortTermResources();
            this.ClearOverride();
        }

        internal void EndMeasure()
        {
            --_measureCount;
            // Only the outermost pass triggers cleanup. Begin, Begin, End leaves the count at 1
            // with nothing done; the next End reaches 0 and OnEndMeasure runs.
            if (_measureCount == 0)
                this.OnEndMeasure();
        }

        internal TextMetricsProviderBase GetOrCreateDisplayTextMetricsProvider()
        {
            // During a pass, all callers share one wrapper, so the display provider is built once
            // per pass. Outside a pass, each call returns a new provider.
            if (this.IsInMeasure)
            {
                if (_measureTextProvider == null)
                    _measureTextProvider = new MeasureTextMetricsProvider(this.CreateDisplayTextMetricsProvider(), this.Workbook);

                return _measureTextProvider;
            }

            return this.CreateDisplayTextMetricsProvider();
        }

        internal IDisposable GetShortTermDisposableCache()
        {
            // Disposing the returned object only releases the short-term resources. The object
            // stays cached and is handed out again on later calls.
            return _disposableCache ?? (_disposableCache = new DisposableCache(this));
        }

        public T GetCachedResource<T>(bool isShortTerm, object key = null)
            where T : class
        {
            return this.GetCachedResource<T>(isShortTerm ? _shortCachedResources : _longCachedResources, key ?? typeof(T));
        }

        private T GetCachedResource<T>(Dictionary<object, object> dictionary, object key)
            where T : class
        {
            object resource;
            dictionary.TryGetValue(key, out resource);
            // A missing key yields null. A stored value of an unrelated type makes this cast throw
            // InvalidCastException.
            return (T)resource;
        }

        public virtual void OnEndMeasure()
        {
            this.ReleaseShortTermResources();

            if (_measureTextProvider != null)
            {
                // The field is cleared before disposing, so later calls build a fresh provider
                // instead of reusing the disposed one.
                var mtp = _measureTextProvider;
                _measureTextProvider = null;
                mtp.InnerProvider.Dispose();
            }
        }

        internal void ReleaseShortTermResources()
        {
            // The values are copied and the store is emptied before any Dispose runs. This way,
            // disposal code that touches the cache sees an empty store rather than one being
            // enumerated.
            var cacheItems = _shortCachedResources.Values.ToArray();
            _shortCachedResources.Clear();

            foreach (var item in cacheItems)
            {
                var disposable = item as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }
        }

        private class DisposableCache
            : IDisposable
        {
            private readonly SpreadsheetRenderCache _cache;

            internal DisposableCache(SpreadsheetRenderCache cache)
            {
                _cache = cache;
            }

            public void Dispose()
            {
                _cache.ReleaseShortTermResources();
            }
        }

        /// <summary>
        /// Forwards every member to the inner provider. Its own Dispose does not reach the inner
        /// provider; OnEndMeasure disposes that one directly.
        /// </summary>
        private class MeasureTextMetricsProvider
            : TextMetricsProviderBase
        {
            internal readonly TextMetricsProviderBase InnerProvider;

            internal MeasureTextMetricsProvider(TextMetricsProviderBase innerProvider, Workbook workbook)
                : base(workbook)
            {
                this.InnerProvider = innerProvider;
            }

            public override double GetDefaultRowHeight(WorksheetCellFormatData format)
            {
                return this.InnerProvider.GetDefaultRowHeight(format);
            }

            public override Size MeasureText(WorksheetCellFormatData format, string text, Size? proposedSize = null, bool scaleForDpi = true, bool forceSingleLine = false)
            {
                return this.InnerProvider.MeasureText(format, text, proposedSize, scaleForDpi, forceSingleLine);
            }

            public override double GetUnderlineHeight(WorksheetCellFormatData format)
            {
                return this.InnerProvider.GetUnderlineHeight(format);
            }

            public override bool IsDisplayProvider
            {
                get { return this.InnerProvider.IsDisplayProvider; }
            }

            public override string ToString()
            {
                return this.InnerProvider.ToString();
            }

            public override void Dispose()
            {
                base.Dispose();
            }
        }
    }
}
