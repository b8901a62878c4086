// Stand-in for the IDE SDK's reference that can be moved to another variable.
namespace Owen.ProgrammableRelay
{
    public interface ICopyVariableReferenceTo
    {
        void CopyTo(IVariableDescriptor variableDescriptor);
    }
}
