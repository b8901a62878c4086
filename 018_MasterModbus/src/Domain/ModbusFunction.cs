/*
 * Modbus function chosen for a variable, where None (0) is the default of an unset field.
 */
namespace MasterModbus.Domain
{
    public enum ModbusFunction
    {
        None = 0,
        OxO1 = 1,
        OxO2 = 2,
        OxO3 = 3,
        OxO4 = 4,
        OxO5 = 5,
        OxO6 = 6,
        Ox1O = 7,
        OxOf = 8
    }
}
