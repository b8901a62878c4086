/*
 * Keeps a table of variable rows in step with an RS-485 device model and tracks rows whose
 * addresses conflict. The constructor subscribes to the device model's add and remove events,
 * which add or remove rows and mark the model modified, and to the settings presenter's address
 * change, which recomputes the conflict list. Selecting a row passes it to the settings presenter,
 * so edits made there are mirrored back into that row. Conflict checks go through the device
 * presenter, which returns the rows in error; IsError combines that list with the selected
 * variable's own validation error. Dispose detaches the two device model handlers.
 */
using ElreVio.InterfaceRs485.Models;
using MVP;
using Nevron.UI.WinForm.Controls;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.InterfaceRs485.Views;
using System.Windows.Forms;

namespace ElreVio.InterfaceRs485.Presenters
{
  public sealed class Rs485VariablesPresenter : BaseViewModel,
    IDisposable
  {
    private readonly Rs485DevicePresenter _devicePresenter;
    private readonly Rs485VariablePresenter _variableSettingsPresenter;
    /// <summary>
    /// May stay null until the first conflict check; the property getter hides this from callers.
    /// </summary>
    private List<VariableViewModelOfTable> _intersectedVariables;

    public SourceList<VariableViewModelOfTable> VariableViewModels { get; }

    public NCommand RemoveVariableCommand { get; set; }

    /// <summary>
    /// Compared by reference against the shared Empty instance, so the command is enabled only
    /// while a real row is selected.
    /// </summary>
    public bool RemoveVariableCommandEnabled => this.SelectedVariableOfTable != VariableViewModelOfTable.Empty;

    public List<VariableViewModelOfTable> IntersectedVariables
    {
      // When nothing has been computed yet, a new empty list is returned on each call; adding to
      // it does not change the stored value.
      get => this._intersectedVariables ?? new List<VariableViewModelOfTable>();
      set
      {
        this._intersectedVariables = value;
        this.OnPropertyChanged(nameof (IntersectedVariables), null);
      }
    }

    public VariableViewModelOfTable SelectedVariableOfTable
    {
      get => this._selectedVariableOfTable;
      set
      {
        // A null selection is turned into Empty, so neither this presenter nor the settings
        // presenter ever holds null.
        VariableViewModelOfTable viewModelOfTable = value ?? VariableViewModelOfTable.Empty;
        this._selectedVariableOfTable = viewModelOfTable;
        // The settings presenter writes name, register, type and comment edits back into this row
        // object.
        this._variableSettingsPresenter.ViewModelOfTable = viewModelOfTable;
        this.OnPropertyChanged(nameof (SelectedVariableOfTable), null);
      }
    }

    public VariableViewModel SelectedVariableViewModel
    {
      // Falls back to Empty, so callers can compare by reference instead of checking for null.
      get => this._variableSettingsPresenter.ViewModel ?? VariableViewModel.Empty;
      set
      {
        this._variableSettingsPresenter.ViewModel = value;
        this.OnPropertyChanged(nameof (SelectedVariableViewModel), null);
      }
    }

    private VariableViewModelOfTable _selectedVariableOfTable = VariableViewModelOfTable.Empty;

    public Rs485VariablesPresenter(
      Rs485DevicePresenter devicePresenter,
      Rs485VariablePresenter variableSettingsPresenter)
    {
      this._devicePresenter = devicePresenter;
      this._variableSettingsPresenter = variableSettingsPresenter;
      this.VariableViewModels = new SourceList<VariableViewModelOfTable>();
      // Any address-related edit in the settings panel recomputes the conflict list.
      variableSettingsPresenter.AddressChanged += new EventHandler<EventArgs>(this.OnVariableAddressChanged);
      // The cast throws InvalidCastException if the device presenter's model is not a
      // BaseRs485DeviceModel.
      BaseRs485DeviceModel model = (BaseRs485DeviceModel) this._devicePresenter.Model;
      model.VariableAdded += new EventHandler<Owen.General.ActionEventArgs<IRs485VariableInfo>>(this.OnDeviceModelVariableAdded);
      model.VariableRemoved += new EventHandler<Owen.General.ActionEventArgs<IRs485VariableInfo>>(this.OnDeviceModelVariableRemoved);
    }

    internal void ReplicateVariable(IWin32Window owner)
    {
      VariableViewModel selectedVariableViewModel = this.SelectedVariableViewModel;
      // Nothing is replicated when no variable is selected.
      if (selectedVariableViewModel == VariableViewModel.Empty)
        return;
      this._devicePresenter.ReplicateVariable(selectedVariableViewModel.Model, owner);
    }

    internal void RefreshIntersectedVariables()
    {
      // Re-raises the change notification without recomputing, so bound views reread the current
      // list.
      this.OnPropertyChanged(nameof (IntersectedVariables), null);
    }

    private void OnDeviceModelVariableRemoved(object sender, Owen.General.ActionEventArgs<IRs485VariableInfo> e)
    {
      // Removes the row that is currently selected, then flags the device model as having unsaved
      // changes.
      this.VariableViewModels.Remove(this.SelectedVariableOfTable);
      this._devicePresenter.Model.IsModified = true;
    }

    private void OnDeviceModelVariableAdded(object sender, Owen.General.ActionEventArgs<IRs485VariableInfo> e)
    {
      // Builds a table row from the new variable's values; From throws if the event carries a null
      // variable.
      VariableViewModelOfTable viewModelOfTable = VariableViewModelOfTable.From(e.Value);
      this.VariableViewModels.Add(viewModelOfTable);
      this._devicePresenter.Model.IsModified = true;
    }

    private void OnVariableAddressChanged(object sender, EventArgs eventArgs)
    {
      this.CheckVariablesAddress();
    }

    internal void InitializeItemCollection()
    {
      // Adds one row per variable the model reports, without clearing rows that are already in the
      // list.
      foreach (IRs485VariableInfo deviceVariable in ((BaseRs485DeviceModel) this._devicePresenter.Model).GetDeviceVariables())
        this.VariableViewModels.Add(VariableViewModelOfTable.From(deviceVariable));
    }

    internal VariableViewModel CreateVariableViewModel(VariableViewModelOfTable viewModelOfTable)
    {
      IRs485VariableInfo variableModel = viewModelOfTable.VariableModel;
      // The 'as' cast yields null for any other variable type, and the VariableViewModel
      // constructor then throws ArgumentNullException; a row with no model yields Empty.
      return variableModel != null ? new VariableViewModel(variableModel as Rs485VariableModel, this._devicePresenter) : VariableViewModel.Empty;
    }

    internal void AddNewVariable()
    {
      this._devicePresenter.AddVariable();
    }

    internal void RemoveSelectedVariables()
    {
      // Conflicts are recomputed after removal, so a row that clashed only with the removed
      // variable is no longer reported.
      this._devicePresenter.RemoveVariable(this.SelectedVariableOfTable.VariableModel);
      this.CheckVariablesAddress();
    }

    private void CheckVariablesAddress()
    {
      // Replaces the whole list through the property setter, which raises the change notification.
      this.IntersectedVariables = this._devicePresenter.GetViewModelsWithError(this.VariableViewModels).ToList<VariableViewModelOfTable>();
    }

    internal bool IsError()
    {
      // Recomputes first, so the answer reflects the current rows rather than the last stored
      // result.
      this.CheckVariablesAddress();
      // An error exists when any row conflicts, or when the selected variable reports a non-empty
      // error string.
      return this.IntersectedVariables.Any<VariableViewModelOfTable>() || !string.IsNullOrEmpty(this.SelectedVariableViewModel.Error);
    }

    public void Dispose()
    {
      BaseRs485DeviceModel model = (BaseRs485DeviceModel) this._devicePresenter.Model;
      model.VariableAdded -= new EventHandler<Owen.General.ActionEventArgs<IRs485VariableInfo>>(this.OnDeviceModelVariableAdded);
      model.VariableRemoved -= new EventHandler<Owen.General.ActionEventArgs<IRs485VariableInfo>>(this.OnDeviceModelVariableRemoved);
    }
  }
}
