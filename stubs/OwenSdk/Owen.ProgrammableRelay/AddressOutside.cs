// Stand-in for the IDE SDK's Modbus register block: first register (as text) and number of registers.
namespace Owen.ProgrammableRelay
{
    public class AddressOutside
    {
        public string AddressRegister { get; set; }

        public int Count { get; set; }
    }
}
