// The start's window, standing in for the IDE's: the project tree with the parts' nodes, the selected
// node's view (its TopControl above its Content), and the IDE's device connection, parameter write and read.
using System;
using System.Drawing;
using System.Windows.Forms;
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
            _tree.AfterSelect += (sender, args) => ShowContainer(((TreeNodeEx)args.Node).ParamsContainer);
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
