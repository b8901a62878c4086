// Stand-in for the IDE SDK's request that tells a validator chain which check to run.
namespace Owen.ExternalInterfaces
{
    public interface IValidationRequest
    {
        bool Equals(IValidationRequest request);
    }
}
