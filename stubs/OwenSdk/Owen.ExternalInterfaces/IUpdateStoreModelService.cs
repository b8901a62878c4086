// Stand-in for the IDE SDK's store of the device containers' values, updated by an element; the host implements it.
namespace Owen.ExternalInterfaces
{
    public interface IUpdateStoreModelService
    {
        void Update(string containerName, int uniqueId, string propertyName, object value);
    }
}
