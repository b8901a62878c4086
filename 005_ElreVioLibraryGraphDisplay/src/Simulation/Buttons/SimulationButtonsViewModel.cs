/*
 * Builds one SimulationButtonViewModel per device button configuration, in input order, and
 * re-raises each one's ButtonPressed event as its own, with this view model as sender. Keyboard
 * keys are assigned by position from _keyboardKeysToBind.
 */
using ElreVio.LibraryGraphDisplay.EditrosConfigurations;
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace ElreVio.LibraryGraphDisplay.Simulation.Buttons
{
    public class SimulationButtonsViewModel : ViewModelBase
    {
        /// <summary>
        /// Three rows of three keys. The first nine buttons get them in order and any further
        /// button gets Key.None; with 11 configurations, indexes 9 and 10 have no key.
        /// </summary>
        private static readonly IList<Key> _keyboardKeysToBind = new Key[]
        {
            Key.Q, Key.W, Key.E,
            Key.A, Key.S, Key.D,
            Key.Z, Key.X, Key.C
        };

        public event EventHandler<ButtonPressedEvent> ButtonPressed;

        public IEnumerable<SimulationButtonViewModel> DeviceButtons { get; }

        public SimulationButtonsViewModel(IEnumerable<DeviceButtonConfiguration> deviceButtons, string resourcesPath)
        {
            SimulationButtonViewModel CreateButtonViewModel(DeviceButtonConfiguration e, string f, Key key)
            {
                var vm = new SimulationButtonViewModel(e, f, key);
                vm.ButtonPressed += OnButtonPressed;
                return vm;
            }

            // The input sequence is enumerated only once.
            var configurations = deviceButtons.ToArray();
            var buttonsList = new List<SimulationButtonViewModel>();

            for (int i = 0; i < configurations.Length; i++)
            {
                Key key = i < _keyboardKeysToBind.Count ? _keyboardKeysToBind[i] : Key.None;
                buttonsList.Add(CreateButtonViewModel(configurations[i], resourcesPath, key));
            }

            DeviceButtons = buttonsList;
        }

        private void OnButtonPressed(object sender, ButtonPressedEvent e)
        {
            ButtonPressed?.Invoke(this, e);
        }
    }
}
