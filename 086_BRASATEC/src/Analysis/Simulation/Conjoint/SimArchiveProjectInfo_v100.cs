/*
 * Holds the data of a version 1.00 simulator archive: a project with branding, license and
 * permissions, plus an array of exercises. Each exercise carries its attribute table, conditional
 * prices, holdout tasks, prohibitions, utility runs, scenarios and display flags. It is a plain
 * property bag with no behavior; SimArchiveProjectInfo_v101 reads these values through its
 * explicit conversion operators.
 */
using System;
using System.IO;
using BRASATEC.Analysis;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
using BRASATEC.Windows.Simulation.Conjoint;
using System.Drawing;

namespace BRASATEC.Analysis.Simulation.Conjoint
{
    public class SimArchiveProjectInfo_v100
    {
        public string ProjectLabel { get; set; }
        public bool HasDemographics { get; set; }
        /// <summary>
        /// Each entry is converted one by one into the v101 exercise type by that class's explicit
        /// operator, which reads every member below.
        /// </summary>
        public SimArchiveExerciseInfo[] Exercises { get; set; }
        public SimulatorPermissionsManager Permissions { get; set; }    //permissions may be null under limited circumstances, like passing info to the Web Creator
        public byte[] BrandingImage { get; set; }
        public System.Windows.Media.Color BrandingColor { get; set; }
        public string ClientLicense { get; set; }

        public class SimArchiveUtilityRunInfo
        {
            public string Label { get; set; }
            public UtilityType Type { get; set; }
            public string File { get; set; }
        }

        public class SimArchiveExerciseInfo
        {
            public string Label { get; set; }
            public AttributeTable AttributeInfo { get; set; }
            public bool NoneParameter { get; set; }
            public ConditionalPriceInfo ConditionalPriceInfo { get; set; }
            public HoldoutTaskInfo HoldoutTasks { get; set; }
            public ProhibitionsManager Prohibitions { get; set; }
            /// <summary>
            /// Each run holds only a label, type and file, which the v101 conversion copies field
            /// by field.
            /// </summary>
            public SimArchiveUtilityRunInfo[] UtilityRuns { get; set; }
            public ConjointScenario[] Scenarios { get; set; }
            public bool ShareRFCSettings { get; set; }
            public bool ShareSoPSettings { get; set; }
            public bool ShareExponent { get; set; }
            public bool ShowErrorForProhibitions { get; set; }
            public bool ExcludeProhibitionsFromSearch { get; set; }
            public bool ShowRFCAttributeCorrelatedErrorWarning { get; set; }
        }
    }
}
