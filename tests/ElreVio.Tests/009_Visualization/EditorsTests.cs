using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ElreVio.Visualization;
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Factories;
using Host;
using Nevron.Diagram;
using Xunit;

namespace ElreVio.Tests.Visualization
{
    // The property panel's editors as the user opens them (the group's transitions, the drop-down editors), the
    // tree's first selection and the status bar's text of an element.
    [Collection("Host")]
    public class EditorsTests : ScreensWindow
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Transitions_ByAButtonAndByAVariable_JoinTheirScreens_AreBuiltAndKept(bool json)
        {
            // Two more screens make the group Screen 1 to Screen 3.
            Run(Node("Screens", "Group 1"), "Add screen");
            Run(Node("Screens", "Group 1"), "Add screen");
            Run(Node("Screens", "Group 1"), "Edit group");
            var diagram = All(Screens.Documents.Single().Client).OfType<LoopDrawingView>().Single();
            var shapes = ((NDrawingDocument)diagram.Document).ActiveLayer.Children().OfType<ScreenBaseShape>().ToList();
            // The second shape is Screen 2, the source of both transitions.
            diagram.Selection.SingleSelect(shapes[1]);

            AddTransition(dialog =>
            {
                // The assertions below expect button event 5 to be "Down" and screen 2 to be
                // Screen 3.
                Find<ComboBox>(dialog, "comboButtonEvents").SelectedIndex = 5;
                Find<ComboBox>(dialog, "comboScreens").SelectedIndex = 2;
            });
            AddTransition(dialog =>
            {
                Find<RadioButton>(dialog, "radioVariableEvents").Checked = true;
                // Set before the click so the handler is waiting when the modal variable dialog
                // opens.
                Choose("ModuleState1");
                Find<Button>(dialog, "buttonVariableTransition").PerformClick();
                Find<ComboBox>(dialog, "comboScreens").SelectedIndex = 1;
            });

            // Each connector leaves its screen on the side facing its target and enters the target there.
            var connectors = ((NDrawingDocument)diagram.Document).ActiveLayer.Children().OfType<NGroup>().Select(ConnectorBaseBuilder.GetConnector).ToList();
            // The ends of each connector differ in height by less than the centres of its screens
            // do.
            Assert.All(connectors, connector => Assert.True(Math.Abs(connector.ModelEndPoint.Y - connector.ModelStartPoint.Y)
                < Math.Abs(connector.ToShape.Bounds.Center.Y - connector.FromShape.Bounds.Center.Y)));
            Assert.Equal(new[] { ("Screen 2", "Screen 3", "Down"), ("Screen 2", "Screen 1", "ModuleState1") }, Joined());
            Assert.Contains("ScreenVisualObject(1=1)[TransitionVisualObject(32=2, 33=6), TransitionVisualObject(32=0, 33=@ModuleState1)]", Screens.Build());
            // The theory runs once for each extension, so both project formats go through save and
            // open.
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName() + (json ? ".evpj" : ".evp"));
            try
            {
                Project.Save(path);
                Project.Open(path);
                Run(Node("Screens", "Group 1"), "Edit group");

                Assert.Equal(new[] { ("Screen 2", "Screen 3", "Down"), ("Screen 2", "Screen 1", "ModuleState1") }, Joined());
                Assert.Contains("ScreenVisualObject(1=1)[TransitionVisualObject(32=2, 33=6), TransitionVisualObject(32=0, 33=@ModuleState1)]", Screens.Build());
            }
            finally
            {
                System.IO.File.Delete(path);
            }
        }

        [Fact]
        public void Transitions_AfterASaveAndOpen_ANewOneIsToldOnce()
        {
            Run(Node("Screens", "Group 1"), "Add screen");
            Run(Node("Screens", "Group 1"), "Edit group");
            var diagram = All(Screens.Documents.Single().Client).OfType<LoopDrawingView>().Single();
            diagram.Selection.SingleSelect(((NDrawingDocument)diagram.Document).ActiveLayer.Children().OfType<ScreenBaseShape>().Last());
            AddTransition(dialog => Find<ComboBox>(dialog, "comboScreens").SelectedIndex = 1);
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName() + ".evpj");
            try
            {
                Project.Save(path);
                Project.Open(path);
            }
            finally
            {
                System.IO.File.Delete(path);
            }
            // Open replaces the window's contents, so the diagram and its shape are found anew.
            Run(Node("Screens", "Group 1"), "Edit group");
            diagram = All(Screens.Documents.Single().Client).OfType<LoopDrawingView>().Single();
            var screen = ((NDrawingDocument)diagram.Document).ActiveLayer.Children().OfType<ScreenBaseShape>().First();
            diagram.Selection.SingleSelect(screen);
            var added = 0;
            ((ScreenShapeProperty)screen.ScreenProperty).Transitions.TransitionsChanged += (sender, args) => added += args.TransitionActions == TransitionActions.AddTransition ? 1 : 0;

            AddTransition(dialog =>
            {
                Find<RadioButton>(dialog, "radioVariableEvents").Checked = true;
                Choose("ModuleState2");
                Find<Button>(dialog, "buttonVariableTransition").PerformClick();
                Find<ComboBox>(dialog, "comboScreens").SelectedIndex = 1;
            });

            Assert.Contains(("Screen 1", "Screen 2", "ModuleState2"), Joined());
            // Exactly one addition after the reopen.
            Assert.Equal(1, added);
        }

        [Fact]
        public void DropDownEditors_OpenAndSetTheirValue()
        {
            var view = EditScreen(Node("Screens", "Group 1", "Screen 1"));
            var number = Drop(view, "Number", 2, 1);
            Edit(Property("X"), control => Find<TextBox>(control, "textBox_Constant").Text = "4");
            var clock = Drop(view, "Clock", 2, 2);
            Edit(Property("Time"), control => Find<DateTimePicker>(control, "timePicker").Value = new DateTime(2000, 1, 1, 12, 34, 56));
            Edit(Property("Time"), control =>
            {
                Find<RadioButton>(control, "radioButtonVariable").Checked = true;
                Choose("Counter");
                Find<Button>(control, "buttonVariable").PerformClick();
            });
            var button = Drop(view, "Button", 2, 3);
            Edit(Property("Pressed"), control => Find<ComboBox>(control, "comboBox_Constant").SelectedIndex = 0);
            // Read between the two edits, while the constant is still set.
            var pressed = InPanel("Pressed");
            Edit(Property("Pressed"), control =>
            {
                Find<RadioButton>(control, "radioButton_Variable").Checked = true;
                Choose("ModuleState1");
                Find<Button>(control, "button_Variable").PerformClick();
            });

            Assert.Equal(4, Convert.ToInt32(number.GetProperty("CoordinateX").Value));
            Assert.Equal(new DateTime(2000, 1, 1, 12, 34, 56), ((PropertyDateTime)clock.GetProperty("Variable")).DateTime);
            Assert.Equal("Counter", clock.GetProperty("Variable").Value.ToString());
            Assert.Equal("True", pressed);
            Assert.Equal("ModuleState1", button.GetProperty("Pressed").Value.ToString());
        }

        [Fact]
        public void PropertyPanel_ShowsAClocksTimeAsItsConverterDoes()
        {
            Drop(EditScreen(Node("Screens", "Group 1", "Screen 1")), "Clock", 2, 1);

            Assert.Equal("00:00:00", InPanel("Time"));
        }

        [Fact]
        public void Tree_AddGroupOfScreens_RightAfterStart()
        {
            Click("Add group of screens");

            Assert.Equal(new[] { "Group 1", "Group 2" }, Texts(Node("Screens")));
        }

        [Fact]
        public void StatusBar_TellsTheElementUnderTheMouseAsText()
        {
            var view = EditScreen(Node("Screens", "Group 1", "Screen 1"));
            var label = Drop(view, "Text", 2, 1);
            string told = null;
            Screens.Tooltip += text => told = text;

            label.OnMouseEnter(new NViewEventArgs(view));

            Assert.Equal("Text", told.Trim());
        }

        /// <summary>The transitions drawn in the group's diagram: the screens their connector joins, and their condition.</summary>
        private (string, string, string)[] Joined() =>
            ((NDrawingDocument)All(Screens.Documents.Single().Client).OfType<LoopDrawingView>().Single().Document).ActiveLayer.Children().OfType<ScreenBaseShape>()
                .SelectMany(shape => ((ScreenShapeProperty)shape.ScreenProperty).Transitions.Where(transition => transition.Connector != null))
                .Select(transition => (ConnectorBaseBuilder.GetConnector(transition.Connector), transition.Condition.Value.ToString()))
                .Select(item => (Title(item.Item1.FromShape), Title(item.Item1.ToShape), item.Item2))
                .ToArray();

        private static string Title(NShape shape) => ((ScreenBaseShape)shape).ScreenProperty.Screen.Title;

        private static T Find<T>(Control root, string name) where T : Control => All(root).OfType<T>().Single(control => control.Name == name);

        /// <summary>Fills the screen's empty transition (the newest, shown first) in the transition's dialog.</summary>
        private void AddTransition(Action<Control> user)
        {
            var transitions = Property("Transitions");
            // The first row is the screen's empty transition, shown first.
            var empty = transitions.Converter.GetProperties(null, transitions.GetValue(null), null).Cast<PropertyDescriptor>().First();
            ((UITypeEditor)empty.GetEditor(typeof(UITypeEditor))).EditValue(null, new EditorService(user), empty.GetValue(null));
        }

        /// <summary>The grid's drop-down editing of the property: the editor, then the value it gives set.</summary>
        private static void Edit(PropertyDescriptor property, Action<Control> user) =>
            property.SetValue(null, property.GetEditor(typeof(UITypeEditor)) is UITypeEditor editor
                ? editor.EditValue(null, new EditorService(user), property.GetValue(null))
                : throw new InvalidOperationException());

        /// <summary>Picks the variable in the host's variable dialog once it shows.</summary>
        private static void Choose(string name)
        {
            // A one-shot Idle handler. The dialog is modal, so its loop raises Idle. It is found
            // by its title and assumed to hold one list and one button.
            EventHandler idle = null;
            idle = (sender, args) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(item => item.Text == "Select variable");
                if (form != null)
                {
                    // Unsubscribed first, so the pick happens once.
                    Application.Idle -= idle;
                    var list = All(form).OfType<ListBox>().Single();
                    list.SelectedItem = list.Items.Cast<VariableDescriptor>().Single(variable => variable.NameVariable == name);
                    All(form).OfType<Button>().Single().PerformClick();
                }
            };
            Application.Idle += idle;
        }

        /// <summary>The grid's editor service: a dialog shown and confirmed, a drop-down shown and closed, with the user's steps.</summary>
        private sealed class EditorService : IServiceProvider, IWindowsFormsEditorService
        {
            private readonly Action<Control> _user;

            public EditorService(Action<Control> user)
            {
                _user = user;
            }

            /// <summary>
            /// Only the editor service is offered. Any other service asked for gets null.
            /// </summary>
            public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? this : null;

            /// <summary>
            /// Nothing to close, because DropDownControl returns once the user's steps are done.
            /// </summary>
            public void CloseDropDown()
            {
            }

            public void DropDownControl(Control control)
            {
                // A temporary form gives the drop-down control a parent while the steps run.
                using (var dropDown = new Form())
                {
                    dropDown.Controls.Add(control);
                    dropDown.Show();
                    _user(control);
                    // Removed before the form is disposed, since disposing a form disposes the
                    // controls it holds.
                    dropDown.Controls.Remove(control);
                }
            }

            public DialogResult ShowDialog(Form dialog)
            {
                // The steps run once the dialog shows, inside its modal loop. Exactly one OK
                // button is expected, and clicking it closes the dialog.
                dialog.Shown += (sender, args) =>
                {
                    _user(dialog);
                    All(dialog).OfType<Button>().Single(button => button.DialogResult == DialogResult.OK).PerformClick();
                };
                return dialog.ShowDialog();
            }
        }
    }
}
