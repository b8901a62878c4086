/*
 * Implements IScreenPropertyFactory by creating a ScreenShapeProperty for a given device and
 * owning shape, sharing the one visualization facade passed to the constructor.
 */
using Nevron.Diagram;

namespace ElreVio.Visualization.Factories
{
    internal class ScreenShapePropertyFactory : IScreenPropertyFactory
    {
        private readonly IVisualizationFacade _visualFacade;

        public ScreenShapePropertyFactory(IVisualizationFacade visualFacade)
        {
            _visualFacade = visualFacade;
        }

        public ScreenBaseProperty Create(ScreenDevice screenDevice, NShape owner)
        {
            return new ScreenShapeProperty(screenDevice, _visualFacade, owner);
        }
    }
}
