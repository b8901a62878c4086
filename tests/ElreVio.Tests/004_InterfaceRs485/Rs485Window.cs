using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ElreVio.InterfaceRs485;
using ElreVio.InterfaceRs485.Models;
using ElreVio.InterfaceRs485.Views;
using Host;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Xunit;

namespace ElreVio.Tests.InterfaceRs485
{
    // The RS-485 part as the start joins and shows it: the window, the user's answers to messages and
    // the variable chosen in the host's selection dialog.
    public abstract class Rs485Window : IDisposable
    {
        protected Rs485Window()
        {
            // Installed before any project or window is made.
            PostsToThisThread.Install();
            // Records the list the host's selection dialog offers and answers with the variable
            // named Choice. The answer is null when Choice is unset or not offered.
            var variables = new ProjectVariables(offered =>
            {
                Offered = offered;
                return offered.FirstOrDefault(variable => variable.NameVariable == Choice);
            });
            // Counted before the project is built, so the devices' variables are not yet included.
            ProgramVariables = variables.All.Count;
            // The message box ignores its text, buttons and owner and returns Answer as it stands
            // when the message shows, so a test sets Answer before the step.
            Project = new Project(new ModuleHost(new Messages((text, buttons, owner) => Answer), new Notifications(), Device, variables), Modules.All);
            Form = new MainForm(Project);
            Form.Show();
        }

        protected Device Device { get; } = new Device();

        /// <summary>The project's own program variables, before the devices' variables.</summary>
        protected int ProgramVariables { get; }

        protected Project Project { get; set; }

        protected MainForm Form { get; }

        protected ModuleHost Host => Project.Host;

        protected DialogResult Answer { get; set; } = DialogResult.Yes;

        protected string Choice { get; set; }

        protected IList<VariableDescriptor> Offered { get; private set; }

        /// <summary>
        /// First throws when no joined module is an interface module.
        /// </summary>
        protected JoinedModule Rs485 => Project.Modules.First(module => module.Module is IInterfaceModule);

        protected BaseInterfaceRs485Model Interface => (BaseInterfaceRs485Model)Rs485.Model;

        protected INodeContainer Page => Rs485.Container;

        public void Dispose() => Form.Dispose();

        /// <summary>
        /// Depth first, each child before its own descendants. The control passed in is not itself
        /// included.
        /// </summary>
        protected static IEnumerable<Control> All(Control control) => control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));

        /// <summary>
        /// TopControl is searched before Content, and absent parts are skipped. The first control
        /// with the name wins, and none throws.
        /// </summary>
        protected static T Find<T>(INodeContainer container, string name) where T : Control
            => (T)new[] { container.TopControl, container.Content }.Where(control => control != null).SelectMany(All).First(control => control.Name == name);

        protected static void Click(INodeContainer container, string command)
        {
            // Items are matched by their shown text, so a renamed command breaks the lookup.
            // DoEvents lets the work the click posts run before the test goes on.
            new[] { container.TopControl, container.Content }.Where(control => control != null).SelectMany(All).OfType<ToolStrip>()
                .SelectMany(toolStrip => toolStrip.Items.Cast<ToolStripItem>()).First(item => item.Text == command).PerformClick();
            Application.DoEvents();
        }

        protected void Show(INodeContainer container)
        {
            Form.ShowContainer(container);
            Application.DoEvents();
        }

        /// <summary>Turns the interface into one whose devices the controller polls (its own device goes).</summary>
        protected void PollDevices()
        {
            Find<ComboBox>(Page, "modeCombobox").SelectedItem = Rs485Mode.Slave;
        }

        protected Rs485BaseDeviceView AddDevice()
        {
            Click(Page, "Add device");
            // Relies on the new device being the page's last tree node.
            var view = (Rs485BaseDeviceView)((TreeNodeEx)Page.GetTreeNode().LastNode).ParamsContainer;
            Show(view);
            return view;
        }

        protected static BaseRs485DeviceModel Model(Rs485BaseDeviceView view) => (BaseRs485DeviceModel)view.GetModelInfo();

        protected static List<Rs485VariableModel> Variables(Rs485BaseDeviceView view) => Model(view).GetDeviceVariables().Cast<Rs485VariableModel>().ToList();

        /// <summary>Makes the row of the variable the grid's current row, as a click on it does.</summary>
        protected static void Select(Rs485BaseDeviceView view, string name)
        {
            var grid = Find<DataGridView>(view, "nDataGridView1");
            // Rows are matched on the text of their first cell. First throws when no row has the
            // name.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(row => (string)row.Cells[0].Value == name).Cells[0];
            Application.DoEvents();
        }

        /// <summary>Replicates the selected variable, filling in the replicate dialog as the user does.</summary>
        protected static void Replicate(Rs485BaseDeviceView view, string baseName, int copies)
        {
            // Declared before it is assigned so the handler can unsubscribe itself. The dialog is
            // modal, so Click blocks, and the dialog's own loop raises Idle.
            EventHandler fill = null;
            fill = (sender, args) =>
            {
                var form = Application.OpenForms.OfType<ReplicateForm>().FirstOrDefault();
                if (form == null)
                    return;
                // Unsubscribed before filling, so the dialog is filled only once. Idle raised
                // before it opens returns early.
                Application.Idle -= fill;
                form.Controls.Find("variableNameTextBox", true).Single().Text = baseName;
                ((NumericUpDown)form.Controls.Find("numericUpDown2", true).Single()).Value = copies;
                // Setting DialogResult closes the modal dialog, which lets Click return.
                form.DialogResult = DialogResult.OK;
            };
            Application.Idle += fill;
            Click(view, "Replicate");
        }

        /// <summary>Lets the window's messages run until the condition holds (file and async work).</summary>
        protected static void WaitFor(Func<bool> condition)
        {
            // At most 200 rounds of 10 ms, about 2 s plus message time. The assertion checks once
            // more, so success on the last round still passes.
            for (var i = 0; i < 200 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(condition());
        }
    }
}
