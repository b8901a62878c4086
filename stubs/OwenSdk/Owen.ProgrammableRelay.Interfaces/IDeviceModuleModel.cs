// Stand-in for the IDE SDK's extension module model as the code generator asks it.
using Owen.General.Interfaces;

namespace Owen.ProgrammableRelay.Interfaces
{
    public interface IDeviceModuleModel
    {
        /// <summary>The variable that gets the module's state, or null when none is linked.</summary>
        IRealVariable GetStatusRealVariable(ISeries200BuilderFacade builderFacade);
    }
}
