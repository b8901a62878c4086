/*
 * Caches the default interface model in a static field that the whole process shares. The first
 * GetDefaultModel call asks the host and later calls return the cache, whatever host they pass.
 * SetDefaultModel updates both the cache and the host.
 */
using ElreVio.InterfaceRs485.Models;

using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.InterfaceRs485.Helper
{
    sealed class DefaultInterfaceModelProxy
    {
        private static BaseInterfaceRs485Model _defautModel;

        internal static BaseInterfaceRs485Model GetDefaultModel(IModuleInterfaceHost host)
        {
            // If the host returns something that is not a BaseInterfaceRs485Model, the cache stays
            // null and the host is asked again on the next call.
            return _defautModel ?? (_defautModel = host.GetInterfaceDefaultSettings() as BaseInterfaceRs485Model);
        }

        internal static void SetDefaultModel(BaseInterfaceRs485Model defautModel, IModuleInterfaceHost host)
        {
            _defautModel = defautModel;
            host.SetInterfaceDefaultSettings(defautModel);
        }
    }
}
