using System;
using Environment = System.Environment;
using Infragistics.Reports.Expressions;

namespace Infragistics.Reports.Engine
{
	/// <summary>
	/// Definition for the Binding manager engine service.
	/// </summary>
	internal interface IBindingManager : IEngineService
	{
		/// <summary>
		/// Resolves the bindings.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns><c>True</c> if bindings were resolved successfully; otherwise <c>False</c></returns>
		bool ResolveBindings(IBindable item);

		/// <summary>
		/// Resolves the bindings.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <param name="onlyPostProcessingBindings">if set to <c>true</c> the binding manager will only take into account post processing properties.</param>
		/// <returns><c>True</c> if bindings were resolved successfully; otherwise <c>False</c></returns>
		bool ResolveBindings(IBindable item, bool onlyPostProcessingBindings);
	}
}
