// Stand-in for the IDE SDK's property of a control element.
namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IElementProperty
    {
        object Value { get; set; }
    }
}
