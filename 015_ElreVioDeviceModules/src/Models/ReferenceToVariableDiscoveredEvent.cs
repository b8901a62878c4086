using System;
using System.Runtime.CompilerServices;
using Owen.ProgrammableRelay;

namespace ElreVio.DeviceModules.Models
{
    /// <summary>
    /// A necessary bookmark for the cell. This class decouple of recovery signal from a serialized element like the cell.
    /// </summary>
    public sealed class ReferenceToVariableDiscoveredEvent : Owen.General.DomainEvent
    {
        /// <summary>
        /// Gets the source object uid of the signal.
        /// </summary>
        public Guid VariableUId { get; private set; }

        /// <summary>
        /// Gets the target object of the variable.
        /// </summary>
        public object Target { get; private set; }

        /// <summary>
        /// Gets the field where the signal was found.
        /// </summary>
        public RuntimeFieldHandle FieldHandle { get; private set; }

        /// <summary>
        /// Gets the reference for signal.
        /// </summary>
        public BaseReferenceToVariableDescriptor ReferenceToVariable { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReferenceToVariableDiscoveredEvent" /> class.
        /// </summary>
        /// <param name="variableUId">The variable UID.</param>
        /// <param name="target">The target.</param>
        /// <param name="fieldHandle">Variable field handle.</param>
        /// <param name="referenceToVariable">The reference to variable.</param>
        /// <exception cref="System.ArgumentNullException">variableUId or fieldHandle or target or referenceToVariable</exception>
        public ReferenceToVariableDiscoveredEvent(Guid variableUId, object target, RuntimeFieldHandle fieldHandle, BaseReferenceToVariableDescriptor referenceToVariable)
        {
            // An empty Guid means no variable was recorded, so it is rejected just like a null
            // argument.
            if (Equals(variableUId, Guid.Empty))
            {
                throw new ArgumentNullException("variableUId");
            }

            // A default handle means the field lookup failed, and the field could not be set
            // later.
            if (fieldHandle == default(RuntimeFieldHandle))
            {
                throw new ArgumentNullException("fieldHandle");
            }

            VariableUId = variableUId;
            Target = target ?? throw new ArgumentNullException("target");
            FieldHandle = fieldHandle;

            ReferenceToVariable = referenceToVariable ?? throw new ArgumentNullException("referenceToVariable");
        }
    }
}
