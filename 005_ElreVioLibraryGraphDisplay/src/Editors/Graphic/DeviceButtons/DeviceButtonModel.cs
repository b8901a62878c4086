/*
 * Models one physical device button: its id on the device, an image path, and four action
 * properties (a combined one plus short-click, long-click and pressed groups). Instances are built
 * from a configuration or from explicit values. Through IDeviceButton the whole property set can
 * be replaced, which rebuilds both the list and the name lookup.
 */
using System.Collections.Generic;
using System.Linq;
using ElreVio.LibraryGraphDisplay.ControlsProperties;
using ElreVio.LibraryGraphDisplay.ControlsProperties.Models;
using ElreVio.LibraryGraphDisplay.EditrosConfigurations;
using ElreVio.LibraryGraphDisplay.Properties;
using ElreVio.GraphicInterfaces;
using Newtonsoft.Json;

namespace ElreVio.LibraryGraphDisplay.Editors.Graphic.DeviceButtons
{
	public class DeviceButtonModel : ControlModel, IDeviceButton
	{
		public DeviceButtonModel(DeviceButtonConfiguration configuration) :
			base("DeviceButtonModel", configuration.Text, CreateDefaultProperties())
		{
			IdOnDevice = configuration.Id;
			// A null image path from configuration becomes an empty string; the other constructor
			// stores imagePath as given.
			ImagePath = configuration.ImagePath ?? "";
		}

		public DeviceButtonModel(int id, string title, string imagePath) :
			base("DeviceButtonModel", title, CreateDefaultProperties())
		{
			IdOnDevice = id;
			ImagePath = imagePath;
		}

		/// <summary>
		/// Each call builds a new collection, so no two buttons share property objects.
		/// </summary>
		private static PropertyCollection CreateDefaultProperties()
		{
			return new PropertyCollection
			{

				new PropertyButtonsCombindedProperty("Combined", VariableType.Action)
				{
					DisplayName = Resources.SetupButtonActions
				},
				new PropertyActionGroup("ShortClick", VariableType.Action)
				{
					DisplayName = Resources.DeviceButtonShortClickPropertyName
				},
				new PropertyActionGroup("LongClick", VariableType.Action)
				{
					DisplayName = Resources.DeviceButtonLongClickPropertyName
				},
				new PropertyActionGroup("Pressed", VariableType.Action)
				{
					DisplayName = Resources.DeviceButtonPressedPropertyName
				}
			};
		}

		public int IdOnDevice { get; }

		/// <summary>
		/// True when every property still holds its default value, and also when the list is empty.
		/// </summary>
		public bool IsNotSet =>  _propList.All(p => p.IsValueDefault());

		public string ImagePath { get; }


		IEnumerable<IElementProperty> IDeviceButton.Properties
		{
			get { return _propList; }
			set
			{
				// Only BasePropertyElement items are kept; other IElementProperty values are
				// dropped.
				_propList = new PropertyCollection(value.OfType<BasePropertyElement>());
				// The name lookup is rebuilt to match the new list; ToDictionary throws if two
				// properties share a name.
				_properties = _propList.ToDictionary(p => p.Name, p => p);
			}
		}

		public override object Clone()
		{
			// Cloning is not supported for device buttons; callers get NotSupportedException.
			throw new System.NotSupportedException();
		}
	}
}
