using System;
using System.Collections.Generic;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.ExternalVariables
{
    /// <summary>
    /// Picks and looks up variables through the host.
    /// </summary>
    internal sealed class VariableSelector : IVariableSelector
    {
        private readonly IHostVariableManager _host;

        /// <summary>
        /// A null host is refused here rather than on the first lookup.
        /// </summary>
        public VariableSelector(IHostVariableManager host) => _host = host ?? throw new ArgumentNullException(nameof(host));

        /// <summary>
        /// current may be left null; both arguments go to the host unchanged.
        /// </summary>
        public IVariable SelectVariable(IEnumerable<VariableType> allowedTypes, IVariable current = null) => _host.SelectVariable(allowedTypes, current);

        public IVariable GetVariableById(Guid variableId) => _host.GetVariable(variableId);
    }
}
