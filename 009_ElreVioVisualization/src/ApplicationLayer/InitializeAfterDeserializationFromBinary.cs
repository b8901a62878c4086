/*
 * Wraps another deserialize processor and finishes the objects that the inner processor restored
 * from binary data. The inner processor runs first, so the tree is already filled. Then the
 * transitions of every screen shape in each loop's active layer are linked through the
 * visualization facade. Finally each screen view model's device is initialized by a
 * ScreenDeviceFactory built on the facade's host.
 */
using System;
using System.Linq;
using ElreVio.Visualization.Factories;
using ElreVio.Visualization.Presenters;

namespace ElreVio.Visualization.ApplicationLayer;

public sealed class InitializeAfterDeserializationFromBinary :
IDeserializeCommandProcessor
{
    readonly IDeserializeCommandProcessor _commandProcessor;
    readonly IVisualizationFacade _visualizationFacade;

    public InitializeAfterDeserializationFromBinary(
        IDeserializeCommandProcessor commandProcessor,
        IVisualizationFacade visualizationFacade)
    {
        _commandProcessor = commandProcessor ??
                            throw new ArgumentNullException(nameof(commandProcessor));
        _visualizationFacade = visualizationFacade ??
                               throw new ArgumentNullException(nameof(visualizationFacade));
    }

    public void Handle(DeserializeCommand command)
    {
        // Инициализировать объекты
        _commandProcessor.Handle(command);

        // Listed once so that both passes below read the same snapshot of descriptions.
        var treeNodeDescriptionEnumerable = command.VisualizationTree.TreeNodeDescriptions.GetAllTreeNodeDescriptions()
            .ToList();
        // Установить связи переходов
        foreach (var item in treeNodeDescriptionEnumerable.OfType<LoopViewModel>().SelectMany(item =>
                     item.GetDocument().ActiveLayer.Nodes.OfType<ScreenBaseShape>())
                     .Select(item => ((ScreenShapeProperty)item.ScreenProperty).Transitions))
            item.InitializeAfterDeserialized(_visualizationFacade);
        // A new factory is created on each Handle call.
        var screensFactory = new ScreenDeviceFactory(_visualizationFacade.Host);
        foreach (var item in treeNodeDescriptionEnumerable.OfType<ScreenViewModel>())
            screensFactory.InitializeDeviceAfterDeserialization(item.ScreenDevice);
    }
}
