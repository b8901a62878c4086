// Stand-in for the IDE SDK's handler of the links in a host message.
namespace Owen.ExternalInterfaces
{
    public interface IHyperLinkProcessor
    {
    }
}
