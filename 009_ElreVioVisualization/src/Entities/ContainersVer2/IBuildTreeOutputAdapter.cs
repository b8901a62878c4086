/*
 * Builds resource records from a builder facade; WriteFilesToContainers raises one creation event
 * per returned record.
 */
using ElreVio.Visualization.Domain.ContainersVer2;
using Owen.ExternalInterfaces.Interfaces;
using System.Collections.Generic;

namespace ElreVio.Visualization.Entities.ContainersVer2
{
    public interface IBuildTreeOutputAdapter
    {
        IEnumerable<ResourceRecord> BuildTree(IVisualizationBuilderFacade builderFacade);
    }
}
