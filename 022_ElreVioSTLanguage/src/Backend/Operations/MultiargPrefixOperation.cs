/*
 * An operation with any number of 16-bit arguments, all emitted in array order before the opcode.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.Backend.Operations;

internal class MultiargPrefixOperation : Operation
{
    private readonly ushort[] _arguments;

    public MultiargPrefixOperation(OpCode opCode, ushort[] arguments, int stackMovement, int sourceLine)
        : base(opCode, stackMovement, sourceLine)
    {
        _arguments = arguments;
    }

    public IReadOnlyList<ushort> Arguments => _arguments;

    public override IEnumerable<byte> Emit() => Arguments.SelectMany(arg => BitConverter.GetBytes(arg)).Concat(base.Emit());

    /// <summary>
    /// Each argument takes two bytes and the opcode two more, so three arguments, as StackStack
    /// uses, give 8.
    /// </summary>
    public override ushort Size => (ushort) (_arguments.Length * 2 + 2);

    public override string ToString() =>
        $"Args: [{string.Join("] [", Arguments.Select(a => a.ToString("X")))}] {OpCode} [0x{RawOperation:X}] Stack: {StackMovement}";
}
