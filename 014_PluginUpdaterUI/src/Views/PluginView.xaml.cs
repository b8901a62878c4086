using System.Windows.Controls;

namespace PluginUpdaterUI.Views
{
    /// <summary>
    /// Interaction logic for PluginView.xaml
    /// </summary>
    public partial class PluginView : UserControl
    {

        /// <summary>
        /// Shows a single add-on row.
        /// </summary>
        public PluginView()
        {
            InitializeComponent();
        }
    }
}
