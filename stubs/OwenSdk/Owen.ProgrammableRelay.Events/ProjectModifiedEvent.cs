// Stand-in for the IDE SDK's event: the project was changed.
using Owen.General;

namespace Owen.ProgrammableRelay.Events
{
    public sealed class ProjectModifiedEvent : DomainEvent
    {
    }
}
