/*
 * Builds step connectors between screen shapes in a Nevron drawing and spaces them out
 * horizontally so their vertical runs do not overlap. CreateAndConnect asks the subclass for a
 * group holding one connector and adds it to the active layer. It then plugs it into the two
 * shapes, attaches a transition image, and re-lays out every connector of the builder's kind
 * through CorrectOffset. CorrectOffset places connectors one by one, shortest first, moving each
 * one outward in steps of _offset until its vertical band clears the connectors already placed.
 * OptimizeConnect separately flips transitions whose geometry contradicts their direction and
 * re-plugs them with the builder for the new direction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ElreVio.Visualization.Domain.Series200;
using ElreVio.Visualization.Properties;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.Filters;
using Nevron.GraphicsCore;

namespace ElreVio.Visualization.Factories
{
    internal abstract class ConnectorBaseBuilder
    {
        /// <summary>
        /// Connector names carry the direction: subclasses find their own connectors by these
        /// names, and SetConnectorDirection renames a connector when its direction flips.
        /// </summary>
        protected const string UpConnectorName = "UpConnector";
        protected const string DownConnectorName = "DownConnector";
        public const string RectangleName = "Rectangle";

        protected readonly NDrawingDocument _document;
        /// <summary>
        /// Used both as the first horizontal offset FindConnectorLocation tries and as the step
        /// added on each later try.
        /// </summary>
        protected readonly float _offset;

        protected ConnectorBaseBuilder(NDrawingDocument document, float offset)
        {
            _offset = offset;
            _document = document;
        }

        /// <summary>
        /// The shape must be on the active layer before CorrectOffset runs, because it collects
        /// connectors from the layer and FindConnectorLocation reaches the layer through
        /// connector.Drawing.
        /// </summary>
        internal NShape CreateAndConnect(NShape from, NShape to)
        {
            var shape = CreateConnector();
            _document.ActiveLayer.AddChild(shape);
            Connect(shape, from, to);
            CorrectOffset();
            return shape;
        }

        protected abstract NShape CreateConnector();
        public abstract void ConnectShapes(NStepConnector connector, NShape from, NShape to);

        protected abstract IEnumerable<NStepConnector> GetConnectorsFromDocument();

        /// <summary>
        /// Only points[0].X is used, so the two points must describe a vertical run. For (100,10)
        /// and (100,50) the band is x 98..102 and y 8..52. The method returns connectors whose
        /// interior segments cross that band.
        /// </summary>
        protected IEnumerable<NStepConnector> GetIntersectingConnectorsByPoints(
            IEnumerable<NStepConnector> documentConnectors,
            IList<NPointF> points)
        {
            if (points.Count != 2)
            {
                throw new InvalidOperationException();
            }

            var ofsetRange = 2f;
            var boundConnector = new NRectangleF(
                points[0].X - ofsetRange,
                Math.Min(points[0].Y, points[1].Y) - ofsetRange,
                ofsetRange * 2,
                Math.Abs(points[1].Y - points[0].Y) + ofsetRange * 2);

            return documentConnectors.Where(child => GetLineSegments(GetMiddlePoints(child))
                                                         .Any(item => boundConnector.IntersectsWith(item)));
        }

        /// <summary>
        /// Pairs each point with the one before it, so n points give n-1 segments, and zero or one
        /// point give none.
        /// </summary>
        private static IEnumerable<NLineSegmentF> GetLineSegments(IEnumerable<NPointF> points)
        {
            var prevPoint = NPointF.Empty;
            foreach (var point in points)
            {
                if (!Equals(prevPoint, NPointF.Empty))
                    yield return new NLineSegmentF(prevPoint, point);
                prevPoint = point;
            }
        }

        /// <summary>
        /// Drops the plugged end points and keeps only the interior bend points.
        /// FindConnectorLocation requires exactly two of these.
        /// </summary>
        private static IEnumerable<NPointF> GetMiddlePoints(NPathShape connector)
        {
            return connector.Points.Where(pt => pt != connector.ModelStartPoint && pt != connector.ModelEndPoint);
        }

        /// <summary>
        /// The excluded connector is left out of the list, so it is neither repositioned nor added
        /// to processed. Only processed connectors act as obstacles.
        /// </summary>
        internal void CorrectOffset(NShape excludeConnector = null)
        {
            var documentConnectors = new List<NStepConnector>(GetConnectorsFromDocument());
            if (excludeConnector != null)
                documentConnectors.Remove(GetConnector(excludeConnector));

            if (documentConnectors.Count == 0)
                return;

            // Ascending height means shorter connectors get the smaller offsets first, and taller
            // ones are pushed further out past them.
            documentConnectors.Sort((a, b) => (int) (a.Height - b.Height));
            var processed = new List<NStepConnector>();
            foreach (var connector in documentConnectors)
            {
                FindConnectorLocation(connector, processed);
                processed.Add(connector);
            }
        }

        /// <summary>
        /// Obstacle candidates are step connectors inside any group on the layer, whatever their
        /// direction, except this one. The candidates are then narrowed to those already processed.
        /// </summary>
        private void FindConnectorLocation(NStepConnector connector, IList<NStepConnector> processed)
        {
            var connectors = connector.Drawing.ActiveLayer.Nodes
                                      .OfType<NGroup>()
                                      .SelectMany(item => item.Shapes.Nodes.OfType<NStepConnector>())
                                      .Where(item => item != connector)
                                      .ToList();
            var points = GetMiddlePoints(connector).ToList();
            if (points.Count != 2)
                throw new InvalidOperationException();

            // With start X 200 and _offset 34, the bands tried are at X 234, 268, 302 and so on,
            // until one is clear.
            var offsetX = _offset;
            while (true)
            {
                var baseX = connector.StartPoint.X;
                // The first connector placed, or one with no neighbours, takes the first offset at
                // once.
                if (connectors.Count == 0 || processed.Count == 0 ||
                    !processed.Intersect(GetIntersectingConnectorsByPoints(connectors,
                                                     new[]
                                                     {
                                                         new NPointF(baseX + offsetX, points[0].Y),
                                                         new NPointF(baseX + offsetX, points[1].Y)
                                                     }))
                              .Any())
                {
                    ((NStep3Connector) connector).MiddleControlPointOffset = offsetX;
                    // Arrow for switching to a new visualization
                    ((NShape) ((NShapeCollection) connector.ParentNode).GetChildByName(RectangleName)).Location =
                        new NPointF(connector.Points[1].X - 16, connector.ModelPinPoint.Y - 16);
                    break;
                }

                offsetX += _offset;
            }
        }

        /// <summary>
        /// The connector is plugged before its Points and ModelPinPoint are read, because those
        /// come from the plugged geometry. The image is centred on the vertical run and named
        /// RectangleName so FindConnectorLocation can move it later.
        /// </summary>
        private void Connect(NShape shape, NShape from, NShape to)
        {
            var connector = GetConnector(shape);
            ConnectShapes(connector, from, to);

            var image = Resources.Screens_32;
            var point = new NPointF(connector.Points[1].X - image.Width / 2f,
                                    connector.ModelPinPoint.Y - image.Height / 2f);

            var trasitionActionImageShape = TransitionImageShapeFactory.Create(image, point, RectangleName);

            ((NGroup) shape).Shapes.AddChild(trasitionActionImageShape);
        }

        /// <summary>
        /// Only transitions whose connector is a group are checked. A Down transition whose end Y
        /// is above its start Y (for example start 300, end 100) becomes Up, and an Up transition
        /// ending below its start becomes Down. The same connector object is re-plugged, and
        /// CorrectOffset is not called here.
        /// </summary>
        internal static void OptimizeConnect(ScreenBaseShape shape, Func<TransitionDirection, ConnectorBaseBuilder> getBuilder)
        {
            var connectTypes = new List<TransitionToScreen>();
            var disconnectTypes = new List<TransitionToScreen>();
            foreach (var transition in shape.GetAllTransitions())
            {
                if (!(transition.Connector is NGroup group))
                    continue;

                var connector = GetConnector(group);
                if (connector.ModelEndPoint.Y < connector.ModelStartPoint.Y &&
                    transition.Direction == TransitionDirection.Down)
                {
                    connectTypes.Add(transition);
                }
                else if (connector.ModelEndPoint.Y > connector.ModelStartPoint.Y &&
                         transition.Direction == TransitionDirection.Up)
                {
                    disconnectTypes.Add(transition);
                }
            }

            // Pairs each collected list with the direction its transitions are switched to.
            var typesToConnectionType =
                new Dictionary<IEnumerable<TransitionToScreen>, TransitionDirection>
                {
                    { connectTypes, TransitionDirection.Up },
                    { disconnectTypes, TransitionDirection.Down }
                };
            foreach (var item in typesToConnectionType)
            {
                var direction = item.Value;
                foreach (var transit in item.Key)
                {
                    transit.Direction = direction;
                    var connector = GetConnector((NGroup) transit.Connector);
                    SetConnectorDirection(connector, direction);
                    var connectorBuilder = getBuilder(direction);
                    // The end shapes are read from the current plugs, two parents up from each
                    // inward port, before ConnectShapes re-plugs them.
                    var shapeTo = connector.EndPlug.InwardPort.ParentNode.ParentNode as NShape;
                    var shapeFrom = connector.StartPlug.InwardPort.ParentNode.ParentNode as NShape;
                    connectorBuilder.ConnectShapes(connector, shapeFrom, shapeTo);
                }
            }
        }

        private static void SetConnectorDirection(INDiagramElement connector, TransitionDirection newDirection)
        {
            connector.Name = newDirection == TransitionDirection.Up ? UpConnectorName : DownConnectorName;
        }

        /// <summary>
        /// The shape must be an NGroup. More than one step connector inside it throws, and the
        /// single one found is returned.
        /// </summary>
        internal static NStepConnector GetConnector(NShape shape)
        {
            var processorNode = ((NGroup) shape).Shapes.Children(new NInstanceOfTypeFilter(typeof(NStepConnector)));
            if (processorNode.Count > 1)
            {
                throw new InvalidOperationException();
            }

            return (NStepConnector) processorNode[0];
        }
    }
}
