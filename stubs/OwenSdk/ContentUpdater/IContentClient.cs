// Stand-in for the host's ContentUpdater library: the add-on package client the host hands to the
// add-on manager (014); FolderContentClient implements it over two local folders. Calls to the server
// throw HttpRequestException when offline.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ContentUpdater
{
    public interface IContentClient
    {
        /// <summary>Every add-on on the server.</summary>
        Task<IEnumerable<Package>> List();

        Task<IEnumerable<Package>> InstalledPackages();

        /// <summary>Installed add-on id to the maximum valid version, for those that need an update.</summary>
        Task<Dictionary<string, string>> IsUpdateRequiredToMaxValidVersion();

        /// <summary>Installs the given add-ons at their maximum valid version.</summary>
        Task<RestoreResult> Restore(IEnumerable<string> ids);

        Task UninstallPackage(string id);
    }
}
