namespace ElreVio.LibraryGraphDisplay.Messages
{
    using System;

    /// <summary>
    /// A control on a screen was renamed by the user.
    /// </summary>
    public sealed class ControlUserNameChangedMessage
    {
        public ControlUserNameChangedMessage(Guid controlId, string title)
        {
            ControlId = controlId;
            Title = title;
        }

        public Guid ControlId { get; }

        public string Title { get; }
    }
}
