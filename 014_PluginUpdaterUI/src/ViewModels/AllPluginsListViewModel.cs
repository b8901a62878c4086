/*
 * Lists every plugin, with installed ones first and then those only available on the server, and
 * lets the user install, update or uninstall them. The constructor starts loading on a background
 * task and passes the captured UI dispatcher so rows can be added to the collection. _isBusy stays
 * set and the progress indicator stays visible until loading ends. Row commands call
 * InstallPackage or RemoveSinglePlugin and are replaced after each success. Changes are sent to
 * the other tabs on the installed and update tokens, while messages on the all token update rows
 * here.
 */
using ContentUpdater;
using GalaSoft.MvvmLight.CommandWpf;
using PluginUpdaterUI.Messages;
using PluginUpdaterUI.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;

namespace PluginUpdaterUI.ViewModels
{
    public class AllPluginsListViewModel : PluginsListViewModel
    {
        /// <summary>
        /// Parameterless constructor for the XAML designer; at run time it throws.
        /// </summary>
        public AllPluginsListViewModel() : base("", null, "ToAll")
        {
            if (!IsInDesignMode)
            {
                throw new InvalidOperationException();
            }
        }

        public AllPluginsListViewModel(string title, IContentClient client) : base(title, client, "ToAll")
        {
            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

            // The task is not awaited; failures inside Initialize are caught there and turned into
            // empty-state text.
            var task = Task.Factory.StartNew(() => Initialize(dispatcher));
        }

        /// <summary>
        /// Enabled only when the select-all state is mixed or fully checked, no load is running,
        /// and at least one selected row is not installed. A new command object is created on each
        /// read.
        /// </summary>
        public override ICommand SetupCommand => new RelayCommand(async () => await RestoreSelected(),
            () => (!AreAllSelected.HasValue || AreAllSelected.Value) && !_isBusy && Plugins.Where(p => p.IsSelected).Any(p => !p.IsInstalled), true);

        public override string SetupCommandImageSource => "../Resources/Download.png";

        public override string SetupCommandTitle => Resources.InstallSelectedButton;

        public override string SetupCommandTooltip => Resources.InstallSelectedButtonTooltip;

        private async Task Initialize(Dispatcher dispatcher)
        {
            _isBusy = true;
            try
            {
                // Gets all server packages, the installed packages, and a map from installed id to
                // the highest valid version for those that need an update.
                var packagesOnServer = await _client.List();
                var installed = (await _client.InstalledPackages()).ToList();
                var maximumVersions = await _client.IsUpdateRequiredToMaxValidVersion();

                var installedVms = new List<PluginViewModel>();
                foreach (var package in installed)
                {
                    var uninstallCommand = new RelayCommand(async () => await RemoveSinglePlugin(package.Id), true);
                    // An installed plugin with an entry in the map gets an update command as its
                    // second command; otherwise that slot also removes the plugin.
                    var installCommand = maximumVersions.ContainsKey(package.Id)
                        ? new RelayCommand(async () => await InstallPackage(package.Id), true)
                        : new RelayCommand(async () => await RemoveSinglePlugin(package.Id), true);
                    PluginViewModel plugin = new PluginViewModel(
                        package,
                        new PackageStatus(true,
                                          maximumVersions.ContainsKey(package.Id),
                                          maximumVersions.ContainsKey(package.Id) ? maximumVersions[package.Id] : string.Empty),
                        uninstallCommand,
                        installCommand,
                        _currentToken);
                    installedVms.Add(plugin);
                }

                // Packages are compared by Id only, so a server package whose Id is installed is
                // dropped whatever its version; for example, server A, B, C with B installed
                // leaves A and C.
                var packagesNotInstalled = packagesOnServer.Except(installed, new ComparePackagesById()).ToList();
                var notInstalledVms = new List<PluginViewModel>();
                foreach (var package in packagesNotInstalled)
                {
                    var installCommand = new RelayCommand(async () => await InstallPackage(package.Id), true);
                    // Rows that are not installed take the install command in the first command
                    // slot, get no second command, and use the server package version as their
                    // target.
                    PluginViewModel plugin = new PluginViewModel(
                        package,
                        new PackageStatus(false, false, package.Version.ToString()),
                        installCommand,
                        null,
                        _currentToken);
                    notInstalledVms.Add(plugin);
                }

                AddViewModelsToCollection(installedVms.Concat(notInstalledVms), dispatcher);
                // Registration comes after the rows are added, so status messages are only handled
                // once the list exists.
                MessengerInstance.Register<PluginStatusChangedMessage>(this, _notifyAllToken, PluginStatusChanged);

                // Empty-state text is set only when neither the collection nor the server list has
                // anything to show.
                if (Plugins.Count == 0
                    && packagesNotInstalled.Count == 0)
                {
                    NoPluginsTitle = Resources.NoAvailablePluginsTitle;
                    NoPluginsDescription = Resources.NoAvailablePluginsDescription;
                }
            }
            catch (HttpRequestException)
            {
                // A request failure shows the no-connection message; any other failure shows the
                // no-plugins message.
                NoPluginsTitle = Resources.NoInternetConnectionTitle;
                NoPluginsDescription = Resources.NoInternetConnectionDescription;
            }
            catch (Exception)
            {
                NoPluginsTitle = Resources.NoAvailablePluginsTitle;
                NoPluginsDescription = Resources.NoAvailablePluginsDescription;
            }
            finally
            {
                // Runs on both success and failure, so the setup command can become enabled and
                // the spinner is hidden.
                _isBusy = false;
                IsProgressVisible = System.Windows.Visibility.Hidden;
            }
        }

        private async Task InstallPackage(string id)
        {
            PluginViewModel plugin = Plugins.FirstOrDefault(p => p.Id == id);
            if (plugin == null)
            {
                return;
            }
            try
            {
                // The status is picked before the restore call: a plugin that is already installed
                // becomes Updated, otherwise Installed.
                PluginStatusChangedMessage notifyMessage = new PluginStatusChangedMessage(id, plugin.IsInstalled
                    ? PluginStatus.Updated : PluginStatus.Installed);
                plugin.IsBusy = true;
                var result = await _client.Restore(new string[] { id });
                if (result.IsSuccess)
                {
                    plugin.IsInstalled = true;
                    plugin.NeedUpdate = false;
                    // MaxVersion is empty for installed plugins without an update, and in that
                    // case the current version is kept.
                    if (!string.IsNullOrWhiteSpace(plugin.MaxVersion))
                    {
                        plugin.CurrentVersion = plugin.MaxVersion;
                    }
                    plugin.SetupCommand = new RelayCommand(async () => await RemoveSinglePlugin(id), true);
                    // The installed tab always gets the message; the update tab gets it only when
                    // this was an update.
                    MessengerInstance.Send(notifyMessage, _notifyInstalledToken);
                    if (notifyMessage.NewStatus == PluginStatus.Updated)
                    {
                        MessengerInstance.Send(notifyMessage, _notifyUpdateToken);
                    }
                }
                else if (result.FailedPackages.FirstOrDefault(p => p.Id == id) != null)
                {
                    plugin.IsInstalled = false;
                    plugin.Error = Resources.InstallPluginError;
                }
            }
            catch (Exception)
            {
                plugin.Error = Resources.InstallPluginError;
            }
            finally
            {
                // Cleared in every case, which also resets the busy flag that RestoreSelected sets
                // in advance.
                plugin.IsBusy = false;
            }
        }


        private async Task RemoveSinglePlugin(string id)
        {
            PluginViewModel plugin = Plugins.FirstOrDefault(p => p.Id == id);
            if (plugin == null)
            {
                return;
            }
            try
            {
                // If the uninstall throws, the row keeps its state and only the error text is set.
                await _client.UninstallPackage(id);
                plugin.IsInstalled = false;
                plugin.SetupCommand = new RelayCommand(async () => await InstallPackage(id), true);
                MessengerInstance.Send(new PluginStatusChangedMessage(id, PluginStatus.Deleted), _notifyInstalledToken);
                // The update tab is told only when the plugin was pending an update.
                if (plugin.NeedUpdate)
                {
                    MessengerInstance.Send(new PluginStatusChangedMessage(id, PluginStatus.Deleted), _notifyUpdateToken);
                }
            }
            catch(Exception)
            {
                plugin.Error = Resources.UninstallPluginError;
            }
        }

        private async Task RestoreSelected()
        {
            // All selected rows that are not installed are marked busy at once and then installed
            // one after another; each install clears its own busy flag when it ends.
            var toInstall = Plugins.Where(p => p.IsSelected && !p.IsInstalled).ToList();
            toInstall.ForEach(p => p.IsBusy = true);
            var ids = toInstall.Select(p => p.Id);
            foreach (var id in ids)
            {
                await InstallPackage(id);
            }
        }

        /// <summary>
        /// Handles messages sent to this tab by other tabs. An update sets the current version to
        /// MaxVersion. A deletion also marks the row uninstalled and gives it an install command.
        /// Every message sets the flag that PackageModule reads after the dialog closes.
        /// </summary>
        private void PluginStatusChanged(PluginStatusChangedMessage message)
        {
            PluginViewModel plugin = Plugins.FirstOrDefault(p => p.Id == message.Id);
            if (plugin == null)
            {
                return;
            }
            if (message.NewStatus == PluginStatus.Updated)
            {
                plugin.NeedUpdate = false;
                plugin.CurrentVersion = plugin.MaxVersion;
            }
            else if (message.NewStatus == PluginStatus.Deleted)
            {
                plugin.IsInstalled = false;
                plugin.NeedUpdate = false;
                plugin.SetupCommand = new RelayCommand(async () => await InstallPackage(message.Id), true);
                plugin.CurrentVersion = plugin.MaxVersion;
            }
            IsPluginsInstallationStatusChanged = true;
        }

        /// <summary>
        /// Equality and hash both use only Id, which keeps them consistent for Except.
        /// </summary>
        private class ComparePackagesById : IEqualityComparer<Package>
        {
            public bool Equals(Package x, Package y)
            {
                return x.Id == y.Id;
            }

            public int GetHashCode(Package obj)
            {
                return obj.Id.GetHashCode();
            }
        }
    }
}
