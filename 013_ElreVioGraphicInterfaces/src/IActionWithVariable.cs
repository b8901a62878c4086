/*
 * Extends an action with the variable that the action works on.
 */
namespace ElreVio.GraphicInterfaces
{
   public interface IActionWithVariable : IAction
   {
	  IVariable Variable { get; }
   }
}
