using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ElreVio.LibraryGraphDisplay.WpfExtensions;

namespace ElreVio.LibraryGraphDisplay.Controls
{
    /// <summary>
    /// A canvas drawn at a scale, inside a scroll viewer.
    /// </summary>
    public class ScalableCanvas : Canvas
    {
        /// <summary>
        /// A change of Scale replaces the layout transform, so the scroll viewer sees the scaled
        /// size. At the default 1.0 no transform is set.
        /// </summary>
        public static readonly DependencyProperty ScaleProperty = DependencyProperty.Register(nameof(Scale), typeof(double), typeof(ScalableCanvas),
            new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((ScalableCanvas)d).LayoutTransform = new ScaleTransform((double)e.NewValue, (double)e.NewValue)));

        public double Scale
        {
            get => (double)GetValue(ScaleProperty);
            set => SetValue(ScaleProperty, value);
        }

        /// <summary>
        /// The visual tree is searched again on every read.
        /// </summary>
        public ScrollViewer ScrollViewer => this.FindVisualParent<ScrollViewer>();
    }
}
