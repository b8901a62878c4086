/*
 * Modbus framing used by a device, where None (0) is the unset default.
 */
namespace MasterModbus.Domain
{
    public enum ModbusProtocol
    {
        None = 0,
        Rtu = 1,
        Ascii = 2,
        TcpIp = 3
    }
}
