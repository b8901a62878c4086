// Stand-in for the IDE SDK's enum helper: the text shown for an enum value.
using System;
using Owen.General;

namespace Owen.ExternalInterfaces
{
    public static class EnumExtensions
    {
        public static string GetDescription(this Enum value) => EnumHelper.GetDescription(value);
    }
}
