using System;
using System.Linq;
using System.Windows.Forms;
using ElreVio.Visualization.Presenters;
using Host;
using Owen.ProgrammableRelay;
using Xunit;

namespace ElreVio.Tests.Visualization
{
    // The rules and error paths the visualization's jobs rest on.
    [Collection("Host")]
    public class RulesTests : ScreensWindow
    {
        [Theory]
        [InlineData("0", "The element's length must not be zero.")]
        [InlineData("17", "The element does not fit on the screen.")]
        public void Validators_RefuseALengthTheDisplayCannotShow(string length, string why)
        {
            var label = Drop(EditScreen(Node("Screens", "Group 1", "Screen 1")), "Text", 2, 1);

            // A refused value throws ArgumentException with the reason and leaves the element
            // unchanged.
            var refused = Assert.Throws<ArgumentException>(() => Property("Length").SetValue(null, length));

            Assert.Equal(why, refused.Message);
            // 5 is the default length of a Text element.
            Assert.Equal(5, label.GetProperty("ElementLength").Value);
        }

        [Fact]
        public void Validators_ALongerElementNearTheEdgeMovesLeft()
        {
            var label = Drop(EditScreen(Node("Screens", "Group 1", "Screen 1")), "Text", 2, 1);
            Property("X").SetValue(null, "10");

            Property("Length").SetValue(null, "8");

            // Lengthening from 5 to 8 at X 10 moves the element left to X 8 instead of being
            // refused.
            Assert.Equal((8, 8), (Convert.ToInt32(label.GetProperty("CoordinateX").Value), Convert.ToInt32(label.GetProperty("ElementLength").Value)));
        }

        [Fact]
        public void NumberLimits_AreConstantsChecked()
        {
            var number = Drop(EditScreen(Node("Screens", "Group 1", "Screen 1")), "Number", 2, 1);

            // No type editor means these limits take typed constants only.
            Assert.Null(Property("Minimum").GetEditor(typeof(System.Drawing.Design.UITypeEditor)));
            Assert.Null(Property("Maximum").GetEditor(typeof(System.Drawing.Design.UITypeEditor)));
            Property("Minimum").SetValue(null, "5");
            Assert.Throws<ArgumentException>(() => Property("Maximum").SetValue(null, "4"));
            // The refused maximum leaves the default 9999, and the minimum keeps 5.
            Assert.Equal((5u, 9999), (Convert.ToUInt32(number.GetProperty("MinValue").Value), Convert.ToInt32(number.GetProperty("MaxValue").Value)));
        }

        [Fact]
        public void GroupNames_AreUnique()
        {
            Select(Node("Screens"));
            Click("Add group of screens");
            var group = (LoopViewModel)Node("Screens", "Group 2");

            group.Name = "Group 1";

            // The rename is refused with a message, and the group keeps its name.
            Assert.Equal("The name \"Group 1\" is already taken.", Shown.Single());
            Assert.Equal(new[] { "Group 1", "Group 2" }, Texts(Node("Screens")));
        }

        [Fact]
        public void Paste_WithoutScreensOnTheClipboard_TellsWhyAndAddsNothing()
        {
            Clipboard.SetText("not screens");

            Run(Node("Screens", "Group 1"), "Paste");

            Assert.Equal("The clipboard holds no visualization data.", Shown.Single());
            Assert.Equal(new[] { "Screen 1" }, Texts(Node("Screens", "Group 1")));
        }

        [Fact]
        public void CheckReferences_TellsAReferenceThatNoLongerResolves()
        {
            var logic = Drop(EditScreen(Node("Screens", "Group 1", "Screen 1")), "Logic value", 2, 1);
            var variable = Project.Host.Variables.All.First(item => item.NameVariable == "ExchangeStatus");
            ((IVariableDescriptorContainer)logic).SetVariableDescriptor("Variable", variable);

            // The module joined anew has its default screens: the variable's reference points at nothing now.
            Screens.Join(global::Host.Modules.Visualization);

            // A reference that no longer resolves is listed with an "Invalid: " prefix.
            Assert.Equal("Invalid: Screen \"Screen 1\" -> Element \"Logic value 1\"", VisualizationWindow.CheckReferences(Screens).Trim());
        }
    
        [Fact]
        public void GraphicDisplay_TheBridgeMakesTheEditorsModuleAndTheBuildReservesItsMemoryInTheVisualizationArea()
        {
            // The start for a graphic display device: 009's version-2 bridge makes 005's module (its new project).
            var host = new ModuleHost(new Messages((text, buttons, owner) => DialogResult.OK), new Notifications(), new Device(graphicDisplay: true));
            host.Visualization.Join(global::Host.Modules.Visualization);
            var root = ((ElreVio.Visualization.VisualizationAdapter)host.Visualization.Module).GetTreeNodeDescriptions().Single(item => item.Parent == null);
            var builder = new Builder(host);

            host.Visualization.Module.Compiling(builder);

            Assert.Equal(("Visualization", "Group 1", "Screen 1"), (root.Text, root.Children.Single().Text, root.Children.Single().Children.Single().Text));
            // 005 reports one empty screen's 284 bytes in flash memory: the visualization area.
            Assert.Equal((0, 284), (builder.SystemRam, builder.VisualizationRam));
            // The host leaves the module so the next test starts from a fresh join.
            host.Visualization.Leave();
        }
    }
}
