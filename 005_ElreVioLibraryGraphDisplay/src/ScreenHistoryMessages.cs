namespace ElreVio.LibraryGraphDisplay
{
    using System;

    /// <summary>
    /// Undo in the screen editor with this Id.
    /// </summary>
    public sealed class ScreenUndoCommandMessage
    {
        public ScreenUndoCommandMessage(Guid id) => Id = id;

        public Guid Id { get; }
    }

    /// <summary>
    /// Redo in the screen editor with this Id.
    /// </summary>
    public sealed class ScreenRedoCommandMessage
    {
        public ScreenRedoCommandMessage(Guid id) => Id = id;

        public Guid Id { get; }
    }

    /// <summary>
    /// A button the editor added to the host's toolbar was pressed.
    /// </summary>
    public sealed class HostToolbarCommandExecutedMessage
    {
        public HostToolbarCommandExecutedMessage(Guid id) => Id = id;

        public Guid Id { get; }
    }
}
