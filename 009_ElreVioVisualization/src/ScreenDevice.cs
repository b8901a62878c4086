using System;
using System.Linq;
using System.Runtime.Serialization;
using Nevron.Diagram;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization
{
    /// <summary>
    /// One screen of the visualization: its title, description and screen document. Saved in binary form, the
    /// document goes as its own serialized data and is made again from it after the load.
    /// </summary>
    [Serializable]
    public sealed class ScreenDevice : IModifiedEventHandler, IObjectReference
    {
        public static readonly ScreenDevice Empty = new ScreenDevice(string.Empty, Guid.Empty);

        private readonly Guid _uniqueId;
        private string _title;
        private string _description;
        private byte[] _documentData;
        private bool _isModified;

        [NonSerialized]
        private ScreenDrawingDocument _screenDocument;

        [field: NonSerialized]
        public event EventHandler TitleScreenChanged;

        [field: NonSerialized]
        public event EventHandler Modified;

        [field: NonSerialized]
        public event EventHandler ScreenContentChanged;

        public ScreenDevice(string title) : this(title, Guid.NewGuid())
        {
        }

        private ScreenDevice(string title, Guid uniqueId)
        {
            _uniqueId = uniqueId;
            _title = title;
        }

        public ScreenDevice(ScreenDeviceSnapshot snapshot, DeviceDescription deviceDescription)
        {
            _uniqueId = snapshot.UniqueId;
            _title = snapshot.Title;
            _description = snapshot.Description;
            _screenDocument = SymbolsScreenDrawingDocument.FromSnapshot(snapshot.DocumentSnapshot, deviceDescription);
            _screenDocument.ScreenDevice = this;
            // The snapshot keeps no element numbers: the elements of each kind are numbered anew, in their order.
            foreach (var element in _screenDocument.ActiveLayer.Children().OfType<ControlElement>())
            {
                element.Id = _screenDocument.GetFreeControlElementId(element.GetType());
            }
            _screenDocument.Initialize();
        }

        public Guid UniqueId => _uniqueId;

        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value, StringComparison.CurrentCulture))
                {
                    return;
                }
                _title = value;
                TitleScreenChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public string Description
        {
            get => _description;
            set => _description = value;
        }

        public bool IsModified => _isModified;

        public ScreenDrawingDocument ScreenDocument
        {
            get => _screenDocument;
            set => _screenDocument = value;
        }

        /// <summary>The saved data of the screen document (binary load), or null for a screen not loaded from it.</summary>
        public byte[] GetScreenDocumentData() => _documentData;

        public ScreenDeviceSnapshot CreateSnapshot() =>
            new ScreenDeviceSnapshot(_uniqueId, _title, _description, ((SymbolsScreenDrawingDocument)_screenDocument).CreateSnapshot());

        public void OnModified(NDocument document)
        {
            _isModified = true;
            Modified?.Invoke(this, EventArgs.Empty);
            ScreenContentChanged?.Invoke(this, EventArgs.Empty);
        }

        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            if (_screenDocument != null)
            {
                _documentData = ScreenSerializator.Serialize(_screenDocument);
            }
        }

        /// <summary>Empty is compared by reference: a binary load gives its one instance back, not a copy.</summary>
        object IObjectReference.GetRealObject(StreamingContext context) => _uniqueId == Guid.Empty ? Empty : this;

        public override string ToString() => _title;
    }
}
