// Stand-in for Nevron's comparer of light items, used to sort tree nodes.
using System.Collections;

namespace Nevron.UI.WinForm.Controls
{
    public abstract class NLightUIItemComparer : IComparer
    {
        public abstract int Compare(object o1, object o2);
    }
}
