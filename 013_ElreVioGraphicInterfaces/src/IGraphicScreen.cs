/*
 * Describes one screen by its controls, device buttons, interactive elements, transitions and
 * properties, plus its id, full name and editable title.
 */
using System;
using System.Collections.Generic;

namespace ElreVio.GraphicInterfaces
{
	public interface IGraphicScreen
	{
		IEnumerable<IControl> ControlElements { get; set; }
		IEnumerable<IDeviceButton> DeviceButtons { get; }
		IEnumerable<IControl> InteractiveElements { get; }
		IEnumerable<ITransition> Transitions { get; }
		IEnumerable<IElementProperty> Properties { get; }

		Guid Id { get; }
		string FullName { get; }
		string Title { get; set; }
	}
}
