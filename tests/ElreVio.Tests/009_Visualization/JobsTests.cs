using System.Linq;
using System.Windows.Forms;
using ElreVio.Visualization;
using ElreVio.Visualization.Presenters;
using Host;
using Xunit;

namespace ElreVio.Tests.Visualization
{
    // Each job of the visualization part (v1: the device's symbol display), run from the start's screens window.
    [Collection("Host")]
    public class JobsTests : ScreensWindow
    {
        /// <summary>
        /// A freshly joined module has one group holding one screen, and the manager is docked
        /// exactly once.
        /// </summary>
        [Fact]
        public void Join_DocksTheScreensManagerWithTheDefaultTree()
        {
            Assert.Single(Screens.DockPanels);
            Assert.Equal(new[] { "Group 1" }, Texts(Node("Screens")));
            Assert.Equal(new[] { "Screen 1" }, Texts(Node("Screens", "Group 1")));
        }

        [Fact]
        public void TreeCommands_AddGroupAndScreen_Remove()
        {
            Select(Node("Screens"));
            Click("Add group of screens");
            // Screen names are numbered within their group, so the new Group 2 starts again at
            // "Screen 1".
            Run(Node("Screens", "Group 2"), "Add screen");
            Run(Node("Screens", "Group 1"), "Add screen");
            Assert.Equal(new[] { "Group 1", "Group 2" }, Texts(Node("Screens")));
            Assert.Equal(new[] { "Screen 1" }, Texts(Node("Screens", "Group 2")));
            Assert.Equal(new[] { "Screen 1", "Screen 2" }, Texts(Node("Screens", "Group 1")));

            // Remove asks before it acts, and the question is recorded in Shown.
            Run(Node("Screens", "Group 1", "Screen 1"), "Remove");

            Assert.Equal("Remove \"Screen 1\"?", Shown.Last());
            Assert.Equal(new[] { "Screen 2" }, Texts(Node("Screens", "Group 1")));
        }

        [Fact]
        public void ScreenEditor_PlacesALibraryElementAndEditsItsProperties()
        {
            var view = EditScreen(Node("Screens", "Group 1", "Screen 1"));
            Assert.Equal("Screen \"Screen 1\"", Screens.Documents.Single().Text);
            // Master names are trimmed because only the visible name is compared.
            Assert.Equal(new[] { "Text", "Logic value", "Button", "Clock", "List", "Dynamic text", "Number" },
                Screens.LibraryBrowser.Tabs.SelectMany(tab => tab.Document.Masters).Select(master => master.Name.Trim()));

            var label = Drop(view, "Text", 2, 1);
            Assert.Same(label, Screens.SelectedElement);
            // The panel's names differ from the element's: "Length" writes ElementLength, and "X"
            // and "Y" write CoordinateX and CoordinateY.
            Property("Text").SetValue(null, "Hello");
            Property("Length").SetValue(null, "6");
            Property("X").SetValue(null, "2");

            Assert.Equal(("Hello", 6), (label.GetProperty("Text").Value, (int)label.GetProperty("ElementLength").Value));
            // Y stays 1, the line the element was dropped on.
            Assert.Equal((2, 1), (System.Convert.ToInt32(label.GetProperty("CoordinateX").Value), System.Convert.ToInt32(label.GetProperty("CoordinateY").Value)));
            Assert.True(Screens.IsModified);
        }

    
        [Fact]
        public void LoopDiagram_ShowsTheGroupsScreens()
        {
            Run(Node("Screens", "Group 1"), "Add screen");
            Run(Node("Screens", "Group 1"), "Edit group");

            Assert.Equal("Group \"Group 1\"", Screens.Documents.Single().Text);
            // Editing a group opens a diagram with one shape for each of its screens, in tree
            // order.
            var diagram = All(Screens.Documents.Single().Client).OfType<LoopDrawingView>().Single();
            Assert.Equal(new[] { "Screen 1", "Screen 2" },
                ((Nevron.Diagram.NDrawingDocument)diagram.Document).ActiveLayer.Children().OfType<ScreenBaseShape>().Select(shape => shape.ScreenProperty.Screen.Title));
        }

        [Fact]
        public void CopyPaste_AScreenIntoAGroup_WithItsElements()
        {
            var view = EditScreen(Node("Screens", "Group 1", "Screen 1"));
            Drop(view, "Text", 2, 1);
            Run(Node("Screens", "Group 1", "Screen 1"), "Copy");
            Select(Node("Screens"));
            Click("Add group of screens");

            Assert.Empty(Node("Screens", "Group 2").Children);

            Run(Node("Screens", "Group 2"), "Paste");

            // Nothing was shown, so the paste raised no question or error.
            Assert.Empty(Shown);
            var pasted = (ScreenViewModel)Assert.Single(Node("Screens", "Group 2").Children);
            Assert.Equal("Screen 1", pasted.Text);
            Assert.Single(pasted.ScreenDevice.ScreenDocument.ActiveLayer.Children().OfType<ControlElement>());
            // The pasted screen is a new device with its own id, not a second view of the copied
            // one.
            Assert.NotEqual(((ScreenViewModel)Node("Screens", "Group 1", "Screen 1")).ScreenDevice.UniqueId, pasted.ScreenDevice.UniqueId);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SaveAndOpen_KeepTheScreensAndElements(bool json)
        {
            var view = EditScreen(Node("Screens", "Group 1", "Screen 1"));
            Drop(view, "Text", 2, 1);
            Property("Text").SetValue(null, "Hello");
            Run(Node("Screens", "Group 1"), "Add screen");
            // The extension picks the format: ".evpj" saves JSON and ".evp" saves binary.
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName() + (json ? ".evpj" : ".evp"));
            try
            {
                Project.Save(path);
                // Joining again brings back the default tree, so the asserts after Open can only
                // pass if the file restores Screen 2 and the text.
                Project.Host.Visualization.Join(global::Host.Modules.Visualization);
                Assert.Equal(new[] { "Screen 1" }, Texts(Node("Screens", "Group 1")));

                Project.Open(path);

                Assert.Equal(new[] { "Screen 1", "Screen 2" }, Texts(Node("Screens", "Group 1")));
                var element = ((ScreenViewModel)Node("Screens", "Group 1", "Screen 1")).ScreenDevice.ScreenDocument.ActiveLayer.Children().OfType<ControlElement>().Single();
                Assert.Equal("Hello", element.GetProperty("Text").Value);
                // A project that was just opened counts as unmodified.
                Assert.False(Screens.IsModified);
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        [Fact]
        public void Build_CompilesTheScreensAndTellsTheirSize()
        {
            var view = EditScreen(Node("Screens", "Group 1", "Screen 1"));
            Drop(view, "Text", 2, 1);

            var report = Screens.Build();

            Assert.StartsWith("1 screens, ", report);
            Assert.Contains("LabelVisualObject", report);
            // The byte count is read out of the report text, e.g. "… 284 bytes in the device …"
            // gives 284.
            var size = int.Parse(System.Text.RegularExpressions.Regex.Match(report, @"(\d+) bytes in the device").Groups[1].Value);
            Assert.True(size > 0);
        }

        [Fact]
        public void VariableReferences_ABoundVariableIsReferencedAndHolds()
        {
            var view = EditScreen(Node("Screens", "Group 1", "Screen 1"));
            var logic = Drop(view, "Logic value", 2, 1);
            var variable = Project.Host.Variables.All.First(item => item.NameVariable == "ExchangeStatus");

            ((Owen.ProgrammableRelay.IVariableDescriptorContainer)logic).SetVariableDescriptor("Variable", variable);

            var reference = Assert.Single(variable.GetReferences());
            // A reference names its place as screen, then element, each title quoted.
            Assert.Equal("Screen \"Screen 1\" -> Element \"Logic value 1\"", reference.GetPath().Trim());
            Assert.Equal("All references of the screens hold.", VisualizationWindow.CheckReferences(Screens));
        }
    }
}
