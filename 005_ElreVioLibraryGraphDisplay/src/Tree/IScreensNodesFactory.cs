using ElreVio.LibraryGraphDisplay.Tree.Models;

namespace ElreVio.LibraryGraphDisplay.Tree
{
    public interface IScreensNodesFactory
    {
        GroupNode CreateGroup(string title);

        ScreenNode CreateScreen(string title);
    }
}
