// Stand-in for the IDE SDK's history of a document: while recording, actions are kept (in the open group, if
// any) for undo and redo; it can be paused around changes that are not to be recorded. A group opened while
// another is open, or an undo, first closes the open group.
using System;
using System.Collections.Generic;
using Nevron.Dom;
using Owen.ExternalInterfaces.History;

namespace Owen.ExternalInterfaces
{
    public class HistoryManager : INService, Owen.ExternalInterfaces.Interfaces.IHistoryService
    {
        private readonly Stack<HistoryAction> _undo = new Stack<HistoryAction>();
        private readonly Stack<HistoryAction> _redo = new Stack<HistoryAction>();
        private GroupAction _group;
        private int _pauses;
        private bool _started = true;

        public event EventHandler Changed;

        public bool IsStarted => _started && _pauses == 0;

        public bool Recorded => IsStarted;

        public bool StartedGroup => _group != null;

        public bool CanUndo() => _undo.Count > 0 || (_group != null && _group.Actions.Count > 0);

        public bool CanRedo() => _redo.Count > 0;

        public void Start() => Resume();

        public void Stop() => Pause();

        public void Pause() => _pauses++;

        public void Resume() => _pauses = Math.Max(0, _pauses - 1);

        public void Pause(System.Windows.Forms.MethodInvoker action)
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

        public void Record(HistoryAction action)
        {
            if (!Recorded)
            {
                return;
            }
            if (_group != null)
            {
                _group.Actions.Add(action);
            }
            else
            {
                _undo.Push(action);
            }
            _redo.Clear();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void StartTransaction(GroupAction group)
        {
            Commit();
            if (Recorded)
            {
                _group = group;
            }
        }

        public void Commit()
        {
            var group = _group;
            _group = null;
            if (group != null && group.Actions.Count > 0)
            {
                _undo.Push(group);
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Rollback()
        {
            var group = _group;
            _group = null;
            if (group != null)
            {
                Pause(new System.Windows.Forms.MethodInvoker(group.Undo));
            }
        }

        public void Undo()
        {
            Commit();
            if (_undo.Count == 0)
            {
                return;
            }
            var action = _undo.Pop();
            Pause(new System.Windows.Forms.MethodInvoker(action.Undo));
            _redo.Push(action);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Redo()
        {
            if (_redo.Count == 0)
            {
                return;
            }
            var action = _redo.Pop();
            Pause(new System.Windows.Forms.MethodInvoker(action.Redo));
            _undo.Push(action);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Reset()
        {
            _group = null;
            _undo.Clear();
            _redo.Clear();
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
