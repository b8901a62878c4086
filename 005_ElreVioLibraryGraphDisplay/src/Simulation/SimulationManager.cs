using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.EditrosConfigurations;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using ElreVio.LibraryGraphDisplay.Properties;
using ElreVio.LibraryGraphDisplay.ScreensTransitions;
using ElreVio.LibraryGraphDisplay.Tree.Models;

namespace ElreVio.LibraryGraphDisplay.Simulation
{
    /// <summary>
    /// Runs the screens in the simulator window while the host's simulation plays; its button on the host's
    /// simulator toolbar shows the window again.
    /// </summary>
    internal sealed class SimulationManager : ISimulationManager
    {
        private readonly IHostSimulation _host;
        private readonly uint _width;
        private readonly uint _height;
        private readonly string _resourcesPath;
        private readonly IEnumerable<DeviceButtonConfiguration> _buttons;
        private readonly IReadOnlyThemeManager _themeManager;
        /// <summary>
        /// New for each manager, so the toolbar message below matches only this manager's button.
        /// </summary>
        private readonly Guid _toolbarCommand = Guid.NewGuid();
        private IEnumerable<ITreeNode> _groups;
        private Action _showView;
        private Action _closeView;

        public SimulationManager(IHostSimulation host, uint width, uint height, string resourcesPath, IEnumerable<DeviceButtonConfiguration> buttons,
            IReadOnlyThemeManager themeManager, IMessenger messenger)
        {
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _width = width;
            _height = height;
            _resourcesPath = resourcesPath;
            _buttons = buttons;
            _themeManager = themeManager;
            _host.AddSimulationWindowViewCommand(Resources.SimulationWindowTitle, Resources.LibraryElement_32, _toolbarCommand);
            messenger.Register<HostToolbarCommandExecutedMessage>(this, m =>
            {
                if (m.Id == _toolbarCommand)
                    ShowView();
            });
        }

        public ISimulationStatusListener Service { get; private set; }

        public void StartSimulation(IEnumerable<ITreeNode> groups, IReadOnlyTransitionRepository transitionRepository, IEnumerable<IVariable> variables)
        {
            // A copy, so the window made later sees the groups as they were at start.
            _groups = groups.ToList();
            // Only screens under group nodes take part in the simulation.
            Service = new SimulationService(_host, _groups.OfType<GroupNode>().SelectMany(g => g.Screens).Select(s => s.ScreenModel), transitionRepository);
            ShowView();
        }

        public void StopSimulation()
        {
            // Closing raises Closed, which clears both delegates, so the next simulation builds a
            // new window.
            _closeView?.Invoke();
            Service = null;
        }

        /// <summary>
        /// Does nothing while no simulation runs.
        /// </summary>
        public void ResetSimulation() => Service?.Reset();

        /// <summary>
        /// Shows the simulator window (made on the first call of a simulation); closed, it is made anew.
        /// </summary>
        public void ShowView()
        {
            // With no simulation running, no window is made or shown.
            if (Service == null)
                return;
            if (_showView == null)
            {
                // The view model is given the current Service and lives as long as this window.
                var window = new SimulationWindow
                {
                    DataContext = new SimulationViewModel((ISimulationService)Service, _groups, _width, _height, _resourcesPath, _buttons, _themeManager),
                };
                // A closed WPF window cannot be shown again, so the delegates are cleared and the
                // next call makes a new one.
                window.Closed += (s, e) => _showView = _closeView = null;
                _showView = () =>
                {
                    // Activate brings an already open window to the front.
                    window.Show();
                    window.Activate();
                };
                _closeView = window.Close;
            }

            _showView();
        }
    }

    /// <summary>
    /// The display has no simulator (a slot display).
    /// </summary>
    internal sealed class NoSimulationManager : ISimulationManager
    {
        /// <summary>
        /// Every call does nothing and Service stays null.
        /// </summary>
        public static NoSimulationManager Instance { get; } = new NoSimulationManager();

        public ISimulationStatusListener Service => null;

        public void StartSimulation(IEnumerable<ITreeNode> groups, IReadOnlyTransitionRepository transitionRepository, IEnumerable<IVariable> variables)
        {
        }

        public void StopSimulation()
        {
        }

        public void ResetSimulation()
        {
        }

        public void ShowView()
        {
        }
    }
}
