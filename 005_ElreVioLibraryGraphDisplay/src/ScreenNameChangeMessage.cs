namespace ElreVio.LibraryGraphDisplay
{
    using System;

    public sealed class ScreenNameChangeMessage : IVisualizationNodeNameChangeMessage
    {
        #region Constructors and Destructors

        /// <summary>
        /// Null names become empty strings, so receivers never see null. The group message rejects
        /// null instead.
        /// </summary>
        public ScreenNameChangeMessage(Guid id, string name, string fullName)
        {
            Id = id;
            Name = name ?? "";
            FullName = fullName ?? "";
        }

        #endregion

        #region Public Properties

        public Guid Id { get; }

        public string Name { get; }

        public string FullName { get; }

        #endregion
    }
}
