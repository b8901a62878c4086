using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.ControlsProperties.Models
{
    /// <summary>
    /// The property grid's row that opens the actions editor of a device button; it holds no value of its own.
    /// </summary>
    public class PropertyButtonsCombindedProperty : BasePropertyElement
    {
        public PropertyButtonsCombindedProperty(string name, VariableType type) : base(name, type, null)
        {
        }
    }
}
