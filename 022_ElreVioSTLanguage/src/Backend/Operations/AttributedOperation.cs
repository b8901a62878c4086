/*
 * An operation carrying a 32-bit variable attribute and a 16-bit argument, both emitted before its
 * opcode.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.Backend.Operations;

internal class AttributedOperation : Operation
{
    public AttributedOperation(OpCode opCode, VariableAttribute attribute, ushort argument, int stackMovement,
        int sourceLine)
        : base(opCode, stackMovement, sourceLine)
    {
        Attribute = attribute;
        Argument = argument;
    }

    public VariableAttribute Attribute { get; }

    public ushort Argument { get; }

    public override IEnumerable<byte> Emit()
    {
        // Emits 4 attribute bytes, then 2 argument bytes, then the 2-byte opcode, which is why
        // Size is 8; BitConverter uses the machine's byte order.
        return BitConverter.GetBytes(Attribute.Value)
            .Concat(BitConverter.GetBytes(Argument))
            .Concat(base.Emit());
    }

    public override ushort Size => 8;

    public override string ToString()
    {
        return $"Args: <0x{Attribute.Value:X}>[0x{Argument:X}] {OpCode} [0x{RawOperation:X}] Stack: {StackMovement}";
    }
}
