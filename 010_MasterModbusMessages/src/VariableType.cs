/*
 * Data types a variable can hold, with None as the enum's default value.
 */
namespace MasterModbus.Messages
{
    public enum VariableType
    {
        None,
        Boolean,
        Byte,
        UInt,
        Long,
        Float
    }
}
