// Stand-in for the properties of a Nevron command: the text and image it is shown with.
namespace Nevron.UI.WinForm.Controls
{
    public class NCommandProperties
    {
        public string Text { get; set; }

        public NImageInfo ImageInfo { get; } = new NImageInfo();

        public bool BeginGroup { get; set; }

        public string TooltipText { get; set; }

        /// <summary>Any object the command's owner keeps with it.</summary>
        public object Tag { get; set; }
    }
}
