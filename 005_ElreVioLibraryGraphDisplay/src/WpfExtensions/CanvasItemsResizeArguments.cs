/*
 * Holds a new bounding rectangle and a reference point for resizing canvas items, exposed as
 * get-only properties and deconstructible as var (rect, point) = args.
 */
using System.Windows;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    public struct CanvasItemsResizeArguments
    {
        public CanvasItemsResizeArguments(Rect newDimensions, Point relativePoint) => (NewDimensions, RelativePoint) = (newDimensions, relativePoint);
        public Rect NewDimensions { get; }
        public Point RelativePoint { get; }

        public void Deconstruct(out Rect newDimensions, out Point relativePoint) => (newDimensions, relativePoint) = (NewDimensions, RelativePoint);
    }
}
