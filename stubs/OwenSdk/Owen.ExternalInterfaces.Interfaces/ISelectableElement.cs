// Stand-in for the IDE SDK's element whose properties the property panel shows when it is selected.
namespace Owen.ExternalInterfaces.Interfaces
{
    public interface ISelectableElement
    {
        object GetSelectableElementProperty();
    }
}
