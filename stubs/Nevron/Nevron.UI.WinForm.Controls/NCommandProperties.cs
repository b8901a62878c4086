// Stand-in for Nevron's command properties: the text and image of a command.
namespace Nevron.UI.WinForm.Controls
{
    public class NCommandProperties
    {
        public string Text { get; set; }

        public NImageInfo ImageInfo { get; } = new NImageInfo();
    }
}
