// Stand-in for Nevron's vertical alignments.
namespace Nevron
{
    public enum VertAlign
    {
        Top,
        Center,
        Bottom
    }
}
