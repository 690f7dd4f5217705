/*
 * Defines the archive project layout that follows v100, and the explicit conversion operators that
 * build it from v100 data. It adds a selected exercise label and, for each exercise, a selected
 * utility run. Converting a project converts each exercise, which in turn converts its utility
 * runs, so one cast at the top level walks the whole tree. Exercise conversion rebuilds
 * conditional prices, holdout tasks, prohibitions and scenarios by reading each item out of the
 * old objects and adding it to new, empty ones.
 */
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Data.Conjoint;
using BRASATEC.Windows.Simulation.Conjoint;
using System.Drawing;
using System.Linq;

namespace BRASATEC.Analysis.Simulation.Conjoint
{
    public class SimArchiveProjectInfo_v101
    {
        public string ProjectLabel { get; set; }
        public bool HasDemographics { get; set; }
        public SimArchiveExerciseInfo[] Exercises { get; set; }
        public SimulatorPermissionsManager Permissions { get; set; }
        public byte[] BrandingImage { get; set; }
        public System.Windows.Media.Color BrandingColor { get; set; }
        public string ClientLicense { get; set; }
        /// <summary>
        /// Label of the exercise to show as selected; the v100 conversion sets it to the first
        /// exercise's label, or null when there are none.
        /// </summary>
        public string SelectedExerciseLabel { get; set; }

        /// <summary>
        /// Converts a version 1 archive info into a version 2.
        /// </summary>
        public static explicit operator SimArchiveProjectInfo_v101(SimArchiveProjectInfo_v100 v)
        {
            // BrandingImage is assigned by reference, so the new object and the source share the
            // same byte array. Each exercise is cast through the nested SimArchiveExerciseInfo
            // operator. Example: exercises labelled A and B give SelectedExerciseLabel A, and an
            // empty array gives null.
            SimArchiveProjectInfo_v101 ret = new SimArchiveProjectInfo_v101();
            ret.BrandingColor = v.BrandingColor;
            ret.BrandingImage = v.BrandingImage;
            ret.ClientLicense = v.ClientLicense;
            ret.Exercises = v.Exercises.Select(x => (SimArchiveExerciseInfo) x).ToArray();
            ret.SelectedExerciseLabel = v.Exercises.Length > 0 ? v.Exercises[0].Label : null;
            ret.HasDemographics = v.HasDemographics;
            // Permissions may be null in the source, so a new manager is built from the old one
            // only when one is present; otherwise the result keeps null.
            if (v.Permissions != null)
                ret.Permissions = new SimulatorPermissionsManager(v.Permissions);
            ret.ProjectLabel = v.ProjectLabel;
            return ret;
        }

        public class SimArchiveUtilityRunInfo
        {
            public string Label { get; set; }
            public UtilityType Type { get; set; }
            public string File { get; set; }

            /// <summary>
            /// Copies label, file and type into a new object; the exercise conversion calls this
            /// for each utility run.
            /// </summary>
            public static explicit operator SimArchiveUtilityRunInfo (SimArchiveProjectInfo_v100.SimArchiveUtilityRunInfo v)
            {
                return new SimArchiveUtilityRunInfo()
                {
                    Label = v.Label,
                    File = v.File,
                    Type = v.Type
                };
            }
        }

        public class SimArchiveExerciseInfo
        {
            public string Label { get; set; }
            public AttributeTable AttributeInfo { get; set; }
            public bool NoneParameter { get; set; }
            public ConditionalPriceInfo ConditionalPriceInfo { get; set; }
            public HoldoutTaskInfo HoldoutTasks { get; set; }
            public ProhibitionsManager Prohibitions { get; set; }
            public SimArchiveUtilityRunInfo[] UtilityRuns { get; set; }
            /// <summary>
            /// Name of the chosen utility run; v100 has no such value, so the conversion leaves it
            /// null.
            /// </summary>
            public string SelectedUtilityRun { get; set; }
            public ConjointScenario[] Scenarios { get; set; }
            public bool ShareRFCSettings { get; set; }
            public bool ShareSoPSettings { get; set; }
            public bool ShareExponent { get; set; }
            public bool ShowErrorForProhibitions { get; set; }
            public bool ExcludeProhibitionsFromSearch { get; set; }
            public bool ShowRFCAttributeCorrelatedErrorWarning { get; set; }

            public static explicit operator SimArchiveExerciseInfo(SimArchiveProjectInfo_v100.SimArchiveExerciseInfo v)
            {
                SimArchiveExerciseInfo ret = new SimArchiveExerciseInfo();
                ret.SelectedUtilityRun = null;
                ret.AttributeInfo = AttributeTable.Create(v.AttributeInfo);
                // The new ConditionalPriceInfo starts empty and tables are added in source order.
                // SetMissingsIncluded and SetTableEnabled then reuse index i for the table just
                // added.
                ret.ConditionalPriceInfo = new ConditionalPriceInfo();
                for (int i = 0; i < v.ConditionalPriceInfo.TableCount; ++i)
                {
                    // These starting arrays are discarded, because GetTable must assign every out
                    // parameter before the values are passed on to AddTable.
                    double[] prices = new double[0];
                    int[][] indices = new int[0][];
                    int attNumber = 0;
                    int[] operators = new int[0];
                    string[] values = new string[0];
                    v.ConditionalPriceInfo.GetTable(i, out attNumber, out operators, out indices, out prices, out values);
                    ret.ConditionalPriceInfo.AddTable(attNumber, operators, indices, prices, values);
                    ret.ConditionalPriceInfo.SetMissingsIncluded(i, v.ConditionalPriceInfo.IsMissingsIncluded(i));
                    ret.ConditionalPriceInfo.SetTableEnabled(i, v.ConditionalPriceInfo.IsTableEnabled(i));
                }
                ret.ExcludeProhibitionsFromSearch = v.ExcludeProhibitionsFromSearch;
                // Holdout tasks are read one at a time through GetTask and appended in the same
                // order to a fresh HoldoutTaskInfo. Each keeps its label, RFC flag, concepts,
                // holdout values and None settings.
                ret.HoldoutTasks = new HoldoutTaskInfo();
                for (int i = 0; i < v.HoldoutTasks.TaskCount; ++i)
                {
                    string label;
                    bool isRfc;
                    string[][] concepts;
                    double[] holdis;
                    bool includeNone;
                    double holdoutNoneValue;
                    v.HoldoutTasks.GetTask(i, out label, out isRfc, out concepts, out holdis, out includeNone, out holdoutNoneValue);
                    ret.HoldoutTasks.AddTask(label, isRfc, concepts, holdis, includeNone, holdoutNoneValue);
                }
                ret.Label = v.Label;
                ret.NoneParameter = v.NoneParameter;
                ret.Prohibitions = new ProhibitionsManager();
                for (int i = 0; i < v.Prohibitions.Count; ++i)
                {
                    var prohib = v.Prohibitions.GetProhibition(i);
                    // Each prohibited combination is rebuilt with new concept arrays and new
                    // AttributeLevelPair objects holding the same attribute and level values, so
                    // the result does not reference the old pair objects.
                    ret.Prohibitions.AddProhibition(new ProhibitedCombination()
                    {
                        Concepts = prohib.Concepts.Select(
                            y => y.Select(
                                z => new AttributeLevelPair()
                                {
                                    Attribute = z.Attribute,
                                    Level = z.Level
                                }).ToArray()).ToArray()
                    });
                }
                // Scenarios and their options are rebuilt as new objects. Each option's Variables
                // goes through ToArray, which gives a new array, and scenario settings go through
                // Clone.
                ret.Scenarios = v.Scenarios.Select(
                    x =>
                        new ConjointScenario()
                        {
                            IncludeNoneOption = x.IncludeNoneOption,
                            Label = x.Label,
                            Options = x.Options.Select(
                                y =>
                                    new BRASATEC.Analysis.Simulation.ScenarioOption()
                                    {
                                        Label = y.Label,
                                        Variables = y.Variables.ToArray()
                                    }).ToArray(),
                            Settings = x.Settings.Clone()
                        }).ToArray();
                ret.ShareExponent = v.ShareExponent;
                ret.ShareSoPSettings = v.ShareSoPSettings;
                ret.ShareRFCSettings = v.ShareRFCSettings;
                ret.ShowErrorForProhibitions = v.ShowErrorForProhibitions;
                ret.ShowRFCAttributeCorrelatedErrorWarning = v.ShowRFCAttributeCorrelatedErrorWarning;
                // Utility runs are cast one by one through SimArchiveUtilityRunInfo's explicit
                // operator. SelectedUtilityRun was set to null above, so no run is selected after
                // conversion.
                ret.UtilityRuns = v.UtilityRuns.Select(x => (SimArchiveUtilityRunInfo)x).ToArray();
                return ret;
            }
        }
    }
}
