/*
 * Root tree node that groups the loops. It has no parent, a fixed localized caption and icon, and
 * no drawing of its own, and it cannot be moved. Its children are the loop nodes, and it builds
 * the "Loops" serialization section from them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Presenters;
using ElreVio.Visualization.Properties;
using Nevron.Diagram;
using Owen.ExternalInterfaces;
using Owen.General;

namespace ElreVio.Visualization.Presenters
{
	internal sealed class LoopsViewModel : BaseVisualizationItemViewModel, ISerializationSectionFactory
	{
		internal const string SectionName = "Loops";
		private readonly ITreeNodeCommand _defaultCommand;
		private readonly List<ICommandDescription> _contextMenuCommands;
		private readonly BindingList<ITreeNodeDescription> _children;
		public LoopsViewModel(IEnumerable<ICommandDescription> contextMenuCommands, ITreeNodeCommand defaultCommand)
		{
			_defaultCommand = defaultCommand;
			// The commands are copied once, so later changes to the caller's sequence are not
			// seen; a null sequence throws ArgumentNullException.
			_contextMenuCommands = contextMenuCommands.ToList();
			_children = new BindingList<ITreeNodeDescription>();
		}
		
		[Browsable(false)]
		public override string Text
		{
			get
			{
				return Resources.Loops;
			}
			// Renaming from the tree is ignored, and the caption still comes from resources.
			set
			{
			}
		}
		
		[Browsable(false)]
		public override Image Image
		{
			get
			{
				return Resources.Group_16;
			}
		}
		
		[Browsable(false)]
		public override string Description { get; }
		
		[Browsable(false)]
		public override ITreeNodeDescription Parent
		{
			get
			{
				return null;
			}
		}
		
		[Browsable(false)]
		public override BindingList<ITreeNodeDescription> Children
		{
			get
			{
				return _children;
			}
		}
		public override IEnumerable<ICommandDescription> GetContextMenuCommands()
		{
			return _contextMenuCommands;
		}
		public override ITreeNodeCommand GetDefaultCommand()
		{
			return _defaultCommand;
		}
		public override bool CanMoveTo(ITreeNodeDescription parent, int position)
		{
			return false;
		}
		public override NDrawingDocument GetDocument()
		{
			return null;
		}
		public SerializationSection CreateSerializationSection()
		{
			SerializationSection serializationSection = new SerializationSection(null, "Loops");
			// Only children implementing ISerializationSectionFactory add a subsection, in list
			// order; other children are skipped without error.
			serializationSection.Children.AddRange(from item in _children.OfType<ISerializationSectionFactory>()
				select item.CreateSerializationSection());
			return serializationSection;
		}
	}
}
