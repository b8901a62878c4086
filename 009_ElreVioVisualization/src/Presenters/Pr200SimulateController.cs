/*
 * Simulation controller subclass that adds nothing to its base.
 */
namespace ElreVio.Visualization.Presenters
{
	internal sealed class Pr200SimulateController : BaseVisualizationSimulateController
	{
		public Pr200SimulateController()
		{
		}
	}
}
