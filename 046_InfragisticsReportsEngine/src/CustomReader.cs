using System.IO;
using System.Text;

#if !EXTERNAL
using System.Diagnostics.CodeAnalysis;
#endif

namespace Infragistics.Reports.Engine
{
	internal class CustomReader : BinaryReader
	{
		public CustomReader(Stream input) : base(input) { }
		public CustomReader(Stream input, Encoding encoding) : base(input, encoding) { }

#if !EXTERNAL
		[SuppressMessage("Microsoft.Usage", "CA2215:Dispose methods should call base class dispose", Justification = "Avoid to dispose input stream, caller does")]
#endif
		protected override void Dispose(bool disposing)
		{
		}
	}
}
