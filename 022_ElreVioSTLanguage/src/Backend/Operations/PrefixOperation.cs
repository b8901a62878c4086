/*
 * An operation with one 16-bit argument emitted before the 2-byte opcode, 4 bytes in all; argument
 * 0x0005 with opcode word 0x8012 emits 05 00 12 80 on a little-endian machine.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.Backend.Operations;

internal class PrefixOperation : Operation
{
    public PrefixOperation(OpCode opCode, ushort argument, int stackMovement, int sourceLine = 0)
        : base(opCode, stackMovement, sourceLine)
    {
        Argument = argument;
    }

    public ushort Argument { get; }

    public override IEnumerable<byte> Emit() => BitConverter.GetBytes(Argument).Concat(base.Emit());

    public override ushort Size => 4;

    public override string ToString() =>
        $"Args: [0x{Argument:X}] {OpCode} [0x{RawOperation:X}] Stack: {StackMovement}";
}
