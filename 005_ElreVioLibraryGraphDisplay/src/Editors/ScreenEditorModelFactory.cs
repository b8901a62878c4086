using System.Collections.Generic;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.ExternalVariables;

namespace ElreVio.LibraryGraphDisplay.Editors
{
    /// <summary>
    /// Makes the screens of the device's display kind.
    /// </summary>
    public abstract class ScreenEditorModelFactory
    {
        protected ScreenEditorModelFactory(IVariablesReferencesManager referencesManager) => ReferencesManager = referencesManager;

        public IVariablesReferencesManager ReferencesManager { get; }

        /// <summary>
        /// A new screen with the title, holding the controls given (or none).
        /// </summary>
        public abstract IGraphicScreen CreateScreenModel(string title, IEnumerable<IControl> controls);

        /// <summary>
        /// The display kind the controls are made for (one of DisplayTypes).
        /// </summary>
        public abstract string DisplayType();
    }
}
