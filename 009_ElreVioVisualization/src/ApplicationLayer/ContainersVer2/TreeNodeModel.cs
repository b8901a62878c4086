using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using ElreVio.Visualization.Domain;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.Visualization.ApplicationLayer.ContainersVer2
{
    /// <summary>A node of the graphic module's tree: its texts, image, commands (the default one by id) and properties.</summary>
    internal sealed class TreeNodeModel : ITreeNodeDescription, ISelectableElement
    {
        private readonly List<CommandViewModel> _commands;
        private string _text;

        public TreeNodeModel(Guid uniqueId, IEnumerable<CommandViewModel> commands)
        {
            UniqueId = uniqueId;
            _commands = commands.ToList();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public Guid UniqueId { get; }

        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Text)));
            }
        }

        public Image Image { get; set; }

        public string Description { get; set; }

        public ITreeNodeDescription Parent { get; set; }

        public Guid DefaultContextMenuCommandId { get; set; }

        public object PropertiesViewModel { get; set; }

        public BindingList<ITreeNodeDescription> Children { get; } = new BindingList<ITreeNodeDescription>();

        public IEnumerable<ICommandDescription> GetContextMenuCommands() => _commands;

        public ITreeNodeCommand GetDefaultCommand() => _commands.FirstOrDefault(command => command.Command.UniqueId == DefaultContextMenuCommandId)?.Command;

        public bool CanMoveTo(ITreeNodeDescription parent, int position) => true;

        public object GetSelectableElementProperty() => PropertiesViewModel;
    }
}
