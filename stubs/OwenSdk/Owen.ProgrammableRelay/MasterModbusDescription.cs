// Stand-in for the IDE SDK's description of a device's Modbus master support.
namespace Owen.ProgrammableRelay
{
    public class MasterModbusDescription
    {
        public bool Supported { get; set; }

        public bool IsSupported() => Supported;
    }
}
