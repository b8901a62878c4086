/*
 * Keeps an ordered, mutable list of actions and raises ValueChanged after each add, remove or
 * variable-based removal. As a variable container, it exposes the variables carried by its actions
 * and can drop actions by variable Id.
 */
namespace ElreVio.LibraryGraphDisplay.DeviceActions
{
    using ExternalVariables;
    using GraphicInterfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class ActionGroup : IActionGroup, IVariableContainer
    {
        private readonly List<IAction> _actionsList;

        public ActionGroup()
        {
            _actionsList = new List<IAction>();
        }

        public ActionGroup(IEnumerable<IAction> actions)
        {
            // ToList copies the input into a new list, so later changes to the source sequence do
            // not reach the group.
            _actionsList = actions.ToList();
        }

        public event EventHandler ValueChanged;

        public void AddAction(IAction action)
        {
            _actionsList.Add(action);
            ValueChanged?.Invoke(this, EventArgs.Empty); 
        }

        public void RemoveAction(IAction action)
        {
            _actionsList.Remove(action);
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerable<IAction> Actions => _actionsList;
        /// <summary>
        /// Evaluated lazily on each enumeration. Only actions implementing IActionWithVariable
        /// contribute, one variable each.
        /// </summary>
        public IEnumerable<IVariable> Variables => Actions.OfType<IActionWithVariable>().Select(a => a.Variable);

        public void RemoveVariables(IEnumerable<Guid> variablesToRemove)
        {
            // Only DeviceActionWithVariable instances whose variable Id is in the set are removed.
            // ToList takes a snapshot so the list is not changed while being enumerated.
            // ValueChanged fires even when nothing matched.
            _actionsList.OfType<DeviceActionWithVariable>()
                .Where(a => variablesToRemove.Any(v => v == a.Variable.Id))
                .ToList()
                .ForEach(a => _actionsList.Remove(a));

            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public override string ToString()
        {
            // Puts one action per line. Aggregate needs at least one element, hence the Count
            // check; an empty group gives an empty string.
            return _actionsList.Count > 0 ? _actionsList.Select(a => a.ToString()).Aggregate((p,c) => p + Environment.NewLine + c) : string.Empty;
        }
    }
}
