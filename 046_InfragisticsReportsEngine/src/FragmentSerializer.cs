/*
 * Adapts the binary serializer to ISerializer for fragments, always saving and loading against the
 * DataDocument given at construction, so stored fragments are read back against that same
 * document.
 */
using System.IO;
using Infragistics.Models.Data;


namespace Infragistics.Reports.Engine
{
    internal class FragmentSerializer : ISerializer<Instance.Fragment>
    {
        private readonly IDragonBinarySerializer dragonSerializer;
        private readonly DataDocument document;

        public FragmentSerializer(IDragonBinarySerializer serializer, DataDocument pDocument)
        {
            dragonSerializer = serializer;
            document = pDocument;
        }

        public void Serialize(Stream stream, Instance.Fragment fragment)
        {
             dragonSerializer.Save(stream, document, fragment);
        }

        public Instance.Fragment Deserialize(Stream stream)
        {
            return dragonSerializer.Load<Instance.Fragment>(stream, document);
        }
    }
}
