using System;
using System.Collections.Generic;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Domain.ContainersVer2;

namespace ElreVio.Visualization.ApplicationLayer.ContainersVer2
{
    /// <summary>A command of the graphic module's tree, run by the module (by its id).</summary>
    public sealed class TreeNodeCommand : ITreeNodeCommand
    {
        private readonly IExecuteTreeNodeCommandService _service;

        public TreeNodeCommand(Guid uniqueId, IExecuteTreeNodeCommandService service)
        {
            UniqueId = uniqueId;
            _service = service;
        }

        public Guid UniqueId { get; }

        public void Execute(IEnumerable<ITreeNodeDescription> treeNodes) => _service.Execute(this, treeNodes);

        public bool CanExecute(IEnumerable<ITreeNodeDescription> treeNodes) => _service.CanExecute(this, treeNodes);
    }
}
