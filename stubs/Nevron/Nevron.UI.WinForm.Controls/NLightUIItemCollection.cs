// Stand-in for Nevron's collection of light items (a tree node's children are one): its first visible item.
using System.Collections;

namespace Nevron.UI.WinForm.Controls
{
    public abstract class NLightUIItemCollection : IEnumerable
    {
        public abstract NLightUIItem FirstVisible { get; }

        public abstract IEnumerator GetEnumerator();
    }
}
