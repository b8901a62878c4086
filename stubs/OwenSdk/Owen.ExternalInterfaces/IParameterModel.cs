// Stand-in for the IDE SDK's model of one parameter of an element.
using System;

namespace Owen.ExternalInterfaces
{
    public interface IParameterModel
    {
        string Name { get; }

        object ParameterValue { get; set; }

        int ParameterId { get; }

        event EventHandler<ValueChangedEventArgs> ValueChanged;
    }
}
