/*
 * Links a source screen to a target screen under its own id.
 */
using System;

namespace ElreVio.GraphicInterfaces
{
	public interface ITransition
	{
		Guid Id { get; }
		IGraphicScreen Source { get; }
		IGraphicScreen Target { get; }
	}
}
