/*
 * Carries the visualization tree to be serialized, without checking it for null.
 */
using ElreVio.Visualization.Domain;

namespace ElreVio.Visualization.ApplicationLayer;

public class SerializeCommand
{
    public IVisualizationTree VisualizationTree { get; }


    public SerializeCommand(IVisualizationTree visualizationTree)
    {
        VisualizationTree = visualizationTree;
    }
}
