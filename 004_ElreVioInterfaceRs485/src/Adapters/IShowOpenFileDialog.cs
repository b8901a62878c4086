/*
 * Abstraction over an open-file dialog that returns selected paths or null.
 */
namespace ElreVio.InterfaceRs485.Adapters;

internal interface IShowOpenFileDialog
{
	string[]? Show(string? initialDirectoryPath, string filter, string? dialogBoxTitle);
}
