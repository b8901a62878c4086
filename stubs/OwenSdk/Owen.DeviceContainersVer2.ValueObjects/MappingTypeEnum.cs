// Stand-in for the vendor library Owen.DeviceContainersVer2: how a parameter's value is shown.
namespace Owen.DeviceContainersVer2.ValueObjects
{
    public enum MappingTypeEnum
    {
        None,
        PhoneNumber,
        HexNumber,
        BitMask,
        IpAddress,
        String,
        HexadecimalString
    }
}
