/*
 * Builds a display button from a bitmap: a rectangle the size of the image, filled with that image
 * and drawn with an empty stroke. Mouse down and mouse up go first to the base element and then to
 * the decorator chain. Mouse enter and leave, document insertion and bounds-based symbol counting
 * are left empty. Disposing releases the fill style that holds the image.
 */
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.GraphicsCore;
using Owen.ProgrammableRelay.Interfaces;
using Owen.ProgrammableRelay.VisualStructures;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ElreVio.Visualization
{
    /// <summary>
    /// Кнопка матричного дисплея.
    /// </summary>
    public sealed class ButtonShape : BaseElement, IDisposable
    {
        #region Initial Methods
        /// <summary>
        /// Private, so instances are made only through Create, which adds the geometry and style
        /// after the base constructor has run.
        /// </summary>
        private ButtonShape(DisplayBaseRendering display)
            : base(display)
        {
        }

        internal static ButtonShape Create(Bitmap image, DisplayBaseRendering display)
        {
            ButtonShape shape = new ButtonShape(display);
            // The path starts at the origin and matches the bitmap's size, so a 40x20 image gives
            // a 40x20 rectangle.
            NRectanglePath rectanglePath = new NRectanglePath(0, 0, image.Width, image.Height);
            shape.Primitives.AddChild(rectanglePath);
            // Model bounds are refreshed after the primitive is added, so that the shape's bounds
            // cover the new rectangle.
            shape.UpdateModelBounds();
            shape.Protection = new NAbilities((AbilitiesMask)107);

            //Стиль объекта
            shape.Style.InteractivityStyle = new NInteractivityStyle(
                Properties.Resources.String5,
                (CursorType)7);

            shape.Style.FillStyle = new NImageFillStyle(image)
            {
                TextureMappingStyle = { MapLayout = (MapLayout)1 }
            };

            // Each shape gets its own clone of the empty stroke rather than the shared instance.
            shape.Style.StrokeStyle = (NStrokeStyle)NativeMethods.EmptyStroke.Clone();

            return shape;
        }
        #endregion
        
        #region BaseElement members
        public override NMaster CreateMaster()
        {
            return null;
        }

        public override void OnInsertedToDocument(ScreenDrawingDocument document)
        {
        }

        public override void OnMouseDown(NMouseEventArgs e)
        {
            base.OnMouseDown(e);

            // The base handling runs before the decorators see the event.
            Decorators.MouseDownHandling(e);
        }

        public override void OnMouseUp(NMouseEventArgs e)
        {
            base.OnMouseUp(e);

            Decorators.MouseUpHandling(e);
        }
        #endregion

        #region Elements
        public override void SetSymbolCountFromBounds(NRectangleF newBounds)
        {
        }
        #endregion

        #region Visual handling
        internal override IEnumerable<VisualBaseProperty> GetVisualObject(ISeries200BuilderFacade buildingFacade)
        {
            throw new NotImplementedException();
        }
        #endregion

        public override void OnMouseEnter(NViewEventArgs e)
        {
        }

        public override void OnMouseLeave(NViewEventArgs e)
        {
        }


        public void Dispose()
        {
            // The flag makes repeated Dispose calls do nothing, so the fill style is disposed only
            // once.
            if (_disposed)
            {
                return;
            }

            Style.FillStyle.Dispose();
            _disposed = true;
        }

        private bool _disposed = false;
    }
}
