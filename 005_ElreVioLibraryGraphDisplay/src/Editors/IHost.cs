using System;

namespace ElreVio.LibraryGraphDisplay.Editors
{
    /// <summary>
    /// The host as the editors see it: changes, errors, undo state, selection, the device package folder.
    /// </summary>
    public interface IHost
    {
        string DevicePackageLocation { get; }

        void NotifyOnVisualizationChanges(bool affectsProgram = true);

        void NotifyOnVisualizationError(string errorMessage);

        void UpdateUndoRedoState(Guid editor, bool canUndo, bool canRedo);

        void FreezeEventPublishing();

        void UnfreezeEventPublishing();

        void ElementSelected(Guid id, string title, object element, Guid editor);
    }
}
