/*
 * Integer-valued modes the engine can run in.
 */
namespace Infragistics.Reports.Engine
{
	internal enum EngineMode
	{
		Any = 0,
		Preview = 1,
		Local = 2,
		Server = 3,
		Silverlight = 4,
		Wpf = 5,
		Build = 6,
		ReportServer = 7,
		RemoteServer = 8,
		ModelAndEngineServer = 9,
		ModelAndEngineSilverlightClient = 10,
		DotNet = 11,
		/// <summary>
		/// These three are aliases: All equals Any (0), Sync equals DotNet (11), Viewer equals
		/// Silverlight (4).
		/// </summary>
		All = Any,
		Sync = DotNet,
		Viewer = Silverlight,
	}
}
