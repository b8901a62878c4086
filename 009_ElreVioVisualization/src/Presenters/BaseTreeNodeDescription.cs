/*
 * Abstract base for nodes in a visualization tree. Subclasses supply the text, image, parent,
 * children, context-menu commands and move rules. The base raises property-change notifications
 * and hands itself out as the selectable element.
 */
using ElreVio.Visualization.Domain;
using Owen.ExternalInterfaces.Interfaces;

using System;
using System.Collections.Generic;
using System.ComponentModel;

using TNode = ElreVio.Visualization.Domain.ITreeNodeDescription;

namespace ElreVio.Visualization.Presenters
{
    public abstract class BaseTreeNodeDescription : TNode, INotifyPropertyChanged, ISelectableElement
    {
        /// <summary>
        /// Browsable(false) keeps these members out of a property grid that shows this node once it
        /// is selected.
        /// </summary>
        [Browsable(false)]
        public abstract string Text { get; set; }
        [Browsable(false)]
        public abstract System.Drawing.Image Image { get; }
        [Browsable(false)]
        public abstract string Description { get; }
        [Browsable(false)]
        public abstract TNode Parent { get; }
        [Browsable(false)]
        public abstract BindingList<TNode> Children { get; }

        public abstract IEnumerable<ICommandDescription> GetContextMenuCommands();
        public abstract ITreeNodeCommand GetDefaultCommand();

        public event PropertyChangedEventHandler PropertyChanged;
        [Browsable(false)]
        public Guid UniqueId { get; }

        /// <summary>
        /// Subclasses call this after a property changes; with no subscribers nothing is raised.
        /// </summary>
        protected void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        [Browsable(false)]
        public string Title => Text;

        public abstract bool CanMoveTo(TNode parent, int position);

        /// <summary>
        /// Returns the node itself, so a property grid shows only its members that are not marked
        /// Browsable(false).
        /// </summary>
        public object GetSelectableElementProperty() => this;
    }
}
