using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Classes;
using GalaSoft.MvvmLight.Messaging;

namespace ElreVio.LibraryGraphDisplay.Tree.Models
{
    /// <summary>
    /// A group of screens; a rename is told over the messenger.
    /// </summary>
    public sealed class GroupNode : TreeNode
    {
        private readonly IMessenger _messenger;
        private string _title;

        public GroupNode(string title, IMessenger messenger) : base(Guid.NewGuid())
        {
            _title = title;
            _messenger = messenger;
        }

        [LocalizableDisplayName("Title")]
        public override string Title
        {
            get => _title;
            set
            {
                if (IsTitleTaken(value))
                    return;
                _title = value;
                _messenger.Send(new GroupNameChangeMessage(Id, value, FullName));
            }
        }

        public IEnumerable<ScreenNode> Screens => Children.OfType<ScreenNode>();

        public override bool CanMoveTo(ITreeNode newParent, int position) => newParent is RootNode;
    }
}
