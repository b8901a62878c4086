// Stand-in for the vendor library Owen.DeviceContainersVer2: the texts of enumerated values from a
// container's strings (by string number).
using System.Collections.Generic;
using System.Linq;
using Owen.DeviceContainersVer2.ValueObjects;

namespace Owen.DeviceContainersVer2
{
    public class EnumValueProvider : IEnumValueProvider
    {
        private readonly List<string> _strings;

        public EnumValueProvider(IEnumerable<string> strings)
        {
            _strings = strings.ToList();
        }

        public string GetString(EnumValuePointer enumPointer) => GetString(enumPointer.StringNumber + enumPointer.Value);

        public EnumValuePointer GetEnumValuePointer(string value, int firstStringNumber, int count)
        {
            for (var number = 0; number < count; number++)
            {
                if (value != null && value == GetString(firstStringNumber + number))
                {
                    return new EnumValuePointer(number, firstStringNumber);
                }
            }
            return EnumValuePointer.Empty;
        }

        public IEnumerable<string> GetStringRange(EnumValuePointer from, EnumValuePointer to)
        {
            for (var number = from.StringNumber + from.Value; number <= to.StringNumber + to.Value; number++)
            {
                yield return GetString(number);
            }
        }

        private string GetString(int number) => number >= 0 && number < _strings.Count ? _strings[number] : null;
    }
}
