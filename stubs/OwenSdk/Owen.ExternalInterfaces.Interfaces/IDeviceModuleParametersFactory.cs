// Stand-in for the IDE SDK's maker of an extension module's configuration block from its parameters.
using System.Collections.Generic;
using Owen.ProgrammableRelay.Helper;
using Owen.ProgrammableRelay.LowLevelStructures;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IDeviceModuleParametersFactory
    {
        BaseModuleParameters CreateModuleParameters(IEnumerable<IParameter> inputParameters, IEnumerable<IParameter> outputParameters, IGeneratorFacade generatorFacade);
    }
}
