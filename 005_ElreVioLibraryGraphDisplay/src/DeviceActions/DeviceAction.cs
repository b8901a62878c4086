/*
 * Abstract base for an action aimed at a target Guid. Subclasses supply TargetName, and ToString
 * joins the type's user-facing text with it.
 */
namespace ElreVio.LibraryGraphDisplay.DeviceActions
{
    using System;
    using System.ComponentModel;
    using GraphicInterfaces;
    using Classes;

    internal abstract class DeviceAction : IAction
    {
        public DeviceAction(Guid targetId, ActionType type)
        {
            TargetId = targetId;
            Type = type;
        }

        /// <summary>
        /// Browsable(false) hides these from property grids.
        /// </summary>
        [Browsable(false)]
        public Guid TargetId { get; set; }
        [Browsable(false)]
        public ActionType Type { get; }
        internal abstract string TargetName { get; }

        public override string ToString()
        {
            return $"{Type.ToUserString()} {TargetName}";
        }
    }
}
