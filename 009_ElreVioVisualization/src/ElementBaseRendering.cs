using System;

namespace ElreVio.Visualization
{
    /// <summary>Draws one element's content for the kind of display (its primitives in the element).</summary>
    [Serializable]
    public abstract class ElementBaseRendering
    {
        protected readonly ControlElement _element;

        protected ElementBaseRendering(ControlElement element)
        {
            _element = element;
        }

        internal ControlElement Element => _element;

        internal abstract void DrawToTextDisplay(DisplayBaseRendering displayRendering);

        internal abstract void DrawToGraphicsDisplay(DisplayBaseRendering displayRendering);

        internal abstract void DrawToSegmentsDisplay(DisplayBaseRendering displayRendering);
    }
}
