// Stand-in for the IDE SDK's device parameter, made by the host through IDeviceParameterFactory.
namespace Owen.ExternalInterfaces
{
    public interface IParameter
    {
        string Value { get; set; }

        string Name { get; }

        int Index { get; }
    }
}
