/*
 * A tree node that also carries its screen model, editor and settable transitions.
 */
using System.Collections.Generic;

namespace ElreVio.GraphicInterfaces
{
	public interface IScreenTreeNodeModel : ITreeNode
	{
		IGraphicScreen ScreenModel { get; }
		IGraphicEditor Editor { get; }
		IEnumerable<ITransition> ScreenTransitions { get; set; }
	}
}
