namespace ElreVio.LibraryGraphDisplay
{
    using System;

    using ElreVio.GraphicInterfaces;

    /// <summary>
    /// Sent when an existing binding changes between read-only and writable. It carries the same
    /// data as the added message, without a path.
    /// </summary>
    public sealed class ReferenceToVariableChangedBindingTypeMessage
    {
        #region Constructors and Destructors

        public ReferenceToVariableChangedBindingTypeMessage(IVariable variable, Guid propertyId, bool isReadOnly)
        {
            Variable = variable;
            PropertyId = propertyId;
            IsReadOnly = isReadOnly;
        }

        #endregion

        #region Public Properties

        public IVariable Variable { get; }

        public Guid PropertyId { get; }

        public bool IsReadOnly { get; }

        #endregion
    }
}
