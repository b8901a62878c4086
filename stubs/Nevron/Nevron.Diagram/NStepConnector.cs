// Stand-in for Nevron's step connector between two ports: while both plugs are connected its points follow
// the ports (out of the start port sideways by the middle offset, along, and into the end port).
using System;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NStepConnector : NPathShape
    {
        public NPlug StartPlug { get; private set; } = new NPlug();

        public NPlug EndPlug { get; private set; } = new NPlug();

        public float MiddleControlPointOffset { get; set; }

        public override NPointF[] Points
        {
            get
            {
                if (StartPlug.InwardPort?.Shape == null || EndPlug.InwardPort?.Shape == null)
                {
                    return base.Points;
                }
                var start = StartPlug.InwardPort.Location;
                var end = EndPlug.InwardPort.Location;
                var x = start.X + MiddleControlPointOffset;
                return new[] { start, new NPointF(x, start.Y), new NPointF(x, end.Y), end };
            }
            set => base.Points = value;
        }

        /// <summary>The middle of the connector's middle segment.</summary>
        public NPointF ModelPinPoint
        {
            get
            {
                var points = Points;
                if (points.Length < 3)
                {
                    return points.Length > 0 ? points[0] : NPointF.Empty;
                }
                return new NPointF((points[1].X + points[2].X) / 2, (points[1].Y + points[2].Y) / 2);
            }
        }

        protected override void CloneChildren(NDiagramElement source)
        {
            base.CloneChildren(source);
            StartPlug = new NPlug();
            EndPlug = new NPlug();
        }

        /// <summary>The shape the start plug is connected to.</summary>
        public NShape FromShape => StartPlug.InwardPort?.Shape as NShape;

        /// <summary>The shape the end plug is connected to.</summary>
        public NShape ToShape => EndPlug.InwardPort?.Shape as NShape;
    }
}
