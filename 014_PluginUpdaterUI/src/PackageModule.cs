/*
 * Sets up the plugin updater dialog. The constructor puts the content client into the default
 * SimpleIoc container, builds three tab view models that share it (all, installed, needing
 * update), and registers a factory for the main updater view model over those tabs. ShowDialog is
 * meant to be called after construction: it shows the window modally, reports whether any tab saw
 * an install status change, and then removes the messenger registrations and container entries so
 * the module can be built again.
 */
using CommonServiceLocator;
using ContentUpdater;
using GalaSoft.MvvmLight.Ioc;
using PluginUpdaterUI.Properties;
using PluginUpdaterUI.ViewModels;
using PluginUpdaterUI.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PluginUpdaterUI
{
    public class PackageModule
    {
        private readonly IContentClient _client;
        private List<PluginsListViewModel> _tabs;

        public PackageModule(IContentClient client)
        {
            _client = client ?? throw new ArgumentNullException(nameof(client));

            // The service locator has to point at SimpleIoc before the window opens, because
            // ViewModelLocator.Main resolves the main view model through it.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            SimpleIoc.Default.Register(() => client);
            var allPluginsTab = new AllPluginsListViewModel(Resources.AllPluginsTab, SimpleIoc.Default.GetInstance<IContentClient>());
            var installedPluginsTab = new InstalledPluginsListViewModel(Resources.InstalledPluginsTab, SimpleIoc.Default.GetInstance<IContentClient>());
            var needUpdatePluginsTab = new NeedUpdatePluginsListViewModel(Resources.UpdatesPluginsTab, SimpleIoc.Default.GetInstance<IContentClient>());
            _tabs = new List<PluginsListViewModel>
            {
                allPluginsTab,
                installedPluginsTab,
                needUpdatePluginsTab,
            };
            SimpleIoc.Default.Register(() => new PluginUpdaterViewModel(SimpleIoc.Default.GetInstance<IContentClient>(), _tabs));
        }

        public bool ShowDialog()
        {
            var moduleWindow = new ModuleWindow();
            moduleWindow.ShowDialog();
            // True when at least one tab recorded a status change during the dialog; it is read
            // before CleanUp empties the list.
            var noNeedRestart = _tabs.Any(t => t.IsPluginsInstallationStatusChanged);
            CleanUp();
            return noNeedRestart;
        }

        private void CleanUp()
        {
            foreach (var vm in _tabs)
            {
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Unregister(vm);
            }

            _tabs.Clear();
            SimpleIoc.Default.Unregister<IContentClient>();
            SimpleIoc.Default.Unregister<PluginUpdaterViewModel>();

        }
    }
}
