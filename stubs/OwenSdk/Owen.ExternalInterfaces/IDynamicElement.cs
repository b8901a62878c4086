// Stand-in for the IDE SDK's diagram element (an input or output of the program, of the device or of an
// extension module); the host implements it.
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces
{
    public interface IDynamicElement
    {
        void SetPortType(VariableType type, int index = -1);

        void OnPropertyTypeValueChanged(object sender, string propertyName, object oldValue);

        /// <summary>The input's or output's VariableIndex.</summary>
        int Index { get; }

        string Title { get; set; }
    }
}
