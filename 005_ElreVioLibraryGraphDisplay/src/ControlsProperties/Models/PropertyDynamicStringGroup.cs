using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Models;

namespace ElreVio.LibraryGraphDisplay.ControlsProperties.Models
{
    /// <summary>
    /// The texts of a dynamic text, one per value of its variable.
    /// </summary>
    public class PropertyDynamicStringGroup : BasePropertyElement
    {
        public PropertyDynamicStringGroup(string name, DynamicStringGroup strings) : base(name, VariableType.None, strings)
        {
        }

        public DynamicStringGroup StringGroup => Value as DynamicStringGroup;
    }
}
