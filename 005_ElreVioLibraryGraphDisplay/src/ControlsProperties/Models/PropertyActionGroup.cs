using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.ExternalVariables;
using ElreVio.LibraryGraphDisplay.Classes;
using GalaSoft.MvvmLight.Messaging;

namespace ElreVio.LibraryGraphDisplay.ControlsProperties.Models
{
    /// <summary>
    /// The actions a device button runs on one kind of press; the variables its actions write are bound to
    /// the property, and each one added or removed is told to the references manager.
    /// </summary>
    public class PropertyActionGroup : BasePropertyElement, IVariableProperty
    {
        /// <summary>
        /// The distinct variables last sent to the references manager. Changes are worked out
        /// against this list, so only added or removed variables are sent.
        /// </summary>
        private List<IVariable> _referenced = new List<IVariable>();

        public PropertyActionGroup(string name, VariableType type) : base(name, type, null)
        {
        }

        public IActionGroup ActionGroup
        {
            get => Value as IActionGroup;
            set => Value = value;
        }

        /// <summary>
        /// Distinct, because several actions can write the same variable.
        /// </summary>
        public IEnumerable<Guid> VariablesIds => Variables.Select(v => v.Id).Distinct();

        public bool IsReadWriteBinding => true;

        /// <summary>
        /// Default while there is no group or the group holds no action.
        /// </summary>
        public override bool IsValueDefault() => ActionGroup?.Actions.Any() != true;

        internal override void SendReferences(bool added) => Variables.ForEach(v => Send(v, added));

        public override string ToString() => ActionGroup?.ToString() ?? string.Empty;

        /// <summary>
        /// The ValueChanged subscription moves from the old group to the new one, so edits inside
        /// the group keep the references current. Without the unsubscribe, an old group would still
        /// update this property.
        /// </summary>
        protected override void OnValueSet(object oldValue, object newValue, bool notifyReferences)
        {
            if (oldValue is IActionGroup oldGroup)
                oldGroup.ValueChanged -= OnActionsChanged;
            if (newValue is IActionGroup newGroup)
                newGroup.ValueChanged += OnActionsChanged;
            UpdateReferences(notifyReferences);
        }

        /// <summary>
        /// Empty variables are never referenced. A group that is not an IVariableContainer yields
        /// none.
        /// </summary>
        private IEnumerable<IVariable> Variables => (ActionGroup as IVariableContainer)?.Variables.Where(v => !v.IsEmpty) ?? Enumerable.Empty<IVariable>();

        private void OnActionsChanged(object sender, EventArgs e)
        {
            UpdateReferences(true);
            RaiseValueChanged();
        }

        private void UpdateReferences(bool notify)
        {
            // One variable per Id, the first one met.
            var current = Variables.GroupBy(v => v.Id).Select(g => g.First()).ToList();
            if (notify)
            {
                // Variables no longer used are removed first, then new ones are added. _referenced
                // is replaced even when notify is false, so the next comparison starts from the
                // value as set.
                _referenced.Where(v => current.All(c => c.Id != v.Id)).ForEach(v => Send(v, false));
                current.Where(v => _referenced.All(r => r.Id != v.Id)).ForEach(v => Send(v, true));
            }

            _referenced = current;
        }

        private void Send(IVariable variable, bool added)
        {
            if (added)
                Messenger.Default.Send(new ReferenceToVariableAddedMessage(variable, Id, false, $"{Owner?.Title}.{DisplayName}"));
            else
                Messenger.Default.Send(new ReferenceToVariableRemovedMessage(variable.Id, Id));
        }
    }
}
