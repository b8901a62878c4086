// Stand-in for Nevron's padding: the same space on every side.
namespace Nevron.UI
{
    public struct NPadding
    {
        public NPadding(int all)
        {
            All = all;
        }

        public int All { get; }
    }
}
