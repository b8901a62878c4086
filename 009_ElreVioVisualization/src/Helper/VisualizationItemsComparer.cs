/*
 * Sorts tree items: items whose Tag is IOrderable are ordered by Order, while ties and pairs with
 * no orderable tag are ordered by text in the current culture.
 */
using Nevron.UI.WinForm.Controls;

using System;

namespace ElreVio.Visualization.Helper;

internal sealed class VisualizationItemsComparer : NLightUIItemComparer
{
    private static readonly NLightUIItemComparer _instance = new VisualizationItemsComparer();

    public static NLightUIItemComparer Instance => _instance;

    private VisualizationItemsComparer()
    {
    }

    public override int Compare(object? o1, object? o2)
    {
        return CompareCore(o1 as NLightUIItem, o2 as NLightUIItem);
    }

    protected override int CompareCore(NLightUIItem? item1, NLightUIItem? item2)
    {
        var orderable1 = ((NLightUIObject?)item1)?.Tag as IOrderable;
        var orderable2 = ((NLightUIObject?)item2)?.Tag as IOrderable;

        if (orderable1 == null && orderable2 == null)
        {
            return String.Compare(item1?.Text as string, item2?.Text as string, StringComparison.CurrentCulture);
        }

        // An orderable item sorts after a non-orderable one, and the next check returns the mirror
        // result.
        if ((orderable1 != null) && (orderable2 == null))
        {
            return 1;
        }

        if (orderable1 == null)
        {
            return -1;
        }

        // For Order 3 against 5 the result is -2, so the first item comes first; equal orders fall
        // back to comparing text.
        var difference = orderable1.Order - orderable2.Order;

        return difference == 0
          ? String.Compare(item1.Text, item2.Text, StringComparison.CurrentCulture)
          : difference;
    }
}
