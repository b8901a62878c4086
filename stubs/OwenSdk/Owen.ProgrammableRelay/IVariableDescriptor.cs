// Stand-in for the IDE SDK's program variable as the modules link to it; the IDE's variables implement it.
using Owen.General.Interfaces;

namespace Owen.ProgrammableRelay
{
    public interface IVariableDescriptor : IVariableStorage
    {
        string NameVariable { get; }

        VariableType TypeVariable { get; }

        bool IsEmpty { get; }

        IRealVariable GetVariable(ProgramCode program);
    }
}
