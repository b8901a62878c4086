/*
 * Backs the settings panel for the selected RS-485 variable. Its setters pass edits to the wrapped
 * VariableViewModel, copy the values the model accepted into the current table row, record
 * validation errors under the panel's property names, and raise AddressChanged or TypeChanged. The
 * lists of read and write functions come from the host's variable function manager for the current
 * type. They are rebuilt when the view model or the type changes. When one function is set to
 * NoFunction while the other is already NoFunction, the other is reset to a real function. The
 * host's variable picker sets the status and start-variable descriptors.
 */
using ElreVio.InterfaceRs485.Models;
using MVP;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Owen.ExternalInterfaces.Properties;

namespace ElreVio.InterfaceRs485.Presenters
{
  public sealed class Rs485VariablePresenter : BaseViewModelWithValidation,
    IServiceProvider
  {
    /// <summary>
    /// Starts as VariableViewModel.Empty, so getters that read through it never see null.
    /// </summary>
    private VariableViewModel _viewModel;
    private readonly IModuleInterfaceHost _moduleInterfaceHost;
    /// <summary>
    /// The key order of this dictionary defines the index order used by TypeVariableSelectedIndex.
    /// </summary>
    private readonly Dictionary<VariableType, string> _typeVariableValues;
    private List<Rs485ReadFunction> _readFunctions;
    private List<Rs485WriteFunction> _writeFunctions;

    public event EventHandler<EventArgs> AddressChanged;

    public event EventHandler TypeChanged;

    /// <summary>
    /// Writing on change can only be offered when a write function is set.
    /// </summary>
    public bool WritedVariableToChangedEnabled => this._viewModel.Model.WriteFunction != Rs485WriteFunction.NoFunction;

    /// <summary>
    /// Points to the same row object as the table presenter's selection, so edits made here appear
    /// in the table.
    /// </summary>
    internal VariableViewModelOfTable ViewModelOfTable { get; set; } = VariableViewModelOfTable.Empty;

    public bool WritedVariableToChanged
    {
      get => this._viewModel.Model.WritedVariableToChanged;
      set => this._viewModel.Model.WritedVariableToChanged = value;
    }

    /// <summary>
    /// Created on first access so bindings always get a list, even if it is empty.
    /// </summary>
    public List<Rs485WriteFunction> WriteFunctions => this._writeFunctions ?? (this._writeFunctions = new List<Rs485WriteFunction>());

    public List<Rs485ReadFunction> ReadFunctions => this._readFunctions ?? (this._readFunctions = new List<Rs485ReadFunction>());

    public string RwStatusVariableDescriptor
    {
      get
      {
        IVariableDescriptor statusVariableDescriptor = this._viewModel.Model.RwStatusVariableDescriptor;
        // When no descriptor is set, the panel shows the EmptyVariable resource text instead.
        return statusVariableDescriptor == null ? Resources.EmptyVariable : statusVariableDescriptor.ToString();
      }
    }

    public string StartWritingVariableDescriptor
    {
      get
      {
        IVariableDescriptor writingVariableDescriptor = this._viewModel.Model.StartWritingVariableDescriptor;
        return writingVariableDescriptor == null ? Resources.EmptyVariable : writingVariableDescriptor.ToString();
      }
    }

    public string StartReadingVariableDescriptor
    {
      get
      {
        IVariableDescriptor readingVariableDescriptor = this._viewModel.Model.StartReadingVariableDescriptor;
        return readingVariableDescriptor == null ? Resources.EmptyVariable : readingVariableDescriptor.ToString();
      }
    }

    /// <summary>
    /// The register-count choice applies only to TYPE_DI32 variables.
    /// </summary>
    public bool IsRegisterCountVisibled => this._viewModel.Model.Type == VariableType.TYPE_DI32;

    public int RegisterCountSelectedIndex
    {
      get
      {
        int count = this._viewModel.Model.GetRegisterCount();
        // Maps the model's register count to a position in {1, 2}; for example, a count of 2 gives
        // index 1, and any other count gives -1.
        return this.GetRegisterCountValues().ToList<int>().FindIndex(item => item == count);
      }
      set
      {
        // An index other than 0 or 1 throws ArgumentOutOfRangeException before the model changes.
        this._viewModel.Model.SetRegisterCount(this.GetRegisterCountValues().ToList<int>()[value]);
        this.FireAddressChanged();
      }
    }

    public string Comment
    {
      get => this._viewModel.Model.Comment;
      set
      {
        // Edits are never written into the shared Empty sentinel; the notification still fires so
        // the view rereads the value.
        if (this._viewModel != VariableViewModel.Empty)
        {
          this._viewModel.Model.Comment = value;
          // The row copies the model's value, not the input, so it shows what the model stored.
          this.ViewModelOfTable.Comment = this._viewModel.Model.Comment;
        }
        this.OnPropertyChanged(nameof (Comment), null);
      }
    }

    public bool IsBitVisibled => this._viewModel.Model.Type == VariableType.TYPE_BOOL;

    internal VariableViewModel ViewModel
    {
      get => this._viewModel;
      set
      {
        // Setting the same instance again is ignored; a new instance rebuilds both function lists
        // for its type.
        if (this._viewModel == value)
          return;
        this._viewModel = value;
        this._readFunctions = this.GetReadFunctions().ToList<Rs485ReadFunction>();
        this._writeFunctions = this.GetWriteFunctions().ToList<Rs485WriteFunction>();
        this.OnPropertyChanged(() => this.ReadFunctions);
        this.OnPropertyChanged(() => this.WriteFunctions);
      }
    }

    public uint Bit
    {
      get => this._viewModel.Bit;
      set
      {
        string propertyName = nameof (Bit);
        if (this._viewModel != VariableViewModel.Empty)
        {
          this._viewModel.Bit = value;
          // The error is read from the view model after assignment; a null error clears any
          // earlier one for Bit.
          this.SetPropertyError(propertyName, this._viewModel[propertyName]);
          this.FireAddressChanged();
        }
        this.OnPropertyChanged(propertyName);
      }
    }

    public uint Register
    {
      get => this._viewModel.Register;
      set
      {
        string propertyName = nameof (Register);
        if (this._viewModel != VariableViewModel.Empty)
        {
          this._viewModel.Register = value;
          // The model's Register changes only when validation passes, so an invalid entry leaves
          // the table showing the last valid register.
          this.ViewModelOfTable.Register = this._viewModel.Model.Register;
          this.SetPropertyError(propertyName, this._viewModel[propertyName]);
          this.FireAddressChanged();
        }
        this.OnPropertyChanged(propertyName);
      }
    }

    public string NameVariable
    {
      get => this._viewModel.Name;
      set
      {
        string propertyName = nameof (NameVariable);
        if (this._viewModel != VariableViewModel.Empty)
        {
          this._viewModel.Name = value;
          this.ViewModelOfTable.Name = this._viewModel.Model.Name;
          // The view model reports the error under "Name", but it is stored here under
          // "NameVariable" so it matches the bound property.
          this.SetPropertyError(propertyName, this._viewModel["Name"]);
        }
        this.OnPropertyChanged(propertyName);
      }
    }

    public int WriteFunctionsSelectedIndex
    {
      // Returns -1 when the model's write function is not in the current list.
      get => this.WriteFunctions.FindIndex(item => item == this._viewModel.Model.WriteFunction);
      set
      {
        Rs485WriteFunction writeFunctionFromIndex = this.GetWriteFunctionFromIndex(value);
        this._viewModel.Model.WriteFunction = writeFunctionFromIndex;
        // Stops both functions from being NoFunction by switching the read function to the entry
        // at index 1, clamped to the list's bounds.
        if (writeFunctionFromIndex == Rs485WriteFunction.NoFunction && this._viewModel.Model.ReadFunction == Rs485ReadFunction.NoFunction)
        {
          this._viewModel.Model.ReadFunction = this.GetReadFunctionFromIndex(1);
          this.OnPropertyChanged(() => this.ReadFunctionsSelectedIndex);
        }
        // Runs the same check against a fresh list, then raises AddressChanged.
        this.OnWriteFunctionChanged();
        this.OnPropertyChanged(() => this.WriteFunctionsSelectedIndex);
      }
    }

    public int ReadFunctionsSelectedIndex
    {
      get => this.ReadFunctions.FindIndex(item => this._viewModel.Model.ReadFunction == item);
      set
      {
        Rs485ReadFunction readFunctionFromIndex = this.GetReadFunctionFromIndex(value);
        this._viewModel.Model.ReadFunction = readFunctionFromIndex;
        if (readFunctionFromIndex == Rs485ReadFunction.NoFunction && this._viewModel.Model.WriteFunction == Rs485WriteFunction.NoFunction)
        {
          this._viewModel.Model.WriteFunction = this.GetWriteFunctionFromIndex(1);
          this.OnPropertyChanged(() => this.WriteFunctionsSelectedIndex);
        }
        this.OnReadFunctionChanged();
        this.OnPropertyChanged(() => this.ReadFunctionsSelectedIndex);
      }
    }

    public int TypeVariableSelectedIndex
    {
      get => this._typeVariableValues.Keys.ToList<VariableType>().FindIndex(item => item == this._viewModel.DataType);
      set
      {
        if (this._viewModel == VariableViewModel.Empty)
          return;
        Rs485VariableModel model = this._viewModel.Model;
        // An out-of-range index writes type -1 straight into the model, bypassing the view model,
        // the row and all events.
        if (value < 0 || value >= this._typeVariableValues.Count)
        {
          model.Type = (VariableType) (-1);
        }
        else
        {
          // Keys are listed in dictionary order, the same order the getter searches, so an index
          // sets and reads back the same type.
          VariableType index = this._typeVariableValues.Keys.ToList<VariableType>()[value];
          this._viewModel.DataType = index;
          this.ViewModelOfTable.TypeVariable = index;
          this.SetPropertyError("TypeVariableSelectedIndex", this._viewModel["DataType"]);
          // The lists are rebuilt before the index-1 choices below, so the default functions come
          // from the new type's lists.
          this._readFunctions = this.GetReadFunctions().ToList<Rs485ReadFunction>();
          this._writeFunctions = this.GetWriteFunctions().ToList<Rs485WriteFunction>();
          // If Bit holds an error and the new type is not boolean, the last valid bit from the
          // model is restored and the error is cleared, since Bit no longer applies.
          if (this[nameof (Bit)] != null && index != VariableType.TYPE_BOOL)
          {
            this._viewModel.Bit = model.Bit;
            this.SetPropertyError(nameof (Bit), null);
          }
          // Changing the type always resets both read and write functions to the entry at index 1
          // of the new lists.
          model.ReadFunction = this.GetReadFunctionFromIndex(1);
          model.WriteFunction = this.GetWriteFunctionFromIndex(1);
          // TypeChanged fires before AddressChanged, so type listeners update before the conflict
          // check runs.
          this.FireTypeChanged();
          this.FireAddressChanged();
          this.OnPropertyChanged("TypeVariableSelectedIndex", null);
        }
      }
    }

    internal VariableType VariableType => this._viewModel.Model.Type;

    internal Rs485VariablePresenter(
      Dictionary<VariableType, string> variableTypes,
      IModuleInterfaceHost moduleInterfaceHost)
    {
      this._viewModel = VariableViewModel.Empty;
      this._readFunctions = new List<Rs485ReadFunction>();
      this._writeFunctions = new List<Rs485WriteFunction>();
      this._moduleInterfaceHost = moduleInterfaceHost;
      this._typeVariableValues = variableTypes;
    }

    private void SetPropertyError(string propertyName, string error)
    {
      // A null error clears the property's error entry; any other value, including an empty
      // string, is stored as an error.
      if (error == null)
      {
        this.RemoveError(propertyName);
      }
      else
      {
        this.SetError(propertyName, error);
      }
    }

    private Rs485ReadFunction GetReadFunctionFromIndex(int index)
    {
      // The index is clamped into range: with 3 entries, index 5 gives element 2; with 1 entry,
      // index 1 gives element 0; an empty list gives NoFunction.
      return this._readFunctions.Count == 0
        ? Rs485ReadFunction.NoFunction
        : this._readFunctions[Math.Max(Math.Min(index, this._readFunctions.Count - 1), 0)];
    }

    private Rs485WriteFunction GetWriteFunctionFromIndex(int index)
    {
      return this._writeFunctions.Count == 0
        ? Rs485WriteFunction.NoFunction
        : this._writeFunctions[Math.Max(Math.Min(index, this._writeFunctions.Count - 1), 0)];
    }

    internal Dictionary<VariableType, string> GetTypeVariableValues()
    {
      return this._typeVariableValues;
    }

    internal IEnumerable<Rs485ReadFunction> GetReadFunctions()
    {
      // Both function queries use the model's current type, so the lists change whenever the type
      // changes.
      return this._moduleInterfaceHost.GetVariableFunctionManager().GetReadFunctions(this._viewModel.Model.Type);
    }

    internal IEnumerable<Rs485WriteFunction> GetWriteFunctions()
    {
      return this._moduleInterfaceHost.GetVariableFunctionManager().GetWriteFunctions(this._viewModel.Model.Type);
    }

    internal IEnumerable<int> GetRegisterCountValues()
    {
      // A variable can span one or two registers.
      return new int[2]{ 1, 2 };
    }

    private void OnWriteFunctionChanged()
    {
      if (this._viewModel.Model.WriteFunction == Rs485WriteFunction.NoFunction && this._viewModel.Model.ReadFunction == Rs485ReadFunction.NoFunction)
      {
        // Queries the manager again instead of using the cached list, and changes the read
        // function only when the list has at least two entries.
        List<Rs485ReadFunction> list = new List<Rs485ReadFunction>(this._moduleInterfaceHost.GetVariableFunctionManager().GetReadFunctions(this._viewModel.Model.Type)).ToList<Rs485ReadFunction>();
        if (list.Count > 1)
        {
          this._viewModel.Model.ReadFunction = list[1];
          this.OnPropertyChanged(() => this.ReadFunctionsSelectedIndex);
        }
      }
      this.FireAddressChanged();
    }

    private void OnReadFunctionChanged()
    {
      if (this._viewModel.Model.ReadFunction == Rs485ReadFunction.NoFunction && this._viewModel.Model.WriteFunction == Rs485WriteFunction.NoFunction)
      {
        List<Rs485WriteFunction> list = new List<Rs485WriteFunction>(this._moduleInterfaceHost.GetVariableFunctionManager().GetWriteFunctions(this._viewModel.Model.Type)).ToList<Rs485WriteFunction>();
        if (list.Count > 1)
        {
          this._viewModel.Model.WriteFunction = list[1];
          this.OnPropertyChanged(() => this.WriteFunctionsSelectedIndex);
        }
      }
      this.FireAddressChanged();
    }

    internal void SelectRwStatusVariable()
    {
      if (this._viewModel == VariableViewModel.Empty)
        return;
      // The host must implement ISelectVariableDescriptor, or the cast throws; only TYPE_DI32
      // variables can be chosen, and a null result leaves the current descriptor unchanged.
      IVariableDescriptor variableDescriptor = ((ISelectVariableDescriptor) this._moduleInterfaceHost).SelectVariableDescriptor(Enumerable.Repeat<VariableType>(VariableType.TYPE_DI32, 1), (IVariableDescriptor) null);
      if (variableDescriptor == null)
        return;
      this._viewModel.Model.RwStatusVariableDescriptor = variableDescriptor;
      this.OnPropertyChanged(() => this.RwStatusVariableDescriptor);
    }

    internal void SelectStartWritingVariable()
    {
      if (this._viewModel == VariableViewModel.Empty)
        return;
      // Start-writing and start-reading triggers use the same picker, limited to TYPE_BOOL
      // variables.
      IVariableDescriptor variableDescriptor = ((ISelectVariableDescriptor) this._moduleInterfaceHost).SelectVariableDescriptor(Enumerable.Repeat<VariableType>(VariableType.TYPE_BOOL, 1), (IVariableDescriptor) null);
      if (variableDescriptor == null)
        return;
      this._viewModel.Model.StartWritingVariableDescriptor = variableDescriptor;
      this.OnPropertyChanged(() => this.StartWritingVariableDescriptor);
    }

    internal void SelectStartReadingVariable()
    {
      if (this._viewModel == VariableViewModel.Empty)
        return;
      IVariableDescriptor variableDescriptor = ((ISelectVariableDescriptor) this._moduleInterfaceHost).SelectVariableDescriptor(Enumerable.Repeat<VariableType>(VariableType.TYPE_BOOL, 1), (IVariableDescriptor) null);
      if (variableDescriptor == null)
        return;
      this._viewModel.Model.StartReadingVariableDescriptor = variableDescriptor;
      this.OnPropertyChanged(() => this.StartReadingVariableDescriptor);
    }

    private void FireAddressChanged()
    {
      // The handler is copied to a local first, so a subscriber leaving between the check and the
      // call cannot cause a null call.
      EventHandler<EventArgs> addressChanged = this.AddressChanged;
      if (addressChanged == null)
        return;
      addressChanged(this, EventArgs.Empty);
    }

    private void FireTypeChanged()
    {
      EventHandler typeChanged = this.TypeChanged;
      if (typeChanged == null)
        return;
      typeChanged(this, EventArgs.Empty);
    }

    public object GetService(Type serviceType)
    {
      // Always returns null, whatever type is requested.
      return null;
    }
  }
}
