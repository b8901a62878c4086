/*
 * Adds a settable variable to a transition between two screens.
 */
namespace ElreVio.GraphicInterfaces
{
	public interface ITransitionByVariable : ITransition
	{
		IVariable Variable { get; set; }
	}
}
