using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.ControlsProperties.Models;
using ElreVio.LibraryGraphDisplay.DeviceActions;
using ElreVio.LibraryGraphDisplay.ScreensTransitions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;

namespace ElreVio.LibraryGraphDisplay.ControlsProperties.Editors.ButtonsActions
{
    /// <summary>
    /// Edits the actions of a device button, one list for each kind of press: go to a screen, or an action
    /// of the device on a variable. Accepted, a button's transitions are transitions of its screen.
    /// </summary>
    public static class ButtonActionsEditor
    {
        internal static readonly ActionType[] ActionTypes = { ActionType.ScreenTransition, ActionType.Write, ActionType.Rising, ActionType.Falling, ActionType.Reset };

        public static void EditActionValueOnControl(IDeviceButton button)
        {
            var root = SimpleIoc.Default.GetInstance<IVisualizationRoot>();
            // The source is the screen holding the button. It is left out of the target screens
            // and is the origin of every new transition.
            var source = root.GetScreenWithControl(button.Id).ScreenModel;
            var groups = button.Properties.OfType<PropertyActionGroup>()
                .Select(p => new ActionGroupViewModel(p, root, SimpleIoc.Default.GetInstance<IVariableSelector>(), source)).ToList();
            // Nothing is written unless the dialog returns true. Until then the groups hold only
            // edited copies of the actions.
            if (new ButtonActionsEditorView { DataContext = groups }.ShowDialog() != true)
                return;

            var transitions = SimpleIoc.Default.GetInstance<ITransitionsRepository>();
            foreach (var group in groups)
            {
                // A group's old transitions leave the repository before its new ones go in.
                // Transitions kept in the dialog are therefore removed and added back, not added
                // twice.
                transitions.Remove(group.Property.ActionGroup?.Actions.OfType<ITransition>().ToList() ?? new List<ITransition>());
                // An empty list leaves the group null rather than an empty group.
                group.Property.ActionGroup = group.Actions.Any() ? new ActionGroup(group.Actions) : null;
                transitions.Add(group.Actions.OfType<ITransition>().ToList());
            }

            // The host is told once, after every group is written.
            SimpleIoc.Default.GetInstance<IHostProject>().NotifyOnVisualizationChanges(true);
        }
    }

    internal sealed class ActionGroupViewModel : ViewModelBase
    {
        public ActionGroupViewModel(PropertyActionGroup property, IVisualizationRoot root, IVariableSelector selector, IGraphicScreen source)
        {
            Property = property;
            // A copy, so edits made before OK leave the property untouched.
            Actions = new ObservableCollection<IAction>(property.ActionGroup?.Actions ?? Enumerable.Empty<IAction>());
            // The button's own screen is left out, so it cannot be a transition target.
            Screens = root.ScreenNodes.Where(n => n.ScreenModel != source).Select(n => n.FullName).ToList();
            AddCommand = new RelayCommand(() =>
            {
                if (NewActionType == ActionType.ScreenTransition)
                {
                    // With no screen chosen, nothing is added.
                    if (NewScreen != null)
                        Actions.Add(new DeviceActionWithScreenTransition(root.GetScreenByFullName(NewScreen).Id, source.Id));
                    return;
                }

                // Variable actions accept only Bool and Dint variables. A cancelled or empty
                // choice adds nothing.
                var variable = selector.SelectVariable(new[] { VariableType.Bool, VariableType.Dint });
                if (variable != null && !variable.IsEmpty)
                    Actions.Add(new DeviceActionWithVariable(variable.Id, NewActionType, variable));
            });
            RemoveCommand = new RelayCommand<IAction>(a => Actions.Remove(a));
        }

        public PropertyActionGroup Property { get; }

        public string DisplayName => Property.DisplayName;

        public ObservableCollection<IAction> Actions { get; }

        public IEnumerable<ActionType> ActionTypes => ButtonActionsEditor.ActionTypes;

        public ActionType NewActionType { get; set; } = ActionType.ScreenTransition;

        public IEnumerable<string> Screens { get; }

        public string NewScreen { get; set; }

        public ICommand AddCommand { get; }

        public ICommand RemoveCommand { get; }
    }
}
