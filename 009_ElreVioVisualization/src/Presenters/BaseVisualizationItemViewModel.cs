/*
 * Abstract tree-node description that can also hand out the Nevron drawing document shown for the
 * item.
 */
using ElreVio.Visualization.Domain;
using Nevron.Diagram;

namespace ElreVio.Visualization.Presenters
{
	internal abstract class BaseVisualizationItemViewModel : BaseTreeNodeDescription
	{
		
		public abstract NDrawingDocument GetDocument();
		protected BaseVisualizationItemViewModel()
		{
		}
	}
}
