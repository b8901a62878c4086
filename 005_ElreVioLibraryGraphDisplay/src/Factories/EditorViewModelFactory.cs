/*
 * Builds the editor view model that fits the concrete type of a graphic screen model, passing on
 * the drop adapter, host and serializer.
 */
namespace ElreVio.LibraryGraphDisplay.Factories
{
    using System;
    using ElreVio.GraphicInterfaces;
    using Editors;
    using Editors.Graphic;
    using Editors.Slot;
    using ExternalVariables;
    using Persistency;

    internal static class EditorViewModelFactory
    {
        public static IVisualEditorViewModel CreateViewModel(IGraphicScreen model, IDropAdapter dropAdapter, IHost host, IVariablesReferencesManager manager, IPersistencyModelSerializer serializer)
        {
            IVisualEditorViewModel viewModel;

            if (model is VisualEditorModel visualEditorModel)
            {
                viewModel = new VisualEditorViewModel(visualEditorModel, dropAdapter, host, serializer);
            }
            else if (model is SlotEditorModel slotEditorModel)
            {
                // Only the slot editor view model receives the variables references manager; the
                // visual editor branch does not pass it on.
                viewModel = new SlotEditorViewModel(slotEditorModel, dropAdapter, host, manager, serializer);
            }
            else
            {
                // Any other IGraphicScreen implementation, or a null model, fails both pattern
                // checks and raises this exception.
                throw new ArgumentException("Model is not supported");
            }

            return viewModel;
        }
    }
}
