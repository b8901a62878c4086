/*
 * Gives access to a whole visualization: screens, screen nodes, screen groups and global style,
 * plus lookups of screens and nodes by control id, full name or id.
 */
using System;
using System.Collections.Generic;

namespace ElreVio.GraphicInterfaces
{
	public interface IVisualizationRoot
	{
		IEnumerable<IGraphicScreen> Screens { get; }
		IEnumerable<IScreenTreeNodeModel> ScreenNodes { get; }

		IEnumerable<ITreeNode> ScreenGroups { get; }

		ITheme GlobalStyle { get; }

		IScreenTreeNodeModel GetScreenWithControl(Guid controlId);

		IGraphicScreen GetScreenByFullName(string screenName);

		string GetScreenNameById(Guid id);

		ITreeNode GetNodeById(Guid id);
	}
}
