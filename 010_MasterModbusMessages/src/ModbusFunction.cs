/*
 * Modbus function choices, with None first so the enum's default selects no function.
 */
namespace MasterModbus.Messages
{
    public enum ModbusFunction
    {
        None,
        OxO1,
        OxO2,
        OxO3,
        OxO4,
        OxO5,
        OxO6,
        Ox1O,
        OxOf
    }
}
