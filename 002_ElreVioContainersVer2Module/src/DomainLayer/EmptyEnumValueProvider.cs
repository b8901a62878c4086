/*
 * Null-object enum value provider shared as a single instance: every lookup returns null, an empty
 * pointer or an empty sequence, whatever arguments it receives.
 */
using System.Collections.Generic;
using Owen.DeviceContainersVer2;
using Owen.DeviceContainersVer2.ValueObjects;
namespace ElreVio.ContainersVer2Module.DomainLayer
{
    sealed class EmptyEnumValueProvider : IEnumValueProvider
    {
        public static IEnumValueProvider Instance => _instance;

        /// <summary>
        /// The private constructor makes Instance the only way to obtain one.
        /// </summary>
        private EmptyEnumValueProvider()
        {

        }

        public string GetString(EnumValuePointer enumPointer)
        {
            return null;
        }

        public EnumValuePointer GetEnumValuePointer(string value, int min, int count)
        {
            return EnumValuePointer.Empty;
        }

        public IEnumerable<string> GetStringRange(EnumValuePointer from, EnumValuePointer to)
        {
            yield break;
        }

        static readonly IEnumValueProvider _instance = new EmptyEnumValueProvider();
    }
}
