/*
 * Announces finished pages through PageCreatedHandler and stores them in ReportStorage under the
 * PAGES module, keyed by page number, so they can be fetched singly or as a range. SavePage
 * records the page as the last one and sets TotalPages to its number. Finish then announces that
 * page with the last flag. The count is kept in storage under server processing and in a field
 * otherwise. The page serializer is created on first use, bound to the report document.
 */
using System.ComponentModel.Composition;

using System;
using System.Collections.Generic;
using System.Linq;



namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Manager which deals with the pages creation on the FrontLine
    /// </summary>
    [EngineService(typeof(IPagesManager))]
    internal class PagesManager : ServiceModelFacade<IPagesManager>, IPagesManager
    {
        private const string ModuleName = "PAGES";

        private const string PagesCountEntry = "COUNT";
        private const string PagesEntry = "PAGE";

        private ISerializer<Instance.Page> pageSerializer;

        [ImportingConstructor]
        public PagesManager(IServiceModelManager serviceModel)
            : base(serviceModel)
        {

        }

        private EventHandler<PageAvailableEventArgs> pageCreated;

        /// <summary>
        /// Fires when a new page is created and is avaialable.
        /// </summary>
        public event EventHandler<PageAvailableEventArgs> PageCreatedHandler
        {
            // Subscribers are added with a compare-and-swap loop that retries until the field
            // still holds the delegate it started from.
            add
            {
                EventHandler<PageAvailableEventArgs> original;
                do
                {
                    original = pageCreated;
                    EventHandler<PageAvailableEventArgs> newValue = (EventHandler<PageAvailableEventArgs>)Delegate.Combine(original, value);
                    if (System.Threading.Interlocked.CompareExchange(ref pageCreated, newValue, original) == original)
                    {
                        break;
                    }
                } while (true);
            }
            // Removal follows the same retry pattern as add.
            remove
            {
                EventHandler<PageAvailableEventArgs> original;
                do
                {
                    original = pageCreated;
                    EventHandler<PageAvailableEventArgs> newValue = (EventHandler<PageAvailableEventArgs>)Delegate.Remove(original, value);
                    if (System.Threading.Interlocked.CompareExchange(ref pageCreated, newValue, original) == original)
                    {
                        break;
                    }
                } while (true);
            }
        }

        public void Dispose()
        {
        }

        public void AddNewPage(Instance.Page page, bool lastPage)
        {
            DataContract.NotNull(page, "page");

            if (pageCreated != null)
            {
                // Unlike fragment events, the sender is null, and the page travels only in the
                // event arguments.
                pageCreated(null, new PageAvailableEventArgs(page, page.PageNumber, lastPage, null));
            }
        }

        public void SavePage(Instance.Page page)
        {

            // A canceled run saves nothing and leaves LastPage and TotalPages unchanged.
            if (CancelationStatus.IsCanceled)
            {
                return;
            }

            this.LastPage = page;

            DataContract.NotNull(page, "page");
            // The count is set from the page number, not incremented, so saving page 5 makes
            // TotalPages 5 however many pages were saved before.
            TotalPages = page.PageNumber;
            ReportStorage.Save(ModuleName, PagesEntry, page.PageNumber, page, this.PageSerializer);
        }

        public void Finish()
        {
            // LastPage holds the most recently saved page, or null if SavePage never ran, in which
            // case AddNewPage's null check applies.
            AddNewPage(LastPage, true);
        }

        public Instance.Page GetPage(int pageNumber)
        {
            return ReportStorage.Restore<Instance.Page>(ModuleName, PagesEntry, pageNumber, this.PageSerializer);
        }

        /// <summary>
        /// Gets the page range.
        /// </summary>
        /// <param name="from">The starting page.</param>
        /// <param name="to">The ending page.</param>
        public IEnumerable<Instance.Page> GetPageRange(int from, int to)
        {
            // Both bounds are clamped to 1 and TotalPages. With 10 pages, from 0 to 20 yields
            // pages 1 through 10, and with 0 pages the end is still 1. If from exceeds the clamped
            // end by more than one, the count is negative and Enumerable.Range throws
            // ArgumentOutOfRangeException.
            int firstPage = Math.Max(1, from);
            int lastPage = Math.Max(1, Math.Min(this.TotalPages, to));
            return Enumerable.Range(firstPage, lastPage - firstPage + 1).Select(this.GetPage);
        }


        private int pageCount;

        /// <summary>
        /// Gets or sets the number of pages.
        /// </summary>
        /// <value>The number of pages.</value>
        public int TotalPages
        {
            get
            {
                // Under server processing every get reads the stored count, so the field is the
                // source only when server processing is off.
                if (!Configuration.IsServerProcessing)
                {
                    return pageCount;
                }

                return ReportStorage.Restore<int>(ModuleName, PagesCountEntry);
            }

            set
            {
                pageCount = value;
                if (Configuration.IsServerProcessing)
                {
                    ReportStorage.Save(ModuleName, PagesCountEntry, value);
                }
            }
        }

        public void ClearAll()
        {
            // Only the count is reset, and page entries already in storage are not removed here.
            this.TotalPages = 0;
        }

        private ISerializer<Instance.Page> PageSerializer
        {
            get
            {
                // The serializer is built on first save or restore, bound to the report document
                // current at that moment.
                return this.pageSerializer ?? (this.pageSerializer = new PageSerializer(DragonSerializer, ReportModel.ReportDocument));
            }
        }

        private Instance.Page LastPage { get; set; }
    }
}
