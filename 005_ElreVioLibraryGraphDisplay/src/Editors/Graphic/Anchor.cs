using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ElreVio.LibraryGraphDisplay.Editors.Graphic
{
    /// <summary>
    /// The sides of a control (Center the vertical middle line, Middle the horizontal one).
    /// </summary>
    [Flags]
    public enum Sides
    {
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8,
        Center = 16,
        Middle = 32,
    }

    /// <summary>
    /// A line another control offers a dragged group to snap to: the group's side that snaps, and the line
    /// (a rectangle of no width or no height, drawn while dragging).
    /// </summary>
    public sealed class Anchor
    {
        public Anchor(Sides anchorLocation, Rect dimension)
        {
            AnchorLocation = anchorLocation;
            Dimension = dimension;
        }

        public Sides AnchorLocation { get; }

        public Rect Dimension { get; }
    }

    /// <summary>
    /// Finds the lines of other controls that a dragged group's sides come within a few pixels of, the
    /// nearest first.
    /// </summary>
    internal static class AnchorSelector
    {
        private const double Distance = 5;

        public static IEnumerable<Anchor> SelectXAxisAnchors(IEnumerable<Rect> others, Rect dragged)
            => Select(others, dragged, r => new[] { r.Left, r.Right, r.Left + r.Width / 2 },
                new[] { (Sides.Left, dragged.Left), (Sides.Right, dragged.Right), (Sides.Center, dragged.Left + dragged.Width / 2) },
                (r, x) => new Rect(x, Math.Min(r.Top, dragged.Top), 0, Math.Max(r.Bottom, dragged.Bottom) - Math.Min(r.Top, dragged.Top)));

        public static IEnumerable<Anchor> SelectYAxisAnchors(IEnumerable<Rect> others, Rect dragged)
            => Select(others, dragged, r => new[] { r.Top, r.Bottom, r.Top + r.Height / 2 },
                new[] { (Sides.Top, dragged.Top), (Sides.Bottom, dragged.Bottom), (Sides.Middle, dragged.Top + dragged.Height / 2) },
                (r, y) => new Rect(Math.Min(r.Left, dragged.Left), y, Math.Max(r.Right, dragged.Right) - Math.Min(r.Left, dragged.Left), 0));

        private static IEnumerable<Anchor> Select(IEnumerable<Rect> others, Rect dragged, Func<Rect, double[]> lines,
            (Sides Side, double Position)[] sides, Func<Rect, double, Rect> line)
            => (from r in others
                from l in lines(r)
                from s in sides
                let distance = Math.Abs(l - s.Position)
                where distance < Distance
                orderby distance
                select new Anchor(s.Side, line(r, l))).ToList();
    }

    /// <summary>
    /// Aligns the selected controls on the side of the one furthest that way (or on the group's middle
    /// line) and gives the group's new bounds.
    /// </summary>
    internal static class AlignmentFunctions
    {
        public static Rect AlignControlsByLeft(IEnumerable<Controls.VisualControlViewModel> controls)
            => Align(controls, (c, g) => c.CoordinateX = g.Left);

        public static Rect AlignControlsByMiddle(IEnumerable<Controls.VisualControlViewModel> controls)
            => Align(controls, (c, g) => c.CoordinateX = g.Left + (g.Width - c.Width) / 2);

        public static Rect AlignControlsByRight(IEnumerable<Controls.VisualControlViewModel> controls)
            => Align(controls, (c, g) => c.CoordinateX = g.Right - c.Width);

        public static Rect AlignControlsByTop(IEnumerable<Controls.VisualControlViewModel> controls)
            => Align(controls, (c, g) => c.CoordinateY = g.Top);

        public static Rect AlignControlsByCenter(IEnumerable<Controls.VisualControlViewModel> controls)
            => Align(controls, (c, g) => c.CoordinateY = g.Top + (g.Height - c.Height) / 2);

        public static Rect AlignControlsByBottom(IEnumerable<Controls.VisualControlViewModel> controls)
            => Align(controls, (c, g) => c.CoordinateY = g.Bottom - c.Height);

        private static Rect Align(IEnumerable<Controls.VisualControlViewModel> controls, Action<Controls.VisualControlViewModel, Rect> align)
        {
            var list = controls.ToList();
            var group = list.Select(c => c.Dimension).Aggregate(Rect.Empty, Rect.Union);
            list.ForEach(c => align(c, group));
            return list.Select(c => c.Dimension).Aggregate(Rect.Empty, Rect.Union);
        }
    }
}
