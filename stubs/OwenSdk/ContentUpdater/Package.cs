// Stand-in for the host's ContentUpdater library: one add-on package.
using System;

namespace ContentUpdater
{
    public class Package
    {
        public string Id { get; set; }

        public Version Version { get; set; }
    }
}
