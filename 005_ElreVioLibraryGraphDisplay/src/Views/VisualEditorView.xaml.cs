using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.WpfExtensions;

namespace ElreVio.LibraryGraphDisplay.Views
{
    /// <summary>
    /// The screen editor's view; a handle at the lower right corner of several selected controls resizes them together.
    /// </summary>
    public partial class VisualEditorView : UserControl
    {
        public VisualEditorView()
        {
            InitializeComponent();
            LayoutUpdated += (s, e) =>
            {
                if (!(DataContext is VisualEditorViewModel vm))
                    return;
                GroupResizeThumb.Visibility = vm.SelectedVisualControls.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
                if (vm.SelectedVisualControls.Count > 1)
                {
                    var group = vm.SelectedVisualControls.GetDimensions();
                    Canvas.SetLeft(GroupResizeThumb, group.Right);
                    Canvas.SetTop(GroupResizeThumb, group.Bottom);
                }
            };
        }

        private void OnGroupResize(object sender, DragDeltaEventArgs e)
        {
            var vm = (VisualEditorViewModel)DataContext;
            var group = vm.SelectedVisualControls.GetDimensions();
            vm.MultiSelectResizeCommand.Execute(new CanvasItemsResizeArguments(
                new Rect(group.X, group.Y, Math.Max(5, group.Width + e.HorizontalChange), Math.Max(5, group.Height + e.VerticalChange)), group.TopLeft));
        }

        private void OnGroupResized(object sender, DragCompletedEventArgs e) => ((VisualEditorViewModel)DataContext).ControlsManipulationCompletedCommand.Execute(null);
    }
}
