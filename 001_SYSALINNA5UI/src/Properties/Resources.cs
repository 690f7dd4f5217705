using System.IO;

namespace SYSALIN.NA5.UI.Properties
{
    /// <summary>
    /// The program's embedded files. coverPageWithForm is the PDF report's cover page: one page
    /// whose form fields scanName, scanTime and reportTime the report fills in.
    /// </summary>
    internal static class Resources
    {
        internal static byte[] coverPageWithForm
        {
            get { return Read("SYSALIN.NA5.UI.Properties.coverPageWithForm.pdf"); }
        }

        private static byte[] Read(string name)
        {
            using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream(name))
            using (MemoryStream memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
