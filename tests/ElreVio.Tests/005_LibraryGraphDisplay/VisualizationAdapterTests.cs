using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommandProcessor;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay;
using ElreVio.LibraryGraphDisplay.Editors;
using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.ExternalVariables;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using ElreVio.LibraryGraphDisplay.ScreensTransitions;
using ElreVio.LibraryGraphDisplay.ScreensTransitions.Editor;
using ElreVio.LibraryGraphDisplay.Tree.Models;
using GalaSoft.MvvmLight.Ioc;
using ProgramRelayFbd.Messages.CommandResults;
using ProgramRelayFbd.Messages.Commands;
using ProgramRelayFbd.Messages.Events;
using VisualizationContext.Messages;
using VisualizationContext.Messages.CommandResults;
using VisualizationContext.Messages.Commands;
using VisualizationContext.Messages.Events;
using Xunit;
using Relay = ProgramRelayFbd.Messages;

namespace ElreVio.Tests.LibraryGraphDisplay
{
    /// <summary>
    /// The editor of graphic displays as its host drives it, through VisualizationAdapter.Handle, on a device
    /// package with the editor's sample configuration; the host answers variable look-ups and records events.
    /// In the start's collection: the start's graphic display device makes this module too (its state is static).
    /// </summary>
    [Collection("Host")]
    public class VisualizationAdapterTests : IDisposable, ICommandProcessor, IEventAggregator
    {
        /// <summary>
        /// A fresh folder per test instance. Dispose deletes it with its contents.
        /// </summary>
        private readonly string _package = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly VisualizationAdapter _adapter = new VisualizationAdapter();
        private readonly List<Event> _events = new List<Event>();
        private readonly List<Command> _hostCommands = new List<Command>();
        private IEventHandler _handler;

        public VisualizationAdapterTests()
        {
            Directory.CreateDirectory(_package);
            // Copied under the name Display gives as its configuration file.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GraphicDisplayConfiguration.xml"), Path.Combine(_package, "Editor.xml"));
            // A template whose sections are all empty.
            File.WriteAllText(Path.Combine(_package, "VisuTemplate.exp"), "<CONTAINER>\n  NAME=VISU\n</CONTAINER>\n<PROPERTIES>\n</PROPERTIES>\n<DESCRIPTORS>\n</DESCRIPTORS>\n<NODE_KAT>\n</NODE_KAT>\n");
        }

        /// <summary>
        /// A new Guid per test instance, so no test sees another's identifiers.
        /// </summary>
        public Relay.VariableData Temperature { get; } = new Relay.VariableData(Guid.NewGuid(), "T", false, Relay.VariableType.Dint);

        public Relay.VariableData Alarm { get; } = new Relay.VariableData(Guid.NewGuid(), "Alarm", false, Relay.VariableType.Bool);

        public void Dispose() => Directory.Delete(_package, true);

        /// <summary>
        /// Stands in for the host. Every command is recorded. Only Temperature's id gets a
        /// descriptor, and a selection offering only Bool gets Alarm. Single throws when a
        /// selection lists no types or several. Anything else succeeds.
        /// </summary>
        CommandResult ICommandProcessor.Handle(Command command)
        {
            _hostCommands.Add(command);
            return command switch
            {
                GetVariableDescriptorCommand c when c.VariableUniqueId == Temperature.UniqueId => new GetVariableDescriptorResult(Temperature),
                SelectVariableCommand c when c.VariableTypes.Single() == Relay.VariableType.Bool => new SelectVariableResult(Alarm),
                _ => SuccessfulResult.Instance,
            };
        }

        void IEventAggregator.Publish(Event @event) => _events.Add(@event);

        /// <summary>
        /// Keeps only the last handler registered and hands back no subscription.
        /// </summary>
        IDisposable IEventAggregator.RegisterHandler(object handler)
        {
            _handler = (IEventHandler)handler;
            return null;
        }

        private DisplayDescriptor Display => new DisplayDescriptor(64, 128, 1251, "GraphicDisplayControls.xml", "Editor.xml");

        private T Handle<T>(Command command) where T : CommandResult
        {
            var result = _adapter.Handle(command);
            // On failure the message is the ErrorResult's exception, or else the type of the
            // result received.
            Assert.True(result is T, (result as ErrorResult)?.Exception.ToString() ?? result.GetType().Name);
            return (T)result;
        }

        /// <summary>
        /// The test serves as both the command processor and the event aggregator.
        /// </summary>
        private TreeDescription NewProject() => Handle<LoadDefaultTreeResult>(new LoadDefaultTreeCommand(Display, this, this, _package)).TreeDescription;

        [Fact]
        public void NewProjectHasAGroupWithAScreen()
        {
            var tree = NewProject();

            var root = tree.NodeDescriptions.Single();
            var group = root.Children.Single();
            var screen = group.Children.Single();
            Assert.Equal(("Visualization", "Group 1", "Screen 1"), (root.Text, group.Text, screen.Text));
            Assert.Equal(new[] { "Paste" }, root.ContextMenuCommands.Select(c => c.Text));
            Assert.Equal(screen.ContextMenuCommands.First().CommandUniqueid, screen.DefaultContextMenuCommandId);
            Assert.Equal("Add group", tree.ToolbarCommandDescriptions.Single().Text);
        }

        [Fact]
        public void MemoryEstimateOfOneEmptyScreenIsInFlashMemory()
        {
            NewProject();

            var result = Handle<GetAllocatedMemorySizeResult>(new GetAllocatedMemorySizeCommand());

            Assert.Equal((284, StorageType.FlashMemory), (result.Size, result.StorageType));
        }

        [Fact]
        public void TreeCommandsAddMoveAndRemoveNodes()
        {
            var root = NewProject().NodeDescriptions.Single();
            var group = root.Children.Single();
            var addGroup = _adapter.VisualizationTree.ToolbarCommands.Single().Id;

            Assert.True(Handle<GetCommandStateResult>(new GetCommandState(addGroup, new[] { root.UniqueId })).CanExecute);
            // A group can only be added under the root, not under a group.
            Assert.False(Handle<GetCommandStateResult>(new GetCommandState(addGroup, new[] { group.UniqueId })).CanExecute);
            Handle<SuccessfulResult>(new ExecuteNodeCommand(addGroup, new[] { root.UniqueId }));
            var added = _events.OfType<TreeNodeAdded>().Single();
            Assert.Equal(("Group 2", root.UniqueId), (added.AddingNode.Text, added.ParentUniqueId));
            // The new group's first context command adds a screen to it.
            Handle<SuccessfulResult>(new ExecuteNodeCommand(added.AddingNode.ContextMenuCommands.First().CommandUniqueid, new[] { added.AddingNode.UniqueId }));
            Assert.Equal("Screen 1", _events.OfType<TreeNodeAdded>().Last().AddingNode.Text);

            var screen = group.Children.Single().UniqueId;
            Assert.True(Handle<CanMoveTreeNodeResult>(new CanMoveTreeNodeCommand(screen, added.AddingNode.UniqueId, 0)).IsPermitted);
            Assert.False(Handle<CanMoveTreeNodeResult>(new CanMoveTreeNodeCommand(screen, root.UniqueId, 0)).IsPermitted);
            // The screen goes to index 0 of a group that already holds a "Screen 1". The assertion
            // below expects it renamed "Screen 1 1" and listed first.
            Handle<SuccessfulResult>(new MoveTreeNodeCommand(screen, added.AddingNode.UniqueId, 0));
            Handle<SuccessfulResult>(new RemoveNodeFromTreeCommand(new[] { group.UniqueId }));

            var removed = _events.OfType<TreeNodeRemoved>().Single();
            Assert.Equal((group.UniqueId, root.UniqueId), (removed.RemovingTreeNodeUniqueId, removed.ParentUniqueId));
            Assert.Equal(new[] { "Group 2.Screen 1 1", "Group 2.Screen 1" }, _adapter.VisualizationTree.ScreenNodes.Select(n => n.FullName));
            // An unknown command comes back as an ErrorResult holding UnhandledCommandException,
            // not as a thrown exception.
            Assert.IsType<UnhandledCommandException>(((ErrorResult)_adapter.Handle(new BuildResultCommand())).Exception);
        }

        [Fact]
        public void LibraryHoldsTheCatalogueByGroup()
        {
            NewProject();

            var groups = Handle<GetLibraryComponentsResult>(new GetLibraryComponentsCommand(Guid.Empty)).LibraryGroupDescriptors.ToList();

            Assert.Equal(new[] { "Text", "Editors", "Indicators" }, groups.Select(g => g.Name));
            Assert.Equal(new[] { "Label", "Dynamic text" }, groups[0].Children.Select(e => e.LibraryELementTitle));
            Assert.Equal("ElreVio.LibraryGraphDisplay.Models.IntegerEditorModel", ((IControl)groups[1].Children.First().Prototype).Name);
        }

        [Fact]
        public void BuildPacksTheScreensAndLinksTheirVariables()
        {
            AddEditorBoundToTemperature();
            // The theme's WPF colours cannot load under Mono; the packer packs no theme, so the build gets
            // a theme manager without one.
            SimpleIoc.Default.Unregister<IReadOnlyThemeManager>();
            // SimpleIoc.Default is static, so this registration outlives the test.
            SimpleIoc.Default.Register<IReadOnlyThemeManager>(() => new NoTheme());

            var result = Handle<BuildResult>(new BuildCommand());

            var resource = result.DeviceResources.Single();
            // The single resource goes to address 0x6000, and the same bytes are written to the
            // package.
            Assert.Equal(((ushort)0x6000, "VizuConfig.bin"), (resource.Address, resource.Name));
            Assert.Equal(resource.Resource, File.ReadAllBytes(Path.Combine(_package, "VizuConfig.bin")));
            Assert.Equal(Temperature.UniqueId, result.LinkToVariables.Single().VariableUniqueId);
            Assert.True(File.Exists(Path.Combine(_package, "Visu.exp")));
            Assert.Contains("Object type 12", File.ReadAllText(Path.Combine(_package, "ConfigBin.txt")));
        }

        [Fact]
        public void HostEventsUnbindRemovedVariablesAndRenameThem()
        {
            var editor = AddEditorBoundToTemperature();
            var linked = _events.OfType<VariableLinkedEvent>().Single();
            Assert.Equal((Temperature.UniqueId, editor.GetProperty("Variable").Id, VariableBindingDirection.Bidirectional),
                (linked.VariableUniqueId, linked.TargetUniqueId, linked.Direction));

            // _handler is set when the adapter registers during project load.
            _handler.Handle(new VariableNameChangedEvent(Temperature.UniqueId, "Temp"));
            Assert.Equal("Temp", ((IVariable)editor.GetProperty("Variable").Value).Name);
            // Keyed by the bound property's id and the variable's id, as the link event gave them.
            _handler.Handle(new VariableReferenceRemoved(linked.TargetUniqueId, Temperature.UniqueId));
            Assert.Same(EmptyVariable.Instance, editor.GetProperty("Variable").Value);
        }

        [Fact]
        public void TransitionsByVariableArePickedAsBooleansShownByFullNameAndDroppedWhenTheHostUnbindsThem()
        {
            NewProject();
            var tree = _adapter.VisualizationTree;
            var group = (GroupNode)tree.ScreenGroups.Single();
            var second = tree.AddScreen(group);
            var row = new TransitionViewModel(SimpleIoc.Default.GetInstance<IVariableSelector>(), second.FullName, EmptyVariable.Instance);
            // Sends the host a selection for Bool only, which the host answers with Alarm.
            row.SelectVariableCommand.Execute(null);
            var transition = row.ToModel(tree, group.Screens.First().ScreenModel);
            var repository = SimpleIoc.Default.GetInstance<ITransitionsRepository>();
            repository.Add(transition);

            Assert.Equal("Alarm", row.Variable.Name);
            var rows = new TransitionsPropertyConverter().GetProperties(null, group.Screens.First().ScreenTransitions, null);
            Assert.Equal("Group 1.Screen 2", rows[0].Name);
            // Keyed by the transition's id. The repository drops the transition whose variable
            // goes.
            _handler.Handle(new VariableReferenceRemoved(transition.Id, Alarm.UniqueId));
            Assert.Empty(repository.ScreensTransitions);
        }

        private VisualControlModel AddEditorBoundToTemperature()
        {
            NewProject();
            var library = Handle<GetLibraryComponentsResult>(new GetLibraryComponentsCommand(Guid.Empty)).LibraryGroupDescriptors;
            // The prototype is cloned, so the library's own element is left as it is.
            var editor = (VisualControlModel)((ICloneable)library.Single(g => g.Name == "Editors").Children.First().Prototype).Clone();
            ((ScreenModel)_adapter.VisualizationTree.Screens.Single()).AddControl(editor);
            editor.GetProperty("Variable").Value = Temperature.ToVisualization();
            return editor;
        }

        private sealed class NoTheme : IReadOnlyThemeManager
        {
            public ITheme CurrentTheme => null;
        }

        /// <summary>
        /// A command the adapter does not handle.
        /// </summary>
        private sealed class BuildResultCommand : Command
        {
        }
    }
}
