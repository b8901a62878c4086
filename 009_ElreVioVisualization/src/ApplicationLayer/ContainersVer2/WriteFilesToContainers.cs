/*
 * Turns the records a tree adapter builds from the builder facade into domain events, raising one
 * VisualizationResourceRecordCreatedEvent with each record's address, name and data.
 */
using ElreVio.Visualization.Domain.ContainersVer2;
using ElreVio.Visualization.Entities.ContainersVer2;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ExternalInterfaces.InternalVisualization.Messages.Events;
using Owen.General;
using System;

namespace ElreVio.Visualization.ApplicationLayer.ContainersVer2
{
    internal sealed class WriteFilesToContainers : IWriteVisualDataService
    {
        private readonly IBuildTreeOutputAdapter _treeAdapter;
        private readonly IVisualizationBuilderFacade _buildingFacade;

        public WriteFilesToContainers(
            IBuildTreeOutputAdapter treeAdapter, 
            IVisualizationBuilderFacade buildingFacade)
        {
            // Both dependencies are required; a null argument fails construction with
            // ArgumentNullException rather than failing later inside WriteVisualizationData.
            _treeAdapter = treeAdapter ?? throw new ArgumentNullException(nameof(treeAdapter));
            _buildingFacade = buildingFacade ?? throw new ArgumentNullException(nameof(buildingFacade));
        }

        public void WriteVisualizationData()
        {
            // Events are raised in the order BuildTree yields records; an empty sequence raises no
            // events.
            foreach (var item in _treeAdapter.BuildTree(_buildingFacade))
            {
                DomainEvents.Raise(
                    new VisualizationResourceRecordCreatedEvent(item.Address, item.Name, item.Data));
            }
        }
    }
}
