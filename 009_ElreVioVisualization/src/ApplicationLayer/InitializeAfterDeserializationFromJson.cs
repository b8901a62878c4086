/*
 * Wraps another deserialize processor and finishes the objects that the inner processor restored
 * from JSON. The inner processor runs first. Next, the transitions of screen shapes in every loop
 * are linked through the visualization facade. Then each screen device's document gets the host's
 * device description and a ModifiedService that notifies both the device itself and the host's
 * modified handler. Last, the document's control elements are initialized with the host. The host
 * is required and checked for null, as are the other dependencies.
 */
using System;
using System.Linq;
using ElreVio.Visualization.Presenters;
using Nevron.Diagram;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization.ApplicationLayer;

public sealed class InitializeAfterDeserializationFromJson : 
IDeserializeCommandProcessor
{
    readonly IDeserializeCommandProcessor _commandProcessor;
    readonly IVisualizationFacade _visualizationFacade;
    readonly IHostContract _host;

    public InitializeAfterDeserializationFromJson(
        IDeserializeCommandProcessor commandProcessor,
        IVisualizationFacade visualizationFacade,
        IHostContract host)
    {
        _commandProcessor = commandProcessor ??
                            throw new ArgumentNullException(nameof(commandProcessor));
        _visualizationFacade = visualizationFacade ??
                               throw new ArgumentNullException(nameof(visualizationFacade));
        _host = host ?? throw new ArgumentNullException(nameof(host));
    }

    public void Handle(DeserializeCommand command)
    {
        // Инициализировать объекты
        _commandProcessor.Handle(command);

        // Listed once so that the transition pass and the screen pass read the same snapshot.
        var treeNodeDescriptionEnumerable = command.VisualizationTree.TreeNodeDescriptions.GetAllTreeNodeDescriptions()
            .ToList();
        // Установить связи переходов
        foreach (var item in treeNodeDescriptionEnumerable.OfType<LoopViewModel>().SelectMany(item =>
                     item.GetDocument().ActiveLayer.Nodes.OfType<ScreenBaseShape>())
                     .Select(item => ((ScreenShapeProperty)item.ScreenProperty).Transitions))
            item.InitializeAfterDeserialized(_visualizationFacade);

        // Fetched once and shared by every screen document below.
        var deviceDescription = _host.GetDeviceDescription();
        foreach (var item in from item in treeNodeDescriptionEnumerable.OfType<ScreenViewModel>() select item.ScreenDevice)
        {
            // Both casts below throw if ScreenDocument is not a Nevron drawing document.
            item.ScreenDocument.SetDeviceDescription(deviceDescription);
            ((NDocument)item.ScreenDocument).ServiceManager.AddService(
                new ModifiedService(
                    (NDrawingDocument)item.ScreenDocument,
                    new IModifiedEventHandler[] { item, _host.GetModifiedEventHandler() }));

            // Only ControlElement nodes of the active layer are initialized; other layers are not
            // visited.
            foreach (var element in item.ScreenDocument.ActiveLayer.Nodes.OfType<ControlElement>())
                element.InitializeAfterDeserialized(_host);
        }
    }
}
