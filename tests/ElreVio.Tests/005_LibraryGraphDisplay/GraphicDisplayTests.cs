using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElreVio.LibraryGraphDisplay.Simulation;
using ElreVio.Tests.Visualization;
using Xunit;

namespace ElreVio.Tests.LibraryGraphDisplay
{
    /// <summary>
    /// The graphic display's editor (005) as the start joins it through 009's bridge: the screens window of a graphic
    /// display device, its tree, the property panel below it and the start's simulation.
    /// </summary>
    [Collection("Host")]
    public class GraphicDisplayTests : ScreensWindow
    {
        public GraphicDisplayTests() : base(graphicDisplay: true)
        {
        }

        [Fact]
        public void GroupTitles_ATitleAnotherGroupHasIsRefusedWithItsReasonAndPasteWorksAfterIt()
        {
            Select(Node("Visualization"));
            Click("Add group");
            Select(Node("Visualization", "Group 2"));

            Rename("Group 1");

            Assert.Equal("The name \"Group 1\" is already taken.", Shown.Single());
            Run(Node("Visualization", "Group 1", "Screen 1"), "Copy");
            Run(Node("Visualization", "Group 2"), "Paste");
            Run(Node("Visualization", "Group 2"), "Paste");
            Assert.Single(Shown);
            Assert.Equal(new[] { "Group 1", "Group 2" }, Texts(Node("Visualization")));
            Assert.Equal(new[] { "Screen 1", "Screen 1 1" }, Texts(Node("Visualization", "Group 2")));
        }

        [Fact]
        public void Simulation_PlayStartsTheEditorsSimulationAndItsButtonShowsTheSimulatorWhoseWindowNeedsWpf()
        {
            // 005's module, which 009's proxy loaded for the device, and its simulation.
            var editor = ((Lazy<CommandProcessor.ICommandProcessor>)Field(Field(Screens.Module, "_visualizationModuleProxy"), "_lazyVisualizationModule")).Value;
            var simulation = (ISimulationManager)Field(editor, "_simulationManager");

            Press("Play");
            Press("Screens simulation");

            Assert.NotNull(simulation.Service);
            // Under Mono the simulator's WPF window cannot load: each showing tells why.
            Assert.Equal(2, Shown.Count(text => text.Contains("SimulationManager") && text.Contains("PresentationFramework")));
            Press("Stop");
            Assert.Null(simulation.Service);
        }

        /// <summary>Types the title into the property panel below the tree; the panel is told of the change as the IDE's grid tells it.</summary>
        private void Rename(string title)
        {
            var grid = Screens.DockPanels.SelectMany(All).OfType<PropertyGrid>().Single();
            var item = Items(Root(grid.SelectedGridItem)).Single(entry => entry.PropertyDescriptor?.Name == "Title");
            var old = item.Value;
            item.PropertyDescriptor.SetValue(grid.SelectedObject, title);
            typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(item, old) });
            Application.DoEvents();
        }

        private static GridItem Root(GridItem item) => item.Parent == null ? item : Root(item.Parent);

        private static IEnumerable<GridItem> Items(GridItem item) => new[] { item }.Concat(item.GridItems.Cast<GridItem>().SelectMany(Items));

        /// <summary>The simulation's button of the screens window by its text.</summary>
        private void Press(string button)
        {
            Screens.Simulation.Items.Cast<ToolStripItem>().Single(item => item.Text == button).PerformClick();
            Application.DoEvents();
        }

        private static object Field(object owner, string name) => owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }
}
