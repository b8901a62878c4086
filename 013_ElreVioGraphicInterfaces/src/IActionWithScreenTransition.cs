/*
 * Gives the full name of the screen that an action transitions to.
 */
namespace ElreVio.GraphicInterfaces
{
	public interface IActionWithScreenTransition
	{
		string ScreenFullName { get; }
	}
}
