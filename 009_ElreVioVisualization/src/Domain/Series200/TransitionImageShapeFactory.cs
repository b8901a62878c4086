using System.Drawing;
using Nevron.Diagram;
using Nevron.GraphicsCore;

namespace ElreVio.Visualization.Domain.Series200
{
    /// <summary>The picture on a transition connector (the icon showing where the transition goes).</summary>
    internal static class TransitionImageShapeFactory
    {
        internal static NShape Create(Image image, NPointF location, string name)
        {
            var shape = new NRectangleShape(new NRectangleF(location, new NSizeF(image.Width, image.Height)))
            {
                Name = name,
                InteractionStyle = new NInteractionStyle(InteractionStyleMask.None),
                Protection = new NAbilities(AbilitiesMask.All)
            };
            shape.Style.StrokeStyle = new NStrokeStyle(KnownArgbColorValue.Transparent);
            shape.Style.FillStyle = new NImageFillStyle(image) { TextureMappingStyle = { MapLayout = MapLayout.Tiled } };
            return shape;
        }
    }
}
