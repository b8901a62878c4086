namespace ElreVio.LibraryGraphDisplay
{
    using System;

    /// <summary>
    /// A screen or group of the tree was renamed.
    /// </summary>
    public interface IVisualizationNodeNameChangeMessage
    {
        Guid Id { get; }

        string Name { get; }

        string FullName { get; }
    }
}
