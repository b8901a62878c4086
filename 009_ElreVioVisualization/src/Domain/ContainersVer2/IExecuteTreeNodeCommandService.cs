/*
 * Runs a tree node command over a set of nodes and reports whether that command can run for them.
 */
using System.Collections.Generic;

namespace ElreVio.Visualization.Domain.ContainersVer2
{
    public interface IExecuteTreeNodeCommandService
    {
        void Execute(ITreeNodeCommand command, IEnumerable<ITreeNodeDescription> treeNodes);

        bool CanExecute(ITreeNodeCommand command, IEnumerable<ITreeNodeDescription> treeNodes);
    }
}
