// Stand-in for the IDE SDK's kinds of document that a reference to a variable comes from.
namespace Owen.ProgrammableRelay
{
    public enum ReferenceToDocumentType
    {
        VariableDescriptor,
        ExternalInterfaces
    }
}
