/*
 * Tree control for visualization items that hands drops and selection changes on to its presenter.
 * A drop is first offered to ItemDragDroping subscribers, who can cancel it. Otherwise the
 * presenter applies it while the tree is suspended. InitializeTree and AddTreeNodes both append
 * nodes, select the first visible node and expand from index 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ElreVio.Visualization.Presenters;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.General;

namespace ElreVio.Visualization.Views
{
	internal sealed class VisualizationTreeView : NTreeViewEx, IVisualizationTreeView
	{
		private readonly IVisualizationTreePresenter _presenter;

		public event Action<object, ActionEventArgs<NLightUIItemDragDropEventArgs>> ItemDragDroping;

		public NVScrollBar VScrollBar => VScroll;

		public VisualizationTreeView(IVisualizationTreePresenter presenter)
		{
			_presenter = presenter;
		}

		public void InitializeTree(IEnumerable<NTreeNode> treeNodes)
		{
			Nodes.AddRange(treeNodes.ToArray());
			((NTreeNode)((NLightUIItemCollection)Nodes).FirstVisible).Selected = true;
			Expand(0, true);
		}

		protected override void ApplyDragDrop(NLightUIItemDragDropEventArgs e)
		{
			Action<object, ActionEventArgs<NLightUIItemDragDropEventArgs>> action = this.ItemDragDroping;
			if (action != null)
			{
				ActionEventArgs<NLightUIItemDragDropEventArgs> actionEventArgs = new ActionEventArgs<NLightUIItemDragDropEventArgs>(e);
				action(this, actionEventArgs);
				// A subscriber that sets Canceled stops the drop before the presenter sees it.
				if (actionEventArgs.Canceled)
				{
					return;
				}
			}
			// Suspend before and Resume(true) after surround the presenter's changes to the nodes.
			Suspend();
			_presenter.OnDragDrop(e);
			Resume(true);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// The count is taken before the base handler runs, so a Ctrl or Shift click that
			// deselects a node can be detected.
			int selectedCountBefore = base.SelectedNodes.Length;
			base.OnMouseDown(e);
			if (Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.Shift)
			{
				// Only a shrinking selection raises SelectionChanged here. For example, going from
				// 3 selected nodes to 2 raises it, but going from 2 to 3 does not.
				if (base.SelectedNodes.Length < selectedCountBefore)
				{
					this.RaiseItemNotify(new NLightUIItemNotifyData(null, ELightUINotifyData.SelectionChanged));
				}
			}
		}

		public IEnumerable<NTreeNode> GetSelectedTreeNodes()
		{
			return base.SelectedNodes;
		}

		int IVisualizationTreeView.GetDropTargetIndex(NLightUIItem target, NPoint pt)
		{
			return this.GetDropTargetIndex(target, pt);
		}

		public void AddTreeNodes(IEnumerable<NTreeNode> treeNodes)
		{
			Nodes.AddRange(treeNodes.ToArray());
			((NTreeNode)((NLightUIItemCollection)Nodes).FirstVisible).Selected = true;
			Expand(0, true);
		}

		NTreeNode IVisualizationTreeView.VisibleNodeFromY(int y)
		{
			return base.VisibleNodeFromY(y);
		}
	}
}
