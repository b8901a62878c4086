// Stand-in for Nevron's persistency formats.
namespace Nevron.Serialization
{
    public enum PersistencyFormat
    {
        Binary
    }
}
