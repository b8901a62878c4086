// Stand-in for the IDE SDK's reader of a saved object (a module's model, or the host's descriptions) from its text.
namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IModelDeserializable<T>
    {
        T Deserialize(string data);
    }
}
