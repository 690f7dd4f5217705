/*
 * Holds metadata for an XMLA cube: type, catalog name, last processed and last updated times, and
 * key performance indicators, on top of the base name, caption and description. The KPI list is
 * private, exposed publicly only through a read-only wrapper, and code in the same assembly fills
 * it through KeyPerformanceIndicatorsCollection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Infragistics.Olap;

namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008
{
    public class Cube : Data.Base.Cube
    {
        private readonly List<KeyPerformanceIndicator> _keyPerformanceIndicators = new List<KeyPerformanceIndicator>();

        #region Constructors

        public Cube(string name, string caption, string description, CubeType cubeType, string catalogName, DateTime lastProcessed, DateTime lastUpdated)
            : base(name, caption, description)
        {
            CubeType = cubeType;
            CatalogName = catalogName;
            LastProcessed = lastProcessed;
            LastUpdated = lastUpdated;
            // The wrapper reads the live list, so KPIs added later through
            // KeyPerformanceIndicatorsCollection appear here without rebuilding it.
            KeyPerformanceIndicators = new ReadOnlyCollection<KeyPerformanceIndicator>(_keyPerformanceIndicators);
        }

        #endregion

        #region Properties

        public CubeType CubeType { get; private set; }

        public string CatalogName { get; private set; }

        public ReadOnlyCollection<KeyPerformanceIndicator> KeyPerformanceIndicators { get; private set; }

        public DateTime LastProcessed { get; private set; }

        public DateTime LastUpdated { get; private set; }

        internal List<KeyPerformanceIndicator> KeyPerformanceIndicatorsCollection
        {
            get { return _keyPerformanceIndicators; }
        }

        #endregion
    }
}
