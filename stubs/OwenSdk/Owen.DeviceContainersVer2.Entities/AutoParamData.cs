// Stand-in for the vendor library Owen.DeviceContainersVer2: the automatic parameter settings of a
// container as the host gets them to work out the Modbus start register.
namespace Owen.DeviceContainersVer2.Entities
{
    public sealed class AutoParamData
    {
        public AutoParamData(int startModbusRegister, int expOffset)
        {
            StartModbusRegister = startModbusRegister;
            ExpOffset = expOffset;
        }

        public int StartModbusRegister { get; }

        public int ExpOffset { get; }
    }
}
