namespace ElreVio.LibraryGraphDisplay
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    ///     Source message with node name changing.
    /// </summary>
    public sealed class GroupNameChangeMessage : IVisualizationNodeNameChangeMessage
    {
        #region Constructors and Destructors

        /// <summary>
        /// Both names are required, and null throws. The screen message accepts null and stores an
        /// empty string.
        /// </summary>
        public GroupNameChangeMessage(Guid id, string name, string fullName)
        {
            Id = id;
            Name = name ?? throw new ArgumentNullException(nameof(name));
            FullName = fullName ?? throw new ArgumentNullException(nameof(fullName));
        }

        #endregion

        #region Public Properties

        public Guid Id { get; }

        public string Name { get; }

        public string FullName { get; }

        #endregion
    }

    /// <summary>
    ///     The message that signs that the node was removed from <see cref="VisualizationTree" />.
    /// </summary>
    public sealed class ScreenRemovedMessage
    {
        /// <summary>
        /// An empty Guid is rejected, so every message names a real node.
        /// </summary>
        public ScreenRemovedMessage(Guid screenId)
        {
            if (screenId == default)
            {
                throw new ArgumentNullException(nameof(screenId));
            }

            Id = screenId;
        }

        /// <summary>
        ///     ID of removed node.
        /// </summary>
        public Guid Id { get; }
    }

    /// <summary>
    ///     The message that signs that the several screens was removed from <see cref="VisualizationTree" />.
    /// </summary>
    public sealed class ScreensRemovedMessage
    {
        #region Constructors and Destructors

        /// <summary>
        /// The sequence is stored without being copied or enumerated. A lazy sequence is evaluated
        /// by each reader, and an empty one is allowed.
        /// </summary>
        public ScreensRemovedMessage(IEnumerable<Guid> screensId)
        {
            Ids = screensId ?? throw new ArgumentNullException(nameof(screensId));
        }

        #endregion

        #region Public Properties

        public IEnumerable<Guid> Ids { get; }

        #endregion
    }
}
