namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// What a user of the simulator may do with an archived project.
    /// </summary>
    public class SimulatorPermissionsManager
    {
        public SimulatorPermissionsManager()
        {
        }

        public SimulatorPermissionsManager(SimulatorPermissionsManager source)
        {
        }
    }
}
