namespace ElreVio.LibraryGraphDisplay
{
    using System;

    /// <summary>
    /// Identifies both the variable and the property it was unbound from, so one removal affects
    /// only one binding.
    /// </summary>
    public sealed class ReferenceToVariableRemovedMessage
    {
        #region Constructors and Destructors

        /// <summary>
        /// Neither id is checked, so Guid.Empty passes through unchanged.
        /// </summary>
        public ReferenceToVariableRemovedMessage(Guid variableUniqueId, Guid propertyUniqueId)
        {
            VariableUniqueId = variableUniqueId;
            PropertyUniqueId = propertyUniqueId;
        }

        #endregion

        #region Public Properties

        public Guid VariableUniqueId { get; }

        public Guid PropertyUniqueId { get; }

        #endregion
    }
}
