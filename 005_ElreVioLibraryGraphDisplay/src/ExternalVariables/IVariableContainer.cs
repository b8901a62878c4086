using System;
using System.Collections.Generic;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.ExternalVariables
{
    /// <summary>
    /// A value that holds several variables, some of which can be taken out.
    /// </summary>
    public interface IVariableContainer
    {
        IEnumerable<IVariable> Variables { get; }

        void RemoveVariables(IEnumerable<Guid> variablesToRemove);
    }
}
