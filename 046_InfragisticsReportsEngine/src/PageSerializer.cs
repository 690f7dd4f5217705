/*
 * Adapts the binary serializer to ISerializer for pages, always saving and loading against the
 * DataDocument given at construction, so stored pages are read back against that same document.
 */
using System.IO;
using Infragistics.Models.Data;


namespace Infragistics.Reports.Engine
{
    internal class PageSerializer : ISerializer<Instance.Page>
    {
        private readonly IDragonBinarySerializer dragonSerializer;
        private readonly DataDocument document;

        public PageSerializer(IDragonBinarySerializer serializer, DataDocument pDocument)
        {
            dragonSerializer = serializer;
            document = pDocument;
        }

        public void Serialize(Stream stream, Instance.Page page)
        {
            this.dragonSerializer.Save(stream, document, page);
        }

        public Instance.Page Deserialize(Stream stream)
        {
            return this.dragonSerializer.Load<Instance.Page>(stream, document);
        }
    }
}
