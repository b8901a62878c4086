// Stand-in for Nevron's document events: the changes of the document's nodes, told while the service runs.
using System;
using Nevron.GraphicsCore;

using Nevron.Dom;

namespace Nevron.Diagram
{
    public class NDocumentEventSinkService : INService
    {
        private int _pauses;

        public event NodeBoundsCancelEventHandler NodeBoundsChanging;

        public event ChildNodeCancelEventHandler NodeRemoving;

        public event ChildNodeEventHandler NodeRemoved;

        public event NodeViewEventHandler NodeDoubleClick;

        public void Pause() => _pauses++;

        public void Resume() => _pauses = Math.Max(0, _pauses - 1);

        public bool IsPaused => _pauses > 0;

        public bool IsStarted => !IsPaused;

        public void Start() => Resume();

        public void Stop() => Pause();

        /// <summary>
        /// Tells of a bounds change about to be made; a handler may change the new bounds or cancel (false).
        /// </summary>
        public bool OnNodeBoundsChanging(NModel node, ref NRectangleF newBounds)
        {
            if (IsPaused || NodeBoundsChanging == null)
            {
                return true;
            }
            var args = new NNodeBoundsCancelEventArgs(node, newBounds);
            NodeBoundsChanging(args);
            newBounds = args.NewBounds;
            return !args.Cancel;
        }

        public bool OnNodeRemoving(NDiagramElement node)
        {
            if (IsPaused || NodeRemoving == null)
            {
                return true;
            }
            var args = new NChildNodeCancelEventArgs(node);
            NodeRemoving(args);
            return !args.Cancel;
        }

        public void OnNodeRemoved(NDiagramElement node)
        {
            if (!IsPaused)
            {
                NodeRemoved?.Invoke(new NChildNodeEventArgs(node));
            }
        }

        public void OnNodeDoubleClick(NNodeViewEventArgs args)
        {
            if (!IsPaused)
            {
                NodeDoubleClick?.Invoke(args);
            }
        }
    }
}
