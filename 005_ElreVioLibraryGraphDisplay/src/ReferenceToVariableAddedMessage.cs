namespace ElreVio.LibraryGraphDisplay
{
    using System;

    using ElreVio.GraphicInterfaces;

    /// <summary>
    /// Sent when a variable is bound to a property, identified by PropertyId.
    /// </summary>
    public sealed class ReferenceToVariableAddedMessage
    {
        #region Constructors and Destructors

        /// <summary>
        /// PathToVariable is optional and stays null when no path is given. The variable is not
        /// null-checked.
        /// </summary>
        public ReferenceToVariableAddedMessage(
            IVariable variable,
            Guid propertyId,
            bool isReadOnly,
            string pathToVariable = null)
        {
            Variable = variable;
            PropertyId = propertyId;
            IsReadOnly = isReadOnly;
            PathToVariable = pathToVariable;
        }

        #endregion

        #region Public Properties

        public IVariable Variable { get; }

        public Guid PropertyId { get; }

        public bool IsReadOnly { get; }

        public string PathToVariable { get; }

        #endregion
    }
}
