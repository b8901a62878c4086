using System;
using System.Collections.Generic;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.Compilation
{
    /// <summary>
    /// What a build gives the device: the files with their addresses, and the variables linked to nodes of
    /// the container file.
    /// </summary>
    internal sealed class CompilationResourcesManager : ICompilationResourcesManager
    {
        public List<(IEnumerable<byte> Resource, ushort TargetAddress, string Name)> Resources { get; } = new List<(IEnumerable<byte>, ushort, string)>();

        public List<(Guid Variable, string TargetContainer, int NodeIndexToLink)> Links { get; } = new List<(Guid, string, int)>();

        public void AddCompiledResource(IEnumerable<byte> resource, ushort resourceTargetAddress, string resourceName)
            => Resources.Add((resource, resourceTargetAddress, resourceName));

        public void AddVariableLinkToNodeInExpFile(Guid variable, string containerName, int nodeIndex, bool isInput)
            => Links.Add((variable, containerName, nodeIndex));
    }
}
