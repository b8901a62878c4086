namespace PluginUpdaterUI.ViewModels
{
	using ContentUpdater;
	using GalaSoft.MvvmLight;
	using GalaSoft.MvvmLight.CommandWpf;
	using PluginUpdaterUI.Messages;
	using System;
	using System.Collections.ObjectModel;
	using System.Diagnostics;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Threading;

	/// <summary>
	/// Provides children view model for each plugin status (installed or needs update).
	/// </summary>
	public abstract class PluginsListViewModel : ViewModelBase
	{
		/// <summary>
		/// Provides token for MessengerInstance. Notify all list view models about plugin status changed.
		/// </summary>
		protected const string _notifyAllToken = "ToAll";

		/// <summary>
		/// Provides token for MessengerInstance. Notify only installed list view model.
		/// </summary>
		protected const string _notifyInstalledToken = "ToInstalled";

		/// <summary>
		/// Provides token for MessengerInstance. Notify only update list view model.
		/// </summary>
		protected const string _notifyUpdateToken = "ToUpdate";

		/// <summary>
		/// Provides main class for manipulating plugins.
		/// </summary>
		protected readonly IContentClient _client;

		/// <summary>
		/// Indicates is progress need to be displayed.
		/// </summary>
		private Visibility _isProgressVisible = Visibility.Visible;

		/// <summary>
		/// Indicates is installation/removal/update of plugins from this tab is in progress.
		/// </summary>
		protected bool _isBusy = false;

		/// <summary>
		/// Provides information about number of plugins that will be affected in jump operation.
		/// </summary>
		private int _pluginsNotifyCount;

		/// <summary>
		/// Backing value of <see cref="NoPluginsTitle"/>.
		/// </summary>
		private string _noPluginsTitle;

		/// <summary>
		/// Backing value of <see cref="NoPluginsDescription"/>.
		/// </summary>
		private string _noPluginsDescription;

		/// <summary>
		/// Provides token for message sending for this list view model.
		/// </summary>
		protected readonly object _currentToken;

		/// <summary>
		/// Tab header text, fixed at construction.
		/// </summary>
		public string Title { get; }

		/// <summary>
		/// A collection of view models designed for plugins list.
		/// </summary>
		public ObservableCollection<PluginViewModel> Plugins { get; }

		/// <summary>
		/// Provides information about status of <see cref="ListViewItem.IsSelected"/> property for
		/// <see cref="Plugins"/> items.
		/// </summary>
		public bool? AreAllSelected
		{
			// Three-state header checkbox. false when none are selected, true when all are, null
			// when mixed. An empty list gives false, since all == 0 is tested first.
			get
			{
				var all = this.Plugins.Where(p => p.IsSelected).Count();
				if (all == 0)
				{
					return false;
				}
				else if (all == this.Plugins.Count)
				{
					return true;
				}

				return null;
			}

			set
			{
				// A null from the checkbox cycle is ignored, so clicking the mixed state never
				// changes item selection.
				if (!value.HasValue)
				{
					return;
				}

				foreach (var item in this.Plugins)
				{
					item.IsSelected = value.Value;
				}

				// Raised by hand, because per-item IsSelected changes do not notify this property.
				this.RaisePropertyChanged(nameof(this.AreAllSelected));
			}
		}

		/// <summary>
		/// Indicates wheter or not loading progress indicator need to be displayed.
		/// </summary>
		public Visibility IsProgressVisible
		{
			get => _isProgressVisible;

			protected set
			{
				if (value == _isProgressVisible)
				{
					return;
				}

				_isProgressVisible = value;
				RaisePropertyChanged(nameof(this.IsProgressVisible));
			}
		}

		/// <summary>
		/// Triggered when <see cref="ListViewItem.IsSelected"/> property changed for each
		/// <see cref="Plugins"/> items.
		/// </summary>
		public ICommand SelectionChangedCommand { get; }

		/// <summary>
		/// Gets command of plugin operation performer. It should turn plugins on list view into
		/// selected to operate with them.
		/// </summary>
		public abstract ICommand SetupCommand { get; }

		/// <summary>
		/// Gets image source of <see cref="SetupCommand"/>.
		/// </summary>
		public abstract string SetupCommandImageSource { get; }

		/// <summary>
		/// Gets title of <see cref="SetupCommand"/>.
		/// </summary>
		public abstract string SetupCommandTitle { get; }

		/// <summary>
		/// Gets tooltip of <see cref="SetupCommand"/>.
		/// </summary>
		public abstract string SetupCommandTooltip { get; }

		/// <summary>
		/// Provides count of plugins from <see cref="Plugins"/> when it associated with main
		/// commands <see cref="SetupCommand"/>.
		/// </summary>
		public virtual int PluginsNotifyCount
		{
			get => _pluginsNotifyCount;
			set
			{
				if (_pluginsNotifyCount == value)
				{
					return;
				}

				_pluginsNotifyCount = value;
				RaisePropertyChanged(nameof(this.PluginsNotifyCount));
			}
		}

		/// <summary>
		/// Gets or sets title of custom view that appears if there are no plugins associated with
		/// <see cref="Plugins"/>.
		/// </summary>
		public string NoPluginsTitle
		{
			get => _noPluginsTitle;
			set
			{
				if (value == _noPluginsTitle)
				{
					return;
				}

				_noPluginsTitle = value;
				RaisePropertyChanged(nameof(this.NoPluginsTitle));
			}
		}

		/// <summary>
		/// Gets or sets description of custom view that appears if there are no plugins associated
		/// with <see cref="Plugins"/>.
		/// </summary>
		public string NoPluginsDescription
		{
			get => _noPluginsDescription;
			set
			{
				if (value == _noPluginsDescription)
				{
					return;
				}

				_noPluginsDescription = value;
				RaisePropertyChanged(nameof(this.NoPluginsDescription));
			}
		}

		/// <summary>
		/// Indicates if any plugin was changed by operation done by user.
		/// </summary>
		public bool IsPluginsInstallationStatusChanged { get; protected set; } = false;

		/// <summary>
		/// notifyToken both filters messenger messages for this tab and is handed to each plugin
		/// view model as its send token.
		/// </summary>
		public PluginsListViewModel(string title, IContentClient client, object notifyToken)
		{
			this.Title = title;

			this._client = client;
			this._currentToken = notifyToken;

			Plugins = new ObservableCollection<PluginViewModel>();
			// Only the transition to empty is reported, so the header checkbox drops to false
			// after the last item is removed.
			Plugins.CollectionChanged += (s, e) =>
			{
				if (Plugins.Count == 0)
				{
					RaisePropertyChanged(nameof(this.AreAllSelected));
				}
			};

			SelectionChangedCommand = new RelayCommand<SelectionChangedEventArgs>(
				args => this.ListViewSelectionChanged(args), true);

			// Register on message for synchronizing controls.
			MessengerInstance.Register<PluginSelectionChanged>(
				this, notifyToken, s => RaisePropertyChanged(nameof(this.AreAllSelected)), true);
		}

		/// <param name="eventArgs">Not null.</param>
		private void ListViewSelectionChanged(SelectionChangedEventArgs eventArgs)
		{
			// Линейщина - для ускорения нам нужно было убрать все индивидуальные бинды, однако
			// отобразить то, что элемент выделен, нужно. Для этого используется данный костыль.
			eventArgs.AddedItems.OfType<PluginViewModel>().ToList().ForEach(p => p.IsSelected = true);
			// Keeps the view model flags in step with ListView selection, since items have no
			// individual IsSelected bindings.
			eventArgs.RemovedItems.OfType<PluginViewModel>().ToList().ForEach(p => p.IsSelected = false);
		}

		protected void AddViewModelsToCollection(
			System.Collections.Generic.IEnumerable<PluginViewModel> plugins, Dispatcher uiDispatcher)
		{
			// Invoke blocks the pool thread until the UI thread has added everything. The rethrow
			// passes failures back to the caller's catch.
			uiDispatcher.Invoke(() =>
			{
				try
				{
					// Вид привязан к этой коллекции - обеспечиваем наполнение коллекции в вызывающем
					// потоке что бы избежать исключений.
					foreach (var item in plugins)
					{
						this.Plugins.Add(item);
					}

					IsProgressVisible = Visibility.Hidden;
				}
				catch (Exception ex)
				{
					Debug.WriteLine($"{nameof(PluginsListViewModel)}.{nameof(this.AddViewModelsToCollection)}: {ex}");
					throw;
				}
			});
		}
	}
}
