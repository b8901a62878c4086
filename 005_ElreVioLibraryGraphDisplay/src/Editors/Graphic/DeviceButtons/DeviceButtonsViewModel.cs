/*
 * Presents one device button: its title, its image, a text list of its assigned actions, and
 * context-menu commands to edit them, clear them or request a help label. The constructor
 * subscribes to ValueChanged on every property element. Each change rebuilds Actions and raises a
 * change notification for all properties, so HasActions and ActionsToolTip follow. Editing opens
 * ButtonActionsEditor on the button. Clearing asks for confirmation through the dialog service
 * first, then resets every action group and empties the list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.ControlsProperties;
using ElreVio.LibraryGraphDisplay.ControlsProperties.Editors.ButtonsActions;
using ElreVio.LibraryGraphDisplay.ControlsProperties.Models;
using ElreVio.LibraryGraphDisplay.Properties;
using ElreVio.LibraryGraphDisplay.WpfExtensions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.IO;

namespace ElreVio.LibraryGraphDisplay.Editors.Graphic.DeviceButtons
{
	public class DeviceButtonsViewModel : ViewModelBase
	{
		private readonly IDialogMessageService _messenger;

		public DeviceButtonsViewModel(IDeviceButton deviceButton, IDialogMessageService messenger, string pathToResources = "")
		{
			DeviceButton = deviceButton ?? throw new ArgumentNullException(nameof(deviceButton));
			_messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));

			// Actions is filled before the handlers are attached, so it already reflects the
			// button's current properties.
			Actions = new ObservableRangeCollection<string>(SelectButtonsActions());

			DeviceButton.Properties.OfType<BasePropertyElement>().ForEach(p =>
			{
				p.ValueChanged += OnDeviceButtonsPropertyChanged;
			});

			// The combined property is optional; the edit entry is added only when it exists and
			// then comes first in the menu.
			var combindedProperty = DeviceButton.Properties.OfType<PropertyButtonsCombindedProperty>().FirstOrDefault();
			// Delete and help-label commands report themselves executable only while at least one
			// action is listed.
			IRelayCommandEx deleteActionCommand = new RelayCommandWithName(Resources.DeleteActionsCommand, new RelayCommand(ClearActions, () => HasActions, false));
			IRelayCommandEx addHelpLabelToScreenCommand = new RelayCommandWithName(Resources.AddHelpLabelToScreenCommand, new RelayCommand(OnAddHelpLabelToScreen, () => HasActions, false));
			var ctxmCommands = new List<ICommand>();
			if (combindedProperty != null)
			{
				ctxmCommands.Add(ToEditActionCommand(combindedProperty));
			}

			ctxmCommands.Add(deleteActionCommand);
			ctxmCommands.Add(addHelpLabelToScreenCommand);
			ContextMenuCommands = new ObservableCollection<ICommand>(ctxmCommands);

			OpenEditorCommand = new RelayCommand(OpenActionEditor, true);
			// The image path is combined only with a non-blank resource folder; otherwise it stays
			// empty and IsImageSet is false.
			ImagePath = !string.IsNullOrWhiteSpace(pathToResources) ? Path.Combine(pathToResources, deviceButton.ImagePath) : "";
			// A blank title falls back to the resource name for nameless buttons.
			Text = !string.IsNullOrWhiteSpace(DeviceButton.Title) ? DeviceButton.Title : Resources.NamelessButtonTitle;
		}

		public event EventHandler<HelpLabelRequestEventArgs> AddHelpLabelToScreen;


		public string ActionsToolTip
		{
			get
			{
				if (Actions.Count <= 0)
				{
					return string.Empty;
				}
				// Entries are joined with newlines, e.g. "A" and "B" give "A\nB"; each entry
				// already has a newline between its name and its value.
				return Actions.Aggregate((p, c) => p + Environment.NewLine + c);
			}
		}

		public bool HasActions => Actions.Count != 0;

		public string Text { get; }

		public ObservableCollection<ICommand> ContextMenuCommands { get; }


		public ObservableRangeCollection<string> Actions { get; }

		public IDeviceButton DeviceButton { get; }

		public ICommand OpenEditorCommand { get; }

		public string ImagePath { get; }

		/// <summary>
		/// Checks the file system on every read, so a file added or removed later changes the
		/// result.
		/// </summary>
		public bool IsImageSet => !string.IsNullOrEmpty(ImagePath) && File.Exists(ImagePath);

		private void OnAddHelpLabelToScreen()
		{
			// The label text is the template, a space and the title; the title is also passed
			// separately.
			AddHelpLabelToScreen?.Invoke(this, new HelpLabelRequestEventArgs(Resources.PressButtonHelpLabelTemplate + " " + DeviceButton.Title, DeviceButton.Title));
		}

		private IEnumerable<string> SelectButtonsActions()
		{
			// A group with a null ActionGroup compares as null > 0, which is false, so it is
			// skipped along with empty groups.
			return DeviceButton.Properties.OfType<PropertyActionGroup>().Where(p =>
			{
				var ag = p.ActionGroup;
				return ag?.Actions.Count() > 0;

			}).Select(p => $"{p.DisplayName}{Environment.NewLine}{p}").ToList();
		}

		private void ClearActions()
		{
			// Nothing is changed unless the user answers Yes.
			if (_messenger.Show(Resources.DeleteAllActionsOnButtonConfirmation,
				Resources.DeleteActions, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
			{
				DeviceButton.Properties.OfType<PropertyActionGroup>().ForEach(p => p.ActionGroup = null);
				Actions.Clear();
				// An empty property name tells bindings that every property may have changed.
				RaisePropertyChanged(string.Empty);
			}
		}

		private ICommand ToEditActionCommand(PropertyButtonsCombindedProperty ag)
		{
			return new RelayCommandWithName($"{ag.DisplayName}...",  new RelayCommand(() =>
			{
				OpenActionEditor();
			}, true));
		}

		private void OpenActionEditor()
		{
			ButtonActionsEditor.EditActionValueOnControl(DeviceButton);
		}

		private void OnDeviceButtonsPropertyChanged(object sender, PropertyValueEventArgs e)
		{
			// The list is rebuilt rather than patched, so its order always follows the property
			// order.
			Actions.Clear();
			Actions.AddRange(SelectButtonsActions(), System.Collections.Specialized.NotifyCollectionChangedAction.Add,-1);
			RaisePropertyChanged(string.Empty);
		}
	}

	public class HelpLabelRequestEventArgs : EventArgs
	{
		/// <summary>
		/// Carries the label text to place on the screen and the title of the requesting button.
		/// </summary>
		public HelpLabelRequestEventArgs(string text, string buttonTitle)
		{
			Text = text;
			ButtonTitle = buttonTitle;
		}

		public string Text { get; }

		public string ButtonTitle { get; }
	}
}
