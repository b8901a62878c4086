// Stand-in for the vendor library Owen.General: raises domain events to the handlers registered in
// the current flow of execution (an await keeps them); a handler is removed when its token is disposed,
// and Union joins two tokens into one.
using System;
using System.Linq;
using System.Threading;

namespace Owen.General
{
    public static class DomainEvents
    {
        private static readonly AsyncLocal<Delegate[]> Handlers = new AsyncLocal<Delegate[]>();

        public static IDisposable RegisterHandler<T>(Action<T> handler) where T : DomainEvent
        {
            Handlers.Value = (Handlers.Value ?? new Delegate[0]).Concat(new Delegate[] { handler }).ToArray();
            return new Registration(() => Handlers.Value = Handlers.Value?.Where(h => h != (Delegate)handler).ToArray());
        }

        public static void Raise<T>(T domainEvent) where T : DomainEvent
        {
            foreach (var handler in Handlers.Value ?? new Delegate[0])
            {
                (handler as Action<T>)?.Invoke(domainEvent);
            }
        }

        public static IDisposable Union(this IDisposable first, IDisposable second)
        {
            return new Registration(() =>
            {
                first.Dispose();
                second.Dispose();
            });
        }

        private sealed class Registration : IDisposable
        {
            private Action _remove;

            public Registration(Action remove) => _remove = remove;

            public void Dispose()
            {
                _remove?.Invoke();
                _remove = null;
            }
        }

        /// <summary>Creates the event and raises it only when a handler for it is registered.</summary>
        public static void RaiseWithDeferredCreation<T>(Func<T> createEvent) where T : DomainEvent
        {
            if ((Handlers.Value ?? new Delegate[0]).Any(handler => handler is Action<T>))
            {
                Raise(createEvent());
            }
        }
    }
}

