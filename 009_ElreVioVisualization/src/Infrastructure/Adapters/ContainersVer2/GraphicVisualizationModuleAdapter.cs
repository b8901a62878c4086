/*
 * Connects the editor's visualization facade to the graphic visualization module. Each operation
 * wraps its request in a command, sends it to the shared command processor, and turns the result
 * back into tree descriptions, permissions or memory reservations. Loading the default tree
 * follows the same sequence as deserialization. Keyboard shortcuts drive copy, paste and delete on
 * the current selection, and drag checks ask the processor whether a move is permitted. Analysis
 * reserves the reported memory before returning an object that writes files to containers. Errors
 * raised while handling user input are shown through the host instead of being propagated.
 */
using ElreVio.Visualization.ApplicationLayer;
using ElreVio.Visualization.ApplicationLayer.ContainersVer2;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Domain.ContainersVer2;
using ElreVio.Visualization.Entities.ContainersVer2;
using ElreVio.Visualization.Infrastructure.ContainersVer2;
using ElreVio.Visualization.Presenters;
using CommandProcessor;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General;
using Owen.General.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VisualizationContext.Messages;
using VisualizationContext.Messages.CommandResults;
using VisualizationContext.Messages.Commands;
using Keys = System.Windows.Forms.Keys;

namespace ElreVio.Visualization.Infrastructure.Adapters.ContainersVer2;

public sealed class GraphicVisualizationModuleAdapter : BaseVisualizationModuleFacade
{
    private readonly ICommandProcessor _visualizationModule;
    private readonly IHostContract _host;
    private readonly ILibraryController _libraryController;
    private readonly IEventAggregator _eventAggregator;
    private readonly IBuildTreeOutputAdapter _buildTreeAdapter;
    /// <summary>
    /// The translator is built once from the same command processor and reused for every result the
    /// adapter converts.
    /// </summary>
    private readonly VisualizationTranslator _translator;

    public override IScreenCopyPasteService CopyPasteService { get; }

    public GraphicVisualizationModuleAdapter(ICommandProcessor visualizationModule,
                                             IHostContract host,
                                             ILibraryController libraryController,
                                             IEventAggregator eventAggregator,
                                             IBuildTreeOutputAdapter buildTreeAdapter)
    {
        // Host, module and library controller are required, while the event aggregator and build
        // adapter are stored without a null check.
        _host = host ?? throw new ArgumentNullException(nameof(host));
        _visualizationModule = visualizationModule ?? throw new ArgumentNullException(nameof(visualizationModule));
        _libraryController = libraryController ?? throw new ArgumentNullException(nameof(libraryController));
        _eventAggregator = eventAggregator;
        _translator = new VisualizationTranslator(visualizationModule);
        _buildTreeAdapter = buildTreeAdapter;
        // The copy-paste service uses the same command processor, so pasted nodes go through the
        // same module as all other edits.
        CopyPasteService = new TreeCopyPasteService(visualizationModule);
    }

    public override void LoadDefaultTree(IVisualizationTree tree)
    {
        // Same steps as deserialization but with no serialized data: the module builds its default
        // tree for the host's device family, and the translated nodes and toolbar commands are
        // appended to the given tree.
        var ds = VisualizationTranslator.GetDisplayDescriptor((_host.GetDeviceDescription().DeviceFamily as Owen.ProgrammableRelay.ContainersVer2.ContainersVer2System)!);
        var handler = VisualizationCommandHandler.WithLogicCommandHandler(tree, _visualizationModule, _host);
        var result = _visualizationModule.Handle(new LoadDefaultTreeCommand(ds, handler, _eventAggregator, _host.DevicePackageLocation)).ThrowIfCommandExecutedWithException().As<LoadDefaultTreeResult>();
        tree.TreeNodeDescriptions.AddRange(_translator.FromVisualizationContext(result.TreeDescription.NodeDescriptions, new Dictionary<System.Guid, ITreeNodeDescription>()));
        tree.ToolbarCommands.AddRange(_translator.FromVisualizationContext(result.TreeDescription.ToolbarCommandDescriptions));
    }

    public override void SelectTreeNodes(IEnumerable<ITreeNodeDescription> treeNodes, IVisualizationTree visualizationTree)
        => visualizationTree.SelectedNodeDescriptions = treeNodes.ToList();

    internal override async void HandleTreeViewKeyDown(IVisualizationTree visualizationTree, KeyEventArgs e)
    {
        switch (e.KeyCode)
        {
            // Copy and paste react only while Control is held; C or V alone does nothing.
            case Keys.C:
                if (e.Control)
                {
                    CopyPasteService.Copy(visualizationTree.SelectedNodeDescriptions);
                }
                break;
            case Keys.V:
                if (e.Control)
                {
                    try
                    {
                        // Paste is awaited so that an exception thrown from it reaches the catch
                        // below and is shown to the user.
                        await CopyPasteService.PasteTo(visualizationTree);
                    }
                    catch (Exception ex)
                    {
                        _host.ShowErrorMessageWithDetails(ex);
                    }
                }
                break;
            case Keys.Delete:
                // Delete acts without a modifier key and removes every selected node in one
                // command; an error from it is shown to the user here.
                try
                {
                    _visualizationModule.Handle(new RemoveNodeFromTreeCommand(visualizationTree.SelectedNodeDescriptions.Select(item => item.UniqueId)))
                        .ThrowIfCommandExecutedWithException();
                }
                catch (Exception ex)
                {
                    _host.ShowErrorMessageWithDetails(ex);
                }
                break;
        }
    }

    internal override bool CanDropNodeToTree(IVisualizationTreeView treeView, NLightUIItemDragDropEventArgs args)
    {
        var dragItem = args.Item.GetDataBoundItem<ITreeNodeDescription>();
        var targetNode = treeView.VisibleNodeFromY(args.MousePosition.Y);
        var targetDescription = targetNode?.GetDataBoundItem<ITreeNodeDescription>();
        // A drop is refused when the cursor is over no node or when the effect includes Link,
        // before the processor is asked anything.
        if (targetDescription == null ||
            (args.Effect & DragDropEffects.Link) == DragDropEffects.Link)
        {
            return false;
        }
        try
        {
            // With Copy, the dragged node would become a sibling of the target: the parent is the
            // target's parent (Guid.Empty at the root), and the index comes from the mouse
            // position.
            if ((args.Effect & DragDropEffects.Copy) == DragDropEffects.Copy)
            {
                return _visualizationModule.Handle(new CanMoveTreeNodeCommand(dragItem.UniqueId,
                                                                              targetDescription.Parent?.UniqueId ?? System.Guid.Empty,
                                                                              treeView.GetDropTargetIndex(targetNode, args.MousePosition)))
                    .ThrowIfCommandExecutedWithException()
                    .As<CanMoveTreeNodeResult>()
                    .IsPermitted;
            }
            else if ((args.Effect & DragDropEffects.Move) == DragDropEffects.Move)
            {
                return _visualizationModule.Handle(new CanMoveTreeNodeCommand(dragItem.UniqueId, targetDescription.UniqueId, targetDescription.Children.Count))
                    .ThrowIfCommandExecutedWithException()
                    .As<CanMoveTreeNodeResult>()
                    .IsPermitted;
            }
        }
        catch (Exception exception)
        {
            // A processor error is shown, and the drop is then refused by falling through to
            // return false.
            _host.ShowErrorMessageWithDetails(exception);
        }
        // Also reached when the effect has neither the Copy flag nor the Move flag.
        return false;
    }

    public override int GetVisualizationAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData)
        => throw new NotSupportedException();

    public override IVisualObject AnalizeVisualization(IVisualizationTree tree, IBuilderFacade buildingFacade)
    {
        // The module reports both the size the visualization needs and which RAM area holds it,
        // and the block is reserved in that area before the visual object is created.
        var result = _visualizationModule.Handle(new GetAllocatedMemorySizeCommand()).ThrowIfCommandExecutedWithException()
            .As<GetAllocatedMemorySizeResult>();
        switch (result.StorageType)
        {
            case StorageType.SystemArea:
                buildingFacade.ReserveSystemRamMemoryBlock(result.Size);
                break;
            case StorageType.VisualizationArea:
                buildingFacade.ReserveVisualizationRamMemoryBlock(result.Size);
                break;
            // Any other storage type stops analysis without reserving memory.
            default:
                throw new NotSupportedException();
        }
        // The returned object writes the built tree into containers through the build adapter,
        // using the facade as IVisualizationBuilderFacade.
        return new GraphicVisualObject(new WriteFilesToContainers(_buildTreeAdapter, buildingFacade as IVisualizationBuilderFacade));
    }
}
