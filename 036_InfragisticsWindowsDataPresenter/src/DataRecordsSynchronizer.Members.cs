// Members of DataRecordsSynchronizer that its files use and no piece defines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Data;
using Infragistics.Windows;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Editors;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.DataPresenter.Internal;
using Infragistics.Controls.Layouts.Primitives;
using Infragistics.Shared;

namespace Infragistics.Windows.DataPresenter
{
	partial class DataRecordsSynchronizer
	{
		public void Initialize(object createDataRecordCallback, object initDataRecordCallback, object p3, object getDataObjectFromDataRecord) { }
		public void ReinitializeSource(System.Collections.ObjectModel.ReadOnlyObservableCollection<object> items) { }
		public void OnSource_CollectionChanged(Infragistics.Windows.DataPresenter.CollectionViewGroupInfo p1, object notifyCollectionChangedEventArgs_Reset) { }
			private Disposable _disposable;
		private System.Collections.Generic.IList<object> _source;
	}
}
