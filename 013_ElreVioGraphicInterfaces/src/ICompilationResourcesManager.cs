/*
 * Collects compiled output: named resource bytes placed at a 16-bit target address, and links from
 * a variable to a node in an exp file, marked as input or not.
 */
using System;
using System.Collections.Generic;

namespace ElreVio.GraphicInterfaces
{
	public interface ICompilationResourcesManager
	{
		void AddCompiledResource(IEnumerable<Byte> resource, ushort resourceTargetAddress, String resourceName);

		void AddVariableLinkToNodeInExpFile(Guid variable, String containerName, int nodeIndex, bool isInput);
	}
}
