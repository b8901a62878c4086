/*
 * Presents a running simulation to the view: screens are grouped from tree nodes, one screen is
 * current, and zoom and device buttons are exposed as bindable state. The simulation service
 * drives it through events for variable, screen and execution-state changes. The view model pushes
 * screen selections and button actions back to the service. Screen view models are indexed by id
 * so service events can be routed to them, and the scale list is rebuilt whenever the scale leaves
 * the preset values.
 */
using ElreVio.LibraryGraphDisplay.EditrosConfigurations;
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.Simulation.Buttons;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.GraphicStyles;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using ElreVio.LibraryGraphDisplay.Tree.Models;

namespace ElreVio.LibraryGraphDisplay.Simulation
{
    /// <summary>
    /// Carries a changed simulation variable, identified by its Guid, together with its new value.
    /// </summary>
    public class VaribleEventArgs : EventArgs
    {
        public VaribleEventArgs(Guid variable, object value)
        {
            Variable = variable;
            Value = value;
        }

        public Guid Variable { get; }
        public object Value { get; }
    }

    public class SimulationViewModel : ViewModelBase
    {
        private readonly ISimulationService _simulationService;
        private readonly IEnumerable<DeviceButtonConfiguration> _deviceButtonConfigurations;
        private readonly IReadOnlyThemeManager _themeManager;
        private SimulationScreenViewModel _currentScreen;
        /// <summary>
        /// Built once in the constructor from every group; the screen-changed and variable-changed
        /// handlers both look screens up here.
        /// </summary>
        private IDictionary<Guid, SimulationScreenViewModel> _idsToScreenViewModels;
        
        /// <summary>
        /// As an expression-bodied property, each read yields a fresh array of the fourteen preset
        /// zoom levels.
        /// </summary>
        private static IEnumerable<float> DefaultScales => new float[] { 0.2f, 0.4f, 0.6f, 0.8f, 1f, 1.2f, 1.4f, 1.6f, 1.8f, 2f, 2.5f, 3f, 3.5f, 4.5f };
        private float _scale = 1f;
        private ObservableCollection<float> _scales = new ObservableCollection<float>(DefaultScales);

        internal SimulationViewModel(
            ISimulationService simulationService,
            IEnumerable<ITreeNode> groups,
            uint width,
            uint height,
            string resourcesPath,
            IEnumerable<DeviceButtonConfiguration> deviceButtonConfigurations,
            IReadOnlyThemeManager themeManager)
        {
            _simulationService = simulationService;
            Width = width;
            Height = height;
            _deviceButtonConfigurations = deviceButtonConfigurations;
            _themeManager = themeManager;
            // Listen to simulation service events.
            _simulationService.VariablesChanged += OnSimulationVariablesChanged;
            _simulationService.ScreenChanged += OnSimulationScreenChanged;
            _simulationService.ExecutionStateChanged += OnSimulationExecutionStateChanged;
            // Only GroupNode entries become screen groups; other tree nodes are skipped.
            var model = groups.OfType<GroupNode>().Select(g =>
                new SimulationScreenGroup(g.Screens.Select(s => new SimulationScreenViewModel(s.ScreenModel, simulationService, themeManager)), g.Title));
            ScreenGroups = new ObservableCollection<SimulationScreenGroup>(model);
            // Build a dictionary mapping screen ids to screen view models.
            _idsToScreenViewModels = ScreenGroups
                .SelectMany(g => g.Screens)
                .ToDictionary(s => s.Id, s => s);
            // Take the screen that was set to be the current when the simulation was loaded. This might not be the first one.
            _currentScreen = _idsToScreenViewModels[_simulationService.CurrentScreen];
            ButtonsViewModel = new SimulationButtonsViewModel(deviceButtonConfigurations, resourcesPath);
            ButtonsViewModel.ButtonPressed += OnButtonPressed;
            // The compound assignment writes the field before clamping. From 1 the scale becomes
            // 1.1. At 4.5 the field briefly holds 4.6 before Scale sets it back to 4.5.
            ZoomInCommand = new RelayCommand(() => Scale = Math.Min(4.5f, _scale += 0.1f), true);
            ZoomOutCommand = new RelayCommand(() => Scale = Math.Max(0.2f, _scale -= 0.1f), true);
            ResetZoomCommand = new RelayCommand(() => Scale = 1, true);
        }

        public bool IsRunning => _simulationService.IsRunning;

        public ObservableCollection<SimulationScreenGroup> ScreenGroups { get; }

        public SimulationScreenViewModel CurrentScreen
        {
            get => _currentScreen;
            // Assigning here also moves the service to the chosen screen; a null value throws when
            // its Id is read.
            set
            {
                _currentScreen = value;
                _simulationService.CurrentScreen = _currentScreen.Id;
                RaisePropertyChanged();
            }
        }

        public ICommand ZoomOutCommand { get; }

        public ICommand ResetZoomCommand { get; }

        public ICommand ZoomInCommand { get; }

        public float Scale
        {
            get => _scale;
            set
            {
                _scale = value;
                // Contains compares exact float values. A value outside the presets replaces the
                // list with the defaults plus that one value, so at most one extra entry is kept.
                // Stepping from 1 to 1.1, for example, gives fifteen entries.
                if (!Scales.Contains(_scale))
                {
                    Scales = new ObservableCollection<float>(DefaultScales);
                    Scales.Add(value);
                }

                RaisePropertyChanged();
            }
        }

        public ObservableCollection<float> Scales
        {
            get => _scales;
            private set
            {
                _scales = value;
                RaisePropertyChanged();
            }
        }

        public uint Width { get; }

        public uint Height { get; }

        public SimulationButtonsViewModel ButtonsViewModel { get; }

        public System.Windows.Media.Color ScreenBackground => _themeManager.CurrentTheme.ScreenBackgroundColor;

        /// <summary>
        /// IsRunning is computed from the service, so only this notification tells bindings to
        /// re-read it.
        /// </summary>
        private void OnSimulationExecutionStateChanged(object sender, EventArgs e) => RaisePropertyChanged(nameof(IsRunning));

        private void OnSimulationScreenChanged(object sender, ScreenChangedEventArgs e)
        {
            var match = _idsToScreenViewModels[e.Id];
            // Sets the field rather than the property, so the id is not written back to the
            // service that just reported it.
            _currentScreen = match;
            RaisePropertyChanged(nameof(CurrentScreen));
        }

        private void OnSimulationVariablesChanged(object sender, VaribleEventArgs e)
        {
            // Every screen view model is handed each variable change, not only the current one.
            _idsToScreenViewModels.Values.ForEach(s => s.UpdateValue(e.Variable, e.Value));
        }

        private void OnButtonPressed(object sender, ButtonPressedEvent e)
        {
            // Forwards the pressed button's id and action event to the service unchanged.
            _simulationService.ExecuteAction(e.Id, e.ActionEvent);
        }
    }
}
