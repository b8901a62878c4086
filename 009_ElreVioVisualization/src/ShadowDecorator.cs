/*
 * Gives a shape a shared default shadow when it is decorated. Each shape gets its own clone, so
 * changing or removing one shape's shadow leaves the shared style and other shapes untouched.
 */
using System.Drawing;
using Nevron.Diagram;
using Nevron.GraphicsCore;

namespace ElreVio.Visualization
{
    internal sealed class ShadowDecorator : BaseElementDecorator
    {
        private static readonly NShadowStyle StyleShadow = 
            new NShadowStyle(ShadowType.Solid, Color.Transparent, new NPointL(2.0f, 2.0f), 0.9f,
                             new NLength(5.0f));
        internal ShadowDecorator(NShape parent)
        {
            parent.Style.ShadowStyle = (NShadowStyle)StyleShadow.Clone();
        }
    }
}
