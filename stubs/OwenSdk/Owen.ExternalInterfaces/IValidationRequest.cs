// Stand-in for the IDE SDK's validation request: which value a validator chain is asked to check.
namespace Owen.ExternalInterfaces
{
    public interface IValidationRequest
    {
        bool Equals(IValidationRequest request);
    }
}
