using System;

namespace ElreVio.Visualization
{
    /// <summary>What changed in a screen's transitions, and the transition concerned.</summary>
    public sealed class TransitionsChangedEventArgs : EventArgs
    {
        /// <summary>
        /// For changes not tied to one transition: Transition is null.
        /// </summary>
        public TransitionsChangedEventArgs(TransitionActions actions) : this(null, actions)
        {
        }

        public TransitionsChangedEventArgs(TransitionToScreen transition, TransitionActions actions)
        {
            Transition = transition;
            TransitionActions = actions;
        }

        public TransitionToScreen Transition { get; }

        public TransitionActions TransitionActions { get; }
    }
}
