/*
 * Builds a diagram shape for a screen device: a rectangle at the given position and size, a label
 * with the screen's title, and four named ports. Later title changes reach the label through
 * UpdateName, which also refreshes all views of the drawing.
 */
using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.SymbolStore;
using Nevron.Diagram;
using Nevron.Dom;

namespace ElreVio.Visualization
{
   /// <summary>
   /// Фигура, представляющая экран <see cref="ScreenDevice"/>.
   /// </summary>
   [Serializable]
   internal sealed class ScreenShape : ScreenBaseShape
   {
      #region Fields

      [NonSerialized]
      private static NShape _empty;

      #endregion // Fields

      #region Properties

      internal static NShape Empty
      {
         get
         {
            // Built on first access from ScreenDevice.Empty, with zero size and no facade, and
            // then reused on every later call.
            return _empty ?? (_empty = new ScreenShape(ScreenDevice.Empty, 0, 0, 0, 0, null));
         }
      }

      #endregion // Properties

      #region Constructors

      public ScreenShape() { }

      internal ScreenShape(ScreenDevice screen, float x, float y, float width, float height, IVisualizationFacade visualFacade)
      {
         _screenProperty = new ScreenShapeProperty(screen, visualFacade, this);
         Labels.DefaultLabel.Text = screen.Title;
         var rect = new NRectanglePath(x, y, width, height);
         Primitives.AddChild(rect);
         // The bounds are updated from the new rectangle before the ports are created, because the
         // bounds ports are placed relative to those bounds.
         UpdateModelBounds();
         CreateShapeElements(ShapeElementsMask.Ports);

         Ports.AddChild(new NRotatedBoundsPort(new NContentAlignment(-50, -30)) { Name = TopLeft });
         Ports.AddChild(new NRotatedBoundsPort(new NContentAlignment(-50, 30)) { Name = BottomLeft });
         Ports.AddChild(new NRotatedBoundsPort(new NContentAlignment(50, -30)) { Name = TopRight });
         Ports.AddChild(new NRotatedBoundsPort(new NContentAlignment(50, 30)) { Name = BottomRight });
         RouteObstacleType = RouteObstacleType.BoundsNoSegments;
         screen.TitleScreenChanged += (a, b) => UpdateName();
      }

      #endregion Constructors

      #region Methods

      internal override void UpdateName()
      {
         Labels.DefaultLabel.Text = _screenProperty.Title;
         Drawing.SmartRefreshAllViews();
      }

      #endregion // Methods
   }
}
