/*
 * Holds the transitions editor for one screen. The constructor loads that screen's variable-based
 * transitions, turns each target id into a full screen name, and appends one blank row for input.
 * Commands add blank rows and delete the selected row while always keeping at least one row.
 * Applying is allowed only when no row reports an Error; executing the apply command does nothing
 * in this class.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Xml.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.ExternalVariables;
using ElreVio.LibraryGraphDisplay.Properties;
using ElreVio.LibraryGraphDisplay.Tree;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace ElreVio.LibraryGraphDisplay.ScreensTransitions.Editor
{
    internal class TransitionsEditorViewModel : ViewModelBase
    {
        public TransitionsEditorViewModel(
            string screenTitle,
            Guid screenId,
            IEnumerable<string> screens,
            IVariableSelector variableSelector,
            IReadOnlyTransitionRepository transitionRepository,
            IScreensFullNameToIdMapService fullNameToIdMap)
        {
            Title = string.Format(Resources.TransitionsEditorTitle, screenTitle);
            // OfType keeps only ITransitionByVariable, so other kinds of transition get no row.
            // The Select runs when the ObservableCollection copies it, using the selector and the
            // name map.
            var transitions = transitionRepository.GetTransitionsForScreen(screenId)
                .OfType<ITransitionByVariable>()
                .Select(t => new TransitionViewModel(
                    variableSelector,
                    fullNameToIdMap.GetScreenNameById(t.Target.Id),
                    t.Variable));
            // The collection initializer adds the blank row after the loaded rows, so two stored
            // transitions give three rows.
            Transitions = new ObservableCollection<TransitionViewModel>(transitions)
            {
                new TransitionViewModel(variableSelector)
            };

            ScreensForTransition = new ObservableCollection<string>(screens);
            _variableSelector = variableSelector ?? throw new ArgumentNullException(nameof(variableSelector));
            AddNewTransitionCommand = new RelayCommand(AddNewEmptyTransition);
            DeleteCurrentTransitionCommand = new RelayCommand(DeleteCurrentTransition, CanDeleteTransition);
            // Only CanExecute matters here: it reflects CanApplyChanges, and running the command
            // has no effect.
            ApplyChangesCommand = new RelayCommand(() => { }, CanApplyChanges);
        }

        public string Title { get; }

        public ObservableCollection<TransitionViewModel> Transitions { get; }

        public TransitionViewModel SelectedTransition
        {
            get => _selectedTransition;
            set
            {
                _selectedTransition = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<string> ScreensForTransition { get; }

        public ICommand DeleteCurrentTransitionCommand { get; }

        public ICommand ApplyChangesCommand { get; }

        public ICommand AddNewTransitionCommand { get; }

        private void AddNewEmptyTransition()
        {
            Transitions.Add(new TransitionViewModel(_variableSelector));
        }

        private void DeleteCurrentTransition()
        {
            // With no selection nothing is removed, and the method still goes on to the refill
            // check.
            if (SelectedTransition != null)
            {
                Transitions.Remove(SelectedTransition);
            }

            // A blank row is put back when the last one is deleted. This keeps the list non-empty,
            // which CanDeleteTransition relies on when it reads Transitions[0].
            if (Transitions.Count == 0)
            {
                Transitions.Add(new TransitionViewModel(_variableSelector));
            }
        }

        /// <summary>
        /// A single row with a screen but EmptyVariable has a non-empty Error and disables
        /// applying.
        /// </summary>
        private bool CanApplyChanges()
            => Transitions.All(t => string.IsNullOrEmpty(t.Error));

        /// <summary>
        /// Deleting is allowed when a row is selected and there is more than one row, or when the
        /// first row has a screen or a variable. With a lone blank row this is false, so the
        /// always-present placeholder cannot be removed.
        /// </summary>
        private bool CanDeleteTransition()
            => (SelectedTransition != null && Transitions.Count > 1)
               || Transitions[0].Screen != null
               || Transitions[0].Variable != EmptyVariable.Instance;

        private TransitionViewModel _selectedTransition;
        private readonly IVariableSelector _variableSelector;
    }
}
