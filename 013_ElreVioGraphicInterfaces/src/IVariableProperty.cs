/*
 * A property bound to variables by id, noting whether the binding is read-write.
 */
using System.Collections.Generic;

namespace ElreVio.GraphicInterfaces
{
	public interface IVariableProperty : IElementProperty
	{
		IEnumerable<System.Guid> VariablesIds { get; }

		bool IsReadWriteBinding { get; }
	}
}
