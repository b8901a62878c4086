// Stand-in for the vendor library Owen.DeviceContainersVer2: the texts of enumerated values.
using System.Collections.Generic;
using Owen.DeviceContainersVer2.ValueObjects;

namespace Owen.DeviceContainersVer2
{
    public interface IEnumValueProvider
    {
        /// <summary>The value's text, or null when it has none.</summary>
        string GetString(EnumValuePointer enumPointer);

        /// <summary>The value among the first count values whose text this is, or EnumValuePointer.Empty.</summary>
        EnumValuePointer GetEnumValuePointer(string value, int firstStringNumber, int count);

        /// <summary>The texts of the values from one pointer to the other, both included (null where none).</summary>
        IEnumerable<string> GetStringRange(EnumValuePointer from, EnumValuePointer to);
    }
}
