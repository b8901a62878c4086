/*
 * Deserializes stored visualization bytes into the caller's visualization tree. It sends them to
 * the visualization command processor and translates the returned tree description back into
 * tree-node and toolbar descriptions. The display descriptor is built from the host's current
 * device family. A command handler bound to the target tree travels with the command so the
 * processor can call back into the editor while loading.
 */
using ElreVio.Visualization.ApplicationLayer;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Entities.ContainersVer2;
using ElreVio.Visualization.Infrastructure.ContainersVer2;
using CommandProcessor;
using Owen.ExternalInterfaces;
using Owen.General;
using System.Collections.Generic;
using VisualizationContext.Messages;
using VisualizationContext.Messages.CommandResults;

namespace ElreVio.Visualization.Infrastructure.Adapters.ContainersVer2;

public sealed class DeserializeGraphicCommandProcessor : IDeserializeCommandProcessor
{
    private readonly ICommandProcessor _visualizationContext;
    private readonly IEventAggregator _eventAggregator;
    private readonly IHostContract _host;

    public DeserializeGraphicCommandProcessor(ICommandProcessor visualizationContext, IEventAggregator eventAggregator, IHostContract host)
    {
        _visualizationContext = visualizationContext;
        _eventAggregator = eventAggregator;
        _host = host;
    }

    public void Handle(DeserializeCommand command)
    {
        var translator = new VisualizationTranslator(_visualizationContext);
        // The device family is cast to the containers system type because the display descriptor
        // is built from that type.
        var ds = VisualizationTranslator.GetDisplayDescriptor((_host.GetDeviceDescription().DeviceFamily as Owen.ProgrammableRelay.ContainersVer2.ContainersVer2System)!);
        var handler = VisualizationCommandHandler.WithLogicCommandHandler(command.VisualizationTree, _visualizationContext, _host);
        // ThrowIfCommandExecutedWithException turns a failed result into an exception before the
        // cast to DeserializeResult, so a failed load adds nothing to the tree.
        var result = _visualizationContext.Handle(new VisualizationContext.Messages.Commands.DeserializeCommand(command.SerializedData, ds, _host.DevicePackageLocation, handler, _eventAggregator))
            .ThrowIfCommandExecutedWithException()
            .As<DeserializeResult>();
        // Translated nodes are appended to whatever the tree already holds, and each call gets a
        // fresh, empty Guid-keyed dictionary.
        command.VisualizationTree.TreeNodeDescriptions.AddRange(translator.FromVisualizationContext(result.TreeDescription.NodeDescriptions, new Dictionary<System.Guid, ITreeNodeDescription>()));
        command.VisualizationTree.ToolbarCommands.AddRange(translator.FromVisualizationContext(result.TreeDescription.ToolbarCommandDescriptions));
    }
}
