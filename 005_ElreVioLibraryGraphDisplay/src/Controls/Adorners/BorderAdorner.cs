using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Editors.Graphic.Controls;

namespace ElreVio.LibraryGraphDisplay.Controls.Adorners
{
    /// <summary>
    /// A dashed frame around the selected control.
    /// </summary>
    public class BorderAdorner : Adorner
    {
        /// <summary>
        /// Not hit-testable, so clicks pass through the frame to the control beneath it.
        /// </summary>
        public BorderAdorner(UIElement element) : base(element) => IsHitTestVisible = false;

        /// <summary>
        /// The frame has the element's render size and starts at the adorner's origin.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
            => drawingContext.DrawRectangle(null, new Pen(Brushes.DodgerBlue, 1) { DashStyle = DashStyles.Dash }, new Rect(AdornedElement.RenderSize));
    }

    /// <summary>
    /// The names of the variables the selected control is bound to, under it.
    /// </summary>
    public class BindedToControlVariablesAdorner : Adorner
    {
        public BindedToControlVariablesAdorner(UIElement element) : base(element) => IsHitTestVisible = false;

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Nothing is drawn unless the element's data context is a VisualControlViewModel.
            if (!((AdornedElement as FrameworkElement)?.DataContext is VisualControlViewModel vm))
                return;
            // Only property values that are non-empty variables are named.
            var names = vm.Model.Properties.Select(p => p.Value).OfType<IVariable>().Where(v => !v.IsEmpty).Select(v => v.Name);
            var text = new FormattedText(string.Join(", ", names), System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface("Segoe UI"), 10, Brushes.DodgerBlue, VisualTreeHelper.GetDpi(this).PixelsPerDip);
            // Placed 2 units below the element's bottom edge.
            drawingContext.DrawText(text, new Point(0, AdornedElement.RenderSize.Height + 2));
        }
    }
}
