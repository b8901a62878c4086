// The start's window, standing in for the IDE's: the project tree with the parts' nodes, the selected
// node's view (its TopControl above its Content), and the IDE's device connection, parameter write and
// read; for the interface modules the IDE's further interface, project file, build, variable manager and
// device template library.
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ElreVio.InterfaceRs485.Adapters;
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
            ClientSize = new Size(1180, 720);
            var device = project.Host.Device;
            var online = new ToolStripButton("Device online") { CheckOnClick = true, Checked = device.IsOnline };
            online.CheckedChanged += (sender, args) => device.IsOnline = online.Checked;
            var tools = new ToolStrip();
            tools.Items.Add("Write to device", null, (sender, args) => Run(project.WriteToDevice));
            tools.Items.Add("Read from device", null, (sender, args) => Run(ReadFromDevice));
            tools.Items.Add(online);
            tools.Items.Add("Add interface", null, (sender, args) => Run(() =>
            {
                _project.AddInterface();
                ShowTree();
            }));
            tools.Items.Add("Save project", null, (sender, args) => Run(() => WithFile(new SaveFileDialog(), _project.Save)));
            tools.Items.Add("Open project", null, (sender, args) => Run(() => WithFile(new OpenFileDialog(), path =>
            {
                _project.Open(path);
                ShowTree();
            })));
            tools.Items.Add("Build", null, (sender, args) => _project.Host.Messages.Show(_project.Build(), MessageBoxButtons.OK, this));
            tools.Items.Add("Variables", null, (sender, args) => new VariablesForm(_project.Host.Variables).ShowDialog(this));
            tools.Items.Add("Device templates", null, (sender, args) => Run(() => WithFile(new OpenFileDialog { Filter = "(*.dvtpe)|*.dvtpe" }, ShowTemplate)));
            var notification = new ToolStripStatusLabel();
            project.Host.Notifications.Shown += text => notification.Text = text;
            Controls.Add(_view);
            Controls.Add(_tree);
            Controls.Add(tools);
            Controls.Add(new StatusStrip { Items = { notification } });

            ShowTree();
            // Like the IDE, the page shown is checked before another one is shown; a page with errors stays.
            _tree.BeforeSelect += (sender, args) =>
            {
                var result = (_tree.SelectedNode as TreeNodeEx)?.ParamsContainer.ValidateData();
                if (result != null && !result.IsSuccessful)
                {
                    _project.Host.Messages.Show(result.Message, MessageBoxButtons.OK, this);
                    args.Cancel = true;
                }
            };
            _tree.AfterSelect += (sender, args) => ShowContainer(((TreeNodeEx)args.Node).ParamsContainer);
        }

        public void ShowTree()
        {
            _tree.Nodes.Clear();
            _tree.Nodes.AddRange(_project.Modules.Select(module => (TreeNode)module.Container.GetTreeNode()).ToArray());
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
            catch (Exception e) when (e is DeviceOfflineException || e is InvalidOperationException || e is IOException || e is SerializationException)
            {
                _project.Host.Messages.Show(e.Message, MessageBoxButtons.OK, this);
            }
        }

        private void WithFile(FileDialog dialog, Action<string> action)
        {
            using (dialog)
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    action(dialog.FileName);
                }
            }
        }

        /// <summary>Shows the descriptive data of a device template file.</summary>
        private async void ShowTemplate(string path)
        {
            using (var file = File.OpenRead(path))
            using (var form = new Form { Text = Path.GetFileName(path), ClientSize = new Size(480, 200) })
            {
                form.Controls.Add((await new DeviceMetaDataReader().ReadFromZipStreamAsync(file)).CreateMetaDataView());
                form.Controls.Add(new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK });
                form.ShowDialog(this);
            }
        }
    }
}
