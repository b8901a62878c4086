// Stand-in for Nevron's command properties: the command's text.
namespace Nevron.UI.WinForm.Controls
{
    public class NCommandProperties
    {
        public string Text { get; set; }
    }
}
