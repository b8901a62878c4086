/*
 * Resolves object names, and object and attribute name pairs, to byte type ids, with a bool and
 * out-parameter lookup for attributes.
 */
namespace ElreVio.BinaryVisualizationFormat
{
    public interface IVisualizationTypesRepository
    {
        byte GetObjectTypeId(string objectName);

        byte GetAttributeTypeId(string objectName, string attributeName);

        bool CanGetAttributeTypeId(string objectName, string attributeName, out byte id);
    }
}
