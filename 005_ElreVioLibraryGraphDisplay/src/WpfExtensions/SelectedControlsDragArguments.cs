/*
 * Event data for dragging selected controls: the move delta, the current pointer position, and the
 * offset from the pointer to the top-left corner. All three are fixed at construction.
 */
using System;
using System.Windows;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    public class SelectedControlsDragArguments : EventArgs
    {
        public SelectedControlsDragArguments(Point moveDelta, Point currentMousePosition, Point mousePositionToTopLeftDelta)
        {
            MoveDelta = moveDelta;
            CurrentMousePosition = currentMousePosition;
            MousePositionToTopLeftDelta = mousePositionToTopLeftDelta;
        }

        public Point MoveDelta { get; }
        public Point CurrentMousePosition { get; }
        public Point MousePositionToTopLeftDelta { get; }
    }
}
