/*
 * The base bytecode instruction, holding an opcode, its effect on stack depth and its source line.
 * It emits the opcode as a 2-byte word with the high bit set. Subclasses add argument bytes and
 * override Size to match, because network offsets are summed from Size.
 */
using System;
using System.Collections.Generic;

namespace ElreVio.STLanguage.Backend.Operations;

internal class Operation
{
    private const ushort _operationMask = 0x8000;

    public Operation(OpCode opCode, int stackMovement, int sourceLine)
    {
        OpCode = opCode;
        StackMovement = stackMovement;
        SourceLine = sourceLine;
    }

    public OpCode OpCode { get; }

    public int StackMovement { get; }

    public int SourceLine { get; }

    public virtual IEnumerable<byte> Emit() => MaskedOperation;

    public virtual ushort Size => 2;

    protected ushort RawOpCode => (ushort) OpCode;

    protected byte[] MaskedOperation => BitConverter.GetBytes(RawOperation);

    /// <summary>
    /// Opcode 0x12 becomes 0x8012.
    /// </summary>
    protected ushort RawOperation => (ushort)(RawOpCode | _operationMask);

    public override string ToString() =>
        $"{OpCode} [0x{RawOperation:X}] Stack: {StackMovement}";
}
