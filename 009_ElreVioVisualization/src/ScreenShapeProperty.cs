using System;
using System.ComponentModel;
using Nevron.Diagram;

namespace ElreVio.Visualization
{
    /// <summary>A screen's shape in the loop diagram as the property grid shows it: its screen and its transitions.</summary>
    [Serializable]
    public sealed class ScreenShapeProperty : ScreenBaseProperty
    {
        private readonly ListTransitions _transitions;

        internal ScreenShapeProperty(ScreenDevice screen, IVisualizationFacade visualFacade, NShape owner) : base(screen)
        {
            _transitions = new ListTransitions(owner, visualFacade);
        }

        /// <summary>
        /// Rebuilt from a snapshot: a new ScreenDevice with the host's current device description,
        /// and the transitions tied to this owner.
        /// </summary>
        internal ScreenShapeProperty(ScreenShapePropertySnapshot snapshot, IVisualizationFacade visualFacade, NShape owner)
            : base(new ScreenDevice(snapshot.ScreenDeviceSnapshot, visualFacade.Host.GetDeviceDescription()))
        {
            _transitions = new ListTransitions(snapshot.ListTransitionsSnapshot, visualFacade, owner);
        }

        [MyCategory("String1")]
        [MyDisplayName("String39")]
        public ListTransitions Transitions => _transitions;

        /// <summary>
        /// Pairs the transitions with the screen, as the snapshot constructor reads them back.
        /// </summary>
        internal ScreenShapePropertySnapshot CreateSnapshot() => new ScreenShapePropertySnapshot(_transitions.CreateSnapshot(), _screen.CreateSnapshot());
    }
}
