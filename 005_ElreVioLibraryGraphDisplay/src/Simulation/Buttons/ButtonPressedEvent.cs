/*
 * Event data pairing an ExecutableAction.ActionEvent with the integer id of the button it
 * concerns, both fixed at construction.
 */
using System;

namespace ElreVio.LibraryGraphDisplay.Simulation.Buttons
{
    public class ButtonPressedEvent : EventArgs
    {
        public ButtonPressedEvent(ExecutableAction.ActionEvent actionEvent, int buttonId)
        {
            ActionEvent = actionEvent;
            Id = buttonId;
        }

        public ExecutableAction.ActionEvent ActionEvent { get; }

        public int Id { get; }
    }
}
