// Stand-in for the IDE SDK's modified service of a document: while it runs, a signal marks the document modified
// and tells each handler; it can be paused (nested) around changes that are no edits.
using System;
using System.Linq;
using Nevron.Diagram;
using Nevron.Dom;

namespace Owen.ExternalInterfaces
{
    public class ModifiedService : INService
    {
        private readonly NDocument _document;
        private readonly IModifiedEventHandler[] _handlers;
        private int _pauses;

        public ModifiedService(NDocument document, IModifiedEventHandler[] handlers)
        {
            _document = document;
            _handlers = handlers.Where(handler => handler != null).ToArray();
        }

        public bool IsStarted => _pauses == 0;

        public void Start() => Resume();

        // Stopping a service already paused leaves it as it is (whoever stops it starts it again only if it ran).
        public void Stop()
        {
            if (IsStarted)
            {
                Pause();
            }
        }

        public void Pause() => _pauses++;

        public void Resume() => _pauses = Math.Max(0, _pauses - 1);

        public void Pause(Action action)
        {
            Pause();
            try
            {
                action();
            }
            finally
            {
                Resume();
            }
        }

        public ServiceStatus PauseEx()
        {
            Pause();
            return default;
        }

        /// <summary>Undoes its PauseEx: the service is back in the state it was in (paused still if it was).</summary>
        public void ResumeEx(ServiceStatus status) => Resume();

        public void Signal()
        {
            if (!IsStarted)
            {
                return;
            }
            _document.IsModified = true;
            foreach (var handler in _handlers)
            {
                handler.OnModified(_document);
            }
        }
    }
}
