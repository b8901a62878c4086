// Stand-in for Nevron's layouts of an image fill (Tile and Tiled are one).
namespace Nevron.GraphicsCore
{
    public enum MapLayout
    {
        Stretched = 0,
        Centered = 1,
        Tile = 2,
        Tiled = Tile
    }
}
