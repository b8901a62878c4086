// Stand-in for the IDE SDK's check that a variable's registers do not overlap another variable of its
// device (two bit variables may share a register).
using System;
using System.Linq;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces.Validators
{
    public sealed class NetworkVariableAddressValidator : BaseValidator<IRs485VariableInfo>
    {
        public NetworkVariableAddressValidator(BaseValidator<IRs485VariableInfo> next) : base(next)
        {
            _request = new Rs485Request(Rs485ValidatingParameter.AddressRegister);
        }

        protected override bool IsValidValue(object newValue, IRs485VariableInfo owner, Action<string> errorCallback)
        {
            var register = Convert.ToUInt32(newValue);
            var end = register + (uint)Math.Max(1, owner.GetRegisterCount());
            var other = owner.DeviceModelInfo?.GetDeviceVariables().FirstOrDefault(item => !ReferenceEquals(item, owner)
                && !(item.Type == VariableType.TYPE_BOOL && owner.Type == VariableType.TYPE_BOOL)
                && item.Register < end && register < item.Register + (uint)Math.Max(1, item.GetRegisterCount()));
            if (other == null)
            {
                return true;
            }
            errorCallback?.Invoke($"Register {register} overlaps the variable {other.Name}.");
            return false;
        }
    }
}
