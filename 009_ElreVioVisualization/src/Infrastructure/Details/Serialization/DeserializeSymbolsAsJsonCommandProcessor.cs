/*
 * Rebuilds the loop branch of a visualization tree from the UTF-8 JSON bytes that
 * SerializeSymbolsAsJsonCommandProcessor writes. Handle decodes the bytes into loop store models,
 * turns each into a snapshot, a Loop entity and a loop view model with one screen view model per
 * screen shape, and puts every loop under one shared LoopsViewModel container. While the loops are
 * built, screen-device and unresolved-variable domain events are captured into lists. Once all
 * loops exist, the captured events are replayed through their handlers, and only then is the
 * container attached to the tree.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using ElreVio.Visualization.ApplicationLayer;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Domain.Events;
using ElreVio.Visualization.Elements;
using ElreVio.Visualization.Entities;
using ElreVio.Visualization.Helper;
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;
using ElreVio.Visualization.Presenters;
using Owen.General;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization
{
    public sealed class DeserializeSymbolsAsJsonCommandProcessor : IDeserializeCommandProcessor
    {
        private readonly JsonSerializerOptions _serializerOptions;
        private readonly IVisualizationFacade _visualizationFacade;

        internal DeserializeSymbolsAsJsonCommandProcessor(JsonSerializerOptions serializerOptions,
                                                          IVisualizationFacade visualizationFacade)
        {
            _serializerOptions = serializerOptions;
            _visualizationFacade = visualizationFacade;
        }

        public void Handle(DeserializeCommand command)
        {
            // A JSON literal null deserializes to null and is turned into a JsonException here,
            // while malformed JSON already throws inside Deserialize. An empty array gives an
            // empty list, which still ends with an empty container added to the tree.
            var loopStoreModels =
                JsonSerializer.Deserialize<List<LoopStoreModel>>(Encoding.UTF8.GetString(command.SerializedData), _serializerOptions)
             ?? throw new JsonException();

            // Container that becomes the parent of every restored loop, created with no commands
            // and the empty tree-node command.
            var childs = new LoopsViewModel(Enumerable.Empty<ICommandDescription>(), EmptyTreeNodeCommand.Instance);
            // The cast throws InvalidCastException if the command carries a different tree
            // implementation.
            var visualizationTree = (VisualizationTree)command.VisualizationTree;
            var screenDeviceEvents = new List<ScreenDeviceDiscoveredEvent>();
            var variableReferenceEvents = new List<VariableReferenceNotResolvedEvent>();
            // The combined handler registration is disposed when Handle exits, including on an
            // exception, so the capture lasts only for this call.
            using var registeredHandlers
                = DomainEvents.RegisterHandler((ScreenDeviceDiscoveredEvent ev) => screenDeviceEvents.Add(ev))
                              .Union(DomainEvents.RegisterHandler((VariableReferenceNotResolvedEvent ev) => variableReferenceEvents.Add(ev)));
            // Loops are restored in the order of the JSON array, and each loop gets its screen
            // children before it is added to the container.
            foreach (var loopSnapshot in loopStoreModels.Select(item => item.CreateLoopSnapshot()))
            {
                var loopViewModel = visualizationTree.CreateLoopViewModel(Entities.Loop.FromSnapshot(loopSnapshot, _visualizationFacade), childs);
                loopViewModel.Children.AddRange(CreateScreenViewModels(loopViewModel, visualizationTree), true);
                childs.Children.Add(loopViewModel, true);
            }

            // Screens are gathered from every loop only after all loops exist, so the
            // transition-number restore below sees screens from every loop, not just those built
            // so far.
            var screenDevices = childs.Children.GetAllTreeNodeDescriptions().OfType<LoopViewModel>().SelectMany(item => item.GetScreenShapes())
                                      .ToList().Select(item => item.ScreenProperty.Screen);

            // Replaying the events after construction rather than inside the handlers gives
            // RestoreTransitionNumberScreen the complete screen set.
            var screenDeviceEvent = new RestoreTransitionNumberScreen(screenDevices);
            screenDeviceEvents.ForEach(item => screenDeviceEvent.Handle(item));
            var variableReferenceEvent = new VariableReferenceNotResolvedEventHandler(_visualizationFacade.Host);
            variableReferenceEvents.ForEach(item => variableReferenceEvent.Handle(item));
            // Attaching the container last means the tree receives the loop branch only after its
            // children and events are done.
            visualizationTree.TreeNodeDescriptions.Add(childs, true);
        }

        /// <summary>
        /// Produces one screen view model per screen shape of the loop, each created with that loop
        /// as its parent.
        /// </summary>
        private static IEnumerable<Domain.ITreeNodeDescription> CreateScreenViewModels(LoopViewModel loopViewModel,
                                                                                       VisualizationTree visualizationTree)
            => loopViewModel.GetScreenShapes().Select(item => visualizationTree.CreateScreenViewModel(item.ScreenProperty.Screen, item,
                                                                                                                  loopViewModel));
    }
}
