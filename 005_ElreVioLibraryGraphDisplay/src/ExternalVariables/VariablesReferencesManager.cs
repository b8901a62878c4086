using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.Editors;
using ElreVio.LibraryGraphDisplay.Messages;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;

namespace ElreVio.LibraryGraphDisplay.ExternalVariables
{
    /// <summary>
    /// Keeps which property is bound to which variable, from the ReferenceToVariable* messages the
    /// properties, transitions and screens send, and tells the host of each binding made, changed or undone,
    /// and of the new paths of a renamed control's bound properties.
    /// </summary>
    internal sealed class VariablesReferencesManager : IVariablesReferencesManager
    {
        private readonly IHostVariableManager _host;
        private readonly Dictionary<(Guid Property, Guid Variable), IVariable> _references = new Dictionary<(Guid, Guid), IVariable>();

        public VariablesReferencesManager(IHostVariableManager host, IMessenger messenger)
        {
            _host = host ?? throw new ArgumentNullException(nameof(host));
            messenger.Register<ReferenceToVariableAddedMessage>(this, OnAdded);
            messenger.Register<ReferenceToVariableRemovedMessage>(this, OnRemoved);
            messenger.Register<ReferenceToVariableChangedBindingTypeMessage>(this, OnBindingTypeChanged);
            messenger.Register<ControlUserNameChangedMessage>(this, OnControlRenamed);
        }

        public IEnumerable<IVariable> Variables => _references.Values.GroupBy(v => v.Id).Select(g => g.First()).ToList();

        /// <summary>
        /// Renames every instance of the variable the visualization holds, so the controls show the new name.
        /// </summary>
        public void ChangeVariableName(Guid variable, string name)
        {
            foreach (var v in _references.Values.Where(v => v.Id == variable))
                v.Name = name;
        }

        private void OnAdded(ReferenceToVariableAddedMessage m)
        {
            _references[(m.PropertyId, m.Variable.Id)] = m.Variable;
            _host.VariableReferenceAddedToProperty(m.Variable.Id, m.PropertyId, m.PathToVariable, m.IsReadOnly);
        }

        private void OnRemoved(ReferenceToVariableRemovedMessage m)
        {
            if (_references.Remove((m.PropertyUniqueId, m.VariableUniqueId)))
                _host.VariableReferenceRemovedFromProperty(m.VariableUniqueId, m.PropertyUniqueId);
        }

        private void OnControlRenamed(ControlUserNameChangedMessage m)
        {
            var control = SimpleIoc.Default.GetInstance<IVisualizationRoot>().GetScreenWithControl(m.ControlId)?.ScreenModel.InteractiveElements.First(c => c.Id == m.ControlId);
            control?.Properties.OfType<IVariableProperty>().Where(p => p.VariablesIds.Any())
                .ForEach(p => (_host as IEditorHost)?.PathToPropertyChanged(p.Id, $"{m.Title}.{p.DisplayName}"));
        }

        private void OnBindingTypeChanged(ReferenceToVariableChangedBindingTypeMessage m)
            => _host.VariableReferenceChangedBindingType(m.Variable.Id, m.PropertyId, m.IsReadOnly);
    }
}
