// Stand-in for the host's ContentUpdater library: the result of IContentClient.Restore.
using System.Collections.Generic;

namespace ContentUpdater
{
    public class RestoreResult
    {
        public bool IsSuccess { get; set; }

        public IEnumerable<Package> FailedPackages { get; set; }
    }
}
