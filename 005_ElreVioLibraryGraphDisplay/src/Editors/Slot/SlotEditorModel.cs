using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Editors.Graphic;
using ElreVio.LibraryGraphDisplay.EditrosConfigurations;

namespace ElreVio.LibraryGraphDisplay.Editors.Slot
{
    /// <summary>
    /// A screen of a slot display: a control takes the place and size of its slot, one control a slot.
    /// </summary>
    public class SlotEditorModel : ScreenModel
    {
        public SlotEditorModel(string title, IEnumerable<SlotConfiguration> slots) : base(title, Enumerable.Empty<IDeviceButton>())
        {
            Slots = slots.ToList();
        }

        public IReadOnlyList<SlotConfiguration> Slots { get; }

        public VisualControlModel GetSlotControl(int slot) => _controls.OfType<VisualControlModel>()
            .FirstOrDefault(c => c.CoordinateX == Slots[slot].X && c.CoordinateY == Slots[slot].Y);

        /// <summary>
        /// Puts the control in the slot, in place of the one there (none: the slot is emptied).
        /// </summary>
        public void SetSlotControl(int slot, VisualControlModel control)
        {
            var old = GetSlotControl(slot);
            if (old != null)
                DeleteControls(new IControl[] { old });
            if (control == null)
                return;
            control.Resize(Slots[slot].X, Slots[slot].Y, Slots[slot].Width, Slots[slot].Height);
            AddControl(control);
        }
    }
}
