using System.Windows;

namespace ElreVio.LibraryGraphDisplay.Simulation
{
    public partial class SimulationWindow : Window
    {
        /// <summary>
        /// SimulationManager sets its DataContext to a SimulationViewModel.
        /// </summary>
        public SimulationWindow() => InitializeComponent();
    }
}
