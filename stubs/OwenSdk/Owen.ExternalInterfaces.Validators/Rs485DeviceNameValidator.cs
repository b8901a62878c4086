// Stand-in for the IDE SDK's check of an RS-485 device's name: not empty.
using System;
using Owen.ExternalInterfaces.Interfaces;

namespace Owen.ExternalInterfaces.Validators
{
    public sealed class Rs485DeviceNameValidator : BaseValidator<IRs485DeviceInfo>
    {
        public Rs485DeviceNameValidator(BaseValidator<IRs485DeviceInfo> next) : base(next)
        {
            _request = new Rs485Request(Rs485ValidatingParameter.Name);
        }

        protected override bool IsValidValue(object newValue, IRs485DeviceInfo owner, Action<string> errorCallback)
        {
            if (!string.IsNullOrWhiteSpace(newValue as string))
            {
                return true;
            }
            errorCallback?.Invoke("The device name must not be empty.");
            return false;
        }
    }
}
