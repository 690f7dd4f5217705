namespace BRASATEC.Analysis.Simulation
{
    /// <summary>
    /// One product of a simulation scenario: its label and the value of each variable.
    /// </summary>
    public class ScenarioOption
    {
        public string Label { get; set; }
        public double[] Variables { get; set; }
    }
}
