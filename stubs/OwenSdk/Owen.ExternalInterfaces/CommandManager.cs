// Stand-in for the IDE SDK's command manager: the command collections of the modules, each with the action that
// updates its commands' state, run on every refresh of the window's commands.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Owen.ExternalInterfaces
{
    public class CommandManager
    {
        private readonly Dictionary<CommandCollection, Action<CommandCollection>> _collections = new Dictionary<CommandCollection, Action<CommandCollection>>();

        public void AddCollection(CommandCollection collection, Action<CommandCollection> update) => _collections[collection] = update;

        public void RemoveCollection(CommandCollection collection) => _collections.Remove(collection);

        public void UpdateCommands()
        {
            foreach (var pair in _collections.ToList())
            {
                pair.Value?.Invoke(pair.Key);
            }
        }
    }
}
