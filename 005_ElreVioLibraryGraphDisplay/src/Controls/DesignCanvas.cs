using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ElreVio.LibraryGraphDisplay.WpfExtensions;

namespace ElreVio.LibraryGraphDisplay.Controls
{
    /// <summary>
    /// The panel of the screen editor's controls: dragging a selected control drags the selection (told to
    /// SelectedControlsDraggedCommand as it goes), letting it go (or a resize handle) completes the manipulation.
    /// </summary>
    public class DesignCanvas : Canvas
    {
        public static readonly DependencyProperty SelectedControlsDraggedCommandProperty =
            DependencyProperty.Register(nameof(SelectedControlsDraggedCommand), typeof(ICommand), typeof(DesignCanvas));

        public static readonly DependencyProperty ManipulationCompletedCommandProperty =
            DependencyProperty.Register(nameof(ManipulationCompletedCommand), typeof(ICommand), typeof(DesignCanvas));

        private Point? _start;
        private Point _last;
        private Point _toTopLeft;
        private bool _moved;

        public ICommand SelectedControlsDraggedCommand
        {
            get => (ICommand)GetValue(SelectedControlsDraggedCommandProperty);
            set => SetValue(SelectedControlsDraggedCommandProperty, value);
        }

        public ICommand ManipulationCompletedCommand
        {
            get => (ICommand)GetValue(ManipulationCompletedCommandProperty);
            set => SetValue(ManipulationCompletedCommandProperty, value);
        }

        public void CompleteManipulation() => ManipulationCompletedCommand?.Execute(null);

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            // Only a press inside a ListBoxItem can start a drag. Any other press leaves _start as
            // it was.
            if ((e.OriginalSource as DependencyObject)?.FindVisualParent<ListBoxItem>() == null)
                return;
            // _last starts at the press point, so the first move reports its offset from the
            // press.
            _start = _last = e.GetPosition(this);
            _moved = false;
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            if (_start == null || e.LeftButton != MouseButtonState.Pressed)
                return;
            var position = e.GetPosition(this);
            // The selection and its offset are taken once, on the first move with the button down.
            // A press with no movement never captures the mouse.
            if (!_moved)
            {
                var selected = Children.OfType<ListBoxItem>().Where(i => i.IsSelected).ToList();
                // With nothing selected no drag starts, and later moves check again.
                if (selected.Count == 0)
                    return;
                // The offset from the press point to the selection's top-left corner. Example:
                // items at left 40 and 60 with a press at X 50 give X -10.
                _toTopLeft = new Point(selected.Min(GetLeft) - _start.Value.X, selected.Min(GetTop) - _start.Value.Y);
                _moved = true;
                // Capture keeps moves and the release coming here even when the pointer leaves the
                // canvas.
                CaptureMouse();
            }

            // The arguments are the step since the last move, the current position, and the fixed
            // offset to the selection's top-left.
            SelectedControlsDraggedCommand?.Execute(new SelectedControlsDragArguments((Point)(position - _last), position, _toTopLeft));
            _last = position;
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            // A click without a drag completes nothing. The state is reset either way.
            if (_moved)
            {
                ReleaseMouseCapture();
                CompleteManipulation();
            }

            _start = null;
            _moved = false;
        }
    }
}
