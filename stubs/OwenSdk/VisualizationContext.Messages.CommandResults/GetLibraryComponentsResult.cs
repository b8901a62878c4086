// Stand-in for the host's visualization-context messages: the element library's groups.
using CommandProcessor;
using System.Collections.Generic;
using VisualizationContext.Messages;

namespace VisualizationContext.Messages.CommandResults
{
    public sealed class GetLibraryComponentsResult : CommandResult
    {
        public GetLibraryComponentsResult(IEnumerable<LibraryGroupDescriptor> libraryGroupDescriptors)
        {
            LibraryGroupDescriptors = libraryGroupDescriptors;
        }

        public IEnumerable<LibraryGroupDescriptor> LibraryGroupDescriptors { get; }
    }
}
