using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElreVio.Visualization;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Views;
using Host;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.UI.WinForm.Controls;

namespace ElreVio.Tests.Visualization
{
    // The visualization part as the start joins it: the project window with the screens window beside it; the
    // user's answers to messages; the screens manager's tree, its commands, editors and the property panel.
    public abstract class ScreensWindow : IDisposable
    {
        /// <param name="graphicDisplay">A graphic display device (005's screens through 009's bridge).</param>
        protected ScreensWindow(bool graphicDisplay = false)
        {
            PostsToThisThread.Install();
            Project = new Project(new ModuleHost(new Messages((text, buttons, owner) =>
            {
                Shown.Add(text);
                return Answer;
            }), new Notifications(), new Device(graphicDisplay), new ProjectVariables()), Modules.All);
            Form = new MainForm(Project);
            Form.Show();
            Application.DoEvents();
        }

        protected Project Project { get; }

        protected MainForm Form { get; }

        protected VisualizationHost Screens => Project.Host.Visualization;

        protected DialogResult Answer { get; set; } = DialogResult.Yes;

        protected List<string> Shown { get; } = new List<string>();

        public void Dispose() => Form.Dispose();

        internal VisualizationTreeView Tree => Screens.DockPanels.SelectMany(All).OfType<VisualizationTreeView>().Single();

        protected static IEnumerable<Control> All(Control control) => control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));

        /// <summary>The tree's node by its path of texts ("Screens", "Group 1", "Screen 1").</summary>
        protected ITreeNodeDescription Node(params string[] path)
        {
            IEnumerable<ITreeNodeDescription> level = Screens.Module is VisualizationAdapter adapter ? adapter.GetTreeNodeDescriptions().Where(item => item.Parent == null) : null;
            ITreeNodeDescription node = null;
            foreach (var text in path)
            {
                node = level.Single(item => item.Text == text);
                level = node.Children;
            }
            return node;
        }

        protected static string[] Texts(ITreeNodeDescription node) => node.Children.Select(child => child.Text).ToArray();

        /// <summary>Clicks the node in the tree (it becomes the selection).</summary>
        protected void Select(ITreeNodeDescription node)
        {
            var treeNode = Tree.Nodes.Cast<NTreeNode>().SelectMany(Descendants).First(item => item.Tag == node);
            foreach (var other in Tree.SelectedNodes)
            {
                other.Selected = false;
            }
            treeNode.Selected = true;
            typeof(NTreeViewEx).GetMethod("RaiseItemNotify", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Tree, new object[] { new NLightUIItemNotifyData(treeNode, LightUINotifyCode.SelectionChanged) });
            Application.DoEvents();
        }

        private static IEnumerable<NTreeNode> Descendants(NTreeNode node) => new[] { node }.Concat(node.Nodes.Cast<NTreeNode>().SelectMany(Descendants));

        /// <summary>The node's context menu command by its text, run on the node (selected first).</summary>
        protected void Run(ITreeNodeDescription node, string command)
        {
            Select(node);
            node.GetContextMenuCommands().First(item => item.Text == command).Command.Execute(new[] { node });
            Application.DoEvents();
        }

        /// <summary>The screens manager's toolbar button by its text.</summary>
        protected void Click(string button)
        {
            Screens.CommandManager.UpdateCommands();
            var item = Screens.DockPanels.SelectMany(All).OfType<ToolStrip>().SelectMany(strip => strip.Items.Cast<ToolStripItem>()).First(i => i.Text == button);
            if (!item.Enabled)
            {
                throw new InvalidOperationException(button + " is disabled");
            }
            item.PerformClick();
            Application.DoEvents();
        }

        /// <summary>Opens the screen's editor (a double click) and gives its drawing.</summary>
        internal ScreenDrawingView EditScreen(ITreeNodeDescription screen)
        {
            Select(screen);
            screen.GetDefaultCommand().Execute(new[] { screen });
            Application.DoEvents();
            return (ScreenDrawingView)All(Screens.Documents.Last().Client).OfType<NDrawingView>().Single();
        }

        /// <summary>Drags the library's element of that name onto the screen's cell (column, line).</summary>
        internal ControlElement Drop(ScreenDrawingView view, string element, int column, int line)
        {
            var master = Screens.LibraryBrowser.Tabs.SelectMany(tab => tab.Document.Masters).First(item => item.Name.Trim() == element);
            var grid = Elements(view).ToList();
            var location = view.PointToScreen(new Point(30 + column * 40, 30 + line * 60));
            // The drag as the window gets it: the mouse over the cell, the library's data entering, moving, dropped.
            Cursor.Position = location;
            var data = new DataObject(NLibraryDataObject.FormatName, new NLibraryDataObject(master));
            foreach (var step in new[] { "OnDragEnter", "OnDragOver", "OnDragDrop" })
            {
                typeof(NDrawingView).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(view, new object[] { new DragEventArgs(data, 0, location.X, location.Y, DragDropEffects.Copy, DragDropEffects.Copy) });
            }
            Application.DoEvents();
            return Elements(view).Except(grid).Single();
        }

        internal static IEnumerable<ControlElement> Elements(ScreenDrawingView view) =>
            ((NDrawingDocument)view.Document).ActiveLayer.Children().OfType<ControlElement>();

        /// <summary>The screens window's property panel.</summary>
        protected PropertyGrid Panel => All(Form.OwnedForms.Single(form => form.Text == "Screens")).OfType<PropertyGrid>().Single(grid => grid.Parent.Controls.OfType<ListView>().Any());

        protected GridItem Row(string label)
        {
            var root = Panel.SelectedGridItem;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            return root.GridItems.Cast<GridItem>().SelectMany(category => category.GridItems.Cast<GridItem>()).Single(item => item.Label == label);
        }

        /// <summary>The text of the row's edit box in the window's property panel, the row selected the first time (the box shows the value it had then).</summary>
        protected string InPanel(string label)
        {
            Application.DoEvents();
            if (Panel.SelectedGridItem.Label != label)
            {
                Panel.SelectedGridItem = Row(label);
            }
            return All(Panel).OfType<TextBox>().Single(box => box.Visible).Text;
        }

        /// <summary>The property panel's entry (by its shown name) of the element selected.</summary>
        protected System.ComponentModel.PropertyDescriptor Property(string displayName) =>
            new PropertyPanelObject(Screens.SelectedElement).GetProperties().Cast<System.ComponentModel.PropertyDescriptor>().Single(item => item.IsBrowsable && item.DisplayName == displayName);
    }
}
