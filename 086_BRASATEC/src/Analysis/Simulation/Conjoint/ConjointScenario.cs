namespace BRASATEC.Analysis.Simulation.Conjoint
{
    /// <summary>
    /// A conjoint simulation scenario: the products it compares and its settings.
    /// </summary>
    public class ConjointScenario
    {
        public bool IncludeNoneOption { get; set; }
        public string Label { get; set; }
        public ScenarioOption[] Options { get; set; }
        public ConjointScenarioSettings Settings { get; set; }
    }

    public class ConjointScenarioSettings
    {
        public ConjointScenarioSettings Clone()
        {
            return (ConjointScenarioSettings)MemberwiseClone();
        }
    }
}
