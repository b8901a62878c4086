// Stand-in for the IDE SDK's builder as a graphic visualization sees it: it links a variable into a container.
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IVisualizationBuilderFacade
    {
        void BuildLinkFromVariable(IVariableDescriptor variable, string container, int index);
    }
}
