/*
 * Describes a named property with an id, display name, settable object value and variable type.
 */
using System;

namespace ElreVio.GraphicInterfaces
{
	public interface IElementProperty
	{
		object Value { get; set; }

		string Name { get; }

		Guid Id { get; }

		string DisplayName { get; }

		VariableType TypeProperty { get; }
	}
}
