/*
 * Exposes one simulated device button to the UI. Its four commands each raise ButtonPressed with a
 * different action event and the button's configured Id. Title, tooltip and image path are
 * computed once in the constructor.
 */
using System;
using System.IO;
using System.Windows.Input;
using ElreVio.LibraryGraphDisplay.EditrosConfigurations;
using ElreVio.LibraryGraphDisplay.Properties;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace ElreVio.LibraryGraphDisplay.Simulation.Buttons
{
    public class SimulationButtonViewModel : ViewModelBase
    {
        private readonly DeviceButtonConfiguration _buttonConfiguration;

        public SimulationButtonViewModel(DeviceButtonConfiguration buttonConfiguration, string resourcesPath,
            Key keyboardKey)
        {
            _buttonConfiguration = buttonConfiguration;
            KeyboardKey = keyboardKey;

            // The true argument is MvvmLight's keepTargetAlive, so each command keeps a strong
            // reference to its lambda rather than a weak one that could be collected.
            ShortClick = new RelayCommand(() => { RaiseButtonPressed(ExecutableAction.ActionEvent.Short); }, true);
            LongClick = new RelayCommand(() => { RaiseButtonPressed(ExecutableAction.ActionEvent.Long); }, true);
            ConstantPress = new RelayCommand(() => { RaiseButtonPressed(ExecutableAction.ActionEvent.Pressed); }, true);
            PressOver = new RelayCommand(() => { RaiseButtonPressed(ExecutableAction.ActionEvent.UnPressed); }, true);

            // A blank configured path yields "" so IsImageSet is false. Otherwise the path is
            // joined to resourcesPath, and a rooted configured path is returned by Path.Combine as
            // is.
            ImagePath = string.IsNullOrWhiteSpace(buttonConfiguration.ImagePath)
                ? ""
                : Path.Combine(resourcesPath, buttonConfiguration.ImagePath);
            Title = string.IsNullOrWhiteSpace(buttonConfiguration.Text)
                ? Resources.NamelessButtonTitle
                : buttonConfiguration.Text;
            // The key's enum name fills the format, so Key.F1 inserts "F1". Key.None leaves no
            // tooltip.
            Tooltip = keyboardKey != Key.None
                ? string.Format(Resources.DeviceButtonSimulationTooltip, keyboardKey)
                : null;

        }

        public int Id => _buttonConfiguration.Id;

        public string Title { get; }

        public string Tooltip { get; }

        public string ImagePath { get; }

        /// <summary>
        /// The file check runs on every read, but no change notification is raised if the file
        /// appears or disappears later.
        /// </summary>
        public bool IsImageSet => !string.IsNullOrEmpty(ImagePath) && File.Exists(ImagePath);

        public ICommand ShortClick { get; }
        public ICommand LongClick { get; }
        public ICommand ConstantPress { get; }
        public ICommand PressOver { get; }
        public Key KeyboardKey { get; }

        public event EventHandler<ButtonPressedEvent> ButtonPressed;

        private void RaiseButtonPressed(ExecutableAction.ActionEvent actionEvent)
        {
            // With no subscribers, the press is dropped silently.
            ButtonPressed?.Invoke(this, new ButtonPressedEvent(actionEvent, Id));
        }
    }
}
