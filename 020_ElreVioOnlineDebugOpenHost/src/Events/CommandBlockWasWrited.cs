/*
 * Domain event with no data, raised after every fragment of a command block has been written.
 */
using Owen.General;

namespace ElreVio.OnlineDebugOpenHost.Events
{
    public sealed class CommandBlockWasWrited : DomainEvent
    {
    }
}
