// Stand-in for the IDE SDK's code generator as a module model sees it; stubs/Host implements it.
using System;
using Owen.General.Interfaces;

namespace Owen.ProgrammableRelay.Interfaces
{
    public interface ISeries200BuilderFacade
    {
        IRealVariable GetVariable(Guid variableUniqueId);
    }
}
