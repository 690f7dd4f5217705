using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
	/// <summary>
	/// Represents connection defined by connection connectionstring and connection sttings for that connection.
	/// </summary>
	public interface IOlapConnection
	{
		/// <summary>
		/// Gets connection settings.
		/// </summary>
		IConnectionSettings ConnectionSettings { get; }
	}
}
