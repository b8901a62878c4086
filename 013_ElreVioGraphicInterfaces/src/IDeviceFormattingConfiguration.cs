/*
 * Gives per-device output settings: z-order direction, container template and paths, text
 * encoding, format version and display type.
 */
using System;

namespace ElreVio.GraphicInterfaces
{
	public interface IDeviceFormattingConfiguration
	{
		bool ZOrderIsDirect { get; }

		string VisualizationContainerTemplatePath { get; }

		string VisualizationContainerPath { get; }

		System.Text.Encoding Encoding { get; }

		int Version { get; }

		string DisplayType { get; }
	}
}
