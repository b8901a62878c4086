/*
 * A screen shape built either from a live screen device or from a saved snapshot. Both paths hook
 * the device's title and modification events and then call Build. Build lays down a white
 * background rectangle, a named border rectangle, an ellipsis title label and four ports. If a
 * snapshot has a background image, it is tiled into the border rectangle. Title changes update the
 * label and refresh the views, and device modifications signal the drawing's modification service.
 * After deserialization the event handlers are attached again.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Nevron.Diagram;
using Nevron.GraphicsCore;

namespace ElreVio.Visualization
{
   /// <summary>
   /// Представляет фигуру, рисующую одну прямоугольную область для изображения, если доступно, или несколько для примитивов.
   /// </summary>
   [Serializable]
   public sealed class ScreenshotShape : ScreenBaseShape
   {
      #region Constants

      public const string RectangleName = "Rectangle";

      #endregion // Constants

      #region Constructors

      /// <summary>
      /// Инициализирует новый экземпляр класса <see cref="ScreenshotShape"/>.
      /// </summary>
      public ScreenshotShape()
      {
         // The interaction style gets a zero value. Protection combines the move, size and rotate
         // bits marked in the code with one more flag.
         InteractionStyle = new NInteractionStyle(0);
         Protection = new NAbilities((AbilitiesMask)(0x2/*move*/ | 0x8/*size*/ | 0x20/*rotate*/ | 0x40));
      }

      private ScreenshotShape(ScreenDevice screen, IVisualizationFacade visualFacade)
         : this()
      {
         _screenProperty = new ScreenShapeProperty(screen, visualFacade, this);
         screen.TitleScreenChanged += OnTitleScreenChanged;
         screen.Modified += OnScreenDeviceModified;
      }

      private ScreenshotShape(ScreenShapeSnapshot snapshot, IVisualizationFacade visualizationFacade)
         : this()
      {
         // The id is copied before Build runs, so the label that Build creates is anchored to the
         // same id the snapshot carried.
         UniqueId = snapshot.UniqueId;
         _screenProperty = new ScreenShapeProperty(snapshot.PropertySnapshot, visualizationFacade, this);
         _screenProperty.Screen.TitleScreenChanged += OnTitleScreenChanged;
         _screenProperty.Screen.Modified += OnScreenDeviceModified;
      }

      #endregion Constructors

      #region Methods

      internal static ScreenshotShape FromScreenDevice(ScreenDevice screen, float x, float y, float width, float height, IVisualizationFacade visualFacade)
      {
         var screenshotShape = new ScreenshotShape(screen, visualFacade);
         screenshotShape.Build(screen.Title, x, y, width, height);
         return screenshotShape;
      }

      internal static ScreenshotShape FromSnapshot(ScreenShapeSnapshot snapshot, IVisualizationFacade visualizationFacade)
      {
         var screenshotShape = new ScreenshotShape(snapshot, visualizationFacade);
         screenshotShape.Build(snapshot.PropertySnapshot.ScreenDeviceSnapshot.Title, snapshot.X, snapshot.Y, snapshot.Width, snapshot.Height);

         if (snapshot.Background != null)
         {
            NRectanglePath rectangle = screenshotShape.Primitives.GetChildByName(RectangleName) as NRectanglePath;
            if (rectangle == null)
            {
               throw new InvalidOperationException();
            }

            // The image fills the border rectangle, which Build adds after the white background.
            // It is tiled, not stretched, and a new Bitmap is made from the snapshot's image for
            // this fill.
            NStyle style = rectangle.Style;
            var imageFillStyle = new NImageFillStyle(new Bitmap(snapshot.Background));
            imageFillStyle.TextureMappingStyle.MapLayout = MapLayout.Tile;
            style.FillStyle = imageFillStyle;
         }
         
         return screenshotShape;
      }

      private void OnTitleScreenChanged(object sender, EventArgs eventArgs)
      {
         UpdateName();
      }

      [OnDeserialized]
      private void OnDeserialized(StreamingContext sc)
      {
         // Attaches the same two handlers as the constructors, so a loaded shape reacts to its
         // device like a newly built one.
         ScreenDevice screenDevice = _screenProperty.Screen;
         screenDevice.TitleScreenChanged += OnTitleScreenChanged;
         screenDevice.Modified += OnScreenDeviceModified;
      }

      /// <summary>
      /// Does nothing when the shape is not in a drawing or the drawing has no ModifiedService.
      /// </summary>
      private void OnScreenDeviceModified(object sender, EventArgs eventArgs)
      {
         ((Owen.ExternalInterfaces.ModifiedService)Drawing?.GetServiceOfType(typeof(Owen.ExternalInterfaces.ModifiedService)))?.Signal();
      }

      internal override void UpdateName()
      {
         string title = _screenProperty.Title;
         if (Labels != null)
         {
            Labels.DefaultLabel.Text = title;
         }
         Drawing?.SmartRefreshAllViews();
      }

      private void Build(string title, float x, float y, float width, float height)
      {
         // This strokeless rectangle gives the white fill. Its stroke is a clone of
         // NativeMethods.EmptyStroke, so each shape gets its own stroke object.
         var background = new NRectanglePath(x, y, width, height)
         {
            Style = new NStyle
            {
               StrokeStyle = (NStrokeStyle)NativeMethods.EmptyStroke.Clone(),
               FillStyle = new NColorFillStyle(Color.White)
            }
         };
         Primitives.AddChild(background);

         // FromSnapshot finds this rectangle by its name to put the background image into it.
         var rectangleBorder = new NRectanglePath(x, y, width, height) { Name = RectangleName };
         rectangleBorder.Style = new NStyle { StrokeStyle = new NStrokeStyle(2, Color.DarkSlateGray) };
         Primitives.AddChild(rectangleBorder);

         // Old labels are cleared and the label collection is created before the EllipsisLabel is
         // added. The label is then made the default, so UpdateName writes to it.
         Labels.RemoveAllChildren();
         CreateShapeElements(ShapeElementsMask.Labels);

         var label = new EllipsisLabel(title, UniqueId, new NMargins(0, 0, height + 40, -20));
         Labels.AddChild(label);
         Labels.DefaultLabelUniqueId = label.UniqueId;

         // The bounds are taken from the two rectangles before the ports, which are placed against
         // those bounds, are created.
         UpdateModelBounds();
         CreateShapeElements(ShapeElementsMask.Ports);

         NPortCollection ports = Ports;
         ports.AddChild(new NRotatedBoundsPort(new NContentAlignment(-50, -30)) { Name = TopLeft });
         ports.AddChild(new NRotatedBoundsPort(new NContentAlignment(-50, 30)) { Name = BottomLeft });
         ports.AddChild(new NRotatedBoundsPort(new NContentAlignment(50, -30)) { Name = TopRight });
         ports.AddChild(new NRotatedBoundsPort(new NContentAlignment(50, 30)) { Name = BottomRight });
         RouteObstacleType = RouteObstacleType.BoundsNoSegments;
      }

      #endregion // Methods
   }
}
