/*
 * Holds the parameter list of one input/output module and turns it into device parameters. It is
 * built either from descriptions, parsing each default text with the converter for its type name,
 * or from a snapshot; CreateSnapshot produces the reverse. Parameter models are shared with the
 * device parameters created in GetParameters, whose change handlers write converted values back
 * into them. Device-facing lists leave out virtual parameters, and GetDeviceParameters also drops
 * those rejected by ParameterUsageFiltration.
 */
namespace UniversalInputOutputModule.Models;

using System;
using System.Collections.Generic;
using System.Linq;

using Helper;

using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

[Serializable]
internal sealed class InputOutputModel : IModelInfo
{
    /// <summary>
    /// Not serialized, so a deserialized model starts as unmodified.
    /// </summary>
    [NonSerialized]
    private bool _isModified;

    private readonly List<ParameterModel> _parameterModels;
    /// <summary>
    /// Fallback device index for parameters whose own Index is negative.
    /// </summary>
    private readonly int _parameterIndex;
    private readonly ParameterTypeProxy _parameterTypeProxy;

    internal InputOutputModel(
        IEnumerable<ParameterDescription> parameterDescriptors,
        IEnumerable<ParameterTypeDescription> typeDescriptors, int parameterIndex)
    {
        _parameterIndex = parameterIndex;
        _parameterTypeProxy = new ParameterTypeProxy(typeDescriptors);
        _parameterModels = parameterDescriptors.Select(item =>
                                                       {
                                                           // The converter parses the description's default
                                                           // text, and the same object becomes both the default
                                                           // and the starting value; if the converter yields an
                                                           // int for "5", both hold 5.
                                                           object value = _parameterTypeProxy
                                                                          .GetTypeConverter(item.TypeName).ConvertFrom(item.DefaultValue);
                                                           ParameterModel model = new (item)
                                                                                  {
                                                                                      DefaultValue = value,
                                                                                      ParameterValue = value
                                                                                  };
                                                           return model;
                                                       })
                                               .ToList();
    }

    internal InputOutputModel(InputOutputModelSnapshot snapshot)
    {
        _parameterIndex = snapshot.ParameterIndex;
        _parameterModels = snapshot.Parameters.Select(item => new ParameterModel(item)).ToList();
        _parameterTypeProxy = new ParameterTypeProxy(snapshot.ParameterTypeProxySnapshot);
    }

    internal InputOutputModelSnapshot CreateSnapshot()
    {
        return new InputOutputModelSnapshot(
            _parameterModels.Select(item => item.CreateSnapshot()),
            _parameterTypeProxy.CreateSnapshot(),
            _parameterIndex);
    }

    /// <inheritdoc />
    public INodeContainer CreateNodeContainer(IModuleHost host)
    {
        return null;
    }

    /// <inheritdoc />
    public System.Collections.Generic.IList<IModelInfo> GetModelChildren()
    {
        throw new System.NotImplementedException();
    }

    /// <inheritdoc />
    public bool IsModified
    {
        get => _isModified;
        set => _isModified = value;
    }

    /// <inheritdoc />
    public IModelInfo ParentModelInfo => null;

    /// <inheritdoc />
    public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
    {
        // Virtual parameters are removed before filtering, but the filter is given the full list,
        // virtual ones included, together with GetTypeConverter for its lookups.
        return GetParameters(_parameterModels.Where(model => !model.ParameterDescriptor.IsVirtual)
                                             .Where(model => ParameterUsageFiltration.ShouldParameterBeUsed(model, _parameterModels, GetTypeConverter)),
                             parameterFactory);
    }

    internal IEnumerable<ParameterModel> GetParameterModels()
    {
        return _parameterModels;
    }

    internal System.ComponentModel.TypeConverter GetTypeConverter(string typeName)
    {
        return _parameterTypeProxy.GetTypeConverter(typeName);
    }

    internal string GetTypeDisplayName(string typeName)
    {
        return _parameterTypeProxy.GetTypeDisplayName(typeName);
    }

    internal IEnumerable<IParameter> GetDeviceStructureParameters(IDeviceParameterFactory parameterFactory)
    {
        // Unlike GetDeviceParameters, no usage filtering is applied, so every non-virtual
        // parameter is returned.
        return GetParameters(_parameterModels.Where(model => !model.ParameterDescriptor.IsVirtual), parameterFactory);
    }

    private IEnumerable<IParameter> GetParameters(IEnumerable<ParameterModel> parameterModels, IDeviceParameterFactory parameterFactory)
    {
        // Select is lazy: each enumeration of the result creates new IParameter objects with new
        // change handlers bound to the same models.
        return parameterModels.Select(model =>
                                      {
                                          object value = model.ParameterValue;
                                          ParameterDescription parameterDescriptor = model.ParameterDescriptor;

                                          System.ComponentModel.TypeConverter converter =
                                              _parameterTypeProxy.GetTypeConverter(parameterDescriptor.TypeName);
                                          // Types with standard values are sent as byte; otherwise
                                          // the runtime type of the current value is used. The
                                          // value must not be null, because GetType and ToString
                                          // are both called on it.
                                          var type = converter.GetStandardValuesSupported() ? typeof(byte) : value.GetType();
                                          var index = parameterDescriptor.Index;
                                          // A negative descriptor Index means the module-level
                                          // index is used; for example, Index -1 with
                                          // _parameterIndex 4 gives 4.
                                          IParameter parameter = parameterFactory.Create(
                                              parameterDescriptor.Name, type,
                                              index < 0 ? _parameterIndex : index, model.ParameterDescriptor.Description,
                                              parameterDescriptor.IsReadOnly);
                                          parameter.WriteOnly = parameterDescriptor.IsWriteOnly;
                                          // The value travels as text, and the converter turns it
                                          // back when the device side changes it.
                                          parameter.Value = value.ToString();

                                          parameter.ValueChanged += (_, _) =>
                                                                    {
                                                                        // Values that the device parameter flags with an
                                                                        // error are not written back, so the model keeps its
                                                                        // last accepted value.
                                                                        if (string.IsNullOrEmpty(parameter.Error))
                                                                        {
                                                                            model.ParameterValue = converter.ConvertFrom(parameter.Value);
                                                                        }
                                                                    };

                                          return parameter;
                                      });
    }
}
