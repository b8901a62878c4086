// Stand-in for the IDE SDK's check of an RS-485 device's reply timeout in ms: 16 bits.
using System;
using Owen.ExternalInterfaces.Interfaces;

namespace Owen.ExternalInterfaces.Validators
{
    public sealed class Rs485DeviceTimeoutValidator : BaseValidator<IRs485DeviceInfo>
    {
        public Rs485DeviceTimeoutValidator(BaseValidator<IRs485DeviceInfo> next) : base(next)
        {
            _request = new Rs485Request(Rs485ValidatingParameter.Timeout);
        }

        protected override bool IsValidValue(object newValue, IRs485DeviceInfo owner, Action<string> errorCallback)
        {
            return IsInRange(newValue, 0, ushort.MaxValue, "The timeout", errorCallback);
        }
    }
}
