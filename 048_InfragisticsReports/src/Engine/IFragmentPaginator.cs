/*
 * Engine service fed fragments one by one, a flag marking the last, with Reset and Validate.
 */
namespace Infragistics.Reports.Engine
{
	using System;
	using Infragistics.Reports.Instance;

	internal partial interface IFragmentPaginator : IEngineService
	{
		void Reset();

		void Validate();

		void ProcessFragment(Fragment fragment, Boolean lastFragment);
	}
}
