/*
 * Creates ScreenDevice objects and attaches a ScreenDrawingDocument to each, either for a new
 * device or after a device has been deserialized. Both paths go through
 * InitializeScreenWithDocument. It builds a fresh document or deserializes stored bytes with the
 * host. It then links device and document both ways, registers a ModifiedService and initializes
 * the document.
 */
using System;
using ElreVio.Visualization.Properties;

namespace ElreVio.Visualization.Factories
{
    internal sealed class ScreenDeviceFactory
    {
        private readonly Owen.ExternalInterfaces.IHostContract _host;

        public ScreenDeviceFactory(Owen.ExternalInterfaces.IHostContract host)
        {
            // A host is required because each document takes its device description and a
            // modification handler from it.
            _host = host ?? throw new ArgumentNullException(nameof(host));
        }

        public ScreenDevice CreateNewDevice(string name)
        {
            var screenDevice = new ScreenDevice(name);

            Func<ScreenSerializator, byte[], ScreenDrawingDocument> d = (serializator, data) => serializator.Deserialize(data, _host);
            
            InitializeScreenWithDocument(screenDevice, d);
            
            return screenDevice;
        }

        
        public ScreenDevice InitializeDeviceAfterDeserialization(ScreenDevice device)
        {
            Func<ScreenSerializator, byte[], ScreenDrawingDocument> deserialization = (serializator, data) => serializator.Deserialize(data, _host);
            InitializeScreenWithDocument(device, deserialization);
            return device;
        }
        
        private void InitializeScreenWithDocument(ScreenDevice screenDevice,
            Func<ScreenSerializator, byte[], ScreenDrawingDocument> deserialization)
        {
            var deviceDescription = _host.GetDeviceDescription();
            var data = screenDevice.GetScreenDocumentData();
            
            ScreenDrawingDocument document;
            // A device with no stored data gets a new document built from the host's device
            // description. Stored data is deserialized instead, and a null result stops with
            // InvalidOperationException.
            if (data == null)
            {
                document = ScreenDocumentFactory.CreateDocument(deviceDescription);
            }
            else
            {
                var serializator = new ScreenSerializator();
                
                document = deserialization(serializator, data);
                if (document == null)
                {
                    throw new InvalidOperationException(Resources.String46);
                }
            }
            
            document.SetDeviceDescription(deviceDescription);
            
            screenDevice.ScreenDocument = document;
            document.ScreenDevice = screenDevice;
            // Modification notices go to both the device and the host's handler. Initialize runs
            // only after the description, the links and the service are in place.
            document.ServiceManager.AddService(new Owen.ExternalInterfaces.ModifiedService(document,
                new Owen.ExternalInterfaces.IModifiedEventHandler[] { screenDevice, _host.GetModifiedEventHandler() }));
            document.Initialize();
        }
    }
}
