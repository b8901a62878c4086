/*
 * Describes a titled node in a tree with parent and child links and an image; CanMoveTo checks a
 * move that MoveTo performs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ElreVio.GraphicInterfaces
{
	public interface ITreeNode
	{
		Guid Id { get; }
		String Title { get; set; }
		String Description { get; set; }
		String FullName { get; }

		ITreeNode Parent { get; }
		IList<ITreeNode> Children { get; }

		void AddChild(ITreeNode child);
		void AddChild(ITreeNode child, int position);
		bool CanMoveTo(ITreeNode newParent, int position);
		void MoveTo(ITreeNode newParent, int position);

		Image Image { get; }
	}
}
