// Stand-in for the IDE SDK's maker of an input/output element's model and its node container.
using Owen.ExternalInterfaces;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IInOutModelFactory
    {
        INodeContainer CreateNodeContainer(IModelInfo model);

        IModelInfo CreateModel(IInputOutputDescription inOutDescription);
    }
}
