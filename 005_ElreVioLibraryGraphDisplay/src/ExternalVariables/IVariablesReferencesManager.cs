using System;
using System.Collections.Generic;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.ExternalVariables
{
    /// <summary>
    /// The variables the visualization's properties are bound to.
    /// </summary>
    public interface IVariablesReferencesManager
    {
        IEnumerable<IVariable> Variables { get; }

        void ChangeVariableName(Guid variable, string name);
    }
}
