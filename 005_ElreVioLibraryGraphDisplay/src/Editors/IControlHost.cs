using System.Collections.Generic;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.UndoRedo;

namespace ElreVio.LibraryGraphDisplay.Editors
{
    /// <summary>
    /// A screen whose controls can be added and deleted (and put back where they were).
    /// </summary>
    public interface IControlHost
    {
        void AddControls(IEnumerable<IControl> controls);

        void DeleteControls(IEnumerable<IControl> controls);

        void InsertControls(IEnumerable<ControlToIndex> controls);
    }
}
