// Stand-in for the IDE SDK's values of an RS-485 device and its variables that validators check.
namespace Owen.ExternalInterfaces
{
    public enum Rs485ValidatingParameter
    {
        Name,
        Address,
        Polling,
        Timeout,
        Attempts,
        AddressRegister,
        BitInRegister
    }
}
