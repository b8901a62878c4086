/*
 * Modbus framing choices, with None as the enum's default value.
 */
namespace MasterModbus.Messages
{
    public enum ModbusProtocol
    {
        None,
        Rtu,
        Ascii,
        TcpIp
    }
}
