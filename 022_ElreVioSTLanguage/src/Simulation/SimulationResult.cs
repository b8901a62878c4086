/*
 * The two states a simulation reports: still running or finished.
 */
namespace ElreVio.STLanguage.Simulation
{
    public enum SimulationResult
    {
        InProgress,
        Completed
    }
}
