// Stand-in for the IDE SDK's project tree node: it carries the node container that it shows and its context commands.
using System.Collections.Generic;
using System.Linq;
using Nevron.UI.WinForm.Controls;

namespace Owen.ExternalInterfaces
{
    public class TreeNodeEx : NTreeNode
    {
        public TreeNodeEx(INodeContainer paramsContainer, IEnumerable<NCommand> commands)
        {
            ParamsContainer = paramsContainer;
            Commands = commands.ToArray();
        }

        public INodeContainer ParamsContainer { get; }

        public NCommand[] Commands { get; }

        /// <summary>The commands of the node's context menu.</summary>
        public List<NCommand> ContextCommands => _contextCommands ?? (_contextCommands = new List<NCommand>(Commands));

        private List<NCommand> _contextCommands;
    }
}
