/*
 * Moves copied screens or drawing elements to and from a clipboard; writes are synchronous, reads
 * return tasks.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ElreVio.Visualization.ApplicationLayer.CopyPaste
{
    public interface IClipboardTool
    {
        void SetData(IEnumerable<ScreenCopyData> copyData);

        void SetData(ScreenDrawingDataObject copyData);

        Task<IEnumerable<ScreenCopyData>> GetScreenData();

        Task<ScreenDrawingDataObject> GetElementsData();
    }
}
