/*
 * Storage helper that writes a byte array to a file and returns a string.
 */
namespace Infragistics.Reports.Engine
{
	internal interface ILocalStorage
	{
		string ToFile(byte[] data);
	}
}
