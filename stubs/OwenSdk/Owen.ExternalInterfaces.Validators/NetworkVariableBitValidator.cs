// Stand-in for the IDE SDK's check of a bit variable's bit: 0 to 15 and not taken by another bit
// variable in the same register.
using System;
using System.Linq;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces.Validators
{
    public sealed class NetworkVariableBitValidator : BaseValidator<IRs485VariableInfo>
    {
        public NetworkVariableBitValidator(BaseValidator<IRs485VariableInfo> next) : base(next)
        {
            _request = new Rs485Request(Rs485ValidatingParameter.BitInRegister);
        }

        protected override bool IsValidValue(object newValue, IRs485VariableInfo owner, Action<string> errorCallback)
        {
            if (owner.Type != VariableType.TYPE_BOOL)
            {
                return true;
            }
            var bit = Convert.ToUInt32(newValue);
            if (bit > 15)
            {
                errorCallback?.Invoke("The bit must be from 0 to 15.");
                return false;
            }
            var other = owner.DeviceModelInfo?.GetDeviceVariables().FirstOrDefault(item => !ReferenceEquals(item, owner)
                && item.Type == VariableType.TYPE_BOOL && item.Register == owner.Register && item.Bit == bit);
            if (other == null)
            {
                return true;
            }
            errorCallback?.Invoke($"Bit {bit} of register {owner.Register} is taken by the variable {other.Name}.");
            return false;
        }
    }
}
