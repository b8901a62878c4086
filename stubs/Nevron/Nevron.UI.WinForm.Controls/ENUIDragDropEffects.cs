// Stand-in for Nevron's drag-and-drop effects of light items: the Windows Forms effects (Move: among the
// target's siblings, Copy: into the target).
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public static class ENUIDragDropEffects
    {
        public const DragDropEffects Copy = DragDropEffects.Copy;

        public const DragDropEffects Move = DragDropEffects.Move;

        public const DragDropEffects Scroll = DragDropEffects.Scroll;
    }
}
