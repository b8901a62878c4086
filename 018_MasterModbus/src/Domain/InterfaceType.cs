/*
 * Physical link of a device: serial RS485 (0) or Ethernet (1).
 */
namespace MasterModbus.Domain
{
    public enum InterfaceType
    {
        RS485 = 0,
        Ethernet = 1
    }
}
