/*
 * A singleton display that draws nothing and accepts any text, so an element given this display
 * keeps its primitives unchanged when Redraw is called.
 */
namespace ElreVio.Visualization
{
    public sealed class EmptyDisplayRendering : DisplayBaseRendering
    {
        private static readonly DisplayBaseRendering _instance = new EmptyDisplayRendering();

        public static DisplayBaseRendering Instance 
        { 
            get { return _instance; } 
        }

        private EmptyDisplayRendering()
        { }

        public override void Draw(ElementBaseRendering elementRendering)
        {
            // Empty implementation
        }

        public override bool CanDrawText(string text)
        {
            return true;
        }
    }
}
