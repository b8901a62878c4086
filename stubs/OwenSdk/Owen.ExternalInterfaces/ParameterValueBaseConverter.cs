// Stand-in for the IDE SDK's base of the converters between a model property and a device parameter.
using System;

namespace Owen.ExternalInterfaces
{
    [Serializable]
    public abstract class ParameterValueBaseConverter
    {
        protected readonly IParameter _parameter;
        protected readonly object _model;
        protected readonly string _propertyName;

        protected ParameterValueBaseConverter(IParameter parameter, object model, string propertyName)
        {
            _parameter = parameter;
            _model = model;
            _propertyName = propertyName;
        }

        public abstract bool UpdateModel(out string error);

        public abstract bool UpdateParameter(out string error);
    }
}
