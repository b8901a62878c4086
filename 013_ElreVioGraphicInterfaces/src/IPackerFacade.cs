/*
 * Packs a visualization for the device, passing compiled resources to a manager, and converts
 * bitmaps, maps variable GUIDs and estimates RAM.
 */
using System;
using System.Drawing;

namespace ElreVio.GraphicInterfaces
{
	public interface IPackerFacade
	{
		void Build(IVisualizationRoot root, ICompilationResourcesManager resourceManager);

		System.Collections.Generic.IEnumerable<Byte> ConvertImage(Bitmap image, Guid imageGuid, string imageName);

		ushort GetVariableId(Guid variableGuid);

		int CalculateDeviceRamUsage(IVisualizationRoot root);
	}
}
