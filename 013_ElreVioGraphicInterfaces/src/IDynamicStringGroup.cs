/*
 * Exposes a sequence of dynamic strings, each paired with a variable value.
 */
using System.Collections.Generic;

namespace ElreVio.GraphicInterfaces
{
	public interface IDynamicStringGroup
	{
		IEnumerable<IDynamicString> Strings { get; }
	}
}
