// The start's undo token: runs its action once when disposed (a handler registration, a wait cursor).
using System;

namespace Host
{
    public sealed class Disposable : IDisposable
    {
        private Action _dispose;

        public Disposable(Action dispose)
        {
            _dispose = dispose;
        }

        public void Dispose()
        {
            _dispose?.Invoke();
            _dispose = null;
        }
    }
}
