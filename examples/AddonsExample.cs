using System;
using ContentUpdater;
using PluginUpdaterUI;

namespace Examples
{
    /// <summary>
    /// 014: the add-on manager (all / installed / updates tabs) over the add-on server stand-in, which
    /// offers the packages of SERVER_DIR (ID/VERSION/) and installs them into INSTALLED_DIR. WPF: runs on
    /// Windows.
    /// Usage: addons SERVER_DIR INSTALLED_DIR
    /// </summary>
    internal static class AddonsExample
    {
        public static int Run(string[] args)
        {
            var changed = new PackageModule(new FolderContentClient(args[0], args[1])).ShowDialog();
            Console.WriteLine(changed ? "Add-ons installed, updated or removed" : "No add-on changed");
            return 0;
        }
    }
}
