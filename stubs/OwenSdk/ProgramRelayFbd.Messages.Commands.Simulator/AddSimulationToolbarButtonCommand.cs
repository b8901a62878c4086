// Stand-in for the host's program messages: add a button to the simulator's toolbar.
using CommandProcessor;
using System;
using System.Drawing;

namespace ProgramRelayFbd.Messages.Commands.Simulator
{
    public sealed class AddSimulationToolbarButtonCommand : Command
    {
        public AddSimulationToolbarButtonCommand(string description, Image image, Guid commandUniqueId, int position)
        {
            Description = description;
            Image = image;
            CommandUniqueId = commandUniqueId;
            Position = position;
        }

        public string Description { get; }

        public Image Image { get; }

        public Guid CommandUniqueId { get; }

        public int Position { get; }
    }
}
