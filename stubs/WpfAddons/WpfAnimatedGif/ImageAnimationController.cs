// Stand-in for the WpfAnimatedGif library (not on NuGet here): only the type 014 names.
namespace WpfAnimatedGif
{
    public class ImageAnimationController
    {
    }
}
