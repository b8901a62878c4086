// Stand-in for Nevron's modes of the move tool.
namespace Nevron.Diagram.WinForm
{
    public enum MoveToolMode
    {
        Move
    }
}
