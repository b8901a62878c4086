/*
 * Provides the property-grid editor that opens a modal dialog for editing one screen's
 * variable-driven transitions. EditValue resolves the needed services from the SimpleIoc default
 * container and passes them, with the edited screen, to EditTransitions. EditTransitions builds
 * the view model from the full names of the other screens and shows the dialog. On confirmation,
 * UpdateTransitions replaces the screen's variable transitions in the repository and sends
 * messages announcing each removed and added variable reference. On cancel, CheckTransitionsState
 * only prunes transitions whose variable can no longer be resolved.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.ExternalVariables;
using ElreVio.LibraryGraphDisplay.Tree;
using GalaSoft.MvvmLight.Ioc;

namespace ElreVio.LibraryGraphDisplay.ScreensTransitions.Editor
{
    internal class TransitionsEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid offer a button that calls EditValue, rather than a
            // drop-down.
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            var variableDescriptorSelector = SimpleIoc.Default.GetInstance<IVariableSelector>();
            var visualizationRoot = SimpleIoc.Default.GetInstance<IVisualizationRoot>();
            var transitionsRepository = SimpleIoc.Default.GetInstance<ITransitionsRepository>();
            var nameToId = SimpleIoc.Default.GetInstance<IScreensFullNameToIdMapService>();
            // The grid's edited object must be a screen node, or this cast throws
            // InvalidCastException.
            var screen = (IScreenTreeNodeModel)context.Instance;

            EditTransitions(variableDescriptorSelector, visualizationRoot, transitionsRepository, nameToId, screen);

            // Edits are written to the repository inside EditTransitions, so the property receives
            // an empty sequence, not the edited list.
            return Enumerable.Empty<ITransition>();
        }

        internal static void EditTransitions(IVariableSelector variableDescriptorSelector,
            IVisualizationRoot visualizationRoot, ITransitionsRepository transitionsRepository,
            IScreensFullNameToIdMapService nameToId, IScreenTreeNodeModel screen)
        {
            // Screens are compared by reference, so the edited screen cannot be offered as its own
            // target. The query is lazy and runs when the view model enumerates it.
            var screenFullNames = from s in visualizationRoot.ScreenNodes
                where s != screen
                select s.FullName;

            var editorVm = new TransitionsEditorViewModel(screen.Title, screen.Id, screenFullNames,
                variableDescriptorSelector, transitionsRepository, nameToId);
             
            var view = new TransitionsEditorView {DataContext = editorVm};
            var result = view.ShowDialog();

            // ShowDialog returns a nullable bool, so only an explicit true applies the edits,
            // while false or null fall through to the cleanup path.
            if (result == true)
            {
                UpdateTransitions(visualizationRoot, transitionsRepository, screen, editorVm);
            }
            else
            {
                CheckTransitionsState(screen, transitionsRepository);
            }
        }

        private static void CheckTransitionsState(IScreenTreeNodeModel screen, ITransitionsRepository transitionsRepository)
        {
            // Doomed transitions are gathered first and removed after the loop, because the
            // repository query is lazy over the list that Remove modifies.
            var needToRemove = new System.Collections.Generic.List<ITransitionByVariable>();

            var transitionsByVariable = transitionsRepository.GetTransitionsForScreen(screen.ScreenModel)
                .OfType<ITransitionByVariable>();

            var allVariables = SimpleIoc.Default.GetInstance<IHostVariableManager>();
            foreach (var transitionByVariable in transitionsByVariable)
            {
                try
                {
                    // The variable manager gives the empty variable for a missing one (or throws
                    // InvalidOperationException), which here marks the transition for removal.
                    if (allVariables.GetVariable(transitionByVariable.Variable.Id).IsEmpty)
                        needToRemove.Add(transitionByVariable);
                }
                catch (System.InvalidOperationException)
                {
                    needToRemove.Add(transitionByVariable);
                }
            }

            transitionsRepository.Remove(needToRemove);
        }

        private static void UpdateTransitions(IVisualizationRoot visualizationRoot,
            ITransitionsRepository transitionsRepository, IScreenTreeNodeModel screen,
            TransitionsEditorViewModel viewModel)
        {
            var messenger = SimpleIoc.Default.GetInstance<GalaSoft.MvvmLight.Messaging.IMessenger>();

            //Update only transitions by variable has effect

            var currentTransitions = transitionsRepository.GetTransitionsForScreen(screen.ScreenModel)
                .OfType<ITransitionByVariable>()
                .ToList();

            // One removal message per old transition, keyed by variable id and transition id, is
            // sent before the repository drops it.
            currentTransitions.ForEach(t => messenger.Send(new ReferenceToVariableRemovedMessage(t.Variable.Id, t.Id)));

            transitionsRepository.Remove(currentTransitions);

            // Rows whose ToModel returns null are skipped. Cast throws if a non-null model is not
            // a transition by variable.
            var newTransitions = viewModel.Transitions.Select(vm => vm.ToModel(visualizationRoot, screen.ScreenModel))
                                    .Where(t => t != null).Cast<ITransitionByVariable>().ToList();
            

            newTransitions.ForEach(t => messenger.Send(new ReferenceToVariableAddedMessage(t.Variable, t.Id,
                false, t.ToString())));

            transitionsRepository.Add(newTransitions);
            

            //Hack: reset ITransition adnotated property
            screen.ScreenTransitions = Enumerable.Empty<ITransition>();
        }
    }
}
