using System;
using System.Collections.Generic;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.ExternalVariables
{
    /// <summary>
    /// The host's variables: looked up, picked by the user, and the bindings of properties to them.
    /// </summary>
    public interface IHostVariableManager
    {
        IVariable GetVariable(Guid id);

        IVariable SelectVariable(IEnumerable<VariableType> variableTypes, IVariable current);

        void VariableReferenceAddedToProperty(Guid variable, Guid property, string pathToProperty, bool isReadOnly);

        void VariableReferenceChangedBindingType(Guid variable, Guid property, bool isReadOnly);

        void VariableReferenceRemovedFromProperty(Guid variable, Guid property);
    }
}
