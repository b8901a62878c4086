/*
 * Wraps one Rs485VariableModel for editing and validates each value through data-annotation
 * attributes. Each setter always stores the entered value in its own field but writes it to the
 * model only when Validate passes. As a result the view model may hold invalid input that the
 * indexer reports as an error, while the model keeps the last valid value. IsValidated checks the
 * indexer results, and Empty is a shared sentinel that other code compares against by reference.
 */
using ElreVio.InterfaceRs485.Models;
using ElreVio.InterfaceRs485.Properties;
using ElreVio.InterfaceRs485.Validators;
using MVP;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay;
using System;
using System.ComponentModel.DataAnnotations;

namespace ElreVio.InterfaceRs485.Presenters
{
  public sealed class VariableViewModel : BaseViewModelWithDataAnnotation,
    IServiceProvider
  {
    private readonly Rs485VariableModel _variableModel;
    private readonly IServiceProvider _serviceProvider;
    private uint _register;
    private uint _bit;
    private string _name;
    private VariableType _dataType;

    internal Rs485VariableModel Model => this._variableModel;

    [VariableTypeValidation]
    public VariableType DataType
    {
      get => this._dataType;
      set
      {
        // The model receives only a value that passes validation; the field below always takes the
        // value, so the view shows what was entered.
        if (this.Validate(value, nameof (DataType)))
          this._variableModel.Type = value;
        this._dataType = value;
      }
    }

    [Required(AllowEmptyStrings = false, ErrorMessageResourceType = typeof (Resources), ErrorMessageResourceName = "NameVariableIsEmpty")]
    public string Name
    {
      get => this._name;
      set
      {
        if (this.Validate(value, nameof (Name)))
          this._variableModel.Name = value;
        this._name = value;
      }
    }

    [RegisterValidation]
    public uint Register
    {
      get => this._register;
      set
      {
        if (this.Validate(value, nameof (Register)))
          this._variableModel.Register = value;
        this._register = value;
        // Register is the only property here that raises a change notification from its own
        // setter.
        this.OnPropertyChanged(nameof (Register), null);
      }
    }

    [BitValidation]
    public uint Bit
    {
      get => this._bit;
      set
      {
        if (this.Validate(value, nameof (Bit)))
          this._variableModel.Bit = value;
        this._bit = value;
      }
    }

    public VariableViewModel(
      Rs485VariableModel variableModel,
      IServiceProvider serviceProvider)
      : base(serviceProvider)
    {
      // A null model is rejected before any field is read.
      this._variableModel = variableModel ?? throw new ArgumentNullException(nameof (variableModel));
      this._serviceProvider = serviceProvider;
      // Fields are copied from the model without running validation, so an invalid stored value is
      // not flagged until it is set again.
      this._register = variableModel.Register;
      this._name = variableModel.Name;
      this._bit = variableModel.Bit;
      this._dataType = variableModel.Type;
    }

    public object GetService(Type serviceType)
    {
      // With no provider, as in Empty, every service request returns null.
      return this._serviceProvider?.GetService(serviceType);
    }

    internal bool IsValidated()
    {
      // The indexer returns an error message or null. A Bit error counts only for TYPE_BOOL: for
      // example, a TYPE_DI32 variable with a Bit error but valid register, name and type still
      // passes.
      return (this._dataType != VariableType.TYPE_BOOL || this[nameof (Bit)] == null) && this["Register"] == null && this[nameof (Name)] == null && this["DataType"] == null;
    }

    /// <summary>
    /// Built with type cast from -1 and a null service provider; callers test for it by reference,
    /// not by value.
    /// </summary>
    internal static VariableViewModel Empty { get; } = new VariableViewModel(new Rs485VariableModel((VariableType) (-1), null)
    {
      Name = string.Empty,
      Comment = string.Empty,
      ReadFunction = Rs485ReadFunction.NoFunction,
      WriteFunction = Rs485WriteFunction.NoFunction
    }, null);
  }
}
