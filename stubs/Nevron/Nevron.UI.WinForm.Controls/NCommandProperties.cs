// Stand-in for the properties of a Nevron command: the text it is shown with.
namespace Nevron.UI.WinForm.Controls
{
    public class NCommandProperties
    {
        public string Text { get; set; }
    }
}
