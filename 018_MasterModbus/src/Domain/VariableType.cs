/*
 * Data type of a variable, from which the register validators derive their count and address
 * limits.
 */
namespace MasterModbus.Domain
{
    public enum VariableType
    {
        None = 0,
        Boolean = 1,
        Long = 2,
        Float = 3
    }
}
