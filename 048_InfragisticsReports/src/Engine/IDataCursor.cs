/*
 * Cursor over data supplied by a function passed to Open; Do, Next and Close each take a
 * caller-supplied action, and HasMore reports remaining data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;

namespace Infragistics.Reports.Engine
{
	internal partial interface IDataCursor
	{
		void Open(Func<IEnumerable> data);

		Boolean HasMore { get; }

		void Do(Action<Object> stepAction);
		
		void Next(Action nextAction);

		void Close(Action closeAction);
	}
}
