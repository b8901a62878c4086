// Stand-in for Nevron's drag-and-drop data of library masters.
using System;

namespace Nevron.Diagram
{
    [Serializable]
    public class NLibraryDataObject
    {
        public const string FormatName = "Nevron.Diagram.NLibraryDataObject";

        public NLibraryDataObject(params NMaster[] masters)
        {
            Masters = masters;
        }

        public NMaster[] Masters { get; }
    }
}
