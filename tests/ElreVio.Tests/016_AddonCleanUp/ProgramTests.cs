using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace ElreVio.Tests.AddonCleanUp
{
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder under the temp path, so runs never see each
        /// other's folders.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "cleanup-" + Guid.NewGuid().ToString("N"));

        public ProgramTests() => Directory.CreateDirectory(_root);

        public void Dispose() => Directory.Delete(_root, true);

        /// <summary>
        /// The arguments are wrapped in an object array so they reach the entry point as its single
        /// string[] parameter, not as separate parameters.
        /// </summary>
        private static void RunProgram(params string[] args) =>
            typeof(global::AddonCleanUp.Program).Assembly.EntryPoint.Invoke(null, new object[] { args });

        private string MakeDirectory(string name, double ageInDays)
        {
            var path = Directory.CreateDirectory(Path.Combine(_root, name)).FullName;
            // Mono reads a folder's creation time from its last write time.
            Directory.SetCreationTimeUtc(path, DateTime.UtcNow.AddDays(-ageInDays));
            Directory.SetLastWriteTimeUtc(path, DateTime.UtcNow.AddDays(-ageInDays));
            return path;
        }

        /// <summary>
        /// Returns the id of a process that has already ended, so the program under test finds
        /// nothing to wait for.
        /// </summary>
        private static string ExitedProcessId()
        {
            using (var process = Process.Start(new ProcessStartInfo("true") { UseShellExecute = false }))
            {
                process.WaitForExit();
                return process.Id.ToString();
            }
        }

        [Fact]
        public void AfterTheAddOnExitsItsFolderAndOldRuntimeFoldersAreDeleted()
        {
            var addonFolder = MakeDirectory("addon_rtc_now", 0);
            File.WriteAllText(Path.Combine(addonFolder, "lib.dll"), "x");
            // The two-day-old runtime folder is deleted, the half-day-old one is kept, and the old
            // folder whose name lacks the runtime pattern is kept.
            var oldFolder = MakeDirectory("other_rtc_old", 2);
            var recentFolder = MakeDirectory("other_rtc_new", 0.5);
            var unrelatedOldFolder = MakeDirectory("unrelated", 2);

            RunProgram(ExitedProcessId(), addonFolder);

            Assert.False(Directory.Exists(addonFolder));
            Assert.False(Directory.Exists(oldFolder));
            Assert.True(Directory.Exists(recentFolder));
            Assert.True(Directory.Exists(unrelatedOldFolder));
        }

        [Fact]
        public void ARunningAddOnsFolderIsDeletedOnlyAfterItExits()
        {
            var addonFolder = MakeDirectory("addon_rtc_now", 0);
            // The add-on is the shell's child, not this process's: Mono's WaitForExit returns at once for it.
            using (var shell = Process.Start(new ProcessStartInfo("sh", "-c \"sleep 2 & echo $!; wait\"") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                var addon = shell.StandardOutput.ReadLine();

                RunProgram(addon, addonFolder);

                // Reaching this point with no /proc entry shows the program waited for the add-on
                // to end before it deleted the folder.
                Assert.False(Directory.Exists("/proc/" + addon));
                Assert.False(Directory.Exists(addonFolder));
            }
        }

        [Fact]
        public void WrongArgumentCountCleansNothing()
        {
            var addonFolder = MakeDirectory("addon_rtc_now", 0);
            var oldFolder = MakeDirectory("other_rtc_old", 2);

            // A single argument is the wrong count.
            RunProgram(addonFolder);

            Assert.True(Directory.Exists(addonFolder));
            Assert.True(Directory.Exists(oldFolder));
        }
    }
}
