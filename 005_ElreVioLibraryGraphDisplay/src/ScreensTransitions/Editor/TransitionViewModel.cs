/*
 * Represents one editable transition row, made of a target screen name and a variable, and reports
 * its validation through IDataErrorInfo. The select command asks the injected selector for a
 * global variable and stores the result, falling back to EmptyVariable.Instance. Each Variable
 * assignment recomputes Error, which the indexer exposes only for the Variable column. ToModel
 * turns a complete row into a TransitionByVariable and returns null for an incomplete one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.ExternalVariables;
using ElreVio.LibraryGraphDisplay.Properties;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace ElreVio.LibraryGraphDisplay.ScreensTransitions.Editor
{
    public class TransitionViewModel : ViewModelBase, IDataErrorInfo
    {
        public TransitionViewModel(IVariableSelector selector)
        {
            _selector = selector ?? throw new ArgumentNullException(nameof(selector));
            SelectVariableCommand = new RelayCommand(SelectVariable);
            // A new row starts with the EmptyVariable singleton rather than null, because ToModel
            // and the editor's delete check compare against that instance by reference.
            _variable = EmptyVariable.Instance;
        }

        public TransitionViewModel(IVariableSelector selector, string screen, IVariable variable)
            :this(selector)
        {
            _screen = screen ?? throw new ArgumentNullException(nameof(screen));
            // This writes the field directly, bypassing the setter, so a loaded row keeps Error as
            // "" and raises no change notification.
            _variable = variable ?? throw new ArgumentNullException(nameof(variable));
        }

        public string Screen
        {
            get => _screen;
            set
            {
                _screen = value;
                RaisePropertyChanged();
            }
        }

        public IVariable Variable
        {
            get => _variable;
            set
            {
                _variable = value;
                // A row is only an error when a screen is chosen but the variable is empty; a row
                // with neither is valid, so a blank row never blocks applying.
                Error = value == EmptyVariable.Instance && !string.IsNullOrEmpty(Screen)
                    ? Resources.TransitionsEditorNoVariableError
                    : string.Empty;
                RaisePropertyChanged();
            }
        }

        public ICommand SelectVariableCommand { get; }

        public string Error { get; private set; } = "";

        /// <summary>
        /// Errors are reported only for the Variable column; any other column name gets an empty
        /// string, meaning no error.
        /// </summary>
        public string this[string columnName] => columnName == nameof(Variable) ? Error : string.Empty;

        private void SelectVariable()
        {
            var checkTypes = new List<VariableType>{VariableType.Global};
            // The selector is limited to global variables and also receives the current Variable.
            var newVariable = _selector.SelectVariable(checkTypes, Variable);
            // A null or IsEmpty result is turned into the singleton, so reference comparisons with
            // EmptyVariable.Instance stay correct.
            Variable = newVariable != null && !newVariable.IsEmpty
                ? newVariable
                : EmptyVariable.Instance;
        }

        private string _screen;
        private IVariable _variable;
        private readonly IVariableSelector _selector;
    }

    internal static class TransitionViewModelExtensions
    {
        public static ITransition ToModel(
            this TransitionViewModel vm,
            IVisualizationRoot root,
            IGraphicScreen source)
        {
            // A row without a screen or a variable gives null instead of a transition.
            if (vm.Screen == null || vm.Variable == EmptyVariable.Instance)
            {
                return null;
            }

            return new TransitionByVariable(vm.Variable, source, root.GetScreenByFullName(vm.Screen));
        }
    }
}
