/*
 * Extends IDocument with byte serialization, access to its control elements and an asynchronously
 * produced bitmap screenshot.
 */
using Owen.ExternalInterfaces.Interfaces;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

namespace ElreVio.Visualization.Domain
{
    public interface IScreenDocument : IDocument
    {
        byte[] Serialize();

        IEnumerable<IControlElement> GetControlElements();

        Task<Bitmap> GetScreenShot();
    }
}
