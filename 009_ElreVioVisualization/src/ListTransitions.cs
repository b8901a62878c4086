/*
 * Holds the screen transitions of one diagram shape and reports every change to them through
 * TransitionsChanged. New transitions get handlers that keep variable references in step with
 * their Condition and NumberScreen properties. Those handlers also turn target-screen changes into
 * add, remove or connector events. A snapshot leaves out empty transitions, and rebuilding from a
 * snapshot appends a fresh empty one. The facade, the multiline behaviour and the event
 * subscribers are not serialized, so InitializeAfterDeserialized must run before the list is
 * edited or optimized.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Nevron.Diagram;
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Properties;
using Owen.ExternalInterfaces;
using Owen.General;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Serialized together with the shape; the type converter lets a property grid expand the list
    /// into one entry per transition.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(TransitionsTypeConverter))]
    public sealed class ListTransitions : IEnumerable<TransitionToScreen>
    {
        /// <summary>
        /// Both constructors end this list with an empty transition.
        /// </summary>
        private readonly List<TransitionToScreen> _transitions;
        private readonly NShape _owner;
        [NonSerialized]
        private IVisualizationFacade _visualFacade;
        [NonSerialized]
        private MultilinePropertyBehavior<TransitionToScreen> _multilinePropertyBehavior;
        
        internal IVisualizationFacade VisualFacade => _visualFacade;

        internal int Count => _transitions.Count;

        internal NShape Owner => _owner;

        /// <summary>
        /// Событие об изменении списка переходов.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<TransitionsChangedEventArgs> TransitionsChanged;
        
        internal ListTransitions(NShape owner, IVisualizationFacade visualFacade)
        {
            _owner = owner;
            _visualFacade = visualFacade;
            // Starts with one empty transition that already has its handlers, which the multiline
            // behaviour created next works on.
            _transitions = new List<TransitionToScreen> { CreateTransition() };
            CreateNonSerializedObjects();
        }
        
        internal ListTransitions(ListTransitionsSnapshot snapshot, IVisualizationFacade visualFacade, NShape owner)
        {
            _owner = owner;
            _visualFacade = visualFacade;
            // Restored transitions come first in snapshot order, followed by one empty transition.
            // No handlers are attached here and _multilinePropertyBehavior stays null until
            // InitializeAfterDeserialized runs, so AddTransition and Optimize need that call
            // first.
            _transitions = snapshot.TransitionSnapshots
                                   .Select(item => new TransitionToScreen(item, this))
                                   .Concat(new[] { CreateEmptyTransition() })
                                   .ToList();
        }
        
        /// <summary>
        /// Empty transitions are left out; for example, a list of three with one empty entry yields
        /// a snapshot of two.
        /// </summary>
        public ListTransitionsSnapshot CreateSnapshot() => 
            new (_transitions.Where(item => !item.IsEmpty()).Select(item => item.CreateSnapshot()));

        internal void InitializeAfterDeserialized(IVisualizationFacade visualFacade)
        {
            _visualFacade = visualFacade;

            var host = visualFacade.Host;
            // Attaches to every transition the same handlers that CreateTransition attaches to new
            // ones, including the trailing empty transition.
            foreach (TransitionToScreen transition in this)
            {
                transition.InitializeAfterDeserialized(host,
                                                       visualFacade.TransitionVariableReferenceFactory);

                AttachVariableReferenceEventHandlers(transition);
                transition.NumberScreenChanged += OnTransitionNumberScreenChanged;
            }

            CreateNonSerializedObjects();
        }
        
        private void CreateNonSerializedObjects()
        {
            // The behaviour works on the live list. It receives a factory that appends a
            // transition with its handlers attached, and a selector that returns each transition's
            // target screen value.
            _multilinePropertyBehavior =
                new MultilinePropertyBehavior<TransitionToScreen>(
                    _transitions,
                    items => items.Add(CreateTransition()),
                    transition => transition.NumberScreen.Value);

            // Any change the behaviour reports is forwarded as a ChangedTransition event that
            // names no transition.
            _multilinePropertyBehavior.ItemChanged += (_, _) =>
                FireTransitionsChanged(new TransitionsChangedEventArgs(TransitionActions.ChangedTransition));
        }

        /// <summary>
        /// Copies the condition, target screen and event type into a fresh transition with its own
        /// handlers, so the argument itself is never added or subscribed to.
        /// </summary>
        internal void AddTransition(TransitionToScreen transition)
        {
            TransitionToScreen newTransition = CreateTransition();
            newTransition.Condition.Value = transition.Condition.Value;
            newTransition.NumberScreen.Value = transition.NumberScreen.Value;
            newTransition.EventType = transition.EventType;
            _transitions.Add(newTransition);

            FireTransitionsChanged(new TransitionsChangedEventArgs(newTransition, TransitionActions.AddTransition));

            // Optimize runs after the AddTransition event, so subscribers see the list before the
            // behaviour tidies it.
            Optimize();
        }

        internal IEnumerable<TransitionToScreen> GetTransitions() => _transitions;

        internal void Optimize() => _multilinePropertyBehavior.Optimize();
        
        private TransitionToScreen CreateTransition()
        {
            var transition = CreateEmptyTransition();

            AttachVariableReferenceEventHandlers(transition);
            transition.NumberScreenChanged += OnTransitionNumberScreenChanged;

            return transition;
        }

        private TransitionToScreen CreateEmptyTransition()
        {
            // The id starts as an empty string typed as UInt32.
            var id = new PropertyValue(string.Empty, VariableType.UInt32);
            // Choices come from the TypeEvents enum: each pair's second item, converted to UInt16,
            // is the key and the first item is the value. ToDictionary throws if two members
            // convert to the same key.
            var events = new PropertyListString(Owen.General.ExtensionMethods.GetValuesFromEnum<TypeEvents>()
                                                    .ToDictionary(item => Convert.ToUInt16(item.Item2), item => item.Item1), 
                                                VariableType.UInt16);
            
            return new TransitionToScreen(id, events, this);
        }
        
        private void AttachVariableReferenceEventHandlers(TransitionToScreen transition)
        {
            // The lambdas capture the transition and read _visualFacade when they are invoked, so
            // references created after deserialization use the facade set by
            // InitializeAfterDeserialized. The sender must be a BasePropertyElement, and its Name
            // labels the new reference.
            Action<object,IVariableDescriptor> variableReferenceAddHandler =
                (sender, variableDescriptor) => variableDescriptor.AddVariableReference(
                    _visualFacade.TransitionVariableReferenceFactory.Create(transition, ((BasePropertyElement)sender).Name));

            // Removal drops whatever external reference the descriptor holds for this transition,
            // regardless of which property raised the event.
            Action<object,IVariableDescriptor> variableReferenceRemoveHandler =
                (_, variableDescriptor) => variableDescriptor.RemoveExternalReference(transition);

            transition.NumberScreen.VariableReferenceAdded += variableReferenceAddHandler;
            transition.Condition.VariableReferenceAdded += variableReferenceAddHandler;
            transition.NumberScreen.VariableReferenceRemoved += variableReferenceRemoveHandler;
            transition.Condition.VariableReferenceRemoved += variableReferenceRemoveHandler;
        }

        private void OnTransitionNumberScreenChanged(object sender, EventArgs e)
        {
            var transition = (TransitionToScreen)sender;

            var value = transition.NumberScreen.Value;
            // The empty target is recognized by reference to ScreenDevice.Empty and reported as
            // RemoveTransition. A variable-bound target is reported as RemoveConnector, and any
            // other value as AddTransition.
            if (ReferenceEquals(value, ScreenDevice.Empty))
                FireTransitionsChanged(new TransitionsChangedEventArgs(transition, TransitionActions.RemoveTransition));
            else if (value is IVariableDescriptor)
                FireTransitionsChanged(new TransitionsChangedEventArgs(transition, TransitionActions.RemoveConnector));
            else
                FireTransitionsChanged(new TransitionsChangedEventArgs(transition, TransitionActions.AddTransition));
        }

        /// <summary>
        /// The event fires even when the transition was not in the list, because the result of
        /// Remove is ignored.
        /// </summary>
        internal void RemoveTransition(TransitionToScreen transition)
        {
            _transitions.Remove(transition);
            FireTransitionsChanged(new TransitionsChangedEventArgs(transition, TransitionActions.RemoveTransition));
        }

        private void FireTransitionsChanged(TransitionsChangedEventArgs args)
        {
            TransitionsChanged?.Invoke(this, args);
        }
        
        /// <summary>
        /// A property grid shows this fixed resource text for the list instead of its contents.
        /// </summary>
        public override string ToString() => Resources.String90;
        
        public IEnumerator<TransitionToScreen> GetEnumerator() => _transitions.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _transitions.GetEnumerator();
    }
}
