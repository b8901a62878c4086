// Stand-in for Nevron's adaptors of dropped data: library masters become drawing data (copies of their shapes).
using System.Linq;
using System.Windows.Forms;
using Nevron.Dom;

namespace Nevron.Diagram.WinForm
{
    public class NDataObjectAdaptors
    {
        public NDataObjectAdaptors GetAdaptorForDataObject(IDataObject data) => this;

        public object Adapt(IDataObject data)
        {
            if (data.GetData(NLibraryDataObject.FormatName) is NLibraryDataObject library)
            {
                return new NDrawingDataObject(new NNodeList(library.Masters.Select(master => master.GetChildAt(0))));
            }
            return data.GetData(typeof(NDrawingDataObject));
        }
    }
}
