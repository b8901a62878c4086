// Stand-in for the IDE SDK's kinds of memory area: reachable over the network, or of a remote module.
namespace Owen.ProgrammableRelay
{
    public enum StorageType
    {
        Network,
        Remote
    }
}
