namespace ElreVio.LibraryGraphDisplay.Editors.Graphic.Controls
{
    /// <summary>
    /// A control on the screen its adorners move and resize.
    /// </summary>
    public interface IResizable
    {
        void Resize(double x, double y, double width, double height);

        void ResizeWidth(double x, uint width);
    }

    public interface ISizable
    {
        double CoordinateX { get; }

        double CoordinateY { get; }

        double Width { get; }

        double Height { get; }
    }
}
