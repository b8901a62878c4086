using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ElreVio.Visualization.Domain;

namespace ElreVio.Visualization.Entities.ContainersVer2
{
    /// <summary>The graphic module's tree as the screens manager shows it (the module keeps the tree; this mirrors it).</summary>
    internal sealed class VisualizationTree : IVisualizationTree
    {
        public ICollection<ITreeNodeDescription> SelectedNodeDescriptions { get; set; } = new List<ITreeNodeDescription>();

        public BindingList<ITreeNodeDescription> TreeNodeDescriptions { get; } = new BindingList<ITreeNodeDescription>();

        public List<ICommandDescription> ToolbarCommands { get; } = new List<ICommandDescription>();

        /// <summary>Screens of a graphic visualization are opened by the module.</summary>
        public void ShowDefaultPage()
        {
        }

        public ITreeNodeDescription FindByUniqueId(Guid uniqueId) =>
            TreeNodeDescriptions.GetAllTreeNodeDescriptions().FirstOrDefault(item => item.UniqueId == uniqueId);
    }
}
