/*
 * Code-behind that loads the updater view's XAML; its animated-GIF controller field is never
 * assigned, so the null-conditional call does nothing.
 */
using System.Windows.Controls;
using WpfAnimatedGif;

namespace PluginUpdaterUI.Views
{
    /// <summary>
    /// Interaction logic for PluginsUpdaterView.xaml
    /// </summary>
    public partial class PluginsUpdaterView : UserControl
    {
        private readonly ImageAnimationController dummy;

        public PluginsUpdaterView()
        {
            dummy?.ToString();
            InitializeComponent();
        }
    }
}
