/*
 * Schema root holding the databases in a private list. The constructor builds the public
 * OlapElementCollection over that list, and code in the same assembly fills the list through
 * DatabasesCollection.
 */
using System.Collections.Generic;

namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
    public class OlapSchema : Data.Base.OlapSchema
    {
        private readonly List<IDatabase> _databases = new List<IDatabase>();

		#region Constructor

        public OlapSchema()
            : base()
        {
            Database = new OlapElementCollection<IDatabase>(_databases);
        }

		#endregion

        #region Properties
        public OlapElementCollection<IDatabase> Database { get; private set; }

        internal List<IDatabase> DatabasesCollection
        {
            get { return _databases; }
        }

        #endregion
    }
}
