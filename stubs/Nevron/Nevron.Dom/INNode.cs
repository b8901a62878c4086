// Stand-in for Nevron's document node: its parent and name.
namespace Nevron.Dom
{
    public interface INNode
    {
        INNode ParentNode { get; }

        string Name { get; set; }
    }
}
