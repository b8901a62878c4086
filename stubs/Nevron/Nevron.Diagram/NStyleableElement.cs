// Stand-in for Nevron's element with a style: it paints itself and its children, taking what its style leaves
// unset from its parents' styles.
using System;
using System.Linq;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NStyleableElement : NDiagramElement
    {
        private NStyle _style = new NStyle();

        public NStyle Style
        {
            get => _style;
            set => _style = value ?? new NStyle();
        }

        public string StyleSheetName { get; set; }

        /// <summary>The first style set up this element's chain of parents (its style sheet's, then the document's).</summary>
        public T GetEffective<T>(Func<NStyle, T> part) where T : class
        {
            for (INNode node = this; node != null; node = node.ParentNode)
            {
                if (node is NStyleableElement element)
                {
                    var value = part(element.Style);
                    if (value != null)
                    {
                        return value;
                    }
                    var sheet = element.StyleSheetName == null ? null : element.Drawing?.StyleSheets.GetChildByName(element.StyleSheetName) as NStyleSheet;
                    if (sheet != null && part(sheet.Style) != null)
                    {
                        return part(sheet.Style);
                    }
                }
            }
            return Drawing == null ? null : part(Drawing.Style);
        }

        public virtual void Paint(NPaintContext context)
        {
            foreach (var collection in ChildCollections)
            {
                foreach (var child in collection.OfType<NStyleableElement>())
                {
                    child.Paint(context);
                }
            }
        }

        protected override void CloneChildren(NDiagramElement source)
        {
            base.CloneChildren(source);
            _style = (NStyle)_style.Clone();
        }
    }
}
