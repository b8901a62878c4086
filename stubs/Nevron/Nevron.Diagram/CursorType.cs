// Stand-in for Nevron's cursors.
namespace Nevron.Diagram
{
    public enum CursorType
    {
        Default = 0,
        Hand = 7
    }
}
