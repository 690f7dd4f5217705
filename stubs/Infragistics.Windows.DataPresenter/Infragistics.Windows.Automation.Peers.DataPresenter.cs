// Stands in for the DataPresenter's UI Automation peers at their plainest: the presenter's peer has one child, the peer of
// its record list, whose children are the peers of the root records; a record peer offers the ExpandCollapse pattern,
// which expands or collapses its record.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Infragistics.Windows.DataPresenter;

namespace Infragistics.Windows.Automation.Peers.DataPresenter
{
	/// <summary>
	/// The automation peer of a <see cref="DataPresenterBase"/>.
	/// </summary>
	public class DataPresenterBaseAutomationPeer : FrameworkElementAutomationPeer
	{
		private RecordListAutomationPeer _recordListPeer;

		public DataPresenterBaseAutomationPeer(DataPresenterBase owner)
			: base(owner)
		{
		}

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.DataGrid;
		}

		protected override string GetClassNameCore()
		{
			return this.Owner.GetType().Name;
		}

		protected override List<AutomationPeer> GetChildrenCore()
		{
			if (_recordListPeer == null)
				_recordListPeer = new RecordListAutomationPeer((DataPresenterBase)this.Owner);

			return new List<AutomationPeer> { _recordListPeer };
		}
	}

	/// <summary>
	/// The peer of the presenter's list of root records.
	/// </summary>
	public class RecordListAutomationPeer : PlainAutomationPeer
	{
		private readonly DataPresenterBase _presenter;
		private readonly Dictionary<Record, RecordAutomationPeer> _recordPeers = new Dictionary<Record, RecordAutomationPeer>();

		public RecordListAutomationPeer(DataPresenterBase presenter)
		{
			_presenter = presenter;
		}

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.List;
		}

		protected override string GetClassNameCore()
		{
			return "RecordListControl";
		}

		protected override List<AutomationPeer> GetChildrenCore()
		{
			List<AutomationPeer> children = new List<AutomationPeer>();

			foreach (Record record in _presenter.Records)
			{
				RecordAutomationPeer peer;
				if (!_recordPeers.TryGetValue(record, out peer))
					_recordPeers[record] = peer = new RecordAutomationPeer(record);

				children.Add(peer);
			}

			return children;
		}
	}

	/// <summary>
	/// The peer of one record; expanding it expands the record.
	/// </summary>
	public class RecordAutomationPeer : PlainAutomationPeer, IExpandCollapseProvider
	{
		private readonly Record _record;

		public RecordAutomationPeer(Record record)
		{
			_record = record;
		}

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.DataItem;
		}

		protected override string GetClassNameCore()
		{
			return _record.GetType().Name;
		}

		public override object GetPattern(PatternInterface patternInterface)
		{
			if (patternInterface == PatternInterface.ExpandCollapse)
				return this;

			return null;
		}

		ExpandCollapseState IExpandCollapseProvider.ExpandCollapseState
		{
			get { return _record.IsExpanded ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed; }
		}

		void IExpandCollapseProvider.Expand()
		{
			_record.IsExpanded = true;
		}

		void IExpandCollapseProvider.Collapse()
		{
			_record.IsExpanded = false;
		}
	}

	/// <summary>
	/// An automation peer of an object that is no element: default answers for everything but its children and patterns.
	/// </summary>
	public abstract class PlainAutomationPeer : AutomationPeer
	{
		protected override string GetAcceleratorKeyCore() { return string.Empty; }
		protected override string GetAccessKeyCore() { return string.Empty; }
		protected override string GetAutomationIdCore() { return string.Empty; }
		protected override Rect GetBoundingRectangleCore() { return Rect.Empty; }
		protected override List<AutomationPeer> GetChildrenCore() { return null; }
		protected override Point GetClickablePointCore() { return new Point(double.NaN, double.NaN); }
		protected override string GetHelpTextCore() { return string.Empty; }
		protected override string GetItemStatusCore() { return string.Empty; }
		protected override string GetItemTypeCore() { return string.Empty; }
		protected override AutomationPeer GetLabeledByCore() { return null; }
		protected override string GetNameCore() { return string.Empty; }
		protected override AutomationOrientation GetOrientationCore() { return AutomationOrientation.None; }
		protected override bool HasKeyboardFocusCore() { return false; }
		protected override bool IsContentElementCore() { return true; }
		protected override bool IsControlElementCore() { return true; }
		protected override bool IsEnabledCore() { return true; }
		protected override bool IsKeyboardFocusableCore() { return false; }
		protected override bool IsOffscreenCore() { return false; }
		protected override bool IsPasswordCore() { return false; }
		protected override bool IsRequiredForFormCore() { return false; }
		protected override void SetFocusCore() { }
		public override object GetPattern(PatternInterface patternInterface) { return null; }
	}
}
