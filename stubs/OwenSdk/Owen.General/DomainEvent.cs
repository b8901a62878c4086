// Stand-in for the vendor library Owen.General: the base of every domain event.
namespace Owen.General
{
    public abstract class DomainEvent
    {
    }
}
