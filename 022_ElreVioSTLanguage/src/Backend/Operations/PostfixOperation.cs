/*
 * An opcode followed by a 32-bit argument, 6 bytes in all. Patch replaces the argument after
 * creation, so a jump can be added before its target offset is known and filled in later, before
 * it is emitted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.Backend.Operations;

internal class PostfixOperation : Operation
{
    public PostfixOperation(OpCode opCode, uint argument, int stackMovement, int sourceLine = 0)
        : base(opCode, stackMovement, sourceLine)
    {
        Argument = argument;
    }

    public uint Argument { get; private set; }

    public override IEnumerable<byte> Emit() => base.Emit().Concat(BitConverter.GetBytes(Argument));

    public void Patch(uint arg) => Argument = arg;

    public override ushort Size => 6;

    public override string ToString() =>
        $"{OpCode} [0x{RawOperation:X}] Args: <0x{Argument:X}> Stack: {StackMovement}";
}
