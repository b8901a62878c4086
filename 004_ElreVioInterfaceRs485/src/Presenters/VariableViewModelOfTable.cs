/*
 * Represents one variable as a table row that stores copies of the name, type, register and
 * comment of an IRs485VariableInfo. Its setters are internal, so only presenters in this assembly
 * change it, and each setter raises a change notification. From fills the fields directly, so
 * creating a row raises no notifications. Empty is a shared row with no underlying variable.
 */
using MVP;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;
using System;
using System.ComponentModel;

namespace ElreVio.InterfaceRs485.Presenters
{
  public sealed class VariableViewModelOfTable : BaseViewModel
  {
    private string _name;
    private VariableType _variableType;
    private uint _register;
    private string _comment;

    /// <summary>
    /// Set only when the row is built; Empty leaves it null.
    /// </summary>
    public IRs485VariableInfo VariableModel { get; private init; }

    [Browsable(false)]
    public Guid VariableUId => this.VariableModel?.VariableId ?? Guid.Empty;

    public string Name
    {
      // A null name is shown as an empty string.
      get => this._name ?? string.Empty;
      internal set
      {
        this._name = value;
        this.OnPropertyChanged(nameof (Name), null);
      }
    }

    [TypeConverter(typeof (EnumTypeConverter))]
    public VariableType TypeVariable
    {
      get => this._variableType;
      internal set
      {
        // Type and Register skip the notification when the value does not change, but Name and
        // Comment always notify.
        if (this._variableType == value)
          return;
        this._variableType = value;
        this.OnPropertyChanged(nameof (TypeVariable), null);
      }
    }

    public uint Register
    {
      get => this._register;
      internal set
      {
        if (this._register == value)
          return;
        this._register = value;
        this.OnPropertyChanged(nameof (Register), null);
      }
    }

    public string Comment
    {
      get => this._comment;
      internal set
      {
        this._comment = value;
        this.OnPropertyChanged(nameof (Comment), null);
      }
    }

    internal static VariableViewModelOfTable From(IRs485VariableInfo variableInfo)
    {
      return new VariableViewModelOfTable()
      {
        VariableModel = variableInfo ?? throw new ArgumentNullException(nameof (variableInfo)),
        _name = variableInfo.Name,
        _variableType = variableInfo.Type,
        _register = variableInfo.Register,
        _comment = variableInfo.Comment
      };
    }

    public VariableViewModelOfTable()
    {
    }

    /// <summary>
    /// Shared by reference as the "no selection" value in both presenters.
    /// </summary>
    public static VariableViewModelOfTable Empty { get; } = new VariableViewModelOfTable();
  }
}
