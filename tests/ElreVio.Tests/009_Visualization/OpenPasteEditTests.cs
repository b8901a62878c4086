using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElreVio.Visualization;
using ElreVio.Visualization.Factories;
using Host;
using Nevron.Diagram.WinForm;
using Xunit;

namespace ElreVio.Tests.Visualization
{
    // Screens opened from a project file or pasted, and edited after: drop, undo, mouse moves, references, tabs.
    [Collection("Host")]
    public class OpenPasteEditTests : ScreensWindow
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        private void SaveAndOpen(string extension)
        {
            Project.Save(_path + extension);
            Project.Open(_path + extension);
            File.Delete(_path + extension);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void OpenedFromJsonOrPasted_AScreenIsEditedAndSavedAsANewOne(bool opened)
        {
            Drop(EditScreen(Node("Screens", "Group 1", "Screen 1")), "Text", 2, 1);
            if (opened)
            {
                SaveAndOpen(".evpj");
            }
            else
            {
                Run(Node("Screens", "Group 1", "Screen 1"), "Copy");
                Run(Node("Screens", "Group 1"), "Paste");
            }
            var screen = Node("Screens", "Group 1").Children.Last();

            var view = EditScreen(screen);
            Drop(view, "Text", 2, 2);

            Assert.Equal(new[] { "Text 1", "Text 2" }, Elements(view).Select(element => element.Title.Trim()).OrderBy(title => title));
            Assert.True(Screens.Documents.Last().Client.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Any(item => item.Text == "Undo"));
            SaveAndOpen(".evp");
        }

        [Fact]
        public void OpenedFromJson_BuildsAsSaved()
        {
            var view = EditScreen(Node("Screens", "Group 1", "Screen 1"));
            Drop(view, "Number", 0, 0);
            Drop(view, "Text", 0, 1);
            Drop(view, "Clock", 0, 2);
            Property("Time").SetValue(null, Project.Host.Variables.All.First(item => item.NameVariable == "Status"));
            var logic = Drop(view, "Logic value", 0, 3);
            ((Owen.ProgrammableRelay.IVariableDescriptorContainer)logic).SetVariableDescriptor("Variable", Project.Host.Variables.All.First(item => item.NameVariable == "Mode"));
            Property("Editable").SetValue(null, "Yes");
            Drop(view, "Button", 6, 0);
            var built = Screens.Build();

            SaveAndOpen(".evpj");

            Assert.Equal(built, Screens.Build());
        }

        [Fact]
        public void OpenedFromBinary_BuildsAndSavesAsJson()
        {
            Drop(EditScreen(Node("Screens", "Group 1", "Screen 1")), "Text", 2, 1);
            SaveAndOpen(".evp");

            Assert.StartsWith("1 screens, ", Screens.Build());
            SaveAndOpen(".evpj");
        }

        [Serializable]
        private sealed class NotScreensData
        {
            internal static bool Made;

            [System.Runtime.Serialization.OnDeserialized]
            private void OnDeserialized(System.Runtime.Serialization.StreamingContext context) => Made = true;
        }

        [Fact]
        public void OpenedFromBinary_DataOfAnotherTypeIsRefusedBeforeItIsMade()
        {
            var stream = new MemoryStream();
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, new NotScreensData());

            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => Screens.Module.Deserialize(stream.ToArray()));
            Assert.False(NotScreensData.Made);
        }

        [Fact]
        public void Undo_AfterADropAndAPropertyEdit_UndoesTheEditOnly()
        {
            var view = EditScreen(Node("Screens", "Group 1", "Screen 1"));
            var label = Drop(view, "Text", 2, 1);
            var text = label.GetProperty("Text").Value;
            Property("Text").SetValue(null, "Hello");

            Screens.Documents.Last().Client.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().First(item => item.Text == "Undo").PerformClick();

            Assert.Same(label, Elements(view).Single());
            Assert.Equal(text, label.GetProperty("Text").Value);
        }

        [Fact]
        public void MouseMove_GivesTheElementItsNewCell()
        {
            var view = EditScreen(Node("Screens", "Group 1", "Screen 1"));
            var label = Drop(view, "Text", 0, 1);
            Property("X").SetValue(null, "0");
            Property("Y").SetValue(null, "1");

            Mouse(view, "OnMouseDown", 0, 1);
            Mouse(view, "OnMouseMove", 0.1, 1);
            Mouse(view, "OnMouseMove", 6, 2);
            Mouse(view, "OnMouseUp", 6, 2);
            typeof(ScreenDrawingView).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { new KeyEventArgs(Keys.Right) });

            Assert.Equal((7, 2), (Convert.ToInt32(label.GetProperty("CoordinateX").Value), Convert.ToInt32(label.GetProperty("CoordinateY").Value)));
            Assert.Equal(new Point(7, 2), label.GetLocation());
        }

        [Fact]
        public void MouseMove_OutOfTheScreen_LeavesLaterEditsMarkingTheScreenModified()
        {
            var view = EditScreen(Node("Screens", "Group 1", "Screen 1"));
            Drop(view, "Text", 2, 1);
            view.Document.IsModified = false;

            Mouse(view, "OnMouseDown", 2, 1);
            Mouse(view, "OnMouseMove", 2.1, 1);
            Mouse(view, "OnMouseMove", -3, -1);
            Mouse(view, "OnMouseUp", -3, -1);
            Assert.False(view.Document.IsModified);
            Property("Text").SetValue(null, "Hello");

            Assert.True(view.Document.IsModified);
        }

        [Fact]
        public void PropertyPanel_FollowsTheElementsChanges_AndEmptiesWithItsEditor()
        {
            var view = EditScreen(Node("Screens", "Group 1", "Screen 1"));
            Drop(view, "Text", 12, 1);
            var commands = Screens.Documents.Single().Client.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().ToList();
            Assert.Equal("10", InPanel("X"));

            Row("Length").GetType().GetMethod("SetValue").Invoke(Row("Length"), new object[] { "8", null });
            Assert.Equal("8", InPanel("X"));
            Assert.Equal("8", InPanel("Length"));
            commands.First(item => item.Text == "Undo").PerformClick();
            Assert.Equal("5", InPanel("Length"));
            commands.First(item => item.Text == "Redo").PerformClick();
            Assert.Equal("8", InPanel("Length"));
            Assert.Equal("1", InPanel("Y"));
            Mouse(view, "OnMouseDown", 8, 1);
            Mouse(view, "OnMouseMove", 8.1, 1);
            Mouse(view, "OnMouseMove", 4, 2);
            Mouse(view, "OnMouseUp", 4, 2);
            Assert.Equal("2", InPanel("Y"));

            Screens.RemoveContainer(Screens.Documents.Single());

            Assert.Null(Panel.SelectedObject);
        }

        [Fact]
        public void Undo_GivesBackTheXAndYOfAMove_AndTakesBackOneEditOfThePanel()
        {
            var view = EditScreen(Node("Screens", "Group 1", "Screen 1"));
            var label = Drop(view, "Text", 12, 1);
            var undo = Screens.Documents.Single().Client.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().First(item => item.Text == "Undo");
            Row("Length").GetType().GetMethod("SetValue").Invoke(Row("Length"), new object[] { "8", null });
            Assert.Equal("8", InPanel("X"));
            undo.PerformClick();
            Assert.Equal(("10", new Point(10, 1)), (InPanel("X"), label.GetLocation()));

            Mouse(view, "OnMouseDown", 12, 1);
            Mouse(view, "OnMouseMove", 12.1, 1);
            Mouse(view, "OnMouseMove", 4, 2);
            Mouse(view, "OnMouseUp", 4, 2);
            undo.PerformClick();
            Assert.Equal(("10", "1", new Point(10, 1)), (InPanel("X"), InPanel("Y"), label.GetLocation()));

            Row("Text").GetType().GetMethod("SetValue").Invoke(Row("Text"), new object[] { "Hi", null });
            Assert.Equal("Hi", InPanel("Text"));
            Row("Length").GetType().GetMethod("SetValue").Invoke(Row("Length"), new object[] { "3", null });
            Assert.Equal("3", InPanel("Length"));
            undo.PerformClick();
            Assert.Equal(("5", "Hi"), (InPanel("Length"), InPanel("Text")));

            // A key press and a line inserted or removed are steps of their own too, each giving back the X and Y it wrote.
            Action left = () => typeof(ScreenDrawingView).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { new KeyEventArgs(Keys.Left) });
            left();
            left();
            undo.PerformClick();
            Assert.Equal(("9", new Point(9, 1)), (InPanel("X"), label.GetLocation()));
            var document = (SymbolsScreenDrawingDocument)view.Document;
            document.InsertLine((SymbolsLineGrid)document.Lines[0], true);
            left();
            undo.PerformClick();
            Assert.Equal(new Point(9, 2), label.GetLocation());
            document.RemoveLine((SymbolsLineGrid)document.Lines[0]);
            left();
            undo.PerformClick();
            Assert.Equal(new Point(9, 1), label.GetLocation());
            undo.PerformClick();
            Assert.Equal(("2", new Point(9, 2)), (InPanel("Y"), label.GetLocation()));
            undo.PerformClick();
            Assert.Equal(("1", new Point(9, 1)), (InPanel("Y"), label.GetLocation()));
        }

        private static void Mouse(NDrawingView view, string step, double column, int line) =>
            typeof(NDrawingView).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, (int)(30 + column * 40), 30 + line * 60 + 5, 0) });

        [Fact]
        public void PasteOfAnElement_KeepsValidReferences_RemovingTheCopyLeavesNone()
        {
            var view = EditScreen(Node("Screens", "Group 1", "Screen 1"));
            var logic = Drop(view, "Logic value", 2, 1);
            var variable = Project.Host.Variables.All.First(item => item.NameVariable == "ExchangeStatus");
            ((Owen.ProgrammableRelay.IVariableDescriptorContainer)logic).SetVariableDescriptor("Variable", variable);
            view.CopyFromDocument();
            view.PasteToDocument().Wait();

            Assert.Equal(2, variable.GetReferences().Count());
            Assert.Equal("All references of the screens hold.", VisualizationWindow.CheckReferences(Screens));

            DeleteCommandsFactory.RemoveElements(view.Selection.Nodes, view);

            Assert.Single(variable.GetReferences());
            Assert.Equal("All references of the screens hold.", VisualizationWindow.CheckReferences(Screens));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RemovedElement_TheUndoAndRedoOfItsBindingLeaveTheVariableWithoutReference(bool opened)
        {
            var view = EditScreen(Node("Screens", "Group 1", "Screen 1"));
            Drop(view, "Logic value", 2, 1);
            if (opened)
            {
                SaveAndOpen(".evpj");
                view = EditScreen(Node("Screens", "Group 1", "Screen 1"));
                Mouse(view, "OnMouseDown", 2, 1);
                Mouse(view, "OnMouseUp", 2, 1);
            }
            var variable = Project.Host.Variables.All.First(item => item.NameVariable == "ExchangeStatus");
            Property("Variable").SetValue(null, variable);
            var commands = Screens.Documents.Single().Client.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().ToList();

            DeleteCommandsFactory.RemoveElements(view.Selection.Nodes, view);
            commands.First(item => item.Text == "Undo").PerformClick();
            commands.First(item => item.Text == "Redo").PerformClick();

            Assert.Empty(Elements(view));
            Assert.Empty(variable.GetReferences());
        }

        [Fact]
        public void OpenedProject_TheVariablesReferencesTellTheirPlace()
        {
            var logic = Drop(EditScreen(Node("Screens", "Group 1", "Screen 1")), "Logic value", 2, 1);
            ((Owen.ProgrammableRelay.IVariableDescriptorContainer)logic).SetVariableDescriptor("Variable", Project.Host.Variables.All.First(item => item.NameVariable == "ExchangeStatus"));

            SaveAndOpen(".evpj");

            var variable = Project.Host.Variables.All.First(item => item.NameVariable == "ExchangeStatus");
            Assert.Equal("Screen \"Screen 1\" -> Element \"Logic value 1\"", variable.GetReferences().Single().GetPath().Trim());
        }

        [Fact]
        public void EditorTabs_CloseWithTheirScreen()
        {
            Run(Node("Screens", "Group 1"), "Add screen");
            EditScreen(Node("Screens", "Group 1", "Screen 2"));
            Run(Node("Screens", "Group 1", "Screen 2"), "Remove");

            Assert.Empty(Screens.Documents);
        }
    }
}
