/*
 * Runs report fragments and pages through two Rx pipelines built from the fragment and page
 * manager events. Fragments are measured, stored and paginated; pages are stored and then
 * announced. Every step first checks the shared cancellation status and sends any exception to
 * EndWithError, which cancels processing and keeps the first error. A ManualResetEvent is set
 * after the last page is announced, on an error, or on cancellation. WaitUntilFinish blocks on
 * that event and then rethrows any stored error. A configuration switch decides whether the steps
 * run on the thread pool or inline.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;

namespace Infragistics.Reports.Engine
{
	using Infragistics.Reports.Instance;
    using System.Runtime.CompilerServices;
    internal class RxHelper : ServiceModelFacade<IReportProcessor>, IDisposable
    {
        /// <summary>
        /// The same displacement manager is assigned to every measurer created in Measure.
        /// </summary>
        private readonly IDisplacementManager displacer = new DisplacementManagerForMeasuring();

        /// <summary>
        /// Starts unset. It is set to signal the end, and Dispose nulls it so later signals and
        /// waits skip it.
        /// </summary>
        private ManualResetEvent allPagesNotified = new ManualResetEvent(false);

        internal RxHelper(IServiceModelManager serviceModel, Action<object, PageAvailableEventArgs> raisePageAvailableEvent)
            : base(serviceModel)
        {
            // With the thread-pool scheduler, each ObserveOn moves the next step onto pool
            // threads; with Immediate, steps run synchronously on the thread that raised the
            // event.
            IScheduler schedulerForPages = Configuration.UseRxForParallelProcessesPhases ? (IScheduler)Scheduler.ThreadPool : Scheduler.Immediate;

            // FromEventPattern attaches a handler to the manager event on subscription and
            // detaches it when the subscription is disposed.
            this.Pages = Observable.FromEventPattern<PageAvailableEventArgs>(this.AddHandler, this.RemoveHandler).ObserveOn(schedulerForPages);
            this.Fragments = Observable.FromEventPattern<FragmentAvailableEventArgs>(this.AddHandler, this.RemoveHandler).ObserveOn(schedulerForPages);

            // Fragment pipeline: measure, then save, then paginate, with a scheduler hop between
            // steps.
            this.PaginateFragmentsSuscription =
                this.Fragments.Do(this.Measure).ObserveOn(schedulerForPages)
                              .Do(this.Store).ObserveOn(schedulerForPages)
                              .Subscribe(this.Paginate);

            // Page pipeline: save each page, then announce it. Errors and completion of the page
            // stream also release the waiter.
            this.NotifyPagesSuscription =
                this.Pages.Do(this.Store).ObserveOn(schedulerForPages)
                          .Subscribe(this.Notify, this.EndWithError, this.EndWithSuccess);

            // Notify invokes this callback with a null sender.
            this.RaisePageAvailableEvent = raisePageAvailableEvent;
        }

        /// <summary>
        /// Disposing the subscriptions detaches both event handlers. The event field is set to null
        /// before the event is disposed, so a concurrent EndWith call sees either the live event or
        /// null. A Set that races with disposal is caught there.
        /// </summary>
        public void Dispose()
        {
            this.PaginateFragmentsSuscription.Dispose();
            this.NotifyPagesSuscription.Dispose();

            var evt = this.allPagesNotified;
            this.allPagesNotified = null;
            if (evt != null)
            {
                evt.Dispose();
            }
        }

        internal Action<object, PageAvailableEventArgs> RaisePageAvailableEvent { get; set; }

        /// <summary>
        /// Blocks until EndWithSuccess or EndWithError sets the event, then rethrows the first
        /// stored error on the caller's thread. Returns at once after Dispose.
        /// </summary>
        internal void WaitUntilFinish()
        {
            if (this.allPagesNotified != null)
            {
                this.allPagesNotified.WaitOne();
            }

            if (this.InternalException != null)
            {
                throw this.InternalException;
            }
        }

        // Input
        private IObservable<EventPattern<FragmentAvailableEventArgs>> Fragments { get; set; }

        private IObservable<EventPattern<PageAvailableEventArgs>> Pages { get; set; }

        // Subscriptions
        private IDisposable PaginateFragmentsSuscription { get; set; }

        private IDisposable NotifyPagesSuscription { get; set; }

        private Exception InternalException { get; set; }

        /// <summary>
        /// Like every step, Measure checks cancellation first: a canceled run signals completion
        /// instead of working. An exception cancels the run, so the remaining queued items are
        /// skipped.
        /// </summary>
        private void Measure(EventPattern<FragmentAvailableEventArgs> f)
        {
            try
            {
                if (this.Canceled)
                {
                    this.EndWithSuccess();
                    return;
                }

                // The fragment is cast to ReportItem to obtain its measurer, which measures and
                // relays it out in place.
                var measurer = this.ControlModel.GetMeasurer((ReportItem)f.EventArgs.Fragment);
                measurer.Displacer = this.displacer;
                measurer.MeasureAndRelayout();
            }
            catch (Exception e)
            {
                this.EndWithError(e);
            }
        }

        private void Store(EventPattern<FragmentAvailableEventArgs> f)
        {
            try
            {
                if (this.Canceled)
                {
                    this.EndWithSuccess();
                    return;
                }

                this.FragmentsManager.SaveFragment(f.EventArgs.Fragment);
            }
            catch (Exception e)
            {
                this.EndWithError(e);
            }
        }

        private void Paginate(EventPattern<FragmentAvailableEventArgs> f)
        {
            try
            {
                if (this.Canceled)
                {
                    this.EndWithSuccess();
                    return;
                }

                this.FragmentPaginator.ProcessFragment(f.EventArgs.Fragment, f.EventArgs.LastFragment);
            }
            catch (Exception e)
            {
                this.EndWithError(e);
            }
        }

        private void Store(EventPattern<PageAvailableEventArgs> p)
        {
            try
            {
                if (this.Canceled)
                {
                    this.EndWithSuccess();
                    return;
                }

                this.PagesManager.SavePage(p.EventArgs.Page);
            }
            catch (Exception e)
            {
                this.EndWithError(e);
            }
        }

        private void Notify(EventPattern<PageAvailableEventArgs> p)
        {
            try
            {
                if (this.Canceled)
                {
                    this.EndWithSuccess();
                    return;
                }

                this.RaisePageAvailableEvent(null, p.EventArgs);

                // Only the page flagged LastPage releases the waiter on a successful run.
                if (p.EventArgs.LastPage)
                {
                    this.EndWithSuccess();
                }
            }
            catch (Exception e)
            {
                this.EndWithError(e);
            }
        }

        /// <summary>
        /// Cancels the shared status so the other steps stop. Only the first exception is kept,
        /// because the null-coalescing assignment drops later ones. It then releases the waiter.
        /// ObjectDisposedException is ignored in case Dispose disposed the event after it was read
        /// here.
        /// </summary>
        private void EndWithError(Exception e)
        {
            this.CancelationStatus.Cancel();

            this.InternalException = this.InternalException ?? e;

            var evt = this.allPagesNotified;
            if (evt != null)
            {
                try
                {
                    evt.Set();
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        private bool Canceled

 { get { return this.CancelationStatus.IsCanceled; } }

        /// <summary>
        /// Setting an already set event does nothing, so several steps may call this after a
        /// cancellation.
        /// </summary>
        private void EndWithSuccess()
        {
            var evt = this.allPagesNotified;
            if (evt != null)
            {
                try
                {
                    evt.Set();
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// The overloads are picked by handler type, letting the two FromEventPattern calls share
        /// the method names.
        /// </summary>
        private void AddHandler(EventHandler<FragmentAvailableEventArgs> handler)
        {
            this.FragmentsManager.FragmentAddedHanlder += handler;
        }

        private void RemoveHandler(EventHandler<FragmentAvailableEventArgs> handler)
        {
            this.FragmentsManager.FragmentAddedHanlder -= handler;
        }

        private void AddHandler(EventHandler<PageAvailableEventArgs> handler)
        {
            this.PagesManager.PageCreatedHandler += handler;
        }

        private void RemoveHandler(EventHandler<PageAvailableEventArgs> handler)
        {
            this.PagesManager.PageCreatedHandler -= handler;
        }
    }
}
