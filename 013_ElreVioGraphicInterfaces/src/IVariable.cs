/*
 * Describes a named variable with its type, emptiness and read-write access.
 */
using System;

namespace ElreVio.GraphicInterfaces
{
	public interface IVariable
	{
		Guid Id { get; }
		String Name { get; set; }
		bool IsEmpty { get; }
		VariableType Type { get; }
		bool IsReadWrite { get; }
	}
}
