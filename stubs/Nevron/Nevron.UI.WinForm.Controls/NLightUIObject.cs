// Stand-in for Nevron's light object: the object it carries (an interface here, as the tree node derives from
// the Windows Forms tree node).
namespace Nevron.UI.WinForm.Controls
{
    public interface NLightUIObject
    {
        object Tag { get; }
    }
}
