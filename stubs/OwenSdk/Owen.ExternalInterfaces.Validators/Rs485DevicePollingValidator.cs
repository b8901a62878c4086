// Stand-in for the IDE SDK's check of an RS-485 device's polling period in ms: 16 bits.
using System;
using Owen.ExternalInterfaces.Interfaces;

namespace Owen.ExternalInterfaces.Validators
{
    public sealed class Rs485DevicePollingValidator : BaseValidator<IRs485DeviceInfo>
    {
        public Rs485DevicePollingValidator(BaseValidator<IRs485DeviceInfo> next) : base(next)
        {
            _request = new Rs485Request(Rs485ValidatingParameter.Polling);
        }

        protected override bool IsValidValue(object newValue, IRs485DeviceInfo owner, Action<string> errorCallback)
        {
            return IsInRange(newValue, 0, ushort.MaxValue, "The polling period", errorCallback);
        }
    }
}
