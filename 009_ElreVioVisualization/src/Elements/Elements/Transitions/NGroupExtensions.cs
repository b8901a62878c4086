/*
 * Rebuilds a transition connector group from a ConnectorSnapshot. The result is a locked,
 * non-interactive NGroup holding an NStep3Connector restored with the snapshot's name, middle
 * control point offset and points, plus an image shape attached to the connector.
 */
using ElreVio.Visualization.Properties;
using ElreVio.Visualization.Domain.Series200;
using ElreVio.Visualization.Elements.Transitions;
using Nevron.Diagram;
using Nevron.GraphicsCore;

namespace ElreVio.Visualization.Elements.Elements.Transitions
{
    public static class NGroupExtensions
    {
        internal static NGroup FromSnapshot(this ConnectorSnapshot snapshot)
        {
            var newGroup = new NGroup
            {
                InteractionStyle = new NInteractionStyle(InteractionStyleMask.None),
                Protection = new NAbilities(AbilitiesMask.All)
            };

            var connector = new NStep3Connector(false, 50, snapshot.MiddleControlPointOffset, false)
            {
                Name = snapshot.Name,
                StyleSheetName = NDR.NameConnectorsStyleSheet,
                InteractionStyle = new NInteractionStyle(InteractionStyleMask.None),
                Protection = new NAbilities(AbilitiesMask.All),
                Points = snapshot.Points
            }; 

            newGroup.Shapes.AddChild(connector);

            var imageToAttach = Resources.Screens_32;
            // Subtracting half the image size centers the image horizontally on the connector's
            // second point and vertically on its pin point; a 32-wide image at X 100 gives X 84.
            // The snapshot needs at least two points.
            var shapeAttachPoint = new NPointF(connector.Points[1].X - imageToAttach.Width / 2.0f, connector.ModelPinPoint.Y - imageToAttach.Height / 2.0f);
            
            var imageShape = TransitionImageShapeFactory.Create(imageToAttach, shapeAttachPoint, "Rectangle");
            newGroup.Shapes.AddChild(imageShape);
            return newGroup;
        }
    }
}
