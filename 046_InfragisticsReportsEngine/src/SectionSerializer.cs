/*
 * Adapts the binary serializer to ISerializer for sections, always saving and loading against one
 * DataDocument. FragmentsManager uses it to store the page header and footer.
 */
using System.IO;
using Infragistics.Models.Data;


namespace Infragistics.Reports.Engine
{
    internal class SectionSerializer : ISerializer<Instance.Section>
    {
        private readonly IDragonBinarySerializer dragonSerializer;
        private readonly DataDocument document;

        public SectionSerializer(IDragonBinarySerializer serializer, DataDocument pDocument)
        {
            dragonSerializer = serializer;
            document = pDocument;
        }

        public void Serialize(Stream stream, Instance.Section section)
        {
            dragonSerializer.Save(stream, document, section);
        }

        public Instance.Section Deserialize(Stream stream)
        {
            return dragonSerializer.Load<Instance.Section>(stream, document);
        }
    }
}
