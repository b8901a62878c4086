using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Editors.Slot;
using ElreVio.LibraryGraphDisplay.EditrosConfigurations;
using ElreVio.LibraryGraphDisplay.ExternalVariables;
using ElreVio.LibraryGraphDisplay.Factories;

namespace ElreVio.LibraryGraphDisplay.Editors
{
    /// <summary>
    /// Makes the screens of a slot display.
    /// </summary>
    internal sealed class SlotScreenEditorModelFactory : ScreenEditorModelFactory
    {
        private readonly List<SlotConfiguration> _slots;

        public SlotScreenEditorModelFactory(List<SlotConfiguration> slots, IHost host, IVariablesReferencesManager referencesManager,
            int width, int height, IEnumerable<VisualElementFactory> factories, IDisplayDescriptor descriptor) : base(referencesManager)
        {
            // Stored as given, so every screen model made here is handed this same list.
            _slots = slots;
        }

        /// <summary>
        /// A null controls argument becomes an empty sequence, so ControlElements is never null.
        /// </summary>
        public override IGraphicScreen CreateScreenModel(string title, IEnumerable<IControl> controls)
            => new SlotEditorModel(title, _slots) { ControlElements = controls ?? Enumerable.Empty<IControl>() };

        public override string DisplayType() => DisplayTypes.SlotDisplay;
    }
}
