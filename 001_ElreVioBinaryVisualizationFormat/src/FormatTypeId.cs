/*
 * Numeric kind codes, from 1 to 4, for constant, variable, object reference and external
 * reference.
 */
namespace ElreVio.BinaryVisualizationFormat
{
    enum FormatTypeId
    {
        Constant = 1,
        Variable = 2,
        ObjectReference = 3,
        ExternalReference = 4
    }
}
