/*
 * Lists only the installed plugins for which the update check returned a target version. The user
 * can update or remove them one at a time or update all selected plugins in one batch. A row
 * leaves the list when it is updated or removed, either here or in another list that sends
 * messages with the update token, and PluginsNotifyCount is kept equal to the row count. If the
 * update check throws HttpRequestException, the list stays empty and shows the no-connection
 * texts.
 */
namespace PluginUpdaterUI.ViewModels
{
	using ContentUpdater;
	using PluginUpdaterUI.Messages;
	using PluginUpdaterUI.Properties;
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using System.Net.Http;
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Input;
	using System.Windows.Threading;
	using GalaSoft.MvvmLight.CommandWpf;

	public class NeedUpdatePluginsListViewModel : PluginsListViewModel
	{
		/// <inheritdoc/>
		public NeedUpdatePluginsListViewModel(string title, IContentClient client) : base(title, client, _notifyUpdateToken)
		{
			// Captured on the constructing thread so rows and the count can be set back on that
			// thread.
			var uiDispatcher = Dispatcher.CurrentDispatcher;
			// The load is not awaited; the progress indicator stays visible until Initialize's
			// finally block.
			Task.Factory.StartNew(() => this.Initialize(uiDispatcher));
		}

		private async Task Initialize(Dispatcher dispatcher)
		{
			try
			{
				// Получаем список всех плагинов.
				var packages = await _client.InstalledPackages();

				// Null until the check succeeds; the early return on HttpRequestException keeps it
				// from being read.
				Dictionary<string, string> idToUpdate = null;
				try
				{
					// Получаем словарь - плагин - версия для обновления. Выбираем из всех ранее
					// полученых плагинов только те, для которых были получены данные в словаре для
					// обновления -> создаем view models для них.
					idToUpdate = await _client.IsUpdateRequiredToMaxValidVersion();
				}
				catch (HttpRequestException ex)
				{
					Debug.WriteLine($"{this} - {nameof(this.Initialize)}: {ex}");
					this.NoPluginsTitle = Resources.NoInternetConnectionTitle;
					this.NoPluginsDescription = Resources.NoInternetConnectionDescription;
					// Skips adding rows and registering the handler; finally still hides the
					// progress indicator.
					return;
				}

				// Example: installed a, b and c with idToUpdate mapping a to 2.0 and c to 3.1 give
				// rows a and c, each marked as needing update with that target version.
				var pluginsToUpdate = packages
					.Where(p => idToUpdate.ContainsKey(p.Id))
					.Select(p => this.CreateViewModel(p, idToUpdate[p.Id]));

				this.AddViewModelsToCollection(pluginsToUpdate, dispatcher);

				dispatcher.Invoke(() =>
				{
					// Обновляем информацию о количестве плагинов которые необходимо обновить -
					// вызываем из UI потока - т.к. свойство привязано к UI компоненту. В остальное иногда
					// выбрасывалось исключение об отсутствии у UI компонента данного объекта.
					this.PluginsNotifyCount = this.Plugins.Count();
				});

				// Подписываемся на изменение плагинов - что бы синхронизировать список плагинов и
				// счетчик плагинов.
				this.MessengerInstance.Register<PluginStatusChangedMessage>(
					this, _notifyUpdateToken, this.PlaginStatusChanged, false);

				// No outer catch here, so exceptions other than HttpRequestException escape
				// Initialize with only the progress indicator hidden.
				if (this.Plugins.Count == 0)
				{
					this.NoPluginsTitle = Resources.NoUpdatePluginsTitle;
					this.NoPluginsDescription = Resources.NoUpdatePluginsDescription;
				}
			}
			finally
			{
				this.IsProgressVisible = Visibility.Hidden;
			}
		}

		private void PlaginStatusChanged(PluginStatusChangedMessage obj)
		{
			// Installed messages change nothing in this list.
			if (obj.NewStatus == PluginStatus.Updated || obj.NewStatus == PluginStatus.Deleted)
			{
				var pluginToRemove = this.Plugins.FirstOrDefault(p => p.Id == obj.Id);
				if (pluginToRemove == null)
				{
					// Событие может приходить как от самой модели, так и извне - нас не должны волновать
					// плагины не из нашего списка.
					return;
				}

				this.Plugins.Remove(pluginToRemove);
				// Keeps the count equal to the rows after each removal.
				this.PluginsNotifyCount = this.Plugins.Count();
			}
		}

		/// <summary>
		/// Every row here starts as needing update, with newVersion as its max version.
		/// </summary>
		private PluginViewModel CreateViewModel(Package plugin, string newVersion) => new PluginViewModel(
				plugin,
				new PackageStatus(isInstalled: true, needUpdate: true, newVersion),
				new RelayCommand(async () => await this.RemoveSinglePlugin(plugin.Id), true),
				new RelayCommand(async () => await this.UpdateSinglePlugin(plugin.Id), true),
				_currentToken);

		private async Task RemoveSinglePlugin(string id)
		{
			var plugin = this.Plugins.FirstOrDefault(p => p.Id == id);
			if (plugin == null)
			{
				return;
			}

			try
			{
				// The row is removed only after the uninstall succeeds; otherwise it stays with an
				// uninstall error.
				await _client.UninstallPackage(id);
				this.Plugins.Remove(plugin);
				this.PluginsNotifyCount = this.Plugins.Count();

				// Sent with the installed and all tokens; this list listens on the update token,
				// so it does not receive its own message.
				this.MessengerInstance.Send(
					new PluginStatusChangedMessage(id, PluginStatus.Deleted), _notifyInstalledToken);
				this.MessengerInstance.Send(
					new PluginStatusChangedMessage(id, PluginStatus.Deleted), _notifyAllToken);
			}
			catch (Exception ex)
			{
				Debug.WriteLine($"{this} - {nameof(this.RemoveSinglePlugin)}: {ex}");
				plugin.Error = Resources.UninstallPluginError;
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

				var update = await _client.Restore(new[] { plugin.Id });
				if (update.IsSuccess)
				{
					// Unlike the installed list, an updated row is removed here instead of being
					// refreshed.
					this.Plugins.Remove(plugin);
					this.MessengerInstance.Send(
						new PluginStatusChangedMessage(id, PluginStatus.Updated), _notifyInstalledToken);
					this.MessengerInstance.Send(
						new PluginStatusChangedMessage(id, PluginStatus.Updated), _notifyAllToken);
				}
				else
				{
					// If the failed list lacks this id, the method returns with no error and no
					// recount; finally still clears IsBusy.
					if (update.FailedPackages.FirstOrDefault(p => p.Id == id) == null)
					{
						return;
					}

					plugin.Error = Resources.UpdatePluginError;
				}

				// Updated or selected plugins changed.
				this.PluginsNotifyCount = this.Plugins.Count();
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

		private async Task UpdatePlugins()
		{
			// Captured once so finally clears IsBusy on the same rows, including the ones removed
			// below.
			var pluginsToUpdate = this.Plugins.Where(p => p.IsSelected).ToList();
			try
			{
				// Отображаем индикаторы что бы пользователь не закрыл окно (принудительно) когда
				// плагин обновляется.
				pluginsToUpdate.ForEach(p => p.IsBusy = true);

				// One Restore call for all selected ids; with nothing selected AreAllSelected is
				// false, so SetupCommand cannot run.
				var result = await _client.Restore(pluginsToUpdate.Select(p => p.Id));

				// Lazy, so FailedPackages is enumerated again for each Contains check below.
				var failedPluginsIds = result.FailedPackages.Select(r => r.Id);

				// Плагины для которых была выбросина ошибка - помечаем их.
				pluginsToUpdate
					.Where(p => failedPluginsIds.Contains(p.Id))
					.ToList()
					.ForEach(f => f.Error = Resources.UpdatePluginError);

				// Обновленные плагины удаляем из списка.
				pluginsToUpdate
					.Where(p => !failedPluginsIds.Contains(p.Id))
					.ToList()
					.ForEach(p =>
					{
						// Example: if a, b and c are selected and b fails, b gets the error, while
						// a and c are removed and each sends two Updated messages.
						this.Plugins.Remove(p);
						this.MessengerInstance.Send(
							new PluginStatusChangedMessage(p.Id, PluginStatus.Updated), _notifyAllToken);
						this.MessengerInstance.Send(
							new PluginStatusChangedMessage(p.Id, PluginStatus.Updated), _notifyInstalledToken);
					});

				// Set after the split even when every selected plugin failed.
				this.IsPluginsInstallationStatusChanged = true;
				this.PluginsNotifyCount = this.Plugins.Count();
			}
			catch (Exception ex)
			{
				Debug.WriteLine($"{this} - {nameof(this.UpdatePlugins)}: {ex}");
				// Rethrown after logging, so the error reaches the command's async lambda.
				throw;
			}
			finally
			{
				pluginsToUpdate.ForEach(p => p.IsBusy = false);
			}
		}

		/// <inheritdoc/>
		public override ICommand SetupCommand => new RelayCommand(
			execute: async () => await this.UpdatePlugins(),
			canExecute: () => (!this.AreAllSelected.HasValue || this.AreAllSelected.Value) && !_isBusy,
			keepTargetAlive: true);

		/// <inheritdoc/>
		public override string SetupCommandImageSource => "../Resources/Reload.png";

		/// <inheritdoc/>
		public override string SetupCommandTitle => Resources.UpdateSelectedButton;

		/// <inheritdoc/>
		public override string SetupCommandTooltip => Resources.UpdateSelectedButtonTooltip;
	}
}
