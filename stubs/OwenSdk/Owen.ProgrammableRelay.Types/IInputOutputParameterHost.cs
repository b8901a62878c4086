// Stand-in for the IDE's host interface that gives the parameter descriptions of a container-described input or output.
using System.Collections.Generic;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

namespace Owen.ProgrammableRelay.Types
{
    public interface IInputOutputParameterHost
    {
        IEnumerable<IContainerInputOutputParameterDescription> GetInOutContainerParameterDescriptions(InputOutputDescription description);
    }
}
