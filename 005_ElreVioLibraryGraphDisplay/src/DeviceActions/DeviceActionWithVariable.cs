/*
 * An action bound to a required variable. A null variable throws, and the variable's Name serves
 * as the target name in ToString.
 */
namespace ElreVio.LibraryGraphDisplay.DeviceActions
{
    using GraphicInterfaces;
    using System;

    internal class DeviceActionWithVariable : DeviceAction, IActionWithVariable, IAction
    {
        public DeviceActionWithVariable(Guid targetId, ActionType type, IVariable variable) : base(targetId, type)
        {
            Variable = variable ?? throw new ArgumentNullException(nameof(variable));
        }

        public IVariable Variable { get; }

        internal override string TargetName => Variable.Name;
    }
}
