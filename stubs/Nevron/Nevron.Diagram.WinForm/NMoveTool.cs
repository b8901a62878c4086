// Stand-in for Nevron's move tool: a press on a selected shape that may move, then a drag, moves the selection;
// StartMove, Move (each mouse move) and EndMove (on release, or cancelled) can be overridden.
using System;
using System.Linq;
using System.Windows.Forms;
using Nevron.Diagram.Batches;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.WinForm
{
    public class NMoveTool : NTool
    {
        private bool _moving;

        public bool AllowDuplication { get; set; }

        public MoveToolMode Mode { get; set; }

        public NMouseInfo StartMouseInfo { get; } = new NMouseInfo();

        protected internal override bool OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return false;
            }
            var point = Controller.MouseInfo.ScenePoint;
            var selected = View.Selection.Nodes.OfType<NModel>().ToList();
            if (!selected.Any(node => node.HitTest(point)) || selected.Any(node => node.Protection.Protects(AbilitiesMask.MoveX)))
            {
                return false;
            }
            StartMouseInfo.ScenePoint = point;
            _moving = false;
            return true;
        }

        protected internal override void OnMouseMove(MouseEventArgs e)
        {
            if (!_moving)
            {
                var start = StartMouseInfo.ScenePoint;
                var now = Controller.MouseInfo.ScenePoint;
                if (Math.Abs(now.X - start.X) < 3 && Math.Abs(now.Y - start.Y) < 3)
                {
                    return;
                }
                _moving = true;
                StartMove();
            }
            Move();
            View.Refresh();
        }

        protected internal override void OnMouseUp(MouseEventArgs e)
        {
            if (_moving)
            {
                _moving = false;
                EndMove(true);
                View.Refresh();
            }
        }

        protected virtual void StartMove()
        {
        }

        /// <summary>
        /// Empty in this stub, so nothing follows the mouse while dragging. Nevron's move tool
        /// shows the selection moving during the drag.
        /// </summary>
        protected virtual void Move()
        {
        }

        /// <summary>Committed: the selection moves by the mouse's way.</summary>
        protected virtual void EndMove(bool commit)
        {
            if (!commit)
            {
                return;
            }
            var start = StartMouseInfo.ScenePoint;
            var now = Controller.MouseInfo.ScenePoint;
            new NBatchTranslate(Document, View.Selection.Nodes).Translate(now.X - start.X, now.Y - start.Y, true, false);
        }
    }
}
