using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Editors;
using ElreVio.LibraryGraphDisplay.UndoRedo;

namespace ElreVio.LibraryGraphDisplay.ControlsProperties.ViewModels
{
    internal static class ProperyGridViewModelFactory
    {
        /// <summary>
        /// The grid of the control; with recordHistory its changes are undone with the screen's history.
        /// </summary>
        public static ViewModelForPropertyGrid CreateViewModel(IControl control, IHost host, ScreenHistoryManager history, bool recordHistory)
            => new ViewModelForPropertyGrid(control, host, history, recordHistory);
    }
}
