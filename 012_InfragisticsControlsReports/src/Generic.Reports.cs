#pragma warning disable 436

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Infragistics;
using Infragistics.Controls.Reports;

#if !DEVICE_WINDOWS_PHONE_INTEL
namespace Infragistics.Controls.Reports
{
	using System.Windows.Controls;

	internal class PrintServicePreparingStartedEventArgs : EventArgs
	{
		public PrintServicePreparingStartedEventArgs() : base()
		{
		}
	}

	internal class PrintServicePreparingFinishedEventArgs : EventArgs
	{
		public PrintServicePreparingFinishedEventArgs(Exception error)
			: base()
		{
			this.Error = error;
		}

		public PrintServicePreparingFinishedEventArgs(bool canceled)
			: base()
		{
			this.Canceled = canceled;
		}

		public bool Canceled { get; private set; }
		public Exception Error { get; private set; }

	}

	internal class PrintServicePrintDialogClosedEventArgs : EventArgs
	{
		public PrintServicePrintDialogClosedEventArgs(bool canceled)
			: base()
		{
			this.Canceled = canceled;
		}

		public bool Canceled { get; private set; }
	}
}
#endif
#pragma warning restore 436
