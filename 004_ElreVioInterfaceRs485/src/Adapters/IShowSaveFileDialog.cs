/*
 * Abstraction over a save-file dialog that returns one path or null.
 */
namespace ElreVio.InterfaceRs485.Adapters;

internal interface IShowSaveFileDialog
{
	string? Show(string filter, string? dialogBoxTitle);
}
