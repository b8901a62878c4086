// Stand-in for the vendor library OwenFormatTreePacker: the value-type byte of a serialized constant, as
// DataType.
namespace OwenFormatTreePacker
{
    public enum SerializationTypeCode : byte
    {
        Uint8 = 3 << 3 | 1,
    }
}
