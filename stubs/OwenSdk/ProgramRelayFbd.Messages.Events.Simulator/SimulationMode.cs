// Stand-in for the host's program messages: the simulator's modes.
namespace ProgramRelayFbd.Messages.Events.Simulator
{
    public enum SimulationMode
    {
        Stop,
        Pause,
        Play,
        Reset,
    }
}
