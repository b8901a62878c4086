// Stand-in for the IDE SDK's element of the program diagram that stands for a device input or output.
namespace Owen.ProgrammableRelay
{
    public interface IDynamicElement
    {
        /// <summary>The input's or output's VariableIndex.</summary>
        int Index { get; }

        string Title { get; set; }
    }
}
