// The start's window, standing in for the IDE's: the project tree with the parts' nodes and the input/output
// elements, the selected node's view (its TopControl above its Content; an element's beside its property
// grid), the IDE's device connection, parameter write and read, and the elements' add, save and open.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Owen.ExternalInterfaces;

namespace Host
{
    public sealed class MainForm : Form
    {
        private readonly Project _project;
        private readonly TreeView _tree = new TreeView { Dock = DockStyle.Left, Width = 280, HideSelection = false };
        private readonly Panel _view = new Panel { Dock = DockStyle.Fill };

        public MainForm(Project project)
        {
            _project = project;
            Text = "ElreVio";
            ClientSize = new Size(1000, 560);
            var device = project.Host.Device;
            var online = new ToolStripButton("Device online") { CheckOnClick = true, Checked = device.IsOnline };
            online.CheckedChanged += (sender, args) => device.IsOnline = online.Checked;
            var tools = new ToolStrip();
            tools.Items.Add("Write to device", null, (sender, args) => Run(project.WriteToDevice));
            tools.Items.Add("Read from device", null, (sender, args) => Run(ReadFromDevice));
            tools.Items.Add(online);
            var add = new ToolStripDropDownButton("Add element");
            foreach (var point in project.Points)
            {
                add.DropDownItems.Add(new InputOutputElement(point, device.Description).Text, null, (sender, args) => AddNode(project.AddElement(point)));
            }
            tools.Items.Add(add);
            tools.Items.Add("Save", null, (sender, args) => Save());
            tools.Items.Add("Open", null, (sender, args) => Open());
            var notification = new ToolStripStatusLabel();
            project.Host.Notifications.Shown += text => notification.Text = text;
            Controls.Add(_view);
            Controls.Add(_tree);
            Controls.Add(tools);
            Controls.Add(new StatusStrip { Items = { notification } });

            foreach (var module in project.Modules)
            {
                _tree.Nodes.Add(module.Container.GetTreeNode());
            }
            project.Elements.ForEach(AddNode);
            _tree.AfterSelect += (sender, args) =>
            {
                if (args.Node.Tag is InputOutputElement element)
                {
                    ShowElement(element);
                }
                else
                {
                    ShowContainer(((TreeNodeEx)args.Node).ParamsContainer);
                }
            };
        }

        public void ShowContainer(INodeContainer container)
        {
            _view.Controls.Clear();
            var top = container.TopControl;
            if (top != null)
            {
                top.Dock = DockStyle.Top;
                _view.Controls.Add(top);
            }
            var content = container.Content;
            content.Dock = DockStyle.Fill;
            _view.Controls.Add(content);
            content.BringToFront();
        }

        public void ShowElement(InputOutputElement element)
        {
            _view.Controls.Clear();
            if (element.Container != null)
            {
                ShowContainer(element.Container);
            }
            var grid = new ElementPropertyGrid(element, _project.Host.Messages) { Dock = element.Container == null ? DockStyle.Fill : DockStyle.Right, Width = 300 };
            _view.Controls.Add(grid);
            grid.SendToBack();
        }

        private void AddNode(InputOutputElement element)
        {
            var node = (TreeNode)element.Container?.GetTreeNode() ?? new TreeNode();
            node.Text = element.Text;
            node.Tag = element;
            element.Changed += () => node.Text = element.Text;
            _tree.Nodes.Add(node);
        }

        private void Save()
        {
            using (var dialog = new SaveFileDialog { Filter = "Project (*.json)|*.json" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    File.WriteAllText(dialog.FileName, _project.SaveElements());
                }
            }
        }

        private void Open()
        {
            using (var dialog = new OpenFileDialog { Filter = "Project (*.json)|*.json" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                var old = _tree.Nodes.Cast<TreeNode>().Where(node => node.Tag is InputOutputElement).ToList();
                try
                {
                    _project.LoadElements(File.ReadAllText(dialog.FileName));
                }
                catch (Exception e)
                {
                    _project.Host.Messages.Show(e.Message, MessageBoxButtons.OK, this);
                    return;
                }
                _tree.SelectedNode = null;
                foreach (var node in old)
                {
                    ((InputOutputElement)node.Tag).Container?.Content.Dispose();
                    node.Remove();
                }
                _view.Controls.Clear();
                _project.Elements.ForEach(AddNode);
            }
        }

        private void ReadFromDevice()
        {
            var errors = _project.ReadFromDevice();
            if (errors.Length > 0)
            {
                _project.Host.Messages.Show(errors, MessageBoxButtons.OK, this);
            }
        }

        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (DeviceOfflineException e)
            {
                _project.Host.Messages.Show(e.Message, MessageBoxButtons.OK, this);
            }
        }
    }
}
