using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace AddonCleanUp
{
    class Program
    {
        static void Main(string[] args)
        {
            // Anything other than exactly a process id and a temp path exits with no cleanup.
            if (args.Length != 2)
            {
                return;
            }
            // pid, addonTempDir
            var parentPID = int.Parse(args[0]);
            var addonTempDirPath = args[1];
            DirectoryInfo parent = Directory.GetParent(addonTempDirPath);

            // Wait for the addon's main process to exit.
            try
            {
                // Waits until the add-on exits, so its temp folder is no longer held open; an
                // already-exited process throws ArgumentException and cleanup runs at once. Polled:
                // under Mono, WaitForExit returns at once for a process that is not this one's child.
                var process = Process.GetProcessById(parentPID);
                while (!process.HasExited)
                {
                    Thread.Sleep(100);
                }
            }
            catch (ArgumentException)
            {
                // Process not running
            }

            // Delete this process dir.
            try
            {
                Directory.Delete(addonTempDirPath, true);
            }
            catch (UnauthorizedAccessException)
            {
                // Go on
            }
            catch (IOException)
            {
                // Go on
            }

            // Delete all older, unlocked directories.
            ClearOlderUnusedDirectories(parent);
        }

        /// <summary>
        /// Try delete all directories that contain the PGO runtime folder naming structure, but are
        /// at least over 24 hours old (and the creation time of course). We want to keep these recent
        /// ones for the sake for 'future' launches, where the process likely won't be live anymore.
        /// </summary>
        private static void ClearOlderUnusedDirectories(DirectoryInfo parent)
        {
            try
            {
                // Only directories beside the add-on's temp folder that match the runtime naming
                // pattern are candidates; anything else in the parent is left alone.
                DirectoryInfo[] usedDirs = parent.GetDirectories("*_rtc_*");
                if (usedDirs.Length == 0)
                {
                    // Nothing to clean up
                    return;
                }
                // Taken once so every directory is measured against the same instant; a directory
                // created exactly one day ago is kept, since the test is strictly greater.
                DateTime now = DateTime.UtcNow;
                usedDirs.Where(d => now - d.CreationTimeUtc > TimeSpan.FromDays(1))
                    .ToList()
                    .ForEach(d =>
                    {
                        try
                        {
                            // A locked or protected directory is skipped so the rest of the list
                            // is still tried.
                            d.Delete(true);
                        }
                        catch (UnauthorizedAccessException)
                        {
                            // Go on
                        }
                        catch (IOException)
                        {
                            // Go on
                        }
                    });
            }
            catch (UnauthorizedAccessException)
            {
                // Go on
            }
            catch (IOException)
            {
                // Go on
            }
        }
    }
}
