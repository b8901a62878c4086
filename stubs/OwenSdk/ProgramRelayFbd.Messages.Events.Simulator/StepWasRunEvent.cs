// Stand-in for the host's program messages: the simulator ran a step of the user program.
using CommandProcessor;

namespace ProgramRelayFbd.Messages.Events.Simulator
{
    public sealed class StepWasRunEvent : Event
    {
    }
}
