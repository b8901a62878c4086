// Stand-in for the IDE SDK's mark of a discrete input element's properties.
namespace Owen.ExternalInterfaces.Descriptions.DynamicElements
{
    public interface IDiscreteInputProperties
    {
    }
}
