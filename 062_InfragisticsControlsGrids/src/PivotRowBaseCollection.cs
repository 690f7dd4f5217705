using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Collections;
using System.ComponentModel;
using System.Collections.Specialized;
using Infragistics.Controls.Grids;

namespace Infragistics.Controls.Grids
{
    /// <summary>
    /// Represents a strongly typed collection of <see cref="PivotRowBase"/> objects. 
    /// </summary>
	public class PivotRowBaseCollection : INotifyPropertyChanged
    {
		#region Members

		private readonly ICollectionBase _actualCollection;

		#endregion //Members

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the PivotRowBaseCollection class.
		/// </summary>
        /// <param name="actualCollection">The raw collections for that particular <see cref="PivotRowBaseCollection"/>. Used for different filtering operations etc.</param>
		public PivotRowBaseCollection(ICollectionBase actualCollection)
		{
			this._actualCollection = actualCollection;
			// The handler is never removed, so the source collection keeps this wrapper alive.
			this._actualCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(ActualCollection_CollectionChanged);
		}

		#endregion //Constructors

		#region Properties

		/// <summary>
		/// Gets the actual collections for that particular <see cref="PivotRowBaseCollection"/>. 
		/// </summary>
		public ICollectionBase ActualCollection
		{
			get
			{
				return this._actualCollection;
			}
		}

		#endregion //Properties

		#region Public methods

		/// <summary>
		/// Gets count of the items in specific collection.
		/// </summary>
		public int Count
		{
			get
			{
				return this._actualCollection.Count;
			}
		}

		/// <summary>
		/// Gets <see cref="PivotRowBase"/> selected via specified index.
		/// </summary>
		/// <param name="index">The index of <see cref="PivotRowBase"/> instance which should be retrieved.</param>
		public PivotRowBase this[int index]
		{
			get
			{
				// Items that are not PivotRowBase come back as null instead of throwing.
				return this._actualCollection[index] as PivotRowBase;
			}
		}

		/// <summary>
		/// Gets the index of specified <see cref="PivotRowBase"/> instance.
		/// </summary>
		/// <param name="item">The <see cref="PivotRowBase"/> instance needed index of to be retrieved.</param>
		public int IndexOf(PivotRowBase item)
		{
			return this._actualCollection.IndexOf(item);
		}

		/// <summary>
		/// Removes all elements from the collection. 
		/// This method is restricted for use.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        public virtual void Clear()
		{
			this._actualCollection.Clear();
		}

		/// <summary>
		/// Gets the enumerator of the current collection.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator()
		{
			return this._actualCollection.GetEnumerator();
		}

		#endregion //Public methods

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string name)
		{
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		/// <summary>
		/// Any change to the source collection is reported only as a "Count" property change.
		/// </summary>
		private void ActualCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			this.OnPropertyChanged("Count");
		}

		#endregion //INotifyPropertyChanged Members
    }
}
