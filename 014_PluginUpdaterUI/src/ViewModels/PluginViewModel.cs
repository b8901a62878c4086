namespace PluginUpdaterUI.ViewModels
{
	using ContentUpdater;
	using GalaSoft.MvvmLight;
	using PluginUpdaterUI.Messages;
	using System.Windows.Input;

	/// <summary>
	/// One add-on row. SetupCommand installs or removes the add-on, UpdateCommand updates it
	/// (null where the row has nothing to update).
	/// </summary>
	public class PluginViewModel : ViewModelBase
	{
		/// <summary>
		/// Token of the tab that owns the row; selection changes are sent on it.
		/// </summary>
		private readonly object _notifyToken;

		private bool _isSelected;

		private bool _isInstalled;

		private bool _needUpdate;

		private bool _isBusy;

		private string _currentVersion;

		private string _error;

		private ICommand _setupCommand;

		internal PluginViewModel(Package package, PackageStatus status, ICommand setupCommand, ICommand updateCommand, object notifyToken)
		{
			this.Id = package.Id;
			this._currentVersion = package.Version.ToString();
			this._isInstalled = status.IsInstalled;
			this._needUpdate = status.NeedUpdate;
			this.MaxVersion = status.MaxVersion;
			this._setupCommand = setupCommand;
			this.UpdateCommand = updateCommand;
			this._notifyToken = notifyToken;
		}

		public string Id { get; }

		/// <summary>
		/// The version an install or update brings.
		/// </summary>
		public string MaxVersion { get; }

		public ICommand UpdateCommand { get; }

		public bool IsSelected
		{
			get => _isSelected;
			set
			{
				if (this.Set(ref _isSelected, value))
				{
					this.MessengerInstance.Send(new PluginSelectionChanged(), _notifyToken);
				}
			}
		}

		public bool IsInstalled
		{
			get => _isInstalled;
			set => this.Set(ref _isInstalled, value);
		}

		public bool NeedUpdate
		{
			get => _needUpdate;
			set => this.Set(ref _needUpdate, value);
		}

		public bool IsBusy
		{
			get => _isBusy;
			set => this.Set(ref _isBusy, value);
		}

		public string CurrentVersion
		{
			get => _currentVersion;
			set => this.Set(ref _currentVersion, value);
		}

		public string Error
		{
			get => _error;
			set => this.Set(ref _error, value);
		}

		public ICommand SetupCommand
		{
			get => _setupCommand;
			set => this.Set(ref _setupCommand, value);
		}
	}
}
