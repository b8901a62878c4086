// Stand-in for the IDE SDK's check that a variable's registers lie in one of the allowed register blocks.
using System;
using System.Collections.Generic;
using System.Linq;
using Owen.ExternalInterfaces.Interfaces;

namespace Owen.ExternalInterfaces.Validators
{
    public sealed class ModbusRegisterRangeValidator : BaseValidator<IRs485VariableInfo>
    {
        private readonly List<(uint Start, uint Count)> _ranges;

        public ModbusRegisterRangeValidator(IEnumerable<(uint Start, uint Count)> ranges, BaseValidator<IRs485VariableInfo> next) : base(next)
        {
            _ranges = ranges.ToList();
            _request = new Rs485Request(Rs485ValidatingParameter.AddressRegister);
        }

        protected override bool IsValidValue(object newValue, IRs485VariableInfo owner, Action<string> errorCallback)
        {
            var register = (ulong)Convert.ToUInt32(newValue);
            var end = register + (ulong)Math.Max(1, owner.GetRegisterCount());
            if (_ranges.Any(range => register >= range.Start && end <= (ulong)range.Start + range.Count))
            {
                return true;
            }
            errorCallback?.Invoke($"Register {register} is outside the registers allowed ({string.Join(", ", _ranges.Select(range => $"{range.Start}..{range.Start + range.Count - 1}"))}).");
            return false;
        }
    }
}
