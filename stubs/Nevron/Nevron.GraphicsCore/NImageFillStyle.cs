// Stand-in for Nevron's image fill: the image stretched over the filled area.
using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
    [Serializable]
    public class NImageFillStyle : NFillStyle
    {
        public NImageFillStyle(Image image)
        {
            Image = image;
        }

        public Image Image { get; set; }

        public NTextureMappingStyle TextureMappingStyle { get; set; } = new NTextureMappingStyle();

        public override object Clone() => new NImageFillStyle(Image) { TextureMappingStyle = { MapLayout = TextureMappingStyle.MapLayout } };

        public override void Fill(Graphics graphics, RectangleF rectangle)
        {
            if (Image == null)
            {
                return;
            }
            if (TextureMappingStyle.MapLayout == MapLayout.Stretched)
            {
                graphics.DrawImage(Image, rectangle);
            }
            else
            {
                // Centered and tiled images keep their size (a tile of the shape's size is one image).
                graphics.DrawImage(Image, rectangle.X + (rectangle.Width - Image.Width) / 2, rectangle.Y + (rectangle.Height - Image.Height) / 2, Image.Width, Image.Height);
            }
        }
    }
}
