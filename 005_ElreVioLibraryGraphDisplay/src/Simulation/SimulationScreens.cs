using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using ElreVio.LibraryGraphDisplay.Simulation.Controls;

namespace ElreVio.LibraryGraphDisplay.Simulation
{
    /// <summary>
    /// The kinds of press of a simulated device button.
    /// </summary>
    public static class ExecutableAction
    {
        /// <summary>
        /// Pressed and UnPressed run a button's same "Pressed" actions in SimulationService;
        /// UnPressed writes 0 and skips transitions.
        /// </summary>
        public enum ActionEvent
        {
            Short,
            Long,
            Pressed,
            UnPressed,
        }
    }

    public class ScreenChangedEventArgs : EventArgs
    {
        public ScreenChangedEventArgs(Guid id) => Id = id;

        public Guid Id { get; }
    }

    /// <summary>
    /// A screen in the simulator: its controls, which follow the variables' values.
    /// </summary>
    public class SimulationScreenViewModel
    {
        public SimulationScreenViewModel(IGraphicScreen screen, ISimulationService simulationService, IReadOnlyThemeManager themeManager)
        {
            Id = screen.Id;
            Title = screen.Title;
            // Only VisualControlModel elements get a view model; other elements of the screen are
            // not shown.
            Controls = screen.ControlElements.OfType<VisualControlModel>()
                .Select(c => ControlSimulationViewModel.CreateViewModel(c, themeManager, simulationService)).ToList();
        }

        public Guid Id { get; }

        public string Title { get; }

        public IReadOnlyList<ControlSimulationViewModel> Controls { get; }

        /// <summary>
        /// Every control is handed every update, whichever variable it binds.
        /// </summary>
        internal void UpdateValue(Guid variable, object value) => Controls.ForEach(c => c.UpdateValue(variable, value));

        public override string ToString() => Title;
    }

    public class SimulationScreenGroup
    {
        public SimulationScreenGroup(IEnumerable<SimulationScreenViewModel> screens, string title)
        {
            // Copied once, so later changes to the given sequence are not seen.
            Screens = screens.ToList();
            Title = title;
        }

        public IReadOnlyList<SimulationScreenViewModel> Screens { get; }

        public string Title { get; }
    }
}
