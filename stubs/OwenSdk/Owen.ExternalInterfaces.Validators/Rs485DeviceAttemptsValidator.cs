// Stand-in for the IDE SDK's check of an RS-485 device's number of attempts: one byte.
using System;
using Owen.ExternalInterfaces.Interfaces;

namespace Owen.ExternalInterfaces.Validators
{
    public sealed class Rs485DeviceAttemptsValidator : BaseValidator<IRs485DeviceInfo>
    {
        public Rs485DeviceAttemptsValidator(BaseValidator<IRs485DeviceInfo> next) : base(next)
        {
            _request = new Rs485Request(Rs485ValidatingParameter.Attempts);
        }

        protected override bool IsValidValue(object newValue, IRs485DeviceInfo owner, Action<string> errorCallback)
        {
            return IsInRange(newValue, 0, byte.MaxValue, "The number of attempts", errorCallback);
        }
    }
}
