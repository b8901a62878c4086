using System.Windows.Input;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    /// <summary>
    /// A command of a context menu, shown by its name.
    /// </summary>
    public interface IRelayCommandEx : ICommand
    {
    }
}
