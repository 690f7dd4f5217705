/*
 * Internal enum choosing between two report processing modes, Local and Server.
 */
namespace Infragistics.Win.GarnoZoReportViewer
{
	internal enum ProcessingMode
	{
		Local,
		Server
	}
}
