// Stand-in for Nevron's three-segment step connector.
using System;

namespace Nevron.Diagram
{
    [Serializable]
    public class NStep3Connector : NStepConnector
    {
        public NStep3Connector(bool useMiddleControlPointPercent, float middleControlPointPercent, float middleControlPointOffset, bool flipped)
        {
            // Only the offset is kept here, and the other three arguments are ignored. Nevron's
            // connector uses them.
            MiddleControlPointOffset = middleControlPointOffset;
        }
    }
}
