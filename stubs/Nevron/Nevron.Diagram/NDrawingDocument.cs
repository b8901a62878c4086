// Stand-in for Nevron's drawing document: the views that show it refresh when it asks them.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Nevron.Diagram
{
    [Serializable]
    public class NDrawingDocument : NDocument
    {
        [field: NonSerialized]
        public event EventHandler ViewsRefreshing;

        public void SmartRefreshAllViews()
        {
            ViewsRefreshing?.Invoke(this, EventArgs.Empty);
        }

        public NDrawingDocument()
        {
            ActiveLayer = new NLayer();
            AttachElements();
        }

        protected NDrawingDocument(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            ActiveLayer = (NLayer)info.GetValue("ActiveLayer", typeof(NLayer));
            AutoBoundsMode = (AutoBoundsMode)info.GetValue("AutoBoundsMode", typeof(AutoBoundsMode));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ActiveLayer", ActiveLayer);
            info.AddValue("AutoBoundsMode", AutoBoundsMode);
        }

        [OnDeserialized]
        private void OnDrawingDeserialized(StreamingContext context)
        {
            AttachElements();
        }

        public NLayer ActiveLayer { get; private set; }

        public NRoutingManager RoutingManager { get; } = new NRoutingManager();

        public NRoutingManager BridgeManager { get; } = new NRoutingManager();

        public AutoBoundsMode AutoBoundsMode { get; set; }

        protected internal override IEnumerable<NDiagramElementCollection> ChildCollections => new NDiagramElementCollection[] { ActiveLayer, StyleSheets };

        public Nevron.Diagram.WinForm.NDataObjectAdaptors DataObjectAdaptors { get; } = new Nevron.Diagram.WinForm.NDataObjectAdaptors();
    }
}
