/*
 * Event data for resizing a multi-selection: how far the pointer moved and which Sides are being
 * dragged, both fixed at construction.
 */
using System;
using System.Windows;
using ElreVio.LibraryGraphDisplay.Editors.Graphic;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    internal class MultiSelectResizeArguments : EventArgs
    {
        public MultiSelectResizeArguments(Point moveDelta, Sides sides)
        {
            MoveDelta = moveDelta;
            Sides = sides;
        }

        public Point MoveDelta { get; }
        public Sides Sides { get; }
    }
}
