// Stand-in for the IDE SDK's factory of a model's node container.
using Owen.ExternalInterfaces.Interfaces;

namespace Owen.ExternalInterfaces
{
    public interface INodeContainerFactory
    {
        INodeContainer CreateNodeContainer(IModelInfo model, IModuleHost host);
    }
}
