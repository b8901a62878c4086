/*
 * Describes an action by the id of its target and its ActionType flags.
 */
using System;

namespace ElreVio.GraphicInterfaces
{
	public interface IAction
	{
		Guid TargetId { get; }
		ActionType Type { get; }
	}
}
