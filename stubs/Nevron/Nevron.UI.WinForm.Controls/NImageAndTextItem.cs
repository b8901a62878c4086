// Stand-in for Nevron's item of an image and a text.
namespace Nevron.UI.WinForm.Controls
{
    public class NImageAndTextItem
    {
    }
}
