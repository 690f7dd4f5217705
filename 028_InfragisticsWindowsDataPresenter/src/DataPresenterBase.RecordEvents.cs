using System;
using System.Windows;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Commands;
using System.Threading;
using System.Windows.Threading;
using Infragistics.Windows.Reporting;


namespace Infragistics.Windows.DataPresenter
{
	#region DataPresenterBase Class
	/// <summary>
	/// Abstract base class for the data presenter controls.
	/// </summary>
	public abstract partial class DataPresenterBase : IGControlBase, IResizeHost, ISelectionHost, ICommandHost, IDeferredScrollHost, IViewPanelInfo, IAutoResizeHost, IWeakEventListener, Infragistics.Controls.ISupportScrollHelper
	, IEmbeddedVisualPaginatorFactory
	{
		#region Events

		#region RecordActivating

		/// <summary>
        /// Raised before a record is activated.
		/// </summary>
		/// <remarks>
        /// <para class="body">This event is raised before a record is activated e.g. set to the <see cref="DataPresenterBase.ActiveRecord"/> property.</para>
		/// </remarks>
		/// <seealso cref="RecordActivatingEventArgs" />
		/// <seealso cref="DataPresenterBase.RecordDeactivating"/>
		public event EventHandler<RecordActivatingEventArgs> RecordActivating
		{
			add { this.AddHandler(RecordActivatingEvent, value); }
			remove { this.RemoveHandler(RecordActivatingEvent, value); }
		}


		/// <summary>
		/// Every Raise method stamps the routed event and sets this control as Source, then calls
		/// the virtual On method. Derived classes that override On must call base, or the event
		/// will not be raised.
		/// </summary>
		internal void RaiseRecordActivating(RecordActivatingEventArgs args)
		{
			args.RoutedEvent = RecordActivatingEvent;
			args.Source = this;
			this.OnRecordActivating(args);
		}

		/// <summary>
		/// Raises the <see cref="RecordActivating"/> event.
		/// </summary>
		/// <param name="args">An instance of <see cref="RecordActivatingEventArgs"/></param>
		protected virtual void OnRecordActivating(RecordActivatingEventArgs args)
		{
			this.RaiseEventHelper(args);

			// The routed event goes out first and the direct list is invoked afterwards, with the
			// same args instance. Direct subscribers therefore see any Cancel or other change made
			// by routed handlers, and a derived override that skips base also skips the direct
			// list.
			if (this._recordActivatingDelegate != null)
				this._recordActivatingDelegate(this, args);
		}

		#endregion //RecordActivating

        #region RecordActivatingDirect

        /// <summary>
        /// Direct event invocation list.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> this event is not considered part of the public API of the control and is subject to change with each new release of the control.</para>
        /// <para class="body">This event is raised before a record is activated e.g. set to the <see cref="DataPresenterBase.ActiveRecord"/> property.</para>
		/// <para class="body">This event is the programmatic equivalent to the <see cref="RecordActivating"/> event. It has a much lower overhead than using routed events implementation, like the <see cref="RecordActivating"/> event.</para>
        /// </remarks>
        /// <seealso cref="RecordActivatingEventArgs" />
        /// <seealso cref="DataPresenterBase.RecordDeactivating"/>
        public event EventHandler<RecordActivatingEventArgs> RecordActivatingDirect
        {
            add
            {
                EventHandler<RecordActivatingEventArgs> current = this._recordActivatingDelegate;
                EventHandler<RecordActivatingEventArgs> previous;
                do
                {
                    previous = current;
                    // With an empty list (null) Combine simply returns value, so the first
                    // subscriber becomes the whole list.
                    EventHandler<RecordActivatingEventArgs> combined = (EventHandler<RecordActivatingEventArgs>)Delegate.Combine(previous, value);
                    // Delegate.Combine returns a new multicast delegate and leaves the old one
                    // unchanged, so the field is swapped in only if no other thread replaced it
                    // since it was read. If CompareExchange hands back anything other than the
                    // snapshot, the add lost a race; the loop retries against the newer list so
                    // that neither subscription is dropped.
                    current = Interlocked.CompareExchange(ref this._recordActivatingDelegate, combined, previous);
                } while (current != previous);
            }
            remove
            {
                EventHandler<RecordActivatingEventArgs> current = this._recordActivatingDelegate;
                EventHandler<RecordActivatingEventArgs> previous;
                do
                {
                    previous = current;
                    // If the handler being removed is the only one, Remove returns null, and the
                    // null checks in the On methods then skip direct invocation.
                    EventHandler<RecordActivatingEventArgs> reduced = (EventHandler<RecordActivatingEventArgs>)Delegate.Remove(previous, value);
                    // Removal follows the same lock-free compare-and-swap loop as add.
                    // Delegate.Remove takes off only the last occurrence of the value, and returns
                    // the list unchanged when the value is absent, so unsubscribing a handler that
                    // was never added leaves the list as it was.
                    current = Interlocked.CompareExchange(ref this._recordActivatingDelegate, reduced, previous);
                } while (current != previous);
            }
        }

        #endregion //RecordActivatingDirect

        #region RecordAdding

		/// <summary>
		/// Occurs when a new record is about to be added.
		/// </summary>
		/// <remarks>
        /// <para class="body">The <see cref="DataPresenterBase.RecordAdded"/> event is fired afterwards.</para>
		/// </remarks>
		/// <seealso cref="RecordAddingEventArgs" />
		/// <seealso cref="DataPresenterBase.RecordAdded"/>
		public event EventHandler<RecordAddingEventArgs> RecordAdding
		{
			add { this.AddHandler(RecordAddingEvent, value); }
			remove { this.RemoveHandler(RecordAddingEvent, value); }
		}


		internal void RaiseRecordAdding(RecordAddingEventArgs args)
		{
			args.RoutedEvent = RecordAddingEvent;
			args.Source = this;
			this.OnRecordAdding(args);
		}

		/// <summary>
		/// Raises the <see cref="RecordAdding"/> event.
		/// </summary>
		/// <param name="args">An instance of <see cref="RecordAddingEventArgs"/></param>
		protected virtual void OnRecordAdding(RecordAddingEventArgs args)
		{
			this.RaiseEventHelper(args);
		}
		#endregion //RecordAdding

        #region RecordAdded

        /// <summary>
        /// Occurs when a new record has been added.
        /// </summary>
        /// <remarks>
        /// <para class="body">This event is fired after the new record has been added after the <see cref="DataPresenterBase.RecordAdding"/> event has been fired. This is a non-cancelable event.</para>
        /// </remarks>
        /// <seealso cref="RecordAddedEventArgs" />
        /// <seealso cref="DataPresenterBase.RecordAdding"/>
        public event EventHandler<RecordAddedEventArgs> RecordAdded
        {
            add { this.AddHandler(RecordAddedEvent, value); }
            remove { this.RemoveHandler(RecordAddedEvent, value); }
        }

        internal void RaiseRecordAdded(RecordAddedEventArgs args)
        {
            args.RoutedEvent = RecordAddedEvent;
            args.Source = this;
            this.OnRecordAdded(args);
        }

        /// <summary>
        /// Raises the <see cref="RecordAdded"/> event.
        /// </summary>
        /// <param name="args">An instance of <see cref="RecordAddedEventArgs"/></param>
        protected virtual void OnRecordAdded(RecordAddedEventArgs args)
        {
            this.RaiseEventHelper(args);
        }
        #endregion //RecordAdded

        #region RecordCollapsed

        /// <summary>
        /// Occurs after a record was collapsed. 
        /// </summary>
        /// <remarks>
        /// <para class="body">This is a non-cancelable event and is fired after the record has already been collapsed. To be able to cancel the action, use the <see cref="RecordCollapsing" /> event instead.</para>
        /// </remarks>
        /// <seealso cref="RecordCollapsedEventArgs"/>
        /// <seealso cref="DataPresenterBase.RecordCollapsing" />
        public event EventHandler<RecordCollapsedEventArgs> RecordCollapsed
        {
            add { this.AddHandler(RecordCollapsedEvent, value); }
            remove { this.RemoveHandler(RecordCollapsedEvent, value); }
        }


        internal void RaiseRecordCollapsed(RecordCollapsedEventArgs args)
        {
            args.RoutedEvent = RecordCollapsedEvent;
            args.Source = this;
            this.OnRecordCollapsed(args);
        }

        /// <summary>
        /// Raises the <see cref="RecordCollapsed"/> event.
        /// </summary>
        /// <param name="args">An instance of <see cref="RecordCollapsedEventArgs"/></param>
        protected virtual void OnRecordCollapsed(RecordCollapsedEventArgs args)
        {
            this.RaiseEventHelper(args);
        }

        #endregion //RecordCollapsed

        #region RecordCollapsing

        /// <summary>
        /// Occurs before a record collapses. 
        /// </summary>
        /// <remarks>
        /// <para class="body">This event is fired before the record has been collapsed. To be notified after the record has been collapsed, use the <see cref="RecordCollapsed"/> event.</para>
        /// </remarks>
        /// <seealso cref="RecordCollapsingEventArgs"/>
        /// <seealso cref="DataPresenterBase.RecordCollapsed" />
        public event EventHandler<RecordCollapsingEventArgs> RecordCollapsing
        {
            add { this.AddHandler(RecordCollapsingEvent, value); }
            remove { this.RemoveHandler(RecordCollapsingEvent, value); }
        }


        internal void RaiseRecordCollapsing(RecordCollapsingEventArgs args)
        {
            args.RoutedEvent = RecordCollapsingEvent;
            args.Source = this;
            this.OnRecordCollapsing(args);
        }

        /// <summary>
        /// Raises the <see cref="RecordCollapsing"/> event.
        /// </summary>
        /// <param name="args">An instance of <see cref="RecordCollapsingEventArgs"/></param>
        protected virtual void OnRecordCollapsing(RecordCollapsingEventArgs args)
        {
            this.RaiseEventHelper(args);
        }

        #endregion //RecordCollapsing

        #region RecordDeactivating

        /// <summary>
        /// Raised before the active record is deactivated.
        /// </summary>
        /// <seealso cref="RecordActivating"/>
        /// <seealso cref="RecordDeactivatingEventArgs"/>
        /// <seealso cref="DataPresenterBase.ActiveRecord"/>
        public event EventHandler<RecordDeactivatingEventArgs> RecordDeactivating
        {
            add { this.AddHandler(RecordDeactivatingEvent, value); }
            remove { this.RemoveHandler(RecordDeactivatingEvent, value); }
        }


        internal void RaiseRecordDeactivating(RecordDeactivatingEventArgs args)
        {
            args.RoutedEvent = RecordDeactivatingEvent;
            args.Source = this;

            this.OnRecordDeactivating(args);
        }

        /// <summary>
        /// Raises the <see cref="RecordDeactivating"/> event.
        /// </summary>
        /// <param name="args">An instance of <see cref="RecordDeactivatingEventArgs"/></param>
        protected virtual void OnRecordDeactivating(RecordDeactivatingEventArgs args)
        {
            this.RaiseEventHelper(args);

            // Same order as RecordActivating: routed handlers first, then the direct delegate
            // list, both sharing one args object.
            if (this._recordDeactivatingDelegate != null)
                this._recordDeactivatingDelegate(this, args);
        }

        #endregion //RecordDeactivating

        #region RecordDeactivatingDirect

        /// <summary>
        /// Direct event invocation list.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> this event is not considered part of the public API of the control and is subject to change with each new release of the control.</para>
        /// <para class="body">This event is the programmatic equivalent to the <see cref="RecordDeactivating"/> event. It has a much lower overhead than using routed events implementation, like the <see cref="RecordDeactivating"/> event.</para>
        /// </remarks>
        /// <seealso cref="RecordActivating"/>
        /// <seealso cref="DataPresenterBase.RecordDeactivating"/>
        /// <seealso cref="RecordDeactivatingEventArgs"/>
        /// <seealso cref="DataPresenterBase.ActiveRecord"/>
        public event EventHandler<RecordDeactivatingEventArgs> RecordDeactivatingDirect
        {
            add
            {
                EventHandler<RecordDeactivatingEventArgs> current = this._recordDeactivatingDelegate;
                EventHandler<RecordDeactivatingEventArgs> previous;
                do
                {
                    previous = current;
                    EventHandler<RecordDeactivatingEventArgs> combined = (EventHandler<RecordDeactivatingEventArgs>)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref this._recordDeactivatingDelegate, combined, previous);
                } while (current != previous);
            }
            remove
            {
                EventHandler<RecordDeactivatingEventArgs> current = this._recordDeactivatingDelegate;
                EventHandler<RecordDeactivatingEventArgs> previous;
                do
                {
                    previous = current;
                    EventHandler<RecordDeactivatingEventArgs> reduced = (EventHandler<RecordDeactivatingEventArgs>)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref this._recordDeactivatingDelegate, reduced, previous);
                } while (current != previous);
            }
        }

        #endregion //RecordDeactivatingDirect

        #region RecordFixedLocationChanged

		/// <summary>
		/// Occurs after the fixed location of a <see cref="Record" /> has changed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This is a non-cancelable event and is fired after the fixed location has already changed. To be able to cancel the action, use the <see cref="RecordFixedLocationChanging" /> event instead.</para>
		/// </remarks>
		/// <seealso cref="DataPresenterBase.RecordFixedLocationChanging" />
		/// <seealso cref="RecordFixedLocationChangedEventArgs" />
		public event EventHandler<RecordFixedLocationChangedEventArgs> RecordFixedLocationChanged
		{
			add { this.AddHandler(RecordFixedLocationChangedEvent, value); }
			remove { this.RemoveHandler(RecordFixedLocationChangedEvent, value); }
		}


		internal void RaiseRecordFixedLocationChanged(RecordFixedLocationChangedEventArgs args)
		{
			args.RoutedEvent = RecordFixedLocationChangedEvent;
			args.Source = this;

			this.OnRecordFixedLocationChanged(args);
		}

		/// <summary>
		/// Raises the <see cref="RecordFixedLocationChanged"/> event.
		/// </summary>
		/// <param name="args">An instance of <see cref="RecordFixedLocationChangedEventArgs"/></param>
		protected virtual void OnRecordFixedLocationChanged(RecordFixedLocationChangedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		#endregion //RecordFixedLocationChanged

		#region RecordFixedLocationChanging

		/// <summary>
		/// Occurs before the fixed location of a <see cref="Record" /> changes.
		/// </summary>
		/// <remarks>
		/// <para class="body">This is a cancelable event and is fired before the fixed location has changed. To be notified after the change, use the <see cref="RecordFixedLocationChanged"/> event.</para>
		/// </remarks>
		/// <seealso cref="DataPresenterBase.RecordFixedLocationChanged" />
		/// <seealso cref="RecordFixedLocationChangingEventArgs" />
		public event EventHandler<RecordFixedLocationChangingEventArgs> RecordFixedLocationChanging
		{
			add { this.AddHandler(RecordFixedLocationChangingEvent, value); }
			remove { this.RemoveHandler(RecordFixedLocationChangingEvent, value); }
		}


		internal void RaiseRecordFixedLocationChanging(RecordFixedLocationChangingEventArgs args)
		{
			args.RoutedEvent = RecordFixedLocationChangingEvent;
			args.Source = this;

			this.OnRecordFixedLocationChanging(args);
		}

		/// <summary>
		/// Raises the <see cref="RecordFixedLocationChanging"/> event.
		/// </summary>
		/// <param name="args">An instance of <see cref="RecordFixedLocationChangingEventArgs"/></param>
		protected virtual void OnRecordFixedLocationChanging(RecordFixedLocationChangingEventArgs args)
		{
			// The check runs before any handler is raised. When it returns false the event never
			// reaches application code at all, so callers must rely on the args state rather than
			// on handlers having run.
			if (!this.VerifyOperationIsAllowed(args))
				return;

			this.RaiseEventHelper(args);
		}

		#endregion //RecordFixedLocationChanging		
        #region RecordsDeleted

        /// <summary>
        /// Occurs after records are deleted. 
        /// </summary>
        /// <remarks>
        /// <para class="body">This is a non-cancelable event and is fired after the records have already been deleted. To be able to cancel the action, use the <see cref="RecordsDeleting" /> event instead.</para>
        /// </remarks>
        /// <seealso cref="RecordsDeletedEventArgs"/>
        /// <seealso cref="DataPresenterBase.RecordsDeleting" />
        public event EventHandler<RecordsDeletedEventArgs> RecordsDeleted
        {
            add { this.AddHandler(RecordsDeletedEvent, value); }
            remove { this.RemoveHandler(RecordsDeletedEvent, value); }
        }


        internal void RaiseRecordsDeleted(RecordsDeletedEventArgs args)
        {
            args.RoutedEvent = RecordsDeletedEvent;
            args.Source = this;
            this.OnRecordsDeleted(args);
        }

		/// <summary>
		/// Raises the <see cref="RecordsDeleted"/> event.
		/// </summary>
		/// <param name="args">An instance of <see cref="RecordsDeletedEventArgs"/></param>
		protected virtual void OnRecordsDeleted(RecordsDeletedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

        #endregion //RecordsDeleted

        #region RecordsDeleting

        /// <summary>
        /// Occurs before records are deleted. 
        /// </summary>
        /// <remarks>
        /// <para class="body">This event can be canceled and is fired before the records are deleted. To be notified after the records are removed, use the <see cref="RecordsDeleted"/> event.</para>
        /// </remarks>
        /// <seealso cref="RecordsDeletingEventArgs"/>
        /// <seealso cref="DataPresenterBase.RecordsDeleted" />
        public event EventHandler<RecordsDeletingEventArgs> RecordsDeleting
        {
            add { this.AddHandler(RecordsDeletingEvent, value); }
            remove { this.RemoveHandler(RecordsDeletingEvent, value); }
        }


        internal void RaiseRecordsDeleting(RecordsDeletingEventArgs args)
        {
            args.RoutedEvent = RecordsDeletingEvent;
            args.Source = this;
            this.OnRecordsDeleting(args);
        }

		/// <summary>
		/// Raises the <see cref="RecordsDeleting"/> event.
		/// </summary>
		/// <param name="args">An instance of <see cref="RecordsDeletingEventArgs"/></param>
		protected virtual void OnRecordsDeleting(RecordsDeletingEventArgs args)
		{
			// As with the other cancelable "ing" events, the operation check can return early, and
			// RecordsDeleting is then never raised.
			if (!this.VerifyOperationIsAllowed(args))
				return;

			this.RaiseEventHelper(args);
		}

        #endregion //RecordsDeleting

        #region RecordExpanded

        /// <summary>
        /// Occurs after a record expands. 
        /// </summary>
        /// <remarks>
        /// <para class="body">This is a non-cancelable event and is fired after the record has already expanded. To be able to cancel the action, use the <see cref="RecordExpanding" /> event instead.</para>
        /// </remarks>
        /// <seealso cref="RecordExpandedEventArgs"/>
        /// <seealso cref="DataPresenterBase.RecordExpanding" />
        public event EventHandler<RecordExpandedEventArgs> RecordExpanded
        {
            add { this.AddHandler(RecordExpandedEvent, value); }
            remove { this.RemoveHandler(RecordExpandedEvent, value); }
        }


        internal void RaiseRecordExpanded(RecordExpandedEventArgs args)
        {
            args.RoutedEvent = RecordExpandedEvent;
            args.Source = this;
            this.OnRecordExpanded(args);
        }

		/// <summary>
		/// Raises the <see cref="RecordExpanded"/> event.
		/// </summary>
		/// <param name="args">An instance of <see cref="RecordExpandedEventArgs"/></param>
		protected virtual void OnRecordExpanded(RecordExpandedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

        #endregion //RecordExpanded

        #region RecordExpanding

        /// <summary>
        /// Occurs before a record is expanded. 
        /// </summary>
        /// <remarks>
        /// <para class="body">This event can be canceled and is fired before the record has been expanded. To be notified after the record has expanded, use the <see cref="RecordExpanded"/> event.</para>
        /// </remarks>
        /// <seealso cref="RecordExpandingEventArgs"/>
        /// <seealso cref="DataPresenterBase.RecordExpanded" />
        public event EventHandler<RecordExpandingEventArgs> RecordExpanding
        {
            add { this.AddHandler(RecordExpandingEvent, value); }
            remove { this.RemoveHandler(RecordExpandingEvent, value); }
        }


        internal void RaiseRecordExpanding(RecordExpandingEventArgs args)
        {
            args.RoutedEvent = RecordExpandingEvent;
            args.Source = this;
            this.OnRecordExpanding(args);
        }

		/// <summary>
		/// Raises the <see cref="RecordExpanding"/> event.
		/// </summary>
		/// <param name="args">An instance of <see cref="RecordExpandingEventArgs"/></param>
		protected virtual void OnRecordExpanding(RecordExpandingEventArgs args)
		{
			// Same guard as the other cancelable events: when the check returns false, no
			// RecordExpanding handler is invoked.
			if (!this.VerifyOperationIsAllowed(args))
				return;

			this.RaiseEventHelper(args);
		}
        #endregion //RecordExpanding

        #region RecordFilterChanged

        /// <summary>
		/// Occurs after the filters for a particular record list have changed.
		/// </summary>
        /// <remarks>
		/// <para class="body">This is a non-cancelable event and is fired after the filters have changed. To be able to cancel the action before the filters are changed, use the <see cref="RecordFilterChanging" /> event instead.</para>
        /// </remarks>
		/// <seealso cref="DataPresenterBase.RecordFilterChanging" />
		/// <seealso cref="RecordFilterChangedEventArgs" />
		public event EventHandler<RecordFilterChangedEventArgs> RecordFilterChanged
		{
			add { this.AddHandler(RecordFilterChangedEvent, value); }
			remove { this.RemoveHandler(RecordFilterChangedEvent, value); }
		}


		internal void RaiseRecordFilterChanged(RecordFilterChangedEventArgs args)
		{
			args.RoutedEvent = RecordFilterChangedEvent;
			args.Source = this;

			this.OnRecordFilterChanged(args);
		}

		/// <summary>
		/// Raises the <see cref="RecordFilterChanged"/> event.
		/// </summary>
		/// <param name="args">An instance of <see cref="RecordFilterChangedEventArgs"/></param>
		protected virtual void OnRecordFilterChanged(RecordFilterChangedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

        #endregion //RecordFilterChanged

        #region RecordFilterChanging

        /// <summary>
        /// Occurs before the filters for a particular record list have changed.
        /// </summary>
        /// <remarks>
		/// <para class="body">This event can be canceled and is fired before the filters are changed. To be notified after the filters have been changed, use the <see cref="RecordFilterChanged"/> event.</para>
        /// </remarks>
		/// <seealso cref="DataPresenterBase.RecordFilterChanged" />
		/// <seealso cref="RecordFilterChangingEventArgs" />
		public event EventHandler<RecordFilterChangingEventArgs> RecordFilterChanging
		{
			add { this.AddHandler(RecordFilterChangingEvent, value); }
			remove { this.RemoveHandler(RecordFilterChangingEvent, value); }
		}


		internal void RaiseRecordFilterChanging(RecordFilterChangingEventArgs args)
		{
			args.RoutedEvent = RecordFilterChangingEvent;
			args.Source = this;


			this.OnRecordFilterChanging(args);
		}

		/// <summary>
		/// Raises the <see cref="RecordFilterChanging"/> event.
		/// </summary>
		/// <param name="args">An instance of <see cref="RecordFilterChangingEventArgs"/></param>
		protected virtual void OnRecordFilterChanging(RecordFilterChangingEventArgs args)
		{
			// Same guard as the other cancelable events: when the check returns false,
			// filter-changing handlers are never raised.
			if (!this.VerifyOperationIsAllowed(args))
				return;

			this.RaiseEventHelper(args);
		}

        #endregion //RecordFilterChanging

        #region RecordFilterDropDownItemInitializing

		/// <summary>
		/// Occurs when one of the items in the record filter dropdown is initializing.
		/// </summary>
		/// <seealso cref="RecordFilterDropDownItemInitializingEventArgs" />
		public event EventHandler<RecordFilterDropDownItemInitializingEventArgs> RecordFilterDropDownItemInitializing
		{
			add { this.AddHandler(RecordFilterDropDownItemInitializingEvent, value); }
			remove { this.RemoveHandler(RecordFilterDropDownItemInitializingEvent, value); }
		}


		internal void RaiseRecordFilterDropDownItemInitializing(RecordFilterDropDownItemInitializingEventArgs args)
		{
			args.RoutedEvent = RecordFilterDropDownItemInitializingEvent;
			args.Source = this;
			this.OnRecordFilterDropDownItemInitializing(args);
		}

		/// <summary>
		/// Raises the <see cref="RecordFilterDropDownItemInitializing"/> event.
		/// </summary>
		/// <param name="args">An instance of <see cref="RecordFilterDropDownItemInitializingEventArgs"/></param>
		protected virtual void OnRecordFilterDropDownItemInitializing(RecordFilterDropDownItemInitializingEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

        #endregion //RecordFilterDropDownItemInitializing

        #region RecordFilterDropDownOpening

		/// <summary>
		/// Occurs before the record filter dropdown is opened.
		/// </summary>
		/// <seealso cref="RecordFilterDropDownOpeningEventArgs" />
		public event EventHandler<RecordFilterDropDownOpeningEventArgs> RecordFilterDropDownOpening
		{
			add { this.AddHandler(RecordFilterDropDownOpeningEvent, value); }
			remove { this.RemoveHandler(RecordFilterDropDownOpeningEvent, value); }
		}


		internal void RaiseRecordFilterDropDownOpening(RecordFilterDropDownOpeningEventArgs args)
		{
			args.RoutedEvent = RecordFilterDropDownOpeningEvent;
			args.Source = this;
			this.OnRecordFilterDropDownOpening(args);
		}

		/// <summary>
		/// Raises the <see cref="RecordFilterDropDownOpening"/> event.
		/// </summary>
		/// <param name="args">An instance of <see cref="RecordFilterDropDownOpeningEventArgs"/></param>
		protected virtual void OnRecordFilterDropDownOpening(RecordFilterDropDownOpeningEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

        #endregion //RecordFilterDropDownOpening

        #region RecordFilterDropDownPopulating

		/// <summary>
		/// Occurs when the record filter dropdown is populating.
		/// </summary>
		/// <seealso cref="RecordFilterDropDownPopulatingEventArgs" />
		public event EventHandler<RecordFilterDropDownPopulatingEventArgs> RecordFilterDropDownPopulating
		{
			add { this.AddHandler(RecordFilterDropDownPopulatingEvent, value); }
			remove { this.RemoveHandler(RecordFilterDropDownPopulatingEvent, value); }
		}


		internal void RaiseRecordFilterDropDownPopulating(RecordFilterDropDownPopulatingEventArgs args)
		{
			args.RoutedEvent = RecordFilterDropDownPopulatingEvent;
			args.Source = this;
			this.OnRecordFilterDropDownPopulating(args);
		}

		/// <summary>
		/// Raises the <see cref="RecordFilterDropDownPopulating"/> event.
		/// </summary>
		/// <param name="args">An instance of <see cref="RecordFilterDropDownPopulatingEventArgs"/></param>
		protected virtual void OnRecordFilterDropDownPopulating(RecordFilterDropDownPopulatingEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

        #endregion //RecordFilterDropDownPopulating

        #region RecordUpdateCanceling

        /// <summary>
        /// Occurs when an edit operation is about to be cancelled for a record.
        /// </summary>
        /// <seealso cref="RecordUpdateCancelingEventArgs" />
        /// <seealso cref="DataPresenterBase.RecordUpdating"/>
        /// <seealso cref="DataPresenterBase.RecordUpdated"/>
        /// <seealso cref="DataPresenterBase.RecordUpdateCanceled"/>
        public event EventHandler<RecordUpdateCancelingEventArgs> RecordUpdateCanceling
        {
            add { this.AddHandler(RecordUpdateCancelingEvent, value); }
            remove { this.RemoveHandler(RecordUpdateCancelingEvent, value); }
        }


        internal void RaiseRecordUpdateCanceling(RecordUpdateCancelingEventArgs args)
        {
            args.RoutedEvent = RecordUpdateCancelingEvent;
            args.Source = this;
            this.OnRecordUpdateCanceling(args);
        }

        /// <summary>
		/// Raises the <see cref="RecordUpdateCanceling"/> event.
        /// </summary>
        /// <param name="args">An instance of <see cref="RecordUpdateCancelingEventArgs"/></param>
        protected virtual void OnRecordUpdateCanceling(RecordUpdateCancelingEventArgs args)
        {
            this.RaiseEventHelper(args);
        }

        #endregion //RecordUpdateCanceling

        #region RecordUpdateCanceled

        /// <summary>
        /// Occurs when an edit operation has been cancelled for a record.
        /// </summary>
        /// <seealso cref="RecordUpdateCanceledEventArgs" />
        /// <seealso cref="DataPresenterBase.RecordUpdating"/>
        /// <seealso cref="DataPresenterBase.RecordUpdated"/>
        /// <seealso cref="DataPresenterBase.RecordUpdateCanceling"/>
        public event EventHandler<RecordUpdateCanceledEventArgs> RecordUpdateCanceled
        {
            add { this.AddHandler(RecordUpdateCanceledEvent, value); }
            remove { this.RemoveHandler(RecordUpdateCanceledEvent, value); }
        }


        internal void RaiseRecordUpdateCanceled(RecordUpdateCanceledEventArgs args)
        {
            args.RoutedEvent = RecordUpdateCanceledEvent;
            args.Source = this;
            this.OnRecordUpdateCanceled(args);
        }

        /// <summary>
        /// Raises the <see cref="RecordUpdateCanceled"/> event.
        /// </summary>
        /// <param name="args">An instance of <see cref="RecordUpdateCanceledEventArgs"/></param>
        protected virtual void OnRecordUpdateCanceled(RecordUpdateCanceledEventArgs args)
        {
            this.RaiseEventHelper(args);
        }

        #endregion //RecordUpdateCanceled

        #region RecordUpdating

        /// <summary>
        /// Occurs when a record is about to be updated.
        /// </summary>
        /// <seealso cref="RecordUpdatingEventArgs" />
        /// <seealso cref="DataPresenterBase.RecordUpdated"/>
        /// <seealso cref="DataPresenterBase.RecordUpdateCanceling"/>
        /// <seealso cref="DataPresenterBase.RecordUpdateCanceled"/>
        public event EventHandler<RecordUpdatingEventArgs> RecordUpdating
        {
            add { this.AddHandler(RecordUpdatingEvent, value); }
            remove { this.RemoveHandler(RecordUpdatingEvent, value); }
        }


        internal void RaiseRecordUpdating(RecordUpdatingEventArgs args)
        {
            args.RoutedEvent = RecordUpdatingEvent;
            args.Source = this;
            this.OnRecordUpdating(args);
        }

        /// <summary>
		/// Raises the <see cref="RecordUpdating"/> event.
        /// </summary>
        /// <param name="args">An instance of <see cref="RecordUpdatingEventArgs"/></param>
        protected virtual void OnRecordUpdating(RecordUpdatingEventArgs args)
        {
            this.RaiseEventHelper(args);
        }

        #endregion //RecordUpdating

        #region RecordUpdated

        /// <summary>
        /// Occurs after updates to a record have been committed.
        /// </summary>
        /// <seealso cref="RecordUpdatedEventArgs" />
        /// <seealso cref="DataPresenterBase.RecordUpdating"/>
        /// <seealso cref="DataPresenterBase.RecordUpdateCanceling"/>
        /// <seealso cref="DataPresenterBase.RecordUpdateCanceled"/>
        public event EventHandler<RecordUpdatedEventArgs> RecordUpdated
        {
            add { this.AddHandler(RecordUpdatedEvent, value); }
            remove { this.RemoveHandler(RecordUpdatedEvent, value); }
        }


        internal void RaiseRecordUpdated(RecordUpdatedEventArgs args)
        {
            args.RoutedEvent = RecordUpdatedEvent;
            args.Source = this;
            this.OnRecordUpdated(args);
        }

        /// <summary>
		/// Raises the <see cref="RecordUpdated"/> event.
        /// </summary>
        /// <param name="args">An instance of <see cref="RecordUpdatedEventArgs"/></param>
        protected virtual void OnRecordUpdated(RecordUpdatedEventArgs args)
        {
            this.RaiseEventHelper(args);
        }

        #endregion //RecordUpdated

        #region SelectedItemsChanged

        /// <summary>
        /// Occurs after the selection of records/cells has changed.
        /// </summary>
        /// <remarks>
        /// <para class="body">This is a non-cancelable event and is fired after the selection has changed. To be able to cancel the action, use the <see cref="SelectedItemsChanging" /> event instead.</para>
        /// </remarks>
        /// <seealso cref="DataPresenterBase.SelectedItemsChanging" />
        /// <seealso cref="SelectedItemsChangedEventArgs" />
        public event EventHandler<SelectedItemsChangedEventArgs> SelectedItemsChanged
        {
            add { this.AddHandler(SelectedItemsChangedEvent, value); }
            remove { this.RemoveHandler(SelectedItemsChangedEvent, value); }
        }


		internal void RaiseSelectedItemsChangedAsync(Type type)
		{
			// This coalesces bursts of selection changes. While a notification is pending, later
			// calls are dropped, including calls with a different type, so only the first type
			// recorded since the last raise is reported.
			if (this._selectedItemsChangePending != null)
				return;

			// The pending marker must be set before BeginInvoke is called; otherwise a re-entrant
			// call could queue a second dispatch.
			this._selectedItemsChangePending = type;
			// The dispatch is queued at Normal priority on the control's dispatcher, so the event
			// fires after the current synchronous work is done rather than inside it.
			this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new GridUtilities.MethodDelegate(this.ProcessSelectedItemsChanged));
		}

		internal void ProcessSelectedItemsChanged()
		{
			// A synchronous RaiseSelectedItemsChanged may already have cleared the pending marker
			// before this queued callback runs. In that case the callback does nothing instead of
			// raising the event twice.
			if (this._selectedItemsChangePending == null)
				return;

			this.RaiseSelectedItemsChanged(new SelectedItemsChangedEventArgs(this._selectedItemsChangePending));
		}

		internal void RaiseSelectedItemsChanged(SelectedItemsChangedEventArgs args)
		{
			// The marker is cleared first so that a change made by a handler can schedule a fresh
			// async notification, and so that a queued ProcessSelectedItemsChanged call becomes a
			// no-op.
			this._selectedItemsChangePending = null;

			args.RoutedEvent = SelectedItemsChangedEvent;
			args.Source = this;
			this.OnSelectedItemsChanged(args);

			// The current panel is told after application handlers have run, so it reacts to the
			// final selection state. A panel that does not implement IViewPanel is skipped.
			IViewPanel panel = this.CurrentPanel as IViewPanel;

			if (panel != null)
				panel.OnSelectedItemsChanged();
		}

		/// <summary>
		/// Raises the <see cref="SelectedItemsChanged"/> event.
		/// </summary>
		/// <param name="args">An instance of <see cref="SelectedItemsChangedEventArgs"/></param>
		protected virtual void OnSelectedItemsChanged(SelectedItemsChangedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		#endregion //SelectedItemsChanged

		#region SelectedItemsChanging

		/// <summary>
		/// Occurs before the selection of records/cells has changed.
		/// </summary>
		/// <remarks>
        /// <para class="body">This event can be canceled and is fired before the selection has changed. To be notified after the selection has already changed, use the <see cref="SelectedItemsChanged"/> event.</para>
		/// </remarks>
		/// <seealso cref="DataPresenterBase.SelectedItemsChanged" />
		/// <seealso cref="SelectedItemsChangingEventArgs" />
		public event EventHandler<SelectedItemsChangingEventArgs> SelectedItemsChanging
		{
			add { this.AddHandler(SelectedItemsChangingEvent, value); }
			remove { this.RemoveHandler(SelectedItemsChangingEvent, value); }
		}


		internal void RaiseSelectedItemsChanging(SelectedItemsChangingEventArgs args)
		{
			args.RoutedEvent = SelectedItemsChangingEvent;
			args.Source = this;
			this.OnSelectedItemsChanging(args);
		}

		/// <summary>
		/// Raises the <see cref="SelectedItemsChanging"/> event.
		/// </summary>
		/// <param name="args">An instance of <see cref="SelectedItemsChangingEventArgs"/></param>
		protected virtual void OnSelectedItemsChanging(SelectedItemsChangingEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		#endregion //SelectedItemsChanging

		#region Sorting

		/// <summary>
		/// Occurs before the records in the control are sorted.
		/// </summary>
		/// <remarks>
		/// <para class="body">This event can be canceled and is fired before the records are sorted. To be notified after the records have been sorted, use the <see cref="Sorted"/> event.</para>
		/// </remarks>
		/// <seealso cref="DataPresenterBase.Sorted" />
		/// <seealso cref="SortingEventArgs" />
		public event EventHandler<SortingEventArgs> Sorting
		{
			add { this.AddHandler(SortingEvent, value); }
			remove { this.RemoveHandler(SortingEvent, value); }
		}


		internal void RaiseSorting(SortingEventArgs args)
		{
			args.RoutedEvent = SortingEvent;
			args.Source = this;


			this.OnSorting(args);
		}

		/// <summary>
		/// Raises the <see cref="Sorting"/> event.
		/// </summary>
		/// <param name="args">An instance of <see cref="SortingEventArgs"/></param>
		protected virtual void OnSorting(SortingEventArgs args)
		{
			// Same guard as the other cancelable events: when the check returns false, Sorting
			// handlers are not raised.
			if (!this.VerifyOperationIsAllowed(args))
				return;

			this.RaiseEventHelper(args);
		}

		#endregion //Sorting

		#region Sorted

		/// <summary>
		/// Occurs after the records in the control are sorted.
		/// </summary>
		/// <remarks>
		/// <para class="body">This is a non-cancelable event and is fired after the records are already sorted. To be able to cancel the action, use the <see cref="Sorting" /> event instead.</para>
		/// </remarks>
		/// <seealso cref="DataPresenterBase.Sorting" />
		/// <seealso cref="SortedEventArgs" />
		public event EventHandler<SortedEventArgs> Sorted
		{
			add { this.AddHandler(SortedEvent, value); }
			remove { this.RemoveHandler(SortedEvent, value); }
		}


		internal void RaiseSorted(SortedEventArgs args)
		{
			args.RoutedEvent = SortedEvent;
			args.Source = this;
			this.OnSorted(args);
		}

		/// <summary>
		/// Raises the <see cref="Sorted"/> event.
		/// </summary>
		/// <param name="args">An instance of <see cref="SortedEventArgs"/></param>
		protected virtual void OnSorted(SortedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

        #endregion //Sorted

        #region RecordsInViewChanged

        /// <summary>
        /// Occurs after the records in view of the control have changed.
        /// </summary>
        /// <remarks>
        /// <para class="note">This is a very low level event that can fire very often. It should be used judiciously.</para>
        /// <para class="body">This is a non-cancelable event and is fired after the records in view of the control have already been determined.</para>
        /// </remarks>
        /// <seealso cref="RecordsInViewChangedEventArgs" />
        public event EventHandler<RecordsInViewChangedEventArgs> RecordsInViewChanged
        {
            add { this.AddHandler(RecordsInViewChangedEvent, value); }
            remove { this.RemoveHandler(RecordsInViewChangedEvent, value); }
        }

        /// <summary>
        /// Direct event invocation list.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> this event is not considered part of the public API of the control and is subject to change with each new release of the control.</para>
        /// <para class="note">This is a very low level event that can fire very often. It should be used judiciously.</para>
        /// <para class="body">This event is the programmatic equivalent to the <see cref="RecordsInViewChanged"/> event. It has a much lower overhead than using routed events implementation, like the <see cref="RecordsInViewChanged"/> event.</para>
        /// </remarks>
        /// <seealso cref="RecordsInViewChangedEventArgs" />
        public event EventHandler<RecordsInViewChangedEventArgs> RecordsInViewChangedDirect
        {
            add
            {
                EventHandler<RecordsInViewChangedEventArgs> current = this._recordsInViewChangedDelegate;
                EventHandler<RecordsInViewChangedEventArgs> previous;
                do
                {
                    previous = current;
                    EventHandler<RecordsInViewChangedEventArgs> combined = (EventHandler<RecordsInViewChangedEventArgs>)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref this._recordsInViewChangedDelegate, combined, previous);
                } while (current != previous);
            }
            remove
            {
                EventHandler<RecordsInViewChangedEventArgs> current = this._recordsInViewChangedDelegate;
                EventHandler<RecordsInViewChangedEventArgs> previous;
                do
                {
                    previous = current;
                    EventHandler<RecordsInViewChangedEventArgs> reduced = (EventHandler<RecordsInViewChangedEventArgs>)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref this._recordsInViewChangedDelegate, reduced, previous);
                } while (current != previous);
            }
        }

        /// <summary>
        /// The args are routed with RecordsInViewChangedEvent. The same instance is then handed to
        /// direct subscribers in OnRecordsInViewChanged.
        /// </summary>
        internal void RaiseRecordsInViewChanged(RecordsInViewChangedEventArgs args)
        {
            args.RoutedEvent = RecordsInViewChangedEvent;
            args.Source = this;
            this.OnRecordsInViewChanged(args);
        }

        /// <summary>
        /// Raises the <see cref="RecordsInViewChanged"/> event.
        /// </summary>
        /// <param name="args">An instance of <see cref="RecordsInViewChangedEventArgs"/></param>
        protected virtual void OnRecordsInViewChanged(RecordsInViewChangedEventArgs args)
        {
            this.RaiseEventHelper(args);

            // Direct subscribers run after the routed handlers. This event can fire very often, so
            // the direct list avoids the cost of routing when a caller only needs a plain
            // callback.
            if (this._recordsInViewChangedDelegate != null)
                this._recordsInViewChangedDelegate(this, args);
        }

        #endregion //RecordsInViewChanged

        #region PostRecordsInViewChanged

        /// <summary>
        /// This is the dispatcher callback for a posted RecordsInViewChanged. When param is an int,
        /// it holds the ScrollVersion that was current when the operation was posted.
        /// </summary>
        private object ProcessPostedRecordsInViewChanged(object param)
        {
            #region Increment ScrollVersion

            // Increment ScrollVersion if it has not changed since the operation was posted.
            if (param is int)
            {
                int visibilityChangeScrollVersion = (int)param;
                // ScrollVersion is bumped only if no other scroll change happened in between. For
                // example, posted with 5: if the version is still 5 it becomes 6; if it has
                // already moved on to 7, it stays 7 so the version is not bumped twice.
                if (visibilityChangeScrollVersion == this.ScrollVersion)
                    this.ScrollVersion++;
            }

            #endregion Increment ScrollVersion

            // The posted-operation reference is cleared before raising, so that a handler which
            // changes what is in view can post a new operation instead of being swallowed by this
            // one.
            this._postRecordsInViewChangedOperation = null;
			this.RaiseRecordsInViewChanged(new RecordsInViewChangedEventArgs());

            return null;
        }

		#endregion //PostRecordsInViewChanged	
        #region SummaryResultChanged

        #region Event Declaration

		/// <summary>
		/// Occurs after a <see cref="SummaryResult"/> has changed.
		/// </summary>
		/// <seealso cref="SummaryResult"/>
		/// <seealso cref="SummaryResultChangedEventArgs" />
		public event EventHandler<SummaryResultChangedEventArgs> SummaryResultChanged
		{
			add { this.AddHandler(SummaryResultChangedEvent, value); }
			remove { this.RemoveHandler(SummaryResultChangedEvent, value); }
		}

        #endregion //Event Declaration

        #region Raising Code

        /// <summary>
        /// Same pattern as the other Raise methods: the args are tagged with
        /// SummaryResultChangedEvent and this control as source, then passed to the virtual hook.
        /// </summary>
        internal void RaiseSummaryResultChanged(SummaryResultChangedEventArgs args)
        {
            args.RoutedEvent = SummaryResultChangedEvent;
            args.Source = this;
            this.OnSummaryResultChanged(args);
        }

        /// <summary>
		/// Raises the <see cref="SummaryResultChanged"/> event.
        /// </summary>
        /// <param name="args">An instance of <see cref="SummaryResultChangedEventArgs"/></param>
        protected virtual void OnSummaryResultChanged(SummaryResultChangedEventArgs args)
        {
            this.RaiseEventHelper(args);
        }

        #endregion //Raising Code

        #endregion //SummaryResultChanged

        #region SummarySelectionControlClosed

        /// <summary>
		/// Occurs after the <see cref="SummarySelectionControl"/> has been closed.
        /// </summary>
        /// <seealso cref="SummarySelectionControlClosedEventArgs" />
        public event EventHandler<SummarySelectionControlClosedEventArgs> SummarySelectionControlClosed
        {
            add { this.AddHandler(SummarySelectionControlClosedEvent, value); }
            remove { this.RemoveHandler(SummarySelectionControlClosedEvent, value); }
        }


		internal void RaiseSummarySelectionControlClosed(SummarySelectionControlClosedEventArgs args)
		{
			args.RoutedEvent = SummarySelectionControlClosedEvent;
			args.Source = this;
			this.OnSummarySelectionControlClosed(args);
		}

		/// <summary>
		/// Raises the <see cref="SummarySelectionControlClosed"/> event.
		/// </summary>
		/// <param name="args">An instance of <see cref="SummarySelectionControlClosedEventArgs"/></param>
		protected virtual void OnSummarySelectionControlClosed(SummarySelectionControlClosedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

        #endregion //SummarySelectionControlClosed

        #region SummarySelectionControlOpening

		/// <summary>
		/// Raises the SummarySelectionControlOpening event.
		/// </summary>
		/// <param name="args">An instance of <see cref="SummarySelectionControlOpeningEventArgs"/></param>
		protected virtual void OnSummarySelectionControlOpening(SummarySelectionControlOpeningEventArgs args)
		{
			// Same guard as the other cancelable events: when the check returns false, the opening
			// handlers are not raised.
			if (!this.VerifyOperationIsAllowed(args))
				return;

			this.RaiseEventHelper(args);
		}

        #endregion //SummarySelectionControlOpening
		
		#endregion // Events
	}
	#endregion //DataPresenterBase Class
}
