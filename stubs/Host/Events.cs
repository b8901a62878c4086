// Stand-in for the IDE's event aggregator: hands each published event to the registered handlers.
using System;
using System.Collections.Generic;
using CommandProcessor;

namespace Host
{
    public sealed class Events
    {
        private readonly List<IEventHandler> _handlers = new List<IEventHandler>();

        public void Publish(Event @event)
        {
            foreach (var handler in _handlers.ToArray())
            {
                handler.Handle(@event);
            }
        }

        public IDisposable RegisterHandler(object handler)
        {
            var eventHandler = (IEventHandler)handler;
            _handlers.Add(eventHandler);
            return new Disposable(() => _handlers.Remove(eventHandler));
        }
    }
}
