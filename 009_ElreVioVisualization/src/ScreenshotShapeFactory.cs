/*
 * Creates screenshot shapes for screen devices at the origin, 110 wide and ShapeHeight (60) tall,
 * and passes on the facade given at construction.
 */
namespace ElreVio.Visualization
{
   internal sealed class ScreenshotShapeFactory : ScreenShapeBaseFactory
   {
      #region Constants

      internal const float ShapeHeight = 60;

      #endregion // Constants

      #region Fields

      private readonly IVisualizationFacade _visualFacade;

      #endregion // Fields

      #region Constructors

      public ScreenshotShapeFactory(IVisualizationFacade visualFacade)
      {
         _visualFacade = visualFacade;
      }

      #endregion // Constructors

      #region Methods

      internal override ScreenBaseShape Create(ScreenDevice screen)
      {
         return ScreenshotShape.FromScreenDevice(screen, 0, 0, 110, ShapeHeight, _visualFacade);
      }

      #endregion // Methods
   }
}
