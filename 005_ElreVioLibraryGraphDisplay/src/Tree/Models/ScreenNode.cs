using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Classes;
using ElreVio.LibraryGraphDisplay.Editors;
using ElreVio.LibraryGraphDisplay.ScreensTransitions;
using ElreVio.LibraryGraphDisplay.ScreensTransitions.Editor;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;

namespace ElreVio.LibraryGraphDisplay.Tree.Models
{
    /// <summary>
    /// A screen of a group, with its editor; the node has its screen's Id. Its full name is the group's
    /// title and its own, joined by a dot; a rename is told over the messenger.
    /// </summary>
    public sealed class ScreenNode : TreeNode, IScreenTreeNodeModel
    {
        private readonly IMessenger _messenger;

        public ScreenNode(string title, IGraphicScreen screen, IMessenger messenger, Editor editor) : base(screen.Id)
        {
            ScreenModel = screen;
            ScreenModel.Title = title;
            _messenger = messenger;
            Editor = editor;
        }

        [LocalizableDisplayName("Title")]
        public override string Title
        {
            get => ScreenModel.Title;
            set
            {
                if (IsTitleTaken(value))
                    return;
                ScreenModel.Title = value;
                _messenger.Send(new ScreenNameChangeMessage(Id, value, FullName));
            }
        }

        public override string FullName => $"{Parent?.Title}.{Title}";

        [Browsable(false)]
        public IGraphicScreen ScreenModel { get; }

        [Browsable(false)]
        public IGraphicEditor Editor { get; }

        /// <summary>
        /// The screen's transitions by variable, edited in the transitions editor; setting only refreshes the row.
        /// </summary>
        [LocalizableDisplayName("ScreenTransitions")]
        [Editor(typeof(TransitionsEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(TransitionsPropertyConverter))]
        public IEnumerable<ITransition> ScreenTransitions
        {
            get => SimpleIoc.Default.GetInstance<IReadOnlyTransitionRepository>().GetTransitionsForScreen(ScreenModel).OfType<ITransitionByVariable>().ToList();
            set { }
        }

        public override bool CanMoveTo(ITreeNode newParent, int position) => newParent is GroupNode;
    }
}
