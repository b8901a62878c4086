/*
 * Holds the tabs of plugin list view models and the selected tab, which starts on the first tab.
 */
namespace PluginUpdaterUI.ViewModels
{
	using ContentUpdater;
	using GalaSoft.MvvmLight;
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;

	public class PluginUpdaterViewModel : ViewModelBase
	{
		private readonly IContentClient _client;

		public ObservableCollection<PluginsListViewModel> Tabs { get; }

		public PluginsListViewModel SelectedTab { get; set; }

		public PluginUpdaterViewModel(IContentClient client, IEnumerable<PluginsListViewModel> tabs)
		{
			_client = client ?? throw new ArgumentNullException(nameof(client));
			Tabs = new ObservableCollection<PluginsListViewModel>(tabs);
			// Throws InvalidOperationException when tabs is empty.
			SelectedTab = Tabs.First();
		}

		public PluginUpdaterViewModel()
		{
			// Only the designer can use this constructor; at run time it throws.
			if (!IsInDesignMode)
			{
				throw new NotSupportedException();
			}
		}
	}
}
