// Stand-in for the IDE SDK's check of an RS-485 device's Modbus address: 1 to 247.
using System;
using Owen.ExternalInterfaces.Interfaces;

namespace Owen.ExternalInterfaces.Validators
{
    public sealed class Rs485DeviceAddressValidator : BaseValidator<IRs485DeviceInfo>
    {
        public Rs485DeviceAddressValidator(BaseValidator<IRs485DeviceInfo> next) : base(next)
        {
            _request = new Rs485Request(Rs485ValidatingParameter.Address);
        }

        protected override bool IsValidValue(object newValue, IRs485DeviceInfo owner, Action<string> errorCallback)
        {
            return IsInRange(newValue, 1, 247, "The address", errorCallback);
        }
    }
}
