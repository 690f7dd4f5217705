/*
 * Wraps a single value of any type behind a settable Data property.
 */
namespace Infragistics.Reports.Engine.Data
{
	internal class BasicTypeWrapper
	{
		public object Data { get; set; }
	}
}
