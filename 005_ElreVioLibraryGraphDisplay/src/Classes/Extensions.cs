using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Editors.Graphic.Controls;
using ElreVio.LibraryGraphDisplay.Properties;

namespace ElreVio.LibraryGraphDisplay.Classes
{
    internal static class Extensions
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items.ToList())
                action(item);
        }

        public static IEnumerable<T> NotNull<T>(this IEnumerable<T> items) where T : class => items.Where(i => i != null);

        public static IEnumerable<T> ToEnumerable<T>(this T item) => new[] { item };

        public static string ToUserString(this ActionType type) => Resources.ResourceManager.GetString("ActionType_" + type) ?? type.ToString();

        /// <summary>
        /// The bounds of all the controls together.
        /// </summary>
        public static Rect GetDimensions(this IEnumerable<VisualControlViewModel> controls)
            => controls.Select(c => c.Dimension).Aggregate(Rect.Empty, Rect.Union);

        /// <summary>
        /// Scales each rectangle by the factor from the group's top-left corner and puts the group at the
        /// new dimension's place; the point the resize is relative to is kept for the callers' arguments.
        /// </summary>
        public static IEnumerable<Rect> ResizeRects(this IEnumerable<Rect> rects, Size scale, Point relativePoint, Rect newDimension)
        {
            var list = rects.ToList();
            var group = list.Aggregate(Rect.Empty, Rect.Union);
            return list.Select(r => new Rect(newDimension.X + (r.X - group.X) * scale.Width, newDimension.Y + (r.Y - group.Y) * scale.Height,
                r.Width * scale.Width, r.Height * scale.Height));
        }
    }
}
