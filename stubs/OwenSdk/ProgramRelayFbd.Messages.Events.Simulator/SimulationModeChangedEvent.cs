// Stand-in for the host's program messages: the simulator was started, paused, stopped or reset.
using CommandProcessor;

namespace ProgramRelayFbd.Messages.Events.Simulator
{
    public sealed class SimulationModeChangedEvent : Event
    {
        public SimulationModeChangedEvent(SimulationMode mode)
        {
            Mode = mode;
        }

        public SimulationMode Mode { get; }
    }
}
