using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ElreVio.Tests.Visualization
{
    // Each job of the visualization part (v1: the device's symbol display), run from the start's screens window.
    [Collection("Host")]
    public class JobsTests : ScreensWindow
    {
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
            Run(Node("Screens", "Group 2"), "Add screen");
            Run(Node("Screens", "Group 1"), "Add screen");
            Assert.Equal(new[] { "Group 1", "Group 2" }, Texts(Node("Screens")));
            Assert.Equal(new[] { "Screen 1" }, Texts(Node("Screens", "Group 2")));
            Assert.Equal(new[] { "Screen 1", "Screen 2" }, Texts(Node("Screens", "Group 1")));

            Run(Node("Screens", "Group 1", "Screen 1"), "Remove");

            Assert.Equal("Remove \"Screen 1\"?", Shown.Last());
            Assert.Equal(new[] { "Screen 2" }, Texts(Node("Screens", "Group 1")));
        }

        [Fact]
        public void ScreenEditor_PlacesALibraryElementAndEditsItsProperties()
        {
            var view = EditScreen(Node("Screens", "Group 1", "Screen 1"));
            Assert.Equal("Screen \"Screen 1\"", Screens.Documents.Single().Text);
            Assert.Equal(new[] { "Text", "Logic value", "Button", "Clock", "List", "Dynamic text", "Number" },
                Screens.LibraryBrowser.Tabs.SelectMany(tab => tab.Document.Masters).Select(master => master.Name.Trim()));

            var label = Drop(view, "Text", 2, 1);
            Assert.Same(label, Screens.SelectedElement);
            Property("Text").SetValue(null, "Hello");
            Property("Length").SetValue(null, "6");
            Property("X").SetValue(null, "2");

            Assert.Equal(("Hello", 6), (label.GetProperty("Text").Value, (int)label.GetProperty("ElementLength").Value));
            Assert.Equal((2, 1), ((int)label.GetProperty("CoordinateX").Value, (int)label.GetProperty("CoordinateY").Value));
            Assert.True(Screens.IsModified);
        }

    }
}
