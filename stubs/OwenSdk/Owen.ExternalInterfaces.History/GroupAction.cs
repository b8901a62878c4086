// Stand-in for the IDE SDK's group of actions undone and redone as one, with its document refreshed after.
using System.Collections.Generic;
using System.Linq;
using Nevron.Diagram;

namespace Owen.ExternalInterfaces.History
{
    public class GroupAction : HistoryAction
    {
        private readonly NDocument _document;

        public GroupAction(string name, NDocument document)
        {
            Name = name;
            _document = document;
        }

        public string Name { get; }

        public List<HistoryAction> Actions { get; } = new List<HistoryAction>();

        public override void Undo()
        {
            foreach (var action in Enumerable.Reverse(Actions))
            {
                action.Undo();
            }
            _document?.RefreshAllViews();
        }

        public override void Redo()
        {
            foreach (var action in Actions)
            {
                action.Redo();
            }
            _document?.RefreshAllViews();
        }
    }
}
