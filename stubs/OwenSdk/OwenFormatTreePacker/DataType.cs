// Stand-in for the vendor library OwenFormatTreePacker: the value-type byte of an attribute holding a
// constant of that type (type code << 3 | 1, the codes the visualization's attribute formatter uses).
namespace OwenFormatTreePacker
{
    public enum DataType : byte
    {
        UINT8 = 3 << 3 | 1,
        UINT16 = 4 << 3 | 1,
    }
}
