namespace Infragistics.Controls.DataSource.Implementation
{
    /// <summary>
    /// Given by BaseDataSource to its current provider. It turns the provider's change
    /// notifications into calls on the owning data source, which update ActualCount and forward the
    /// change to its UpdateNotifier.
    /// </summary>
    internal class DefaultDataSourceDataProviderUpdateNotifier : IDataSourceDataProviderUpdateNotifier, ISupportsDataChangeNotifications
    {
        private BaseDataSource _owner = null;

        /// <summary>
        /// Creates an instance of the DefaultDataSourceDataProviderUpdateNotifier class.
        /// </summary>
        /// <param name="owner">The IDataSource that this instance was created to notify.</param>
        public DefaultDataSourceDataProviderUpdateNotifier(BaseDataSource owner) : base()
        {

            // The owner is kept for the whole lifetime of this notifier. Every notification
            // dereferences it, so it must not be null.
            this._owner = owner;
        }

        /// <summary>
        /// Notifies that an item was set.
        /// </summary>
        /// <param name="index">The zero-based index of the item being set.</param>
        /// <param name="oldItem">The item of being replaced. This will be <see langword="null"/> if the index is greater than the number of items being managed.</param>
        /// <param name="newItem">The new value of the item.</param>
        public void NotifySetItem(int index, object oldItem, object newItem)
        {
            // Goes through OnSetItem so subclasses that override OnSetItemOverride get the change
            // before it is broadcast.
            this._owner.OnSetItem(index, oldItem, newItem);
        }

        /// <summary>
        /// Notifies that the item list has been cleared.
        /// </summary>
        public void NotifyClearItems()
        {
            this._owner.OnClearItems();
        }

        /// <summary>
        /// Notifies that an item was inserted.
        /// </summary>
        /// <param name="index">The zero-based index of where the item was inserted.</param>
        /// <param name="newItem">The new value of the item.</param>
        public void NotifyInsertItem(int index, object newItem)
        {
            this._owner.OnInsertItem(index, newItem);
        }

        /// <summary>
        /// Notifies when an item was removed.
        /// </summary>
        /// <param name="index">The zero-based index of the removed item.</param>
        /// <param name="oldItem">The item that was removed.</param>
        public void NotifyRemoveItem(int index, object oldItem)
        {
            this._owner.OnRemoveItem(index, oldItem);
        }
    }
}
