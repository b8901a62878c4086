/*
 * Exposes an editor's view object and a settable scale factor for it.
 */
namespace ElreVio.GraphicInterfaces
{
    public interface IGraphicEditor
    {
        object View { get; }

        double Scale { get; set; }
    }
}
