using System;

namespace ElreVio.Visualization
{
    /// <summary>
    /// A screen's id, texts and document as plain values; ScreenShapeProperty builds a new
    /// ScreenDevice from it.
    /// </summary>
    public sealed class ScreenDeviceSnapshot
    {
        public ScreenDeviceSnapshot(Guid uniqueId, string title, string description, SymbolsScreenDocumentSnapshot documentSnapshot)
        {
            UniqueId = uniqueId;
            Title = title;
            Description = description;
            DocumentSnapshot = documentSnapshot;
        }

        public Guid UniqueId { get; }

        public string Title { get; }

        public string Description { get; }

        public SymbolsScreenDocumentSnapshot DocumentSnapshot { get; }
    }
}
