using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Nevron.Diagram;
using Nevron.GraphicsCore;

namespace ElreVio.Visualization
{
    /// <summary>
    /// A screen in the loop diagram: a shape with ports at its corners (for the transition connectors), its
    /// screen's property, its transitions and a picture of the screen.
    /// </summary>
    [Serializable]
    public abstract class ScreenBaseShape : NCompositeShape, Owen.ExternalInterfaces.Interfaces.ISelectableElement
    {
        public const string TopLeft = "topleft";
        public const string TopRight = "topright";
        public const string BottomLeft = "bottomleft";
        public const string BottomRight = "bottomright";

        private const int SnapshotVersion = 1;

        protected ScreenBaseProperty _screenProperty;

        public ScreenBaseProperty ScreenProperty => _screenProperty;

        internal abstract void UpdateName();

        public object GetSelectableElementProperty() => _screenProperty;

        private ListTransitions OwnTransitions => (_screenProperty as ScreenShapeProperty)?.Transitions;

        /// <summary>The transitions set on this screen.</summary>
        internal IEnumerable<TransitionToScreen> GetTransitionsFromScreen() =>
            OwnTransitions?.GetTransitions().Where(item => !item.IsEmpty()) ?? Enumerable.Empty<TransitionToScreen>();

        /// <summary>The transitions from this screen and those of the other screens of its diagram that lead to it.</summary>
        internal IEnumerable<TransitionToScreen> GetAllTransitions()
        {
            var others = Drawing?.ActiveLayer.Nodes.OfType<ScreenBaseShape>().Where(item => item != this)
                .SelectMany(item => item.GetTransitionsFromScreen())
                .Where(item => ReferenceEquals(item.NumberScreen.Value, _screenProperty.Screen)) ?? Enumerable.Empty<TransitionToScreen>();
            return GetTransitionsFromScreen().Concat(others).ToList();
        }

        /// <summary>Shows the picture of the screen's document in the shape.</summary>
        internal async Task UpdateScreenShape()
        {
            var document = _screenProperty?.Screen?.ScreenDocument;
            if (document == null || !(Primitives.GetChildByName(ScreenshotShape.RectangleName) is NRectanglePath rectangle))
            {
                return;
            }
            var screenShot = await document.GetScreenShot();
            var bounds = rectangle.Bounds;
            var picture = new Bitmap(screenShot, Math.Max(1, (int)bounds.Width), Math.Max(1, (int)bounds.Height));
            screenShot.Dispose();
            rectangle.Style.FillStyle = new NImageFillStyle(picture);
        }

        internal ScreenShapeSnapshot CreateSnapshot()
        {
            var background = ((Primitives.GetChildByName(ScreenshotShape.RectangleName) as NRectanglePath)?.Style.FillStyle as NImageFillStyle)?.Image;
            var bounds = (Primitives.GetChildByName(ScreenshotShape.RectangleName) as NModel)?.Bounds ?? Bounds;
            return new ScreenShapeSnapshot(SnapshotVersion, UniqueId, ((ScreenShapeProperty)_screenProperty).CreateSnapshot(),
                bounds.X, bounds.Y, bounds.Width, bounds.Height, background);
        }
    }
}
