/*
 * Translates descriptions received from the visualization module into editor models: tree nodes
 * with their context-menu commands, a display descriptor for a device family, storage types and
 * library groups. Node translation builds each node, registers it by UniqueId in a dictionary
 * supplied by the caller, and then recurses into its children, so each child can look up its
 * parent as it is created. All commands from one call share a single execution service bound to
 * the module.
 */
using CommandProcessor;
using Owen.General;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.ContainersVer2;
using ElreVio.Visualization.Entities;
using System.Collections.Generic;
using System.Linq;
using ElreVio.Visualization.ApplicationLayer.ContainersVer2;
using VisCxLibInterop = VisualizationContext.Messages;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Domain.ContainersVer2;

namespace ElreVio.Visualization.Infrastructure.ContainersVer2;

internal sealed class VisualizationTranslator
{
    private readonly ICommandProcessor _visualizationModule;
    
    public VisualizationTranslator(ICommandProcessor visualizationModule)
    {
        _visualizationModule = visualizationModule;
    }

    public IEnumerable<ITreeNodeDescription> FromVisualizationContext(IEnumerable<VisCxLibInterop.NodeDescription> nodeDescriptions, IDictionary<System.Guid, ITreeNodeDescription> parents)
    {
        // The Select is deferred: nodes are created and added to parents only when the result is
        // enumerated. Enumerating it a second time adds every UniqueId again, and Add then throws
        // on the repeated key.
        return nodeDescriptions.Select(item => FromVisualizationContext(item, parents));
    }

    public IEnumerable<CommandViewModel> FromVisualizationContext(IEnumerable<VisCxLibInterop.CommandDescription> descriptions)
    {
        // One service is created per call and shared by every command translated from this
        // sequence.
        ExecuteTreeNodeCommandService executeCommandService = new ExecuteTreeNodeCommandService(_visualizationModule);

        return descriptions.Select(item => FromVisualizationContext(item, executeCommandService));
    }

    public static VisualizationContext.Messages.DisplayDescriptor GetDisplayDescriptor(ContainersVer2System deviceFamily)
    {
        if (deviceFamily == null)
        {
            throw new System.ArgumentNullException(nameof(deviceFamily));
        }

        // Height comes before Width in the descriptor's arguments. The display must be a
        // GraphicsDisplay, or the cast throws InvalidCastException.
        return new VisualizationContext.Messages.DisplayDescriptor(
            deviceFamily.Display.Height,
            deviceFamily.Display.Width,
            deviceFamily.Display.CodePage,
            deviceFamily.ResourceVisualObjects,
            ((GraphicsDisplay)deviceFamily.Display).AdditionalConfigurationFile);
    }

    public static StorageType FromVisualizationContext(VisualizationContext.Messages.StorageType storageType)
    {
        switch (storageType)
        {
            case VisualizationContext.Messages.StorageType.Constant:
                return StorageType.Constant;
            case VisualizationContext.Messages.StorageType.Variable:
                return StorageType.Variable;
            // Any storage type other than Constant or Variable throws NotSupportedException.
            default:
                throw new System.NotSupportedException();
        }
    }

    public static IEnumerable<ILibraryGroupDescriptor> FromVisualizationContext(IEnumerable<VisCxLibInterop.LibraryGroupDescriptor> groupDescriptors)
    {
        return groupDescriptors.Select(group => new LibraryGroup(group.Name, group.Image, group.SmallImage, group.Children
            .Select(item => new LibraryElement
            (
                item.IconImage,
                item.ThumbnailImage,
                item.LibraryELementTitle,
                item.LibraryElementDescription,
                item.Prototype)

        )));
    }

    private ITreeNodeDescription FromVisualizationContext(VisCxLibInterop.NodeDescription nodeDescription, IDictionary<System.Guid,ITreeNodeDescription> parents)
    {
        TreeNodeModel node = new TreeNodeModel(nodeDescription.UniqueId, FromVisualizationContext(nodeDescription.ContextMenuCommands))
        {
            Text = nodeDescription.Text,
            Image = nodeDescription.Image,
            Parent = nodeDescription.ParentUniqueId.Equals(System.Guid.Empty) ? 
                 null : 
                 parents.TryGetValue(nodeDescription.ParentUniqueId, out ITreeNodeDescription? value) ? value : null,
            Description = nodeDescription.Description,
            DefaultContextMenuCommandId = nodeDescription.DefaultContextMenuCommandId,
            PropertiesViewModel = nodeDescription.PropertiesViewModel
        };

        // The node is registered before its children are translated so that each child finds it as
        // its parent; a UniqueId already in the dictionary makes Add throw.
        parents.Add(node.UniqueId, node);

        node.Children.AddRange(nodeDescription.Children.Select(item => FromVisualizationContext(item, parents)), false);

        return node;
    }

    private static CommandViewModel FromVisualizationContext(VisCxLibInterop.CommandDescription description, IExecuteTreeNodeCommandService executeTreeNodeCommandService) =>
            new CommandViewModel(new TreeNodeCommand(description.CommandUniqueid, executeTreeNodeCommandService), description.Text, description.Description, description.Image);
 
}
