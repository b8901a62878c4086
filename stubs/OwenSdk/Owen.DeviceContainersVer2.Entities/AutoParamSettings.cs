// Stand-in for the vendor library Owen.DeviceContainersVer2: a container's automatic parameter settings
// (its AUTOPARAM item: START, EXP_OFFSET; none: both 0).
using System.Collections.Generic;
using System.Globalization;
using Owen.General;

namespace Owen.DeviceContainersVer2.Entities
{
    public sealed class AutoParamSettings : ValueObject<AutoParamSettings>
    {
        public AutoParamSettings(int startModbusRegister, int expOffset)
        {
            StartModbusRegister = startModbusRegister;
            ExpOffset = expOffset;
        }

        public int StartModbusRegister { get; }

        public int ExpOffset { get; }

        public static AutoParamSettings FromAutoParamDescriptionItem(DescriptionItem autoParamItem)
        {
            return new AutoParamSettings(ReadNumber(autoParamItem, "START"), ReadNumber(autoParamItem, "EXP_OFFSET"));
        }

        protected override IEnumerable<object> GetEqualityAttributes()
        {
            yield return StartModbusRegister;
            yield return ExpOffset;
        }

        private static int ReadNumber(DescriptionItem item, string name)
        {
            var text = item?.GetPropertyValue(name);
            return text == null ? 0 : int.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
