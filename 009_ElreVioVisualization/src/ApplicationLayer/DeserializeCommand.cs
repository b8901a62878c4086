/*
 * Carries the serialized bytes and the visualization tree they are loaded into; neither value is
 * checked for null.
 */
using ElreVio.Visualization.Domain;

namespace ElreVio.Visualization.ApplicationLayer;

public class DeserializeCommand
{
    public IVisualizationTree VisualizationTree { get; }
    public byte[] SerializedData { get; }


    public DeserializeCommand(byte[] serializedData, IVisualizationTree visualizationTree)
    {
        SerializedData = serializedData;
        VisualizationTree = visualizationTree;
    }
}
