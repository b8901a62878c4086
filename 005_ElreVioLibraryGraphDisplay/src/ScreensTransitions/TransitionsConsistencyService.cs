using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.ControlsProperties.Models;
using ElreVio.LibraryGraphDisplay.DeviceActions;
using ElreVio.LibraryGraphDisplay.Editors;
using GalaSoft.MvvmLight.Messaging;

namespace ElreVio.LibraryGraphDisplay.ScreensTransitions
{
    /// <summary>
    /// Keeps the transitions whole: those from or to removed screens go (a button's transition action with
    /// its button), and a transition whose variable the host unbound is dropped.
    /// </summary>
    internal sealed class TransitionsConsistencyService
    {
        private readonly ITransitionsRepository _repository;
        private readonly IVisualizationRoot _root;
        private readonly IMessenger _messenger;
        private readonly IHost _host;

        public TransitionsConsistencyService(ITransitionsRepository repository, IVisualizationRoot root, IMessenger messenger, IHost host)
        {
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
            _root = root ?? throw new ArgumentNullException(nameof(root));
            _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
            _host = host ?? throw new ArgumentNullException(nameof(host));
            // Both messages share one path; a single removed screen becomes a one-item sequence.
            messenger.Register<ScreenRemovedMessage>(this, m => RemoveScreensTransitions(m.Id.ToEnumerable()));
            messenger.Register<ScreensRemovedMessage>(this, m => RemoveScreensTransitions(m.Ids));
        }

        /// <summary>
        /// Drops the transition by variable whose binding (its Id) the host removed.
        /// </summary>
        public void RemoveTransition(Guid propertyId)
        {
            // A list, so Remove does not change the sequence being read.
            var transitions = _repository.ScreensTransitionByVariables.Where(t => t.Id == propertyId).ToList();
            // Nothing matched: no removal and no host notification.
            if (transitions.Count == 0)
                return;
            _repository.Remove(transitions);
            _host.NotifyOnVisualizationChanges();
        }

        private void RemoveScreensTransitions(IEnumerable<Guid> screens)
        {
            // Read once, since Contains runs for both ends of every transition.
            var ids = screens.ToList();
            // A transition goes if either its source or its target screen is removed; this
            // snapshot is taken before the repository changes.
            var transitions = _repository.ScreensTransitions.Where(t => ids.Contains(t.Source.Id) || ids.Contains(t.Target.Id)).ToList();
            // Each transition by variable first reports its variable's reference as gone.
            transitions.OfType<ITransitionByVariable>().ForEach(t => _messenger.Send(new ReferenceToVariableRemovedMessage(t.Variable.Id, t.Id)));
            var groups = _root.Screens.SelectMany(s => s.DeviceButtons).SelectMany(b => b.Properties).OfType<PropertyActionGroup>()
                .Select(p => p.ActionGroup).OfType<ActionGroup>().ToList();
            // Transition actions leave every device button's group before the repository drops
            // them.
            transitions.OfType<IAction>().ForEach(a => groups.Where(g => g.Actions.Contains(a)).ForEach(g => g.RemoveAction(a)));
            _repository.Remove(transitions);
        }
    }
}
