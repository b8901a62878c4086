/*
 * Converts a device button into a packer object with no children. It takes the attributes the base
 * class derives from the button's properties, puts an Id attribute holding the button's on-device
 * id first, and tags the object with a type id looked up by the button's name plus a new id from
 * the generator.
 */
using ElreVio.GraphicInterfaces;




namespace ElreVio.BinaryVisualizationFormat.Formatters
{
    internal class DeviceButtonsFormatter : ControlFormatter, IObjectFormatter<IDeviceButton>
    {
        #region Constructors
        public DeviceButtonsFormatter(AttributeFormatter attributeFormatter,  Interfaces.IIdGenerator idGenerator, IVisualizationTypesRepository visualizationTypesRepository) : base(attributeFormatter, idGenerator, visualizationTypesRepository)
        {
        }
        #endregion

        #region Interface implementations
        // Implements IObjectFormatter
        public OwenFormatTreePacker.FormatObject MakeFormattedObject(IDeviceButton button)
        {
            // A null button throws before any attributes are built or ids are consumed.
            IDeviceButton realButton = button ?? throw new System.ArgumentNullException(nameof(button));

            var attributes = SelectAttributesFromProperties(realButton);

            // The on-device id is cast to a single byte.
            OwenFormatTreePacker.FormatAttribute buttonIdAttribute = new OwenFormatTreePacker.FormatAttribute(
                _visualizationTypesRepository.GetAttributeTypeId(realButton.Name, "Id"),
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(1, AttributeFormatter.GetValueTypeBinary(typeof(byte))),
                new byte[] { (byte)realButton.IdOnDevice });

            // Index 0 places the Id ahead of every property-derived attribute.
            attributes.Insert(0, buttonIdAttribute);

            // The children list is empty. Each call takes one new id from the shared generator.
            OwenFormatTreePacker.FormatObject deviceButtonObject = new OwenFormatTreePacker.FormatObject(
                new System.Collections.Generic.List<OwenFormatTreePacker.FormatObject>(),
                attributes,
                _visualizationTypesRepository.GetObjectTypeId(realButton.Name),
                _idGenerator.GetNextId());

            return deviceButtonObject;
        }
        #endregion
    }
}
