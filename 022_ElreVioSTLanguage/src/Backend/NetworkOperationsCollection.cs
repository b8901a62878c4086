/*
 * Collects one network's operations in order, tracking the running stack delta, its peak and the
 * byte offset just past the last operation. Continue and exit jumps are grouped per loop scope on
 * stacks, so nested loops keep separate lists. Return jumps form one list for the whole network.
 * All three are kept so they can be patched once their targets are known. OpenCycleScope must be
 * called before any AddContinueUsageInScope or AddExitUsageInScope, and CloseCycleScope pops the
 * innermost pair.
 */
using System.Collections.Generic;
using ElreVio.STLanguage.Backend.Operations;

namespace ElreVio.STLanguage.Backend;

internal class NetworkOperationsCollection
{
    private readonly List<Operation> _operations = new();
    private readonly Stack<List<PostfixOperation>> _continueOperations = new();
    private readonly Stack<List<PostfixOperation>> _exitOperations = new();
    private readonly List<PostfixOperation> _returnOperations = new();

    private int _stackDelta;
    private int _maxStackDelta;
    private readonly int _initialStackSize;

    public NetworkOperationsCollection(int initialStackDelta, int initialStackSize)
    {
        _stackDelta = initialStackDelta;
        _initialStackSize = initialStackSize;
    }

    public int StackDelta
    {
        get => _stackDelta;
        private set
        {
            _stackDelta = value;
            // Only values set here can raise the peak, so the constructor's starting delta is
            // never recorded in it.
            if (_stackDelta > _maxStackDelta)
                _maxStackDelta = _stackDelta;
        }
    }

    public ushort LastOpOffset { get; private set; }

    /// <summary>
    /// An initial stack size of 3 and a peak delta of 5 give 8.
    /// </summary>
    public int MaxStackDelta => _maxStackDelta + _initialStackSize;

    public void Add(Operation operation)
    {
        _operations.Add(operation);
        StackDelta += operation.StackMovement;
        LastOpOffset += operation.Size;
    }

    public void AddContinueUsageInScope(PostfixOperation operation) => _continueOperations.Peek().Add(operation);

    public void AddExitUsageInScope(PostfixOperation operation) => _exitOperations.Peek().Add(operation);

    public void AddReturnUsageInScope(PostfixOperation operation) => _returnOperations.Add(operation);

    public void OpenCycleScope()
    {
        _continueOperations.Push(new List<PostfixOperation>());
        _exitOperations.Push(new List<PostfixOperation>());
    }

    public (IReadOnlyList<PostfixOperation> continueOperations, IReadOnlyList<PostfixOperation> exitOperations)
        CloseCycleScope() => (_continueOperations.Pop(), _exitOperations.Pop());

    public IReadOnlyList<PostfixOperation> ReturnOperations => _returnOperations;

    public IReadOnlyList<Operation> Operations => _operations;
}
