// The start's window, standing in for the IDE's: the project tree with the parts' nodes and their context
// menus, the selected node's view (its TopControl above its Content), and the IDE's device connection,
// parameter write and read, project save, build of the extension modules and the device's Modbus start register.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;

namespace Host
{
    public sealed class MainForm : Form
    {
        private readonly Project _project;
        private readonly TreeView _tree = new TreeView { Dock = DockStyle.Left, Width = 220, HideSelection = false };
        private readonly Panel _view = new Panel { Dock = DockStyle.Fill };

        public MainForm(Project project)
        {
            _project = project;
            Text = "ElreVio";
            ClientSize = new Size(760, 420);
            var device = project.Host.Device;
            var online = new ToolStripButton("Device online") { CheckOnClick = true, Checked = device.IsOnline };
            online.CheckedChanged += (sender, args) => device.IsOnline = online.Checked;
            var tools = new ToolStrip();
            tools.Items.Add("Write to device", null, (sender, args) => Run(project.WriteToDevice));
            tools.Items.Add("Read from device", null, (sender, args) => Run(ReadFromDevice));
            tools.Items.Add(online);
            tools.Items.Add("Save", null, (sender, args) => project.Save());
            tools.Items.Add("Build", null, (sender, args) => project.Host.Messages.Show(string.Join(Environment.NewLine, project.Build()), MessageBoxButtons.OK, this));
            var startRegister = new ToolStripTextBox { Text = project.Host.ParameterContainers.StartRegister.ToString(), ToolTipText = "Modbus start register (Enter)", Width = 60 };
            startRegister.KeyDown += (sender, args) =>
            {
                if (args.KeyCode == Keys.Enter && int.TryParse(startRegister.Text, out var register))
                {
                    project.Host.ParameterContainers.ChangeStartRegister(register);
                }
            };
            tools.Items.Add(new ToolStripLabel("Modbus start"));
            tools.Items.Add(startRegister);
            var notification = new ToolStripStatusLabel();
            project.Host.Notifications.Shown += text => notification.Text = text;
            Controls.Add(_view);
            Controls.Add(_tree);
            Controls.Add(tools);
            Controls.Add(new StatusStrip { Items = { notification } });

            foreach (var node in project.Modules.Select(module => Root(module.Container.GetTreeNode())).Distinct())
            {
                _tree.Nodes.Add(node);
            }
            _tree.AfterSelect += (sender, args) => ShowContainer(((TreeNodeEx)args.Node).ParamsContainer);
            _tree.NodeMouseClick += (sender, args) =>
            {
                if (args.Button == MouseButtons.Right)
                {
                    _tree.SelectedNode = args.Node;
                    ShowContextMenu((TreeNodeEx)args.Node, args.Location);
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
            if (content != null)
            {
                content.Dock = DockStyle.Fill;
                _view.Controls.Add(content);
                content.BringToFront();
            }
        }

        private void ShowContextMenu(TreeNodeEx node, Point location)
        {
            var menu = new ContextMenuStrip();
            foreach (var command in node.ContextCommands)
            {
                if (command.Properties.BeginGroup && menu.Items.Count > 0)
                {
                    menu.Items.Add(new ToolStripSeparator());
                }
                menu.Items.Add(command.Properties.Text, command.Properties.ImageInfo.Image, (sender, args) => command.PerformClick());
            }
            if (menu.Items.Count > 0)
            {
                menu.Show(_tree, location);
            }
        }

        private static TreeNode Root(TreeNode node) => node.Parent == null ? node : Root(node.Parent);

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
