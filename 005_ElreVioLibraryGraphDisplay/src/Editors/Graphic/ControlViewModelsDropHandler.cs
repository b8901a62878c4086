using System.Collections;
using System.Linq;
using System.Windows;
using ElreVio.LibraryGraphDisplay.Editors.Graphic.Controls;
using GongSolutions.Wpf.DragDrop;

namespace ElreVio.LibraryGraphDisplay.Editors.Graphic
{
    /// <summary>
    /// Reorders the controls when they are dragged in the screen's outline (topmost first): they go in
    /// above the control they are dropped on.
    /// </summary>
    internal sealed class ControlViewModelsDropHandler : IDropTarget
    {
        private readonly VisualEditorModel _model;

        public ControlViewModelsDropHandler(VisualEditorModel model) => _model = model;

        public void DragOver(IDropInfo dropInfo)
            => dropInfo.Effects = Dragged(dropInfo).Any() ? DragDropEffects.Move : DragDropEffects.None;

        public void Drop(IDropInfo dropInfo)
        {
            var moved = Dragged(dropInfo).Select(vm => vm.Model).ToList();
            // The outline lists the topmost control first, so the z-order list is reversed to
            // match InsertIndex.
            var outline = _model.ControlElements.Reverse().ToList();
            // The first control at or below the drop point that is not being dragged. The moved
            // controls go above it.
            var target = outline.Skip(dropInfo.InsertIndex).FirstOrDefault(c => !moved.Contains(c));
            var rest = _model.ControlElements.Except(moved).ToList();
            // The index is counted in the list without the moved controls; with none left below,
            // it is 0. For example, rest A, B, C with target B gives 2.
            _model.MoveVisualControls(moved, target == null ? 0 : rest.IndexOf(target) + 1);
        }

        /// <summary>
        /// The data is one view model or a collection of them. Anything else gives none, so
        /// DragOver refuses the drag.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<VisualControlViewModel> Dragged(IDropInfo dropInfo)
            => dropInfo.Data is VisualControlViewModel single ? new[] { single } : (dropInfo.Data as IEnumerable)?.OfType<VisualControlViewModel>() ?? Enumerable.Empty<VisualControlViewModel>();
    }
}
