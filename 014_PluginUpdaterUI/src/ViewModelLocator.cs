using CommonServiceLocator;
using PluginUpdaterUI.ViewModels;

namespace PluginUpdaterUI
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Initializes a new instance of the ViewModelLocator class.
        /// </summary>
        public ViewModelLocator()
        {
        }

        /// <summary>
        /// Gets the Main property.
        /// </summary>
        public PluginUpdaterViewModel Main => ServiceLocator.Current.GetInstance<PluginUpdaterViewModel>();

        /// <summary>
        /// Cleans up all the resources.
        /// </summary>
        public static void Cleanup()
        {
        }
    }
}
