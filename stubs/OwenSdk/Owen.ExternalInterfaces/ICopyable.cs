// Stand-in for the IDE SDK's copy of one element's settings into another of its kind.
namespace Owen.ExternalInterfaces
{
    public interface ICopyable
    {
        void CopyTo(object other);
    }
}
