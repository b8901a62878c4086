/*
 * Base for converters that map one deserialized property value to another.
 */
namespace ElreVio.Visualization.Serialization
{
	public abstract class PropertyDeserializationValueConverter
	{
		public abstract object Convert(object value);
	}
}
