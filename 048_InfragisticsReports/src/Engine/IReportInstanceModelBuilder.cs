/*
 * Engine service with one parameterless BuildReport operation.
 */
namespace Infragistics.Reports.Engine
{
	internal partial interface IReportInstanceModelBuilder : IEngineService
	{
		void BuildReport();
	}
}
