// The start's window, standing in for the IDE's: the project tree with the parts' nodes, their context
// commands and the input/output elements, the selected node's view (its TopControl above its Content, an
// element's beside its property grid; a node left is checked and told, one shown is told), the IDE's device
// connection, parameter write and read, project save and open (the parts joined anew), the elements' add,
// the device's Modbus start register, the windows of the project's variables and of the Modbus master's;
// for the interface modules the IDE's further interface and device template library; the build of the
// interfaces' devices and the extension modules.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ElreVio.InterfaceRs485.Adapters;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General.Interfaces;

namespace Host
{
    public sealed class MainForm : Form
    {
        private Project _project;
        private readonly TreeView _tree = new TreeView { Dock = DockStyle.Left, Width = 280, HideSelection = false };
        private readonly Panel _view = new Panel { Dock = DockStyle.Fill };
        private INodeContainer _shown;
        /// <summary>The tree's node of the view shown (an element's page, made anew, has a node of its own out of the tree).</summary>
        private TreeNode _shownNode;

        public MainForm(Project project)
        {
            _project = project;
            Text = "ElreVio";
            ClientSize = new Size(1180, 720);
            var host = project.Host;
            var device = host.Device;
            var online = new ToolStripButton("Device online") { CheckOnClick = true, Checked = device.IsOnline };
            online.CheckedChanged += (sender, args) => device.IsOnline = online.Checked;
            var tools = new ToolStrip { LayoutStyle = ToolStripLayoutStyle.Flow };
            tools.Items.Add("Write to device", null, (sender, args) => Run(_project.WriteToDevice));
            tools.Items.Add("Read from device", null, (sender, args) => Run(ReadFromDevice));
            tools.Items.Add(online);
            tools.Items.Add("Save project", null, (sender, args) => Run(() => WithFile(new SaveFileDialog { Filter = "Project (*.evp)|*.evp|Project, screens as JSON (*.evpj)|*.evpj" }, _project.Save)));
            tools.Items.Add("Open project", null, (sender, args) => Run(() => WithFile(new OpenFileDialog { Filter = "Project (*.evp, *.evpj)|*.evp;*.evpj" }, Open)));
            tools.Items.Add("Add interface", null, (sender, args) => Run(() =>
            {
                _project.AddInterface();
                RefillTree();
            }));
            var add = new ToolStripDropDownButton("Add element");
            foreach (var point in project.Points)
            {
                add.DropDownItems.Add(new InputOutputElement(point, device.Description).Text, null, (sender, args) => AddNode(_project.AddElement(point)));
            }
            tools.Items.Add(add);
            tools.Items.Add("Build", null, (sender, args) => _project.Host.Messages.Show(_project.Build(), MessageBoxButtons.OK, this));
            tools.Items.Add("Variables", null, (sender, args) => new VariablesForm(_project.Host.Variables).ShowDialog(this));
            tools.Items.Add("Modbus variables", null, (sender, args) => new ModbusVariablesForm(host.Logic, host.Messages).Show(this));
            tools.Items.Add("Device templates", null, (sender, args) => Run(() => WithFile(new OpenFileDialog { Filter = "(*.dvtpe)|*.dvtpe" }, ShowTemplate)));
            var startRegister = new ToolStripTextBox { Text = host.ParameterContainers.StartRegister.ToString(), ToolTipText = "Modbus start register (Enter)", Width = 60 };
            startRegister.KeyDown += (sender, args) =>
            {
                if (args.KeyCode == Keys.Enter && int.TryParse(startRegister.Text, out var register))
                {
                    host.ParameterContainers.ChangeStartRegister(register);
                }
            };
            tools.Items.Add(new ToolStripLabel("Modbus start"));
            tools.Items.Add(startRegister);
            var notification = new ToolStripStatusLabel();
            host.Notifications.Shown += text => notification.Text = text;
            Controls.Add(_view);
            new VisualizationWindow(this, host.Visualization, tools, notification);
            Controls.Add(_tree);
            Controls.Add(tools);
            Controls.Add(new StatusStrip { Items = { notification } });

            FillTree();
            _tree.AfterSelect += (sender, args) =>
            {
                if (args.Node.Tag is InputOutputElement element)
                {
                    ShowElement(element, args.Node);
                }
                else
                {
                    ShowContainer(((TreeNodeEx)args.Node).ParamsContainer);
                }
            };
            _tree.NodeMouseClick += (sender, args) =>
            {
                if (args.Button == MouseButtons.Right && args.Node is TreeNodeEx node && node.ContextCommands.Count > 0)
                {
                    var menu = new ContextMenuStrip();
                    foreach (var command in node.ContextCommands)
                    {
                        if (command.Properties.BeginGroup && menu.Items.Count > 0)
                        {
                            menu.Items.Add(new ToolStripSeparator());
                        }
                        menu.Items.Add(command.Properties.Text, command.Properties.ImageInfo.Image, (s, a) => RunCommand(command.PerformClick, node));
                    }
                    menu.Show(_tree, args.Location);
                }
            };
        }

        public void ShowContainer(INodeContainer container, TreeNode node = null)
        {
            Leave();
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
            _shown = container;
            _shownNode = node ?? container.GetTreeNode();
            (container as IActivatedView)?.OnActivatedView();
        }

        /// <summary>Runs a node's context command; its refusal is shown, a node it removed is left (its parent selected, where it was selected).</summary>
        public void RunCommand(Action command, TreeNode node)
        {
            var selected = _tree.SelectedNode;
            var parent = node.Parent;
            try
            {
                command();
            }
            catch (InvalidOperationException e)
            {
                _project.Host.Messages.Show(e.Message, MessageBoxButtons.OK, this);
            }
            node.Expand();
            if (selected != null && selected.TreeView == null && parent?.TreeView != null)
            {
                _tree.SelectedNode = parent;
            }
            if (_shown != null && _shownNode?.TreeView == null)
            {
                _shown = null;
                _tree.SelectedNode = node.TreeView == null ? null : node;
                _view.Controls.Clear();
            }
        }

        /// <summary>The node shown is checked (a failure is shown in the status bar) and told that it is left; a removed one (whose container has no node any more) is not.</summary>
        private void Leave()
        {
            if (_shown == null || _shown.GetTreeNode() == null || _shownNode?.TreeView == null)
            {
                return;
            }
            var result = _shown.ValidateData();
            if (result != ValidationResult.Success)
            {
                _project.Host.Notifications.Show(_shownNode.Text, result.Message);
            }
            (_shown as IActivatedView)?.OnDeactivatedView();
        }

        private void FillTree()
        {
            // An extension module's node sits under the device's modules node, which goes in once (also with none).
            foreach (var node in _project.Modules.Select(module => Root(module.Container.GetTreeNode())).Append(_project.Host.DeviceModules.Node.GetTreeNode()).Distinct())
            {
                _tree.Nodes.Add(node);
            }
            _project.Elements.ForEach(element => AddNode(element));
            // An extension module's elements go under its node.
            foreach (var node in _project.Host.DeviceModules.Node.GetTreeNode().Nodes.OfType<TreeNodeEx>())
            {
                var module = (IDeviceModuleModelInfo)node.ParamsContainer.GetModelInfo();
                foreach (var element in module.InputIdentificators.Concat(module.OutputIdentificators))
                {
                    AddNode(_project.Host.DeviceModules.GetElement<InputOutputElement>(element), node);
                }
            }
        }

        private static TreeNode Root(TreeNode node) => node.Parent == null ? node : Root(node.Parent);

        private void RefillTree()
        {
            _shown = null;
            _view.Controls.Clear();
            _tree.Nodes.Clear();
            FillTree();
        }

        /// <summary>The IDE's project open: the parts are joined anew with the file's project.</summary>
        private void Open(string path)
        {
            Leave();
            // The old project's nodes leave the tree before their containers go.
            _tree.Nodes.Clear();
            try
            {
                _project = _project.Open(path);
            }
            finally
            {
                RefillTree();
            }
        }

        /// <summary>
        /// As the IDE's page shows its model, the element's page is made anew each time it is shown (the one it replaces
        /// goes), checked and told when left as its node is; its grid follows the element's changes.
        /// </summary>
        public void ShowElement(InputOutputElement element, TreeNode node = null)
        {
            var replaced = element.Container;
            _view.Controls.OfType<ElementPropertyGrid>().ToList().ForEach(old => old.Dispose());
            _view.Controls.Clear();
            element.Join(element.Module, element.Model, element.Properties, element.Module.CreateNodeContainer(element.Model));
            var grid = new ElementPropertyGrid(element, _project.Host.Messages) { Dock = element.Container == null ? DockStyle.Fill : DockStyle.Right, Width = 300, Tag = element };
            if (element.Container != null)
            {
                ShowContainer(element.Container, node);
                Follow(element.Container.Content, grid);
            }
            // The first page stays: its node is the element's in the tree.
            if (replaced?.GetTreeNode()?.TreeView == null)
            {
                (replaced as IDisposable)?.Dispose();
            }
            grid.PropertyValueChanged += (sender, args) => BeginInvoke((Action)(() => ShowElement(element, node)));
            _view.Controls.Add(grid);
            grid.SendToBack();
        }

        /// <summary>The grid reads the element again once a box of its tab is left or a cell of its table is changed (the tab takes its edits then, and tells no one).</summary>
        private static void Follow(Control control, PropertyGrid grid)
        {
            control.Validated += (sender, args) => grid.Refresh();
            if (control is DataGridView table)
            {
                table.CellValueChanged += (sender, args) => grid.Refresh();
            }
            foreach (Control child in control.Controls)
            {
                Follow(child, grid);
            }
        }

        private void AddNode(InputOutputElement element, TreeNode parent = null)
        {
            var node = (TreeNode)element.Container?.GetTreeNode() ?? new TreeNode();
            node.Text = element.Text;
            node.Tag = element;
            element.Changed += () => node.Text = element.Text;
            (parent?.Nodes ?? _tree.Nodes).Add(node);
        }

        private void ReadFromDevice()
        {
            var errors = _project.ReadFromDevice();
            if (errors.Length > 0)
            {
                _project.Host.Messages.Show(errors, MessageBoxButtons.OK, this);
            }
            if (_view.Controls.OfType<ElementPropertyGrid>().SingleOrDefault()?.Tag is InputOutputElement element)
            {
                ShowElement(element, _shownNode);
            }
        }

        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e) when (e is DeviceOfflineException || e is InvalidOperationException || e is IOException || e is SerializationException || e is CommandProcessor.ContractException)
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
