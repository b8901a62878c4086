using System;
using System.Linq;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization
{
    /// <summary>Makes the empty screen document of a new screen for the device's display.</summary>
    internal static class ScreenDocumentFactory
    {
        /// <summary>A symbol display of Width symbols per line and Height lines: a cell grid of 40x60 pixel cells, 65 pixels a line.</summary>
        internal static ScreenDrawingDocument CreateDocument(DeviceDescription deviceDescription)
        {
            var display = deviceDescription.DeviceFamily.Display;
            if (!(display is SymbolsDisplay))
            {
                throw new NotSupportedException(Properties.Resources.DisplayTypeNotSupported);
            }
            var snapshot = new SymbolsScreenDocumentSnapshot(Guid.NewGuid(), display.Width, display.Height,
                display.Width * 40f + 40f, display.Height * 65f + 10f, Enumerable.Empty<ControlElementSnapshot>());
            return SymbolsScreenDrawingDocument.FromSnapshot(snapshot, deviceDescription);
        }
    }
}
