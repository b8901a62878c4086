// Stand-in for the IDE SDK's writer of an element's model as text for the project file.
namespace Owen.ExternalInterfaces
{
    public interface IModelSerializable
    {
        string Serialize();
    }
}
