using System.Windows;

namespace PluginUpdaterUI.Views
{
    /// <summary>
    /// Interaction logic for ModuleWindow.xaml
    /// </summary>
    public partial class ModuleWindow : Window
    {
        /// <summary>
        /// Main dialog window hosting the add-on tabs.
        /// </summary>
        public ModuleWindow()
        {
            InitializeComponent();
        }
    }
}
