/*
 * Writes visualization data; WriteFilesToContainers implements it by raising one event per built
 * record.
 */
namespace ElreVio.Visualization.Domain.ContainersVer2
{
    internal interface IWriteVisualDataService
    {
        void WriteVisualizationData();
    }
}
