using System;
using System.Collections.Generic;
using System.Linq;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.Visualization.Domain.ContainersVer2.Editor
{
    /// <summary>A graphic screen opened in the module's editor: its id, title, history and the element selected in it.</summary>
    public sealed class Document : IDocument
    {
        private readonly IHistoryService _historyService;

        public Document(Guid uniqueId, IHistoryService historyService, string title)
        {
            UniqueId = uniqueId;
            _historyService = historyService;
            Title = title;
        }

        public Guid UniqueId { get; }

        public string Title { get; set; }

        public bool IsModified { get; set; }

        public ElementProperty SelectedElementProperty { get; set; }

        public string GetTooltipDocument() => Title;

        public IHistoryService GetHistoryService() => _historyService;

        public IEnumerable<TNode> GetNodes<TNode>() => Enumerable.Empty<TNode>();
    }
}
