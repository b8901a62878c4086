// Stand-in for the IDE SDK's properties of a diagram element, made by its module and shown in the property grid.
using System.Collections.Generic;

namespace Owen.ExternalInterfaces
{
    public interface IDynamicElementProperties
    {
        string Comment { get; set; }

        IModelInfo Model { get; }

        IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory);

        IEnumerable<IParameterModel> GetParameterModels();

        void OnDeserialized(IDynamicElement parentElement);
    }
}
