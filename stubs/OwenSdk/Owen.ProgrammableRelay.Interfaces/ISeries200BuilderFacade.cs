// Stand-in for the IDE SDK's program builder as a module sees it: the built variable of a descriptor.
using System;
using Owen.General.Interfaces;

namespace Owen.ProgrammableRelay.Interfaces
{
    public interface ISeries200BuilderFacade
    {
        IRealVariable GetVariable(Guid variableUId);
    }
}
