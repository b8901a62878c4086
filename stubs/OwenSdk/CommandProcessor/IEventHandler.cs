// Stand-in for the vendor library CommandProcessor: a handler of the events published on an event aggregator
// (registered through IEventAggregator.RegisterHandler).
namespace CommandProcessor
{
    public interface IEventHandler
    {
        void Handle(Event @event);
    }
}
