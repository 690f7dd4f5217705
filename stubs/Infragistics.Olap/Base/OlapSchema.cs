// Stands in for the OLAP core's schema class (Data.Base), which no folder of the first commit holds.
using System.Collections.Generic;

namespace Infragistics.Olap.Data.Base
{
    public class OlapSchema : ISchema
    {
        private readonly List<ICube> _cubes = new List<ICube>();

        public OlapSchema()
        {
            this.Cubes = new OlapElementCollection<ICube>(_cubes);
        }

        public OlapElementCollection<ICube> Cubes { get; private set; }

        internal List<ICube> CubesCollection
        {
            get { return _cubes; }
        }
    }
}
