/*
 * Emits the operations that read and write the current function's variables, appending them to the
 * caller's NetworkOperationsCollection and returning it so calls can be chained. Stack positions
 * from the function environment become offsets from the current top by adding the collection's
 * StackDelta at the moment each operation is built. That makes the order of Add calls matter.
 * Scalars use SGet and SPut, whole arrays are copied as blocks with StackStack, and single
 * elements go through RsGet and RsPut, with the array size carried in a VariableAttribute.
 */
using System.Linq;
using ElreVio.STLanguage.Backend.Environments;
using ElreVio.STLanguage.Backend.Operations;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree;
using ElreVio.STLanguage.SyntaxTree.Expressions;
using ElreVio.STLanguage.SyntaxTree.Statements;

namespace ElreVio.STLanguage.Backend;

internal class VariableAccessCompiler
{
    private ProgramEnvironment _moduleEnvironment;
    private CompilationEnvironment _compilationEnvironment;
    private FunctionCompilationEnvironment _functionEnvironment;

    public VariableAccessCompiler(
        ProgramEnvironment moduleEnvironment,
        CompilationEnvironment compilationEnvironment,
        FunctionCompilationEnvironment functionEnvironment)
    {
        _moduleEnvironment = moduleEnvironment;
        _compilationEnvironment = compilationEnvironment;
        _functionEnvironment = functionEnvironment;
    }

    public NetworkOperationsCollection CompileVariableInvocation(string variable,
        ISyntaxNode node,
        NetworkOperationsCollection networkOperations)
    {
        if (_functionEnvironment.IsArrayVariable(variable))
        {
            var size = (ushort) _functionEnvironment.GetArraySizeByName(variable);
            networkOperations.Add(new PrefixOperation(OpCode.MultiPush, size, size, node.Line));
            // Positions are relative to the stack top, so the current delta is added after
            // MultiPush, which already moved it by size. StackStack takes source, destination and
            // length; the pushed block is at the top (0).
            var arg = (ushort) (_functionEnvironment.GetVariableStackPosition(variable) + networkOperations.StackDelta);
            // With position 3, delta 2 and size 4, MultiPush raises the delta to 6, so the source
            // is 9.
            networkOperations.Add(new MultiargPrefixOperation(
                OpCode.StackStack,
                new[] {arg, (ushort) 0, size},
                stackMovement: 0,
                sourceLine: node.Line
            ));
        }
        else
        {
            // The offset is taken before SGet is added, so it leaves out the slot SGet pushes:
            // position 3 with delta 2 gives 5.
            var arg = (ushort) (_functionEnvironment.GetVariableStackPosition(variable) + networkOperations.StackDelta);
            networkOperations.Add(new PrefixOperation(OpCode.SGet, arg, 1, node.Line));
        }

        return networkOperations;
    }

    public NetworkOperationsCollection CompileReadFromArrayIndex(ArrayIndexInvocationExpression aie,
        NetworkOperationsCollection networkOperations)
    {
        var arraySize = _functionEnvironment.GetArraySizeByName(aie.Name);
        // The offset uses the delta before RsGet is added; RsGet's net stack movement is 0.
        var arg = (ushort) (_functionEnvironment.GetVariableStackPosition(aie.Name) + networkOperations.StackDelta);
        var attr = new VariableAttribute(4, 0, arraySize);
        networkOperations.Add(new AttributedOperation(OpCode.RsGet, attr, arg, stackMovement: 0, sourceLine: aie.Line));

        return networkOperations;
    }

    public NetworkOperationsCollection CompileVariableAssignment(AssignmentStatement aStm,
        NetworkOperationsCollection networkOperations, StType targetType)
    {
        // Computed once, before any operation here is added, so both branches use the delta as the
        // caller left it: position 3 and delta 5 give 8.
        var currentVariableDelta =
            (ushort) (_functionEnvironment.GetVariableStackPosition(aStm.Target.Identifier) +
                      networkOperations.StackDelta);

        NetworkOperationsCollection CompileLocalArrayAssignment()
        {
            var size = (ushort) _functionEnvironment.GetArraySizeByName(aStm.Target.Identifier);

            // The value is the block at the top (0); it is copied to the target's offset.
            networkOperations.Add(new MultiargPrefixOperation(OpCode.StackStack,
                new[] {(ushort) 0, currentVariableDelta, size},
                stackMovement: 0,
                sourceLine: aStm.Line));
            // Removes size slots from the top after the copy, lowering StackDelta by size.
            networkOperations.Add(new PrefixOperation(OpCode.MultiDrop, size, -size, aStm.Line));
            return networkOperations;
        }

        NetworkOperationsCollection CompileLocalVariableAssignment()
        {
            networkOperations.Add(new PrefixOperation(OpCode.SPut, argument: currentVariableDelta, stackMovement: -1,
                sourceLine: aStm.Line));
            return networkOperations;
        }

        // The branch is chosen from the passed target type, while the read path asks the function
        // environment.
        return targetType is ArrayType
            ? CompileLocalArrayAssignment()
            : CompileLocalVariableAssignment();
    }


    public NetworkOperationsCollection CompileArrayElementAssignment(AssignmentStatement aStm,
        NetworkOperationsCollection networkOperations, ArrayType targetType)
    {
        var arg = (ushort) (_functionEnvironment.GetVariableStackPosition(aStm.Target.Identifier) +
                            networkOperations.StackDelta);
        // The array size is the element count of its one range, the same size the read path uses.
        var attr = new VariableAttribute(4, 0,
            _functionEnvironment.GetArraySizeByName(aStm.Target.Identifier));
        // The offset uses the delta before RsPut is added; RsPut then lowers the delta by 2.
        networkOperations.Add(new AttributedOperation(OpCode.RsPut, attr, arg, stackMovement: -2, sourceLine: aStm.Line));

        return networkOperations;
    }
}
