/*
 * Picks a variable restricted to allowed types, optionally starting from current, or looks one up
 * by id.
 */
using System;
using System.Collections.Generic;

namespace ElreVio.GraphicInterfaces
{
	public interface IVariableSelector
	{
		IVariable SelectVariable(IEnumerable<VariableType> allowedTypes, IVariable current = null);

		IVariable GetVariableById(Guid variableId);
	}
}
