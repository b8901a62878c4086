// Stand-in for Nevron's document: its services, its views, style sheets, background, bounds, the history and
// event sink services, and its binary persistence (ISerializable: subclasses add their own values).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NDocument : NStyleableElement, ISerializable, IDisposable
    {
        [NonSerialized]
        private NServiceManager _serviceManager = new NServiceManager();

        [NonSerialized]
        private List<NView> _views = new List<NView>();

        [NonSerialized]
        private NDocumentEventSinkService _eventSinkService = new NDocumentEventSinkService();

        [NonSerialized]
        private NHistoryService _historyService = new NHistoryService();

        private NRectangleF _bounds = new NRectangleF(0, 0, 800, 600);

        public NDocument()
        {
            StyleSheets = new NDiagramElementCollection();
        }

        protected NDocument(SerializationInfo info, StreamingContext context) : this()
        {
            UniqueId = (Guid)info.GetValue("UniqueId", typeof(Guid));
            _bounds = (NRectangleF)info.GetValue("Bounds", typeof(NRectangleF));
            Style = (NStyle)info.GetValue("Style", typeof(NStyle));
            BackgroundStyle = (NBackgroundStyle)info.GetValue("BackgroundStyle", typeof(NBackgroundStyle));
            StyleSheets = (NDiagramElementCollection)info.GetValue("StyleSheets", typeof(NDiagramElementCollection));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("UniqueId", UniqueId);
            info.AddValue("Bounds", _bounds);
            info.AddValue("Style", Style);
            info.AddValue("BackgroundStyle", BackgroundStyle);
            info.AddValue("StyleSheets", StyleSheets);
        }

        public NServiceManager ServiceManager => _serviceManager;

        public List<NView> Views => _views;

        public NDocumentEventSinkService EventSinkService => _eventSinkService;

        public NHistoryService HistoryService => _historyService;

        public NDiagramElementCollection StyleSheets { get; private set; }

        public NBackgroundStyle BackgroundStyle { get; set; } = new NBackgroundStyle();

        private bool _isModified;

        [field: NonSerialized]
        public event DocumentEventHandler Modified;

        /// <summary>Setting it raises Modified.</summary>
        public bool IsModified
        {
            get => _isModified;
            set
            {
                _isModified = value;
                if (value)
                {
                    Modified?.Invoke(new NDocumentEventArgs(this));
                }
            }
        }

        public NRectangleF Bounds
        {
            get => _bounds;
            set => _bounds = value;
        }

        public float Width
        {
            get => _bounds.Width;
            set => _bounds = new NRectangleF(_bounds.X, _bounds.Y, value, _bounds.Height);
        }

        public float Height
        {
            get => _bounds.Height;
            set => _bounds = new NRectangleF(_bounds.X, _bounds.Y, _bounds.Width, value);
        }

        protected internal override IEnumerable<NDiagramElementCollection> ChildCollections => new[] { StyleSheets };

        public INService GetServiceOfType(Type type) => _serviceManager.GetServiceOfType(type);

        public void RefreshAllViews()
        {
            foreach (var view in _views.ToList())
            {
                view.Refresh();
            }
        }

        /// <summary>Paints the document's background (its fill) under the shapes.</summary>
        public virtual void PaintBackground(NPaintContext context)
        {
            BackgroundStyle.FillStyle?.Fill(context.Graphics, _bounds.ToRectangleF());
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>Gives the document's elements their parents and the document again after a load.</summary>
        protected void AttachElements()
        {
            Attach(null, this as NDrawingDocument);
        }

        [OnDeserialized]
        private void OnDocumentDeserialized(StreamingContext context)
        {
            _serviceManager = new NServiceManager();
            _views = new List<NView>();
            _eventSinkService = new NDocumentEventSinkService();
            _historyService = new NHistoryService();
        }

        public void SmartRefreshAllViews() => RefreshAllViews();
    }
}
