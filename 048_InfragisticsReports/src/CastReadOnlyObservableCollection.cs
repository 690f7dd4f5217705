using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Infragistics.Models.Data;

namespace Infragistics.Reports
{
	/// <summary>
	/// This is a read-only view that exposes a collection of subtypes as their supertype, with no
	/// copying.
	/// </summary>
	internal class CastReadOnlyObservableCollection<TSubtype, TSupertype> : IReadOnlyObservableCollection<TSupertype>
		where TSubtype : TSupertype
	{
		// wraps a collection of subtypes and presents them as an IReadOnlyCollection<TSupertype>.

		// a fully general implementation of this class would take an IEnumerable<TSubtype> as input, but 
		// for simplicity and performance, we will just use DataCollection<TSubtype>.

		private DataCollection<TSubtype> _collection;

		public CastReadOnlyObservableCollection( DataCollection<TSubtype> collection )
		{
			_collection = collection;

			// hook into the INotifyCollectionChanged behaviors.
			_collection.CollectionChanged += OnCollectionChanged;
		}

		public IEnumerator<TSupertype> GetEnumerator()
		{
			// This cast through object depends on the runtime enumerator also implementing
			// IEnumerator<TSupertype>. If it does not, an InvalidCastException is thrown.
			return (IEnumerator<TSupertype>)(object)_collection.GetEnumerator();
		}

		System.Collections.IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		public event EventHandler<DataCollectionChangedEventArgs> CollectionChanged;

		/// <summary>
		/// The original sender is passed on unchanged, so handlers see the wrapped collection as
		/// the source and not this wrapper.
		/// </summary>
		private void OnCollectionChanged( object sender, DataCollectionChangedEventArgs e )
		{
			// just re-raise the same event from us as if it was coming from us.
			if ( CollectionChanged != null )
				CollectionChanged( sender, e );
		}

	}
}
