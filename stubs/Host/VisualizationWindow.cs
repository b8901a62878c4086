// The start's window of the visualization module (the IDE's docking and document tabs, here plain Windows
// Forms, in a window beside the project's): the module's docked panels (the screens manager), its editors as
// document tabs, the library browser (the elements to drag onto a screen) above the property panel of the
// element selected; and the Screens menu (on the project window too: the screens window; build; check the
// variable references); for a graphic display, the simulation's toolbar.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Nevron.Diagram;
using Nevron.UI.WinForm.Controls;
using Owen.ProgrammableRelay;

namespace Host
{
    public sealed class VisualizationWindow
    {
        private readonly Form _form;
        private readonly VisualizationHost _visualization;
        private readonly Form _documentsWindow = new Form { Text = "Screens", ClientSize = new Size(1280, 720), ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
        private readonly TabControl _documents = new TabControl { Dock = DockStyle.Fill };
        private readonly ListView _library = new ListView { Dock = DockStyle.Top, Height = 220, View = View.List };
        private readonly PropertyGrid _properties = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private readonly Panel _right = new Panel { Dock = DockStyle.Right, Width = 260 };
        private readonly ToolStripStatusLabel _status;
        private readonly ToolStripStatusLabel _ownStatus = new ToolStripStatusLabel();
        private readonly List<Control> _docked = new List<Control>();
        private TabPage _selectedIn;

        public VisualizationWindow(Form form, VisualizationHost visualization, ToolStrip tools, ToolStripStatusLabel status)
        {
            _form = form;
            _visualization = visualization;
            _status = status;
            _right.Controls.Add(_properties);
            _right.Controls.Add(_library);
            _documentsWindow.Controls.Add(_documents);
            _documentsWindow.Controls.Add(_right);
            // Closing the window hides it; its documents stay open.
            _documentsWindow.FormClosing += (sender, args) =>
            {
                args.Cancel = args.CloseReason == CloseReason.UserClosing;
                _documentsWindow.Hide();
            };
            form.FormClosed += (sender, args) => _documentsWindow.Dispose();
            form.Shown += (sender, args) => _documentsWindow.Show(form);
            // A tab's context menu closes its document (the IDE's document tabs close on the user's request).
            _documents.MouseUp += (sender, args) =>
            {
                var page = _documents.TabPages.Cast<TabPage>().Where((item, index) => _documents.GetTabRect(index).Contains(args.Location)).FirstOrDefault();
                if (args.Button == MouseButtons.Right && page?.Tag is NUIDocument document)
                {
                    new ContextMenuStrip { Items = { { "Close", null, (s, a) => _visualization.RemoveContainer(document) } } }.Show(_documents, args.Location);
                }
            };
            _library.ItemDrag += (sender, args) => _library.DoDragDrop(new DataObject(NLibraryDataObject.FormatName, new NLibraryDataObject((NMaster)((ListViewItem)args.Item).Tag)), DragDropEffects.Copy);
            visualization.LibraryBrowser.TabsChanged += (sender, args) => FillLibrary();
            visualization.Changed += Refresh;
            visualization.DocumentActivated += Activate;
            visualization.Tooltip += text => status.Text = _ownStatus.Text = text ?? string.Empty;
            // The IDE refreshes its commands' state when idle (the screens manager's buttons follow the selection).
            EventHandler idle = (sender, args) => visualization.CommandManager.UpdateCommands();
            Application.Idle += idle;
            form.FormClosed += (sender, args) => Application.Idle -= idle;
            tools.Items.Add(Menu());
            var ownTools = new ToolStrip();
            ownTools.Items.Add(Menu());
            var ownStatus = new StatusStrip();
            ownStatus.Items.Add(_ownStatus);
            _documentsWindow.Controls.Add(ownTools);
            _documentsWindow.Controls.Add(visualization.Simulation);
            _documentsWindow.Controls.Add(ownStatus);
            Refresh();
        }

        /// <summary>The variables' references from the screens that no longer hold (each by its place).</summary>
        public static string CheckReferences(VisualizationHost visualization)
        {
            var references = visualization.Host.Variables.All.SelectMany(variable => variable.GetReferences()).ToList();
            var invalid = visualization.Module.CheckVariableReferences(references, CancellationToken.None).Result?.ToList() ?? new List<BaseReferenceToVariableDescriptor>();
            return invalid.Count == 0 ? "All references of the screens hold." : string.Join(Environment.NewLine, invalid.Select(reference => "Invalid: " + reference.GetPath()));
        }

        /// <summary>The Screens menu (the project window's and the screens window's own).</summary>
        private ToolStripDropDownButton Menu()
        {
            var menu = new ToolStripDropDownButton("Screens");
            menu.DropDownItems.Add("Screens manager", null, (sender, args) => _documentsWindow.Show(_form));
            menu.DropDownItems.Add("Build", null, (sender, args) => Show(_visualization.Build));
            menu.DropDownItems.Add("Check variable references", null, (sender, args) => Show(() => CheckReferences(_visualization)));
            return menu;
        }

        private void Refresh()
        {
            if (_library.Items.Count != _visualization.LibraryBrowser.Tabs.Sum(tab => tab.Document.Masters.Count()))
            {
                FillLibrary();
            }
            foreach (var panel in _docked.Except(_visualization.DockPanels).ToList())
            {
                _documentsWindow.Controls.Remove(panel);
                _docked.Remove(panel);
            }
            foreach (var panel in _visualization.DockPanels.Except(_docked).ToList())
            {
                panel.Width = 300;
                _documentsWindow.Controls.Add(panel);
                panel.SendToBack();
                _docked.Add(panel);
            }
            var closed = false;
            foreach (var page in _documents.TabPages.Cast<TabPage>().Where(page => page.Tag is NUIDocument document && !_visualization.Documents.Contains(document)).ToList())
            {
                closed |= page == _selectedIn;
                // Mono's tabs fail to remove the page that holds the window's focus: the tabs take it first.
                if (page.Contains(_documentsWindow.ActiveControl))
                {
                    _documentsWindow.ActiveControl = _documents;
                }
                _documents.TabPages.Remove(page);
                page.Controls.Clear();
                ((NUIDocument)page.Tag).Client.Dispose();
            }
            if (closed)
            {
                _visualization.SelectPropertyElement(null);
            }
            foreach (var page in _documents.TabPages.Cast<TabPage>().Where(page => page.Tag is NUIDocument))
            {
                page.Text = ((NUIDocument)page.Tag).Text;
            }
            // The panel follows the element's changes (the IDE's does), and is emptied when the element's editor closes.
            var shown = (_properties.SelectedObject as PropertyPanelObject)?.Target;
            if (!ReferenceEquals(shown, _visualization.SelectedElement))
            {
                if (shown is INotifyPropertyChanged old)
                {
                    old.PropertyChanged -= Follow;
                }
                _properties.SelectedObject = _visualization.SelectedElement == null ? null : new PropertyPanelObject(_visualization.SelectedElement, text => _status.Text = _ownStatus.Text = text);
                if (_visualization.SelectedElement is INotifyPropertyChanged selected)
                {
                    selected.PropertyChanged += Follow;
                }
                _selectedIn = _documents.SelectedTab;
            }
        }

        /// <summary>The panel reads the element's values again; Mono's grid selects its first row then, so the row selected is selected again.</summary>
        private void Follow(object sender, PropertyChangedEventArgs args)
        {
            var selected = _properties.SelectedGridItem?.Label;
            _properties.Refresh();
            var root = _properties.SelectedGridItem;
            while (root?.Parent != null)
            {
                root = root.Parent;
            }
            _properties.SelectedGridItem = Rows(root).FirstOrDefault(row => row.Label == selected) ?? _properties.SelectedGridItem;
        }

        private static IEnumerable<GridItem> Rows(GridItem item) =>
            item == null ? Enumerable.Empty<GridItem>() : item.GridItems.Cast<GridItem>().SelectMany(child => new[] { child }.Concat(Rows(child)));

        private void Activate(NUIDocument document)
        {
            var page = _documents.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Tag == document);
            if (page == null)
            {
                page = new TabPage(document.Text) { Tag = document };
                document.Client.Dock = DockStyle.Fill;
                page.Controls.Add(document.Client);
                _documents.TabPages.Add(page);
            }
            _documents.SelectedTab = page;
            if (_form.Visible)
            {
                _documentsWindow.Show(_form);
                _documentsWindow.Activate();
            }
        }

        private void FillLibrary()
        {
            _library.Items.Clear();
            foreach (var master in _visualization.LibraryBrowser.Tabs.SelectMany(tab => tab.Document.Masters))
            {
                _library.Items.Add(new ListViewItem(master.Name) { Tag = master, ToolTipText = master.Prompt });
            }
        }

        private void Show(Func<string> action)
        {
            try
            {
                _visualization.Host.Messages.Show(action(), MessageBoxButtons.OK, _form);
            }
            catch (Exception e) when (!(e is OutOfMemoryException))
            {
                Console.Error.WriteLine(e);
                _visualization.Host.Messages.Show(e.GetBaseException().Message, MessageBoxButtons.OK, _form);
            }
        }
    }
}
