// Stand-in for Nevron's routing and bridge managers of a drawing, which the parts switch off.
namespace Nevron.Diagram
{
    public class NRoutingManager
    {
        public bool Enabled { get; set; } = true;
    }
}
