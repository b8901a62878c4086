// Stand-in for Nevron's light item (a tree node is one): its parent item. An interface here, as the
// tree node derives from the Windows Forms tree node.
namespace Nevron.UI.WinForm.Controls
{
    public interface NLightUIItem
    {
        NLightUIItem Parent { get; }
    }
}
