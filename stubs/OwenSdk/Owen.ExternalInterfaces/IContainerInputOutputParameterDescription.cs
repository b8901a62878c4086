// Stand-in for the IDE SDK's description of one parameter of a container-described input or output; the host gives them.
namespace Owen.ExternalInterfaces
{
    public interface IContainerInputOutputParameterDescription
    {
        string Name { get; }

        int UniqueId { get; }

        object DefaultValue { get; }

        string PropertyName { get; }
    }
}
