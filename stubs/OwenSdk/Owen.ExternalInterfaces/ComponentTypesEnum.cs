// Stand-in for the IDE SDK's kinds of library component.
namespace Owen.ExternalInterfaces
{
    public enum ComponentTypesEnum
    {
        Rs485Device
    }
}
