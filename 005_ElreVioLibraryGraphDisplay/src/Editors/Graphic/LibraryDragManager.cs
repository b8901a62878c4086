using System;
using System.Windows;
using ElreVio.LibraryGraphDisplay.Controls;
using ElreVio.LibraryGraphDisplay.WpfExtensions;

namespace ElreVio.LibraryGraphDisplay.Editors.Graphic
{
    /// <summary>
    /// Drops a control dragged from the host's library onto the screen, where the mouse let it go.
    /// </summary>
    internal sealed class LibraryDragManager
    {
        private readonly VisualEditorViewModel _viewModel;
        private readonly VisualEditorModel _model;
        private readonly IDropAdapter _dropAdapter;

        public LibraryDragManager(VisualEditorViewModel viewModel, VisualEditorModel model, IDropAdapter dropAdapter)
        {
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            _model = model ?? throw new ArgumentNullException(nameof(model));
            _dropAdapter = dropAdapter ?? throw new ArgumentNullException(nameof(dropAdapter));
        }

        /// <summary>
        /// Any drag is accepted as a copy; its data is checked only on drop.
        /// </summary>
        public void NewControlDraggedInFromLibrary(DragEventArgs e) => Accept(e);

        public void NewControlDragMoved(DragEventArgs e) => Accept(e);

        public void NewControlDragCompleted(DragEventArgs e)
        {
            // Anchors are cleared first, so a drop that is refused leaves none behind.
            _viewModel.DragAnchors.Clear();
            if (!(_dropAdapter.UnwrapObjectFromDropData(e.Data) is VisualControlModel control))
                return;
            var canvas = (e.OriginalSource as DependencyObject)?.FindVisualParent<ScalableCanvas>();
            // Without a canvas under the drop point, the control goes to the top-left corner.
            var position = canvas == null ? new Point() : e.GetPosition(canvas);
            // Keeps the right and bottom edges inside the screen. On a screen 320 wide, a control
            // 100 wide dropped at x 300 lands at 220. A negative result is raised to 0 by the
            // setter.
            control.CoordinateX = Math.Min(position.X, _model.Width - control.Width);
            control.CoordinateY = Math.Min(position.Y, _model.Height - control.Height);
            _model.AddControl(control);
            e.Handled = true;
        }

        public void NewControlDragLeft() => _viewModel.DragAnchors.Clear();

        private static void Accept(DragEventArgs e)
        {
            e.Effects = DragDropEffects.Copy;
            e.Handled = true;
        }
    }
}
