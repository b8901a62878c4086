/*
 * Shows the installed plugins, flags the ones with a newer version as needing update, and lets the
 * user remove or update one plugin or delete the selected ones. Loading runs off the constructing
 * thread and adds rows through the captured dispatcher. Local changes are made on Plugins first,
 * then sent through the messenger with the all and update tokens. Status messages sent with the
 * installed token reach PlaginStatusChanged, and a semaphore runs those one at a time. Messages
 * sent before Initialize registers the handler are not received.
 */
namespace PluginUpdaterUI.ViewModels
{
	using CommonServiceLocator;
	using ContentUpdater;
	using PluginUpdaterUI.Messages;
	using PluginUpdaterUI.Properties;
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using System.Net.Http;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Threading;
	using GalaSoft.MvvmLight.CommandWpf;

	public class InstalledPluginsListViewModel : PluginsListViewModel
	{
		/// <summary>
		/// Runs PlaginStatusChanged calls one at a time. Each call awaits InstalledPackages before
		/// its duplicate check and Add, so without this two overlapping Installed messages for one
		/// id could both find no row and add it twice.
		/// </summary>
		private readonly SemaphoreSlim _statusChangedSync = new SemaphoreSlim(1);

		/// <inheritdoc/>
		public InstalledPluginsListViewModel(string title, IContentClient client) : base(title, client, _notifyInstalledToken)
		{
			// Captured on the constructing thread so the background load can add rows back on that
			// thread.
			var uiDispatcher = Dispatcher.CurrentDispatcher;
			// The load runs on a pool thread and is not awaited, so the constructor returns at
			// once with the progress indicator still visible.
			Task.Factory.StartNew(() => this.Initialize(uiDispatcher));
		}

		/// <inheritdoc/>
		public override ICommand SetupCommand => new RelayCommand(
				execute: async () => await this.DeleteSelectedPlugins(),
				canExecute: () => (!this.AreAllSelected.HasValue || this.AreAllSelected.Value) && !_isBusy,
				keepTargetAlive: true);

		/// <inheritdoc/>
		public override string SetupCommandImageSource => "../Resources/Delete.png";

		/// <inheritdoc/>
		public override string SetupCommandTitle => Resources.DeleteSelectedButton;

		/// <inheritdoc/>
		public override string SetupCommandTooltip => Resources.DeleteSelectedButtonTooltip;

		private async Task Initialize(Dispatcher dispatcher)
		{
			try
			{
				var packages = await _client.InstalledPackages();
				// Stays empty if the update check throws HttpRequestException, so every installed
				// plugin is then shown as not needing update, with its own version as max.
				var updatable = new Dictionary<string, string>();

				try
				{
					// Get packages to update.
					updatable = await _client.IsUpdateRequiredToMaxValidVersion();
				}
				catch (HttpRequestException ex)
				{
					Debug.WriteLine($"{this} - {nameof(this.Initialize)}: {ex.Message}");
				}

				// Create view models from packages.
				var installedPlugins = packages.Select(p => this.CreateViewModel(p, this.SetStatus(p, updatable)));

				// The Select is lazy, so CreateViewModel and SetStatus run only when
				// AddViewModelsToCollection enumerates it inside the dispatcher call.
				this.AddViewModelsToCollection(installedPlugins, dispatcher);

				// Register message handlers to synchronize collection.
				MessengerInstance.Register<PluginStatusChangedMessage>(
					this, _notifyInstalledToken, async p => await this.PlaginStatusChanged(p), true);

				if (this.Plugins.Count == 0)
				{
					this.NoPluginsTitle = Resources.NoInstalledPluginsTitle;
					this.NoPluginsDescription = Resources.NoInstalledPluginsDescription;
				}
			}
			catch (Exception ex)
			{
				// Any other failure, such as InstalledPackages throwing, leaves the list empty and
				// shows the no-installed texts.
				Debug.WriteLine($"{this} - {nameof(this.Initialize)}: {ex.Message}");
				this.NoPluginsTitle = Resources.NoInstalledPluginsTitle;
				this.NoPluginsDescription = Resources.NoInstalledPluginsDescription;
			}
			finally
			{
				// Runs on both success and failure; the collection helper also hides the
				// indicator, but it is never reached if InstalledPackages throws first.
				this.IsProgressVisible = Visibility.Hidden;
			}
		}

		private async Task PlaginStatusChanged(PluginStatusChangedMessage status)
		{
			await _statusChangedSync.WaitAsync();

			try
			{
				// Deleted ids that are not in the list are ignored.
				if (status.NewStatus == PluginStatus.Deleted)
				{
					var plugin = this.Plugins.FirstOrDefault(p => p.Id == status.Id);
					if (plugin != null)
					{
						this.Plugins.Remove(plugin);
					}
				}
				else if (status.NewStatus == PluginStatus.Installed)
				{
					// If plugin was installed, check that plugin was installed really (status may be
					// sended several times because we use global MessengerInstance to receive
					// messages).
					var installedPlugin = (await _client.InstalledPackages()).FirstOrDefault(p => p.Id == status.Id);
					if (installedPlugin == null)
					{
						return;
					}

					// Skips ids already shown, so a repeated Installed message adds no second row.
					if (this.Plugins.Any(p => p.Id == status.Id))
					{
						return;
					}

					// A freshly installed plugin counts as current: its max version is set to its
					// own installed version.
					var model = this.CreateViewModel(
						installedPlugin,
						new PackageStatus(isInstalled: true, needUpdate: false, installedPlugin.Version.ToString()));
					this.Plugins.Add(model);
				}
				else if (status.NewStatus == PluginStatus.Updated)
				{
					// Check that plugin was updated really (status may be sended several times
					// because we use global MessengerInstance to receive messages).
					var installedPlugin = (await _client.InstalledPackages()).FirstOrDefault(p => p.Id == status.Id);
					if (installedPlugin == null)
					{
						return;
					}

					// Если даже плагин был обновлен, то может не мы вызвали - просто обновляем
					// отображаемую информацию.
					var model = this.Plugins.FirstOrDefault(p => p.Id == status.Id);
					if (model == null)
					{
						return;
					}

					// The existing row is changed in place rather than replaced.
					model.CurrentVersion = model.MaxVersion;
					model.NeedUpdate = false;
				}

				// Reached only when no branch returned early; statuses other than the three above
				// also set it.
				IsPluginsInstallationStatusChanged = true;
			}
			finally
			{
				_statusChangedSync.Release();
			}
		}

		/// <summary>
		/// Example: with updatable holding a mapped to 2.0, package a at 1.0 gets needUpdate true
		/// and max 2.0, while package b at 1.0 gets needUpdate false and max 1.0.
		/// </summary>
		private PackageStatus SetStatus(Package p, Dictionary<string, string> updatable)
		{
			var needUpdate = updatable.ContainsKey(p.Id);
			return new PackageStatus(
				isInstalled: true, needUpdate: needUpdate, maxVersion: needUpdate ? updatable[p.Id] : p.Version.ToString());
		}

		/// <summary>
		/// Both commands capture only the id and look the row up again when run, so a row that is
		/// already gone makes them do nothing.
		/// </summary>
		private PluginViewModel CreateViewModel(Package plugin, PackageStatus status) =>
			new PluginViewModel(
				plugin,
				status,
				new RelayCommand(async () => await this.RemoveSinglePlugin(plugin.Id), true),
				new RelayCommand(async () => await this.UpdateSinglePlugin(plugin.Id), true),
				_currentToken);

		private async Task DeleteSelectedPlugins()
		{
			// Copied with ToList because RemoveSinglePlugin removes from Plugins during the loop.
			var pluginsToDelete = this.Plugins.Where(p => p.IsSelected).ToList();
			foreach (var plugin in pluginsToDelete)
			{
				// Removals run one after another; a failure sets that row's Error and the loop
				// goes on.
				await this.RemoveSinglePlugin(plugin.Id);
			}
		}

		private async Task UpdateSinglePlugin(string id)
		{
			var plugin = this.Plugins.FirstOrDefault(p => p.Id == id);
			if (plugin == null)
			{
				return;
			}

			try
			{
				plugin.IsBusy = true;

				// Restore is called with this id alone; on success the row is kept and reset to
				// its max version.
				var update = await _client.Restore(new[] { plugin.Id });
				if (update.IsSuccess)
				{
					// Update info but do not recreate view model - it can be used inside list view.
					plugin.CurrentVersion = plugin.MaxVersion;
					plugin.NeedUpdate = false;

					// Update statuses.
					this.MessengerInstance.Send(new PluginStatusChangedMessage(id, PluginStatus.Updated), _notifyAllToken);
					this.MessengerInstance.Send(
						new PluginStatusChangedMessage(id, PluginStatus.Updated), _notifyUpdateToken);
				}
				else
				{
					// A failed result that does not list this id leaves the row without an error
					// and skips the recount; finally still clears IsBusy.
					if (update.FailedPackages.FirstOrDefault(p => p.Id == id) == null)
					{
						return;
					}

					plugin.Error = Resources.UpdatePluginError;
				}

				// Updated or selected plugins changed.
				this.PluginsNotifyCount = this.Plugins.Count(p => p.NeedUpdate);
			}
			catch (Exception ex)
			{
				Debug.WriteLine($"{this} - {nameof(this.UpdateSinglePlugin)}: {ex}");
				plugin.Error = Resources.UpdatePluginError;
			}
			finally
			{
				plugin.IsBusy = false;
			}
		}

		private async Task RemoveSinglePlugin(string id)
		{
			var plugin = this.Plugins.FirstOrDefault(p => p.Id == id);
			if (plugin == null)
			{
				return;
			}

			try
			{
				// The row is removed only after the uninstall completes; if it throws, the row
				// stays with an uninstall error. IsBusy is not set here.
				await _client.UninstallPackage(id);
				this.Plugins.Remove(plugin);

				this.MessengerInstance.Send(
					new PluginStatusChangedMessage(plugin.Id, PluginStatus.Deleted), _notifyAllToken);
				this.MessengerInstance.Send(
					new PluginStatusChangedMessage(plugin.Id, PluginStatus.Deleted), _notifyUpdateToken);
			}
			catch (Exception ex)
			{
				Debug.WriteLine($"{this} - {nameof(this.RemoveSinglePlugin)}: {ex}");
				plugin.Error = Resources.UninstallPluginError;
			}
		}
	}
}
