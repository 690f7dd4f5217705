/*
 * Disposable engine service that adds sections to the current fragment and exposes an event
 * carrying FragmentAvailableEventArgs. Stored fragments can be read in sequence through Reset and
 * MoveNext, or by position through GetFragment. It also holds settable page header and footer
 * sections and a settable fragment total.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Reports.Engine
{
	using Infragistics.Reports.Instance;

	/// <summary>
	/// Abstraction of a fragments manager engine service.
	/// </summary>
	internal partial interface IFragmentsManager : IEngineService, IDisposable
	{
		event EventHandler<FragmentAvailableEventArgs> FragmentAddedHanlder;

		Section PageHeader { get; set; }

		Section PageFooter { get; set; }

		void AddToCurrentFragment(Section section);

		void Finish();

		Int32 TotalFragments { get; set; }

		IEnumerable<Fragment> AllFragments { get; }

		void Reset();

		Boolean MoveNext();

        void SaveFragment(Fragment fragment);

		Fragment GetFragment(Int32 position);
	}
}
