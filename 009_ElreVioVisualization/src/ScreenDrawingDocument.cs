using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Factories;
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization
{
    /// <summary>
    /// The drawing of one screen: the elements placed on it, in the display's units, with its own history
    /// (undo and redo) and the elements told when they are inserted or removed.
    /// </summary>
    [Serializable]
    public abstract class ScreenDrawingDocument : NDrawingDocument, IScreenDocument, Interfaces.IUnitMeasurement
    {
        /// <summary>
        /// Not serialized: after loading, these fields are null until set again (the display by
        /// SetDeviceDescription, the history by Initialize).
        /// </summary>
        [NonSerialized]
        protected DisplayBaseRendering _display;

        [NonSerialized]
        protected IDisplayCoordinatesConverter _displayCoordinatesConverter;

        [NonSerialized]
        protected HistoryManager _history;

        [NonSerialized]
        private ScreenDevice _screenDevice;

        protected ScreenDrawingDocument()
        {
        }

        protected ScreenDrawingDocument(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public ScreenDevice ScreenDevice
        {
            get => _screenDevice;
            set => _screenDevice = value;
        }

        /// <summary>The document's history (its own, in place of the library's).</summary>
        public new HistoryManager HistoryService => _history;

        internal DisplayBaseRendering Display => _display;

        public abstract int WidthDisplayUnits { get; }

        public abstract int HeightDisplayUnits { get; }

        public string Title => _screenDevice?.Title;

        internal void SetDeviceDescription(DeviceDescription deviceDescription)
        {
            _display = DisplayRenderingFactory.Create(deviceDescription.DeviceFamily.Display);
        }

        /// <summary>Starts the history and the element notifications (a new or loaded document).</summary>
        internal virtual void Initialize()
        {
            // Each call adds the handlers again and replaces the history, so a document is
            // initialized once.
            _history = new HistoryManager();
            ServiceManager.AddService(_history);
            AttachToInsertedEvent();
            EventSinkService.NodeRemoving += OnNodeRemoving;
        }

        internal void AttachToInsertedEvent()
        {
            ActiveLayer.ChildInserted += OnChildInserted;
        }

        internal void DetachFromInsertedEvent()
        {
            ActiveLayer.ChildInserted -= OnChildInserted;
        }

        private void OnChildInserted(object sender, NChildNodeEventArgs e)
        {
            if (e.Child is BaseElement element)
            {
                // Before Initialize there is no history and inserts go unrecorded. The insert is
                // recorded before the element is told.
                _history?.Record(new History.InsertedCommand(element, ActiveLayer));
                element.OnInsertedToDocument(this);
                if (element is ControlElement)
                {
                    element.Redraw();
                }
            }
        }

        private void OnNodeRemoving(NChildNodeCancelEventArgs args)
        {
            // Hovering elements are not told; other ControlElements are told while the removal can
            // still be cancelled.
            if (args.Child is ControlElement element && !element.IsHoveringElement)
            {
                element.OnRemovedFromDocument();
            }
        }

        /// <summary>The element's place in display units (symbols and lines).</summary>
        internal abstract Point GetLocation(ControlElement element);

        internal abstract void SetLocation(ControlElement element, Point location);

        internal abstract bool CheckDragDrop(NPointF scenePoint, Dictionary<BaseElement, BaseElement> elements, Func<BaseElement, NSizeF> funcOffset = null);

        internal abstract NRectangleF GetPrefferedBounds(NRectangleF rectangle);

        /// <summary>The next element number of the kind (elements of one kind are numbered in their titles).</summary>
        internal int GetFreeControlElementId(Type type)
        {
            // Only elements of exactly this type count, not subclasses; hovering elements are left
            // out.
            var taken = ActiveLayer.Nodes.OfType<ControlElement>().Where(item => item.GetType() == type && !item.IsHoveringElement).Select(item => item.Id).ToList();
            // Smallest free number from 1: with ids 1, 2 and 4 taken the result is 3.
            var id = 1;
            while (taken.Contains(id))
            {
                id++;
            }
            return id;
        }

        internal void Commit() => _history?.Commit();

        public byte[] Serialize() => ScreenSerializator.Serialize(this);

        public IEnumerable<IControlElement> GetControlElements() =>
            ActiveLayer.Nodes.OfType<ControlElement>().Where(item => !item.IsHoveringElement);

        /// <summary>The screen as drawn: background and elements.</summary>
        public Task<Bitmap> GetScreenShot()
        {
            // At least 1 by 1 pixel, as a Bitmap of zero width or height throws. The caller owns
            // and disposes the bitmap.
            var bitmap = new Bitmap(Math.Max(1, (int)Width), Math.Max(1, (int)Height));
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                var context = new NPaintContext(graphics, null);
                PaintBackground(context);
                // Hidden and hovering elements are left out; the rest paint in layer order over
                // the white background.
                foreach (var element in ActiveLayer.OfType<ControlElement>().Where(item => item.Visible && !item.IsHoveringElement))
                {
                    element.Paint(context);
                }
            }
            // Drawn synchronously; the task is already complete when returned.
            return Task.FromResult(bitmap);
        }

        public string GetTooltipDocument() => _screenDevice?.Description;

        public IHistoryService GetHistoryService() => _history;

        public IEnumerable<TNode> GetNodes<TNode>() => ActiveLayer.Nodes.OfType<TNode>();
    }
}
