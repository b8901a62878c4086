// Stand-in for the IDE SDK's kinds of places that refer to a variable.
namespace Owen.ProgrammableRelay
{
    public enum ReferenceToDocumentType
    {
        Document,
        ExternalInterfaces,
        ControlElement,
        Loop,
        VariableDescriptor
    }
}
