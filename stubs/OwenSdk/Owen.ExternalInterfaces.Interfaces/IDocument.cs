// Stand-in for the IDE SDK's document of an editor tab.
using System;
using System.Collections.Generic;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IDocument
    {
        Guid UniqueId { get; }

        string Title { get; }

        bool IsModified { get; set; }

        string GetTooltipDocument();

        IHistoryService GetHistoryService();

        IEnumerable<TNode> GetNodes<TNode>();
    }
}
