using System.Collections.Generic;

namespace ElreVio.LibraryGraphDisplay.ControlsProperties
{
    /// <summary>
    /// The properties of a control, in the order the property grid and the packer show them.
    /// </summary>
    public class PropertyCollection : List<BasePropertyElement>
    {
        public PropertyCollection()
        {
        }

        public PropertyCollection(IEnumerable<BasePropertyElement> properties) : base(properties)
        {
        }
    }
}
