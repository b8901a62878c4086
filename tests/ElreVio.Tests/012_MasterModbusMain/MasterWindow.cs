using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Host;
using MasterModbus.Main;
using MasterModbus.Presentation.Adapters;
using Owen.ExternalInterfaces;

namespace ElreVio.Tests.MasterModbusMain
{
    /// <summary>The start's window with the Modbus master joined, and what a user does in it.</summary>
    internal sealed class MasterWindow : IDisposable
    {
        /// <summary>
        /// The text of every message box shown, each answered with OK.
        /// </summary>
        public readonly List<string> Shown = new List<string>();
        public readonly ModuleHost Host;
        private MainForm _form;

        public MasterWindow()
        {
            Host = new ModuleHost(new Messages((text, buttons, owner) =>
            {
                Shown.Add(text);
                return DialogResult.OK;
            }), new Notifications(), new Device());
            Open();
        }

        public JoinedModule Master { get; private set; }

        public TreeNodeEx Root => (TreeNodeEx)Master.Container.GetTreeNode();

        public LogicContext Logic => Host.Logic;

        public INodeContainer Page { get; private set; }

        /// <summary>Opens the project (again): the parts are joined anew, the host keeps its project data.</summary>
        public void Open()
        {
            // The old form is disposed first, so only the newly joined parts have a form.
            _form?.Dispose();
            var project = new Project(Host, Modules.All);
            Master = project.Modules.Single(m => m.Module is MasterModule);
            _form = new MainForm(project);
            _form.Show();
        }

        public void Dispose() => _form.Dispose();

        public TreeNodeEx AddDevice()
        {
            // Root command 0 adds a device, which becomes the last node.
            _form.RunCommand(Root.Commands[0].PerformClick, Root);
            return (TreeNodeEx)Root.LastNode;
        }

        public void Command(TreeNodeEx node, int index) => _form.RunCommand(node.Commands[index].PerformClick, node);

        public void Show(TreeNodeEx node)
        {
            // Page is set first so that Find searches the container being shown.
            Page = node.ParamsContainer;
            _form.ShowContainer(node.ParamsContainer);
        }

        /// <summary>Clicks the node: the tree selects it and the start shows its page.</summary>
        public void Click(TreeNodeEx node)
        {
            Page = node.ParamsContainer;
            // Only the selection is set. Showing the page is left to the tree's selection
            // handling.
            node.TreeView.SelectedNode = node;
        }

        /// <summary>
        /// A missing top control is skipped. Single fails when the name is missing or found in both
        /// parts.
        /// </summary>
        public T Find<T>(string name) where T : Control =>
            (T)new[] { Page.TopControl, Page.Content }.Where(c => c != null)
                .SelectMany(c => c.Controls.Find(name, true)).Single();

        /// <summary>Types into a field and leaves it.</summary>
        public void Type(string name, string text)
        {
            var box = Find<Control>(name);
            box.Text = text;
            // Leaving the field is what would write the text to the source, so the write is done
            // here directly. A field without a Text binding fails here.
            box.DataBindings["Text"].WriteValue();
        }

        public void Choose(string name, int index) => Find<ComboBox>(name).SelectedIndex = index;

        public void Check(string name, bool value) => Find<CheckBox>(name).Checked = value;

        public void Toolbar(string text) => Find<ToolStrip>("toolbar").Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();

        public DataGridView Table => Find<DataGridView>("variableTable");

        public void Select(int row) => Table.CurrentCell = Table.Rows[row].Cells[0];

        public string Cell(int row, int column) => Convert.ToString(Table.Rows[row].Cells[column].FormattedValue);

        public SlaveDeviceTopViewModel Device => ((MVP.IBindableView<SlaveDeviceTopViewModel>)Page.TopControl).DeviceViewModel;

        public VariableViewModel Variable => ((MVP.IBindableView<SlaveDeviceViewModel>)Page.Content).DeviceViewModel.SelectedVariable;
    }
}
