/*
 * Describes a device button as a control with its on-device id, image path, settable properties
 * and change notifications.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace ElreVio.GraphicInterfaces
{
	public interface IDeviceButton : IControl
	{
		int IdOnDevice { get; }

		bool IsNotSet { get; }

		string ImagePath { get; }

		new IEnumerable<IElementProperty> Properties { get; set; }

		event PropertyChangedEventHandler PropertyChanged;
	}
}
