// Stand-in for the host's ContentUpdater client and the add-on server it talks to: two local folders.
// The server folder holds each add-on package as ID/VERSION/ (its files; VERSION as System.Version
// reads it, e.g. 1.2); the installed folder holds the installed version in the same layout. A missing
// server folder is the server offline.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace ContentUpdater
{
    public class FolderContentClient : IContentClient
    {
        private readonly string _serverDirectory;
        private readonly string _installedDirectory;

        public FolderContentClient(string serverDirectory, string installedDirectory)
        {
            _serverDirectory = serverDirectory;
            _installedDirectory = installedDirectory;
            Directory.CreateDirectory(installedDirectory);
        }

        public Task<IEnumerable<Package>> List() => Task.Run(() => Packages(Server()));

        public Task<IEnumerable<Package>> InstalledPackages() => Task.Run(() => Packages(_installedDirectory));

        public Task<Dictionary<string, string>> IsUpdateRequiredToMaxValidVersion() => Task.Run(() =>
        {
            var offered = Packages(Server()).ToDictionary(p => p.Id, p => p.Version);
            return Packages(_installedDirectory).Where(p => offered.TryGetValue(p.Id, out var max) && max > p.Version)
                .ToDictionary(p => p.Id, p => offered[p.Id].ToString());
        });

        public Task<RestoreResult> Restore(IEnumerable<string> ids) => Task.Run(() =>
        {
            var failed = new List<Package>();
            foreach (var id in ids)
            {
                var source = HighestVersion(Path.Combine(Server(), id));
                if (source == null)
                {
                    failed.Add(new Package { Id = id });
                    continue;
                }
                var target = Path.Combine(_installedDirectory, id);
                if (Directory.Exists(target))
                {
                    Directory.Delete(target, true);
                }
                Copy(source, Path.Combine(target, Path.GetFileName(source)));
            }
            return new RestoreResult { IsSuccess = failed.Count == 0, FailedPackages = failed };
        });

        public Task UninstallPackage(string id) => Task.Run(() => Directory.Delete(Path.Combine(_installedDirectory, id), true));

        private string Server() => Directory.Exists(_serverDirectory)
            ? _serverDirectory : throw new HttpRequestException("The add-on server cannot be reached: " + _serverDirectory);

        private static IEnumerable<Package> Packages(string directory) =>
            Directory.GetDirectories(directory)
                .Select(d => new { Id = Path.GetFileName(d), Version = HighestVersion(d) })
                .Where(p => p.Version != null)
                .Select(p => new Package { Id = p.Id, Version = Version.Parse(Path.GetFileName(p.Version)) })
                .ToList();

        /// <summary>The folder of the package's highest version, or null where it has none.</summary>
        private static string HighestVersion(string packageDirectory) =>
            !Directory.Exists(packageDirectory) ? null : Directory.GetDirectories(packageDirectory)
                .Where(d => Version.TryParse(Path.GetFileName(d), out _))
                .OrderByDescending(d => Version.Parse(Path.GetFileName(d)))
                .FirstOrDefault();

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (var directory in Directory.GetDirectories(from))
            {
                Copy(directory, Path.Combine(to, Path.GetFileName(directory)));
            }
        }
    }
}
