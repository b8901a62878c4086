// Stand-in for Nevron's tree view: a Windows Forms tree view of NTreeNodes with their images, several
// selected nodes (Control or Shift adds), each node's context menu on a right click, notifications of its
// items (also of a node selected by code), and nodes dragged within the tree (a drop between nodes moves, a drop on a node's middle copies into it).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nevron.GraphicsCore;

namespace Nevron.UI.WinForm.Controls
{
    public class NTreeViewEx : TreeView
    {
        private readonly List<NTreeNode> _selected = new List<NTreeNode>();
        private NTreeNode _dragged;
        private bool _clicking;

        public NTreeViewEx()
        {
            Nodes = new NTreeNodeCollection(base.Nodes);
            DrawMode = TreeViewDrawMode.OwnerDrawText;
            HideSelection = false;
            ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
            VScroll = new NVScrollBar();
        }

        public event EventHandler<NLightUIItemNotifyData> ItemNotify;

        public new event EventHandler<NLightUIItemDragDropEventArgs> ItemDrag;

        public new NTreeNodeCollection Nodes { get; }

        public NStrokeInfo StrokeInfo { get; } = new NStrokeInfo();

        public bool ShowDragDropHints { get; set; }

        public bool EnableDragDropAutoScroll { get; set; }

        public ItemDragDropMode ItemDragDropMode { get; set; }

        public ItemSelectionMode SelectionMode { get; set; }

        public NVScrollBar VScroll { get; }

        public NRectangle ViewRectangle => new NRectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height);

        public NTreeNode[] SelectedNodes => _selected.Where(node => node.TreeView == this).ToArray();

        public NTreeNode VisibleNodeFromY(int y) => GetNodeAt(4, y) as NTreeNode;

        public void Expand(int index, bool all)
        {
            if (index < Nodes.Count)
            {
                if (all)
                {
                    Nodes[index].ExpandAll();
                }
                else
                {
                    Nodes[index].Expand();
                }
            }
        }

        public void Suspend() => BeginUpdate();

        public void Resume(bool refresh) => EndUpdate();

        /// <summary>Where a node dropped at the point goes among the target's siblings.</summary>
        public int GetDropTargetIndex(NLightUIItem target, NPoint point)
        {
            var node = (NTreeNode)target;
            var bounds = node.Bounds;
            return node.Index + (point.Y > bounds.Top + bounds.Height / 2 ? 1 : 0);
        }

        internal void SetSelected(NTreeNode node, bool selected)
        {
            if (selected && !_selected.Contains(node))
            {
                _selected.Add(node);
                SelectedNode = node;
                // Selected by code: the tree's handlers are told as on a click (which tells them once, below).
                if (!_clicking)
                {
                    RaiseItemNotify(new NLightUIItemNotifyData(node, LightUINotifyCode.SelectionChanged));
                }
            }
            else if (!selected)
            {
                _selected.Remove(node);
            }
            Invalidate();
        }

        protected void RaiseItemNotify(NLightUIItemNotifyData data) => ItemNotify?.Invoke(this, data);

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            var node = GetNodeAt(e.Location) as NTreeNode;
            if (node == null || (e.Button == MouseButtons.Right && node.Selected))
            {
                return;
            }
            _clicking = true;
            var adding = SelectionMode == ItemSelectionMode.Multiple && (ModifierKeys & (Keys.Control | Keys.Shift)) != 0;
            if (adding && node.Selected)
            {
                node.Selected = false;
            }
            else
            {
                if (!adding)
                {
                    foreach (var other in _selected.ToList())
                    {
                        other.Selected = false;
                    }
                }
                node.Selected = true;
            }
            _clicking = false;
            RaiseItemNotify(new NLightUIItemNotifyData(node, LightUINotifyCode.SelectionChanged));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right && GetNodeAt(e.Location) is NTreeNode node)
            {
                node.ContextMenu?.Show(this, PointToScreen(e.Location));
            }
        }

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseDoubleClick(e);
            if (e.Node is NTreeNode node)
            {
                RaiseItemNotify(new NLightUIItemNotifyData(node, LightUINotifyCode.NodeDoubleClicked));
            }
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            RaiseItemNotify(new NLightUIItemNotifyData(e.Node as NTreeNode, LightUINotifyCode.TreeNodeExpanded));
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            RaiseItemNotify(new NLightUIItemNotifyData(e.Node as NTreeNode, LightUINotifyCode.TreeNodeCollapsed));
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            var node = e.Node as NTreeNode;
            var bounds = e.Bounds;
            if (bounds.Width == 0 || node == null)
            {
                e.DrawDefault = true;
                return;
            }
            var x = bounds.X;
            if (node.Image != null)
            {
                e.Graphics.DrawImage(node.Image, x, bounds.Y + (bounds.Height - 16) / 2, 16, 16);
                x += 18;
            }
            var textBounds = new Rectangle(x, bounds.Y, TextRenderer.MeasureText(node.Text ?? string.Empty, Font).Width + 4, bounds.Height);
            if (node.Selected)
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, textBounds);
            }
            TextRenderer.DrawText(e.Graphics, node.Text, Font, textBounds, node.Selected ? SystemColors.HighlightText : ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            if (ItemDragDropMode == ItemDragDropMode.None || !(e.Item is NTreeNode node))
            {
                return;
            }
            var data = new NLightUIItemNotifyData(node, LightUINotifyCode.ItemDrag);
            RaiseItemNotify(data);
            if (data.Handled)
            {
                return;
            }
            _dragged = node;
            AllowDrop = true;
            DoDragDrop(node, DragDropEffects.Move | DragDropEffects.Copy);
            _dragged = null;
        }

        private NLightUIItemDragDropEventArgs DragArgs(DragEventArgs e)
        {
            var client = PointToClient(new Point(e.X, e.Y));
            var target = GetNodeAt(client) as NTreeNode;
            var effect = DragDropEffects.Move;
            if (target != null)
            {
                var bounds = target.Bounds;
                // The middle of a node takes the dragged node in; its upper or lower edge puts it beside.
                if (client.Y > bounds.Top + bounds.Height / 4 && client.Y < bounds.Bottom - bounds.Height / 4)
                {
                    effect = DragDropEffects.Copy;
                }
            }
            return new NLightUIItemDragDropEventArgs(_dragged, new NPoint(client.X, client.Y), effect);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            if (_dragged == null)
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            var args = DragArgs(e);
            ItemDrag?.Invoke(this, args);
            e.Effect = args.Cursor == Cursors.No ? DragDropEffects.None : args.Effect;
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            if (_dragged != null)
            {
                ApplyDragDrop(DragArgs(e));
            }
        }

        /// <summary>Moves the dragged node as the drop says.</summary>
        protected virtual void ApplyDragDrop(NLightUIItemDragDropEventArgs e)
        {
        }
    }
}
