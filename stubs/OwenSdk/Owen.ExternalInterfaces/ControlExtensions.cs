// Stand-in for the IDE SDK's control helper: turns double buffering of a control on or off.
using System.Reflection;
using System.Windows.Forms;

namespace Owen.ExternalInterfaces
{
    public static class ControlExtensions
    {
        public static void SetDoubleBuffered(this Control control, bool value)
        {
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, value, null);
        }
    }
}
