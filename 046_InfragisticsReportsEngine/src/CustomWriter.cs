using System.IO;
using System.Text;

#if !EXTERNAL
using System.Diagnostics.CodeAnalysis;
#endif

namespace Infragistics.Reports.Engine
{
	internal class CustomWriter : BinaryWriter
	{
		public CustomWriter(Stream output) : base(output) { }
		public CustomWriter(Stream output, Encoding encoding) : base(output, encoding) { }

#if !EXTERNAL
		[SuppressMessage("Microsoft.Usage", "CA2215:Dispose methods should call base class dispose", Justification = "Avoid to dispose input stream, caller does")]
#endif
		protected override void Dispose(bool disposing)
		{
			BaseStream.Flush();
		}
	}
}
