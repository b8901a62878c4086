/*
 * Code-behind for the plugin list view; its constructor only loads the XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace PluginUpdaterUI.Views
{
    /// <summary>
    /// Interaction logic for PluginsListView.xaml
    /// </summary>
    public partial class PluginsListView : UserControl
    {

        public PluginsListView()
        {
            InitializeComponent();
        }
    }
}
