// Stand-in for the IDE SDK's device parameter, made by the host through IDeviceParameterFactory.
using System;

namespace Owen.ExternalInterfaces
{
    public interface IParameter
    {
        string Value { get; set; }

        string Name { get; }

        bool WriteOnly { set; }

        /// <summary>The host's check of the value, empty when it fits the parameter's type.</summary>
        string Error { get; }

        /// <summary>Raised when the host sets the value (a read from the device).</summary>
        event EventHandler ValueChanged;

        int Index { get; }
    }
}
