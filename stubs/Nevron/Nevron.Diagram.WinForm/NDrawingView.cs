// Stand-in for Nevron's view of a drawing document: it paints the document's background and the shapes of
// its active layer (at once when one is added or removed) with the selection marked, selects the shape clicked, tells shapes of the mouse (down, up,
// enter, leave) and the document of double clicks, and passes the mouse and drag-and-drop to its tools.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.WinForm
{
    public class NDrawingView : NView
    {
        private NDrawingDocument _document;
        private NShape _hovered;

        public NDrawingView()
        {
            AllowDrop = true;
            Selection.Changed += (sender, args) => Invalidate();
        }

        public NDrawingDocument Document
        {
            get => _document;
            set
            {
                if (_document != null)
                {
                    _document.Views.Remove(this);
                    _document.ViewsRefreshing -= OnViewsRefreshing;
                    _document.ActiveLayer.ChildInserted -= OnLayerChanged;
                    _document.ActiveLayer.ChildRemoved -= OnLayerChanged;
                }
                _document = value;
                if (_document != null)
                {
                    _document.Views.Add(this);
                    _document.ViewsRefreshing += OnViewsRefreshing;
                    _document.ActiveLayer.ChildInserted += OnLayerChanged;
                    _document.ActiveLayer.ChildRemoved += OnLayerChanged;
                    AutoScrollMinSize = new Size((int)Scene.Width + 2 * Margin, (int)Scene.Height + 2 * Margin);
                }
                Invalidate();
            }
        }

        /// <summary>The top visible shape at the scene point.</summary>
        public NShape HitTest(NPointF point) =>
            _document?.ActiveLayer.OfType<NShape>().Reverse().FirstOrDefault(shape => shape.HitTest(point));

        private void OnViewsRefreshing(object sender, EventArgs e) => Refresh();

        /// <summary>A shape added to the document or taken away is shown at once.</summary>
        private void OnLayerChanged(object sender, NChildNodeEventArgs e) => Invalidate();

        /// <summary>The scene shown: the document's bounds, and its layer's shapes where its bounds follow them.</summary>
        private NRectangleF Scene => _document.AutoBoundsMode == AutoBoundsMode.ActiveLayer
            ? _document.ActiveLayer.OfType<NModel>().Select(model => model.Bounds).Aggregate(_document.Bounds, NRectangleF.Union)
            : _document.Bounds;

        protected override NPointF Origin => _document == null ? NPointF.Empty : Scene.Location;

        public override void Refresh()
        {
            if (_document != null)
            {
                AutoScrollMinSize = new Size((int)Scene.Width + 2 * Margin, (int)Scene.Height + 2 * Margin);
            }
            Selection.Prune();
            base.Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_document == null)
            {
                return;
            }
            var graphics = e.Graphics;
            var matrix = SceneToDevice;
            graphics.TranslateTransform(matrix.OffsetX, matrix.OffsetY);
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.FillRectangle(Brushes.White, Scene.ToRectangleF());
            var context = new NPaintContext(graphics, this);
            _document.PaintBackground(context);
            foreach (var shape in _document.ActiveLayer.OfType<NStyleableElement>())
            {
                if (!(shape is NModel model) || model.Visible)
                {
                    shape.Paint(context);
                }
            }
            using (var pen = new Pen(InteractiveAppearance.SelectedStrokeStyle.Color) { DashStyle = DashStyle.Dash })
            {
                foreach (var model in Selection.Nodes.OfType<NModel>().Where(model => model.Visible && model.Drawing == _document))
                {
                    var bounds = model.Bounds;
                    graphics.DrawRectangle(pen, bounds.X - 2, bounds.Y - 2, bounds.Width + 4, bounds.Height + 4);
                }
            }
        }

        private NPointF ToScene(Point point) => SceneToDevice.InvertPoint(new NPointF(point.X, point.Y));

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (_document == null)
            {
                return;
            }
            var point = ToScene(e.Location);
            Controller.MouseInfo.ScenePoint = point;
            var shape = HitTest(point);
            shape?.OnMouseDown(new NMouseEventArgs(this, e.Button, point));
            foreach (var tool in Controller.Tools.Where(tool => tool.Enabled))
            {
                tool.View = this;
                if (tool.OnMouseDown(e))
                {
                    Controller.ActiveTool = tool;
                    return;
                }
            }
            if (e.Button == MouseButtons.Left)
            {
                if (shape == null || shape.Protection.Protects(AbilitiesMask.Select))
                {
                    Selection.DeselectAll();
                }
                else if ((ModifierKeys & Keys.Control) != 0)
                {
                    Selection.AddToSelection(shape);
                }
                else
                {
                    Selection.SingleSelect(shape);
                }
                // A press on the shape just selected may start moving it at once.
                foreach (var tool in Controller.Tools.OfType<NMoveTool>().Where(tool => tool.Enabled))
                {
                    if (tool.OnMouseDown(e))
                    {
                        Controller.ActiveTool = tool;
                        return;
                    }
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_document == null)
            {
                return;
            }
            var point = ToScene(e.Location);
            Controller.MouseInfo.ScenePoint = point;
            if (Controller.ActiveTool != null)
            {
                Controller.ActiveTool.OnMouseMove(e);
                return;
            }
            var shape = HitTest(point);
            if (shape != _hovered)
            {
                _hovered?.OnMouseLeave(new NViewEventArgs(this));
                _hovered = shape;
                _hovered?.OnMouseEnter(new NViewEventArgs(this));
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_document == null)
            {
                return;
            }
            var point = ToScene(e.Location);
            Controller.MouseInfo.ScenePoint = point;
            var tool = Controller.ActiveTool;
            Controller.ActiveTool = null;
            tool?.OnMouseUp(e);
            HitTest(point)?.RaiseMouseUp(new NMouseEventArgs(this, e.Button, point));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var shape = _document == null ? null : HitTest(ToScene(e.Location));
            if (shape != null)
            {
                _document.EventSinkService.OnNodeDoubleClick(new NNodeViewEventArgs(shape, this));
            }
        }

        private T DropTool<T>() where T : NTool
        {
            var tool = Controller.Tools.OfType<T>().FirstOrDefault(t => t.Enabled);
            if (tool != null)
            {
                tool.View = this;
            }
            return tool;
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            DropTool<NDragDropTargetTool>()?.ProcessDragEnter(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            DropTool<NDragDropTargetTool>()?.ProcessDragOver(e);
            Refresh();
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            DropTool<NDragDropTargetTool>()?.ProcessDragDrop(e);
            Refresh();
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            DropTool<NDragDropTargetTool>()?.ProcessDragLeave(e);
            Refresh();
        }

        public NGlobalVisibility GlobalVisibility { get; } = new NGlobalVisibility();

        public NVisibleSetting Grid { get; } = new NVisibleSetting();

        public NVisibleSetting HorizontalRuler { get; } = new NVisibleSetting();

        public NVisibleSetting VerticalRuler { get; } = new NVisibleSetting();

        public Color WindowBackColor
        {
            get => BackColor;
            set => BackColor = value;
        }

        public void SmartRefresh() => Refresh();
    }
}
