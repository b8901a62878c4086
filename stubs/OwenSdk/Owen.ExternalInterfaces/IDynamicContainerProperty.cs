// Stand-in for the IDE SDK's properties of an element described by a device container (its mode parameter sets the port type).
using Owen.ProgrammableRelay;
using Owen.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

namespace Owen.ExternalInterfaces
{
    public interface IDynamicContainerProperty
    {
        bool ContainsParameter(int id);

        ValidationResult SetModeParameterValue(int id, object value, DeviceDescription deviceDescription);

        void UpdateModeParameterByPinType(IUpdateStoreModelService updater, DeviceDescription deviceDescription);

        InputOutputIdentificator GetInputOutputIdentificator();
    }
}
