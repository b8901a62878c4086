// Stand-in for the properties of a Nevron command: the text and image it is shown with.
namespace Nevron.UI.WinForm.Controls
{
    public class NCommandProperties
    {
        public string Text { get; set; }

        public NImageInfo ImageInfo { get; } = new NImageInfo();

        /// <summary>A separator precedes the command in a menu.</summary>
        public bool BeginGroup { get; set; }
    }
}
