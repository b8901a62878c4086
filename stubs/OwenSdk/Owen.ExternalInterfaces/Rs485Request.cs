// Stand-in for the IDE SDK's validation request of an RS-485 value: equal to another for the same parameter.
namespace Owen.ExternalInterfaces
{
    public sealed class Rs485Request : IValidationRequest
    {
        private readonly Rs485ValidatingParameter _parameter;

        public Rs485Request(Rs485ValidatingParameter parameter)
        {
            _parameter = parameter;
        }

        public bool Equals(IValidationRequest request)
        {
            return request is Rs485Request other && other._parameter == _parameter;
        }

        public override string ToString() => _parameter.ToString();
    }
}
