/*
 * Exposes a group's actions and raises ValueChanged when the group's value changes.
 */
using System;
using System.Collections.Generic;

namespace ElreVio.GraphicInterfaces
{
	public interface IActionGroup
	{
		IEnumerable<IAction> Actions { get; }

		event EventHandler ValueChanged;
	}
}
