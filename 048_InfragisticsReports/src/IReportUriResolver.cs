using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;

namespace Infragistics.Reports
{
	/// <summary>
	/// Interface exposed to the report for locating external resources
	/// </summary>
    public interface IReportUriResolver
    {
		/// <summary>
		/// Method which resolve the physical location of an external resource
		/// given a virtual resaource location.
		/// </summary>
		/// <param name="reportUri">The virtual external resource location</param>
		/// <param name="result">The physical resource location</param>
        void Resolve(Uri reportUri, Action<UriResolverData> result);
    }
}
