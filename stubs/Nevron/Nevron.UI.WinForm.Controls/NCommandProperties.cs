// Stand-in for the properties of a Nevron command: its text, its image and whether a separator precedes it.
namespace Nevron.UI.WinForm.Controls
{
    public class NCommandProperties
    {
        public string Text { get; set; }

        public bool BeginGroup { get; set; }

        public NImageInfo ImageInfo { get; } = new NImageInfo();
    }
}
