/*
 * Immutable record of a plugin's state: whether it is installed, whether an update is pending, and
 * the target version string.
 */
namespace PluginUpdaterUI
{
    internal class PackageStatus
    {
        public PackageStatus(bool isInstalled, bool needUpdate, string maxVersion)
        {
            IsInstalled = isInstalled;
            NeedUpdate = needUpdate;
            MaxVersion = maxVersion;
        }

        internal bool IsInstalled { get; }

        internal bool NeedUpdate { get; }

        internal string MaxVersion { get; }
    }
}
