/*
 * Translates the parsed function units of a program into stack-machine operation networks, one
 * network per function. Compile first numbers the functions through a shared compilation
 * environment. CompileFunctionToNetwork then builds a LocalEnvironments bundle for each function
 * and walks its syntax tree: CompileStatement dispatches statements and CompileExpressionTree
 * dispatches expressions, and both append operations to one NetworkOperationsCollection that
 * tracks the running stack delta. Jumps are emitted with a placeholder target and patched once the
 * target offset is known, and loops open and close a cycle scope so CONTINUE and EXIT jumps inside
 * them are patched when the loop ends. Calls between user functions are recorded in a
 * CallsDependencyService, which is read only after every network is compiled, to size each
 * network's stack together with its callees.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ElreVio.STLanguage.Backend.Environments;
using ElreVio.STLanguage.Backend.Operations;
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree;
using ElreVio.STLanguage.SyntaxTree.Expressions;
using ElreVio.STLanguage.SyntaxTree.Statements;

namespace ElreVio.STLanguage.Backend;

/// <summary>
/// Holds the program-wide environment and the units to compile; one Compile call produces the whole
/// ProgramCode.
/// </summary>
internal class Compiler
{
	/// <summary>
	/// Program-wide symbol table, used to look up function signatures by name for each compiled
	/// function and each call, and handed to every VariableAccessCompiler.
	/// </summary>
	private readonly ProgramEnvironment _moduleEnvironment;
	private readonly List<ICompilationUnit> _units;

	public Compiler(ProgramEnvironment moduleEnvironment, IEnumerable<ICompilationUnit> units)
	{
		_moduleEnvironment = moduleEnvironment;
		// Copied to a list because Compile enumerates the units twice, once to number the
		// functions and once to compile them.
		_units = units.ToList();
	}

	/// <summary>
	/// Every function name gets a network number before any body is compiled, so a call can refer
	/// to a function whose unit comes later. Each unit is then compiled, and the final networks are
	/// built with stack sizes that take the recorded calls into account.
	/// </summary>
	public ProgramCode Compile()
	{
		// Create compilation environment
		var compileEnvironment = new CompilationEnvironment(
			_units.Select(GetFunctionStatement)
				.Select(s => s.Name));
		// Create compile environment for each function in the compilation unit
		var callsDependencyService = new CallsDependencyService();
		// Each unit is compiled against the shared compilation environment and call-dependency
		// service. ToList makes all compilation finish here, once per unit, so the call graph is
		// complete before any stack total is computed below.
		var networks = _units.Select(u => (GetFunctionStatement(u), u)).Select(pair => CompileFunctionToNetwork(
			pair.Item1, compileEnvironment, pair.Item2.Environment, callsDependencyService, pair.Item2.SourceFile)).ToList();
		// Maps each network number to that network's own peak stack use; the calculation below
		// combines these with the recorded call edges to size each network.
		var networksToLocalStackSize = networks.ToDictionary(n => n.Number, n => n.MaxStackSize);
		return new ProgramCode(networks.Select(n => new PCodeNetwork(
			n.Number,
			n.Operations,
			StackCalculationService.CalculateMaxStackSizeForCompiledNetwork(n.Number, networksToLocalStackSize,
				callsDependencyService),
			n.SourceFile)));
	}

	/// <summary>
	/// Returns the unit's single top-level FUNCTION. With none, the null result turns into a
	/// CompilationException; with several, SingleOrDefault throws InvalidOperationException
	/// instead.
	/// </summary>
	internal static FunctionStatement GetFunctionStatement(ICompilationUnit unit)
	{
		return unit.AST.RootNodes
			       .Select(n => n.InnerNode)
			       .OfType<FunctionStatement>()
			       .SingleOrDefault() ??
		       throw new CompilationException(Resources.CompilerError_OnlyFunctionsSupportedForCompilation);
	}

	private CompiledNetwork CompileFunctionToNetwork(
		FunctionStatement statement,
		CompilationEnvironment compilationEnvironment,
		ProgramEnvironment environment,
		CallsDependencyService callsDependencyService,
		string sourceFile)
	{
		// Network number assigned to this function name by the compilation environment; it must
		// fit a ushort because FunctionCompilationEnvironment and the jump labels carry it as one.
		var netNumber = compilationEnvironment.GetFunctionNetwork(statement.Name);
		if (netNumber > ushort.MaxValue)
			throw new CompilationException(Resources.CompilerError_TooManyNetworksHaveBeenAllocated);
		// The function must also be declared in the program-wide environment, which supplies its
		// locals, arguments and return type.
		var func = _moduleEnvironment.GetFunction(statement.Name) ?? throw new CompilationException(
			Resources.ProgramError_FunctionIsNotDeclared.Format(statement.Name));
		var functionEnvironment = new FunctionCompilationEnvironment(func, (ushort)netNumber);
		// The collection starts its stack delta at minus the locals' size, so the pushes made for
		// the locals in CompileFunction count up from there; the second value is the function's
		// stack size plus one.
		var functionLocalsSizeOnStack = StackCalculationService.CalculateStackSizeForVariables(func.Locals);
		var functionReturnValueSizeOnStack = StackCalculationService.CalculateStackSizeForFunction(func) + 1;
		var networkOperations = new NetworkOperationsCollection(-functionLocalsSizeOnStack, functionReturnValueSizeOnStack);
		var variableAccessCompiler = new VariableAccessCompiler(_moduleEnvironment, compilationEnvironment,
			functionEnvironment);
		// The unit's own environment is stored as ModuleEnvironment here, and the assignment
		// compilers use it to look up variable types; function lookups still go through the
		// compiler-wide _moduleEnvironment.
		var environments = new LocalEnvironments(environment, compilationEnvironment, functionEnvironment,
			callsDependencyService, variableAccessCompiler);
		// Compiling the FunctionStatement itself emits the prologue, the body and the epilogue;
		// the returned collection supplies both the operations and the peak stack delta.
		var operations = CompileStatement(statement, environments, networkOperations);
		return new CompiledNetwork(netNumber, operations.Operations, operations.MaxStackDelta, sourceFile);
	}

	/// <summary>
	/// Dispatches one statement to its compiler; each branch appends to the given collection and
	/// returns it. Assignments are split by target kind, empty statements emit nothing, and any
	/// other statement type raises a CompilationException naming the type.
	/// </summary>
	private NetworkOperationsCollection CompileStatement(
		IStatement statement,
		LocalEnvironments environment,
		NetworkOperationsCollection networkOperations)
	{
		return statement switch
		{
			FunctionStatement f => CompileFunction(f, environment, networkOperations),
			WhileStatement whileStatement => CompileWhileLoop(whileStatement, environment, networkOperations),
			RepeatStatement repeatStatement => CompileRepeatLoop(repeatStatement, environment, networkOperations),
			ForStatement forStatement => CompileForLoop(forStatement, environment, networkOperations),
			ContinueStatement continueStatement => CompileContinue(continueStatement, environment, networkOperations),
			ExitStatement exitStatement => CompileExit(exitStatement, environment, networkOperations),
			ReturnStatement returnStatement => CompileReturn(returnStatement, environment, networkOperations),
			IfStatement ifStatement => CompileIf(ifStatement, environment, networkOperations),
			CaseOfStatement caseOfStatement => CompileCaseOf(caseOfStatement, environment, networkOperations),
			AssignmentStatement {Target: VariableAssignmentTarget} aStm =>
				CompileVariableAssignment(aStm, environment, networkOperations),
			AssignmentStatement {Target: ArrayAssignmentTarget} aStm =>
				CompileArrayElementAssignment(aStm, (ArrayAssignmentTarget)aStm.Target, environment, networkOperations),
			AssignmentStatement {Target: BitAssignmentTarget} aStm =>
				CompileBitAssignment(aStm, (BitAssignmentTarget)aStm.Target, environment, networkOperations),
			EmptyStatement => networkOperations,
			_ => throw new CompilationException($"{statement.GetType()}")
		};
	}

	/// <summary>
	/// Emits the function frame: Enter, the initial values of the locals, the body, and then an
	/// epilogue that drops the reserved slots, keeps the return value with Exit and returns with
	/// RetFunc.
	/// </summary>
	private NetworkOperationsCollection CompileFunction(
		FunctionStatement f,
		LocalEnvironments environment,
		NetworkOperationsCollection networkOperations)
	{
		var env = environment.FunctionEnvironment;
		
		// Called right after the body is compiled, so every RETURN jump lands on the MultiDrop
		// below and still runs the epilogue instead of skipping it.
		void PatchReturnStatements()
		{
			var nextOpOffset = new OpLabelData(env.NetworkNumber, networkOperations.LastOpOffset);
			networkOperations.ReturnOperations.ForEach(op => op.Patch(nextOpOffset.ToArgument));
		}

		// Example: a stack size of 5 with a 1-slot return value reserves 4 slots, which MultiDrop
		// removes before Exit keeps the single return slot.
		var stackSize = (ushort)StackCalculationService.CalculateStackSizeForFunction(env.Function);
		var returnValueSize = (ushort)StackCalculationService.ArgumentToStackSize(env.Function.Type);
		var stackReserved = (ushort)(stackSize - returnValueSize);
		var argsSize = (ushort)StackCalculationService.CalculateArgumentStackSizeForFunction(env.Function);

		// Enter takes the argument size; the locals are then pushed one after another in
		// declaration order, each initial value taking the local's slot.
		networkOperations.Add(new PrefixOperation(OpCode.Enter, argsSize, 0, f.Line));
		foreach (var local in env.Function.Locals) InitializeLocalVariable(local, networkOperations);
		CompileBlocksBody(f, environment, networkOperations);
		PatchReturnStatements();
		// The delta of this drop is minus the reserved size, which brings the tracked stack back
		// to the return value alone.
		networkOperations.Add(new PrefixOperation(OpCode.MultiDrop, stackReserved, -(stackSize - returnValueSize), f.Line));
		networkOperations.Add(new PrefixOperation(OpCode.Exit, returnValueSize, 0, f.Line));
		networkOperations.Add(new Operation(OpCode.RetFunc, 0, f.Line));
		return networkOperations;
	}

	/// <summary>
	/// The value is compiled with the target variable's declared type, so an integer literal
	/// assigned to a REAL is pushed as float bits; the store itself is done by
	/// VariableAccessCompiler.
	/// </summary>
	private NetworkOperationsCollection CompileVariableAssignment(
		AssignmentStatement aStm,
		LocalEnvironments environment,
		NetworkOperationsCollection networkOperations)
	{
		var aType = environment.ModuleEnvironment.GetVariable(aStm.Target.Identifier).Type;
		CompileExpressionTree(aStm.Expression, environment, networkOperations, aType);
		return environment.VariableAccessCompiler.CompileVariableAssignment(aStm, networkOperations, aType);
	}

	/// <summary>
	/// The index is pushed first, shifted to a zero base, and the value second;
	/// VariableAccessCompiler consumes both in that order. Only one index expression is accepted,
	/// because Single throws on several.
	/// </summary>
	private NetworkOperationsCollection CompileArrayElementAssignment(
		AssignmentStatement aStm,
		ArrayAssignmentTarget at,
		LocalEnvironments environment,
		NetworkOperationsCollection networkOperations)
	{
		var arrayType = (ArrayType)environment.ModuleEnvironment.GetVariable(aStm.Target.Identifier).Type;
		CompileExpressionTree(at.InvocationExpressions.Single(), environment, networkOperations, StType.Int);
		NormalizeArrayStartIndex(networkOperations, arrayType, aStm.Line);
		CompileExpressionTree(aStm.Expression, environment, networkOperations, arrayType.ElementType);
		return environment.VariableAccessCompiler.CompileArrayElementAssignment(aStm, networkOperations, arrayType);
	}

	/// <summary>
	/// Read-modify-write of a single bit: the variable's current value, the bit index and the BOOL
	/// value are pushed, PutBit merges the three into one word (delta -2), and that word is stored
	/// back into the variable as an integer.
	/// </summary>
	private NetworkOperationsCollection CompileBitAssignment(
		AssignmentStatement aStm,
		BitAssignmentTarget bt,
		LocalEnvironments environment,
		NetworkOperationsCollection networkOperations)
	{
		environment.VariableAccessCompiler.CompileVariableInvocation(aStm.Target.Identifier,
			aStm, networkOperations);
		CompileExpressionTree(bt.InvocationExpression, environment, networkOperations, StType.Int);
		CompileExpressionTree(aStm.Expression, environment, networkOperations, StType.Bool);
		networkOperations.Add(new Operation(OpCode.PutBit, -2, aStm.Line));
		return environment.VariableAccessCompiler.CompileVariableAssignment(aStm, networkOperations, StType.Int);
	}

	/// <summary>
	/// Layout: condition, JumpNot to the end, body, Goto back to the condition. CONTINUE jumps go
	/// back to the condition, and EXIT jumps land after the Goto.
	/// </summary>
	private NetworkOperationsCollection CompileWhileLoop(
		WhileStatement whileStatement,
		LocalEnvironments environments,
		NetworkOperationsCollection networkOperations)
	{
		// Opened before anything is compiled, so CONTINUE and EXIT statements in the body are
		// collected for patching when CloseCycleScope runs.
		networkOperations.OpenCycleScope();
		var envs = environments.FunctionEnvironment;
		ushort currentNetwork = envs.NetworkNumber;
		// Taken before the condition is emitted, so this label is the condition's first operation.
		var startingOffset = new OpLabelData(currentNetwork, networkOperations.LastOpOffset);
		CompileExpressionTree(whileStatement.Condition, environments, networkOperations, StType.Bool);
		// uint.MaxValue is a placeholder target, patched below; JumpNot consumes the condition
		// value (delta -1).
		var jumpOutOfLoopOperation = new PostfixOperation(OpCode.JumpNot, uint.MaxValue, -1, whileStatement.Line);
		networkOperations.Add(jumpOutOfLoopOperation);
		CompileBlocksBody(whileStatement, environments, networkOperations);
		var moveToConditionOp = new PostfixOperation(OpCode.Goto, startingOffset.ToArgument, 0, whileStatement.Line);
		networkOperations.Add(moveToConditionOp);
		// The position right after the back jump, which is where the loop is left when the
		// condition is false.
		var nextOpOffset = new OpLabelData(currentNetwork, networkOperations.LastOpOffset);
		jumpOutOfLoopOperation.Patch(nextOpOffset.ToArgument);
		var(continueOperations, exitOperations) = networkOperations.CloseCycleScope();
		continueOperations.ForEach(op => op.Patch(startingOffset.ToArgument));
		exitOperations.ForEach(op => op.Patch(nextOpOffset.ToArgument));
		return networkOperations;
	}

	/// <summary>
	/// Layout: body, condition, JumpNot back to the body. The loop repeats while the UNTIL
	/// condition is false and falls through once it is true, so the body always runs at least once.
	/// </summary>
	private NetworkOperationsCollection CompileRepeatLoop(
		RepeatStatement repeatStatement,
		LocalEnvironments environments,
		NetworkOperationsCollection networkOperations)
	{
		networkOperations.OpenCycleScope();
		var envs = environments.FunctionEnvironment;
		ushort currentNetwork = envs.NetworkNumber;
		var startingOffset = new OpLabelData(currentNetwork, networkOperations.LastOpOffset);
		CompileBlocksBody(repeatStatement, environments, networkOperations);
		CompileExpressionTree(repeatStatement.Condition, environments, networkOperations, StType.Bool);
		var jumpOutOfLoopOperation = new PostfixOperation(OpCode.JumpNot, uint.MaxValue, -1, repeatStatement.Line);
		networkOperations.Add(jumpOutOfLoopOperation);
		// The fall-through position after the conditional jump, where EXIT jumps land.
		var nextOpOffset = new OpLabelData(currentNetwork, networkOperations.LastOpOffset);
		jumpOutOfLoopOperation.Patch(startingOffset.ToArgument);
		var (continueOperations, exitOperations) = networkOperations.CloseCycleScope();
		continueOperations.ForEach(op => op.Patch(startingOffset.ToArgument));
		exitOperations.ForEach(op => op.Patch(nextOpOffset.ToArgument));
		return networkOperations;
	}

	/// <summary>
	/// Layout: counter initialisation, condition, JumpNot to the end, body, iterator step, Goto to
	/// the condition. CONTINUE jumps go to the iterator step, and EXIT jumps go after the Goto.
	/// </summary>
	private NetworkOperationsCollection CompileForLoop(
		ForStatement forStatement,
		LocalEnvironments environments,
		NetworkOperationsCollection networkOperations)
	{
		networkOperations.OpenCycleScope();
		var envs = environments.FunctionEnvironment;
		ushort currentNetwork = envs.NetworkNumber;
		// The counter's initial assignment runs once, before the start label, so the Goto at the
		// end returns to the condition and not to the initialisation.
		CompileStatement(forStatement.CounterVariable, environments, networkOperations);
		var startingOffset = new OpLabelData(currentNetwork, networkOperations.LastOpOffset);
		// Evaluates Limit >= counter. The limit is pushed first and the counter is then copied
		// from its slot, and Ge compares the earlier-pushed value with the later one, in the same
		// order that CompileBinaryExpression uses.
		void CreateConditionExpression()
		{
			CompileExpressionTree(forStatement.Limit, environments, networkOperations, StType.Int);
			// Stack positions are counted from the top, so the variable's base position is offset
			// by the current delta; it is read after the limit is pushed, which has moved the top
			// by one.
			var varPos = (ushort)(envs.GetVariableStackPosition(forStatement.CounterVariable.Target.Identifier) +
			                      networkOperations.StackDelta);
			networkOperations.Add(new PrefixOperation(OpCode.SGet, varPos, 1, forStatement.Line));
			networkOperations.Add(new Operation(OpCode.Ge, -1, forStatement.Line));
		}

		CreateConditionExpression();
		var jumpOutOfLoopOperation = new PostfixOperation(OpCode.JumpNot, uint.MaxValue, -1, forStatement.Line);
		networkOperations.Add(jumpOutOfLoopOperation);
		CompileBlocksBody(forStatement, environments, networkOperations);
		// Labels the iterator step; CONTINUE jumps target this instead of the condition so that
		// the counter still advances.
		var startOfIteratorLabel = new OpLabelData(currentNetwork, networkOperations.LastOpOffset);
		// Copies the counter, adds the step and writes the sum back into the counter's slot,
		// leaving the stack as it was before.
		void CreateIterator()
		{
			var varPos = (ushort)(envs.GetVariableStackPosition(forStatement.CounterVariable.Target.Identifier) +
			                      networkOperations.StackDelta);
			networkOperations.Add(new PrefixOperation(OpCode.SGet, varPos, 1, forStatement.Line));
			// Without a step expression the increment is the constant 1.
			if (forStatement.Iterator != null) 
				CompileExpressionTree(forStatement.Iterator, environments, networkOperations, StType.Int);
			else
				networkOperations.Add(new PostfixOperation(OpCode.StackLoad, 1, 1, forStatement.Line));
			networkOperations.Add(new Operation(OpCode.Add, -1, forStatement.Line));
			// Recomputed because the SGet, the step and the Add have moved the delta since the
			// first lookup; after the Add the net change is +1, so the counter is one slot further
			// from the top.
			varPos = (ushort)(envs.GetVariableStackPosition(forStatement.CounterVariable.Target.Identifier) +
			                  networkOperations.StackDelta);
			networkOperations.Add(new PrefixOperation(OpCode.SPut, varPos, -1, forStatement.Line));
		}

		CreateIterator();
		var moveToNextIterationOp = new PostfixOperation(OpCode.Goto, startingOffset.ToArgument, 0, forStatement.Line);
		networkOperations.Add(moveToNextIterationOp);
		var nextOpOffset = new OpLabelData(currentNetwork, networkOperations.LastOpOffset);
		jumpOutOfLoopOperation.Patch(nextOpOffset.ToArgument);
		var (continueOperations, exitOperations) = networkOperations.CloseCycleScope();
		continueOperations.ForEach(op => op.Patch(startOfIteratorLabel.ToArgument));
		exitOperations.ForEach(op => op.Patch(nextOpOffset.ToArgument));
		return networkOperations;
	}

	/// <summary>
	/// Emits a Goto with a placeholder target and registers it with the open cycle scope, so the
	/// enclosing loop patches it when it closes; the delta is zero because nothing is popped.
	/// </summary>
	private NetworkOperationsCollection CompileContinue(
		ContinueStatement continueStatement,
		LocalEnvironments environment,
		NetworkOperationsCollection networkOperations)
	{
		var jumpToNextMeaningfulOperation = new PostfixOperation(OpCode.Goto, uint.MaxValue, 0, continueStatement.Line);
		networkOperations.Add(jumpToNextMeaningfulOperation);
		networkOperations.AddContinueUsageInScope(jumpToNextMeaningfulOperation);
		return networkOperations;
	}

	/// <summary>
	/// Works like CONTINUE, but the jump is registered as an EXIT, and the loop patches it to the
	/// position after its end.
	/// </summary>
	private NetworkOperationsCollection CompileExit(
		ExitStatement exitStatement,
		LocalEnvironments environment,
		NetworkOperationsCollection networkOperations)
	{
		var jumpToNextMeaningfulOperation = new PostfixOperation(OpCode.Goto, uint.MaxValue, 0, exitStatement.Line);
		networkOperations.Add(jumpToNextMeaningfulOperation);
		networkOperations.AddExitUsageInScope(jumpToNextMeaningfulOperation);
		return networkOperations;
	}

	/// <summary>
	/// Registered as a return usage, so CompileFunction patches it to the function epilogue once
	/// the whole body is compiled.
	/// </summary>
	private NetworkOperationsCollection CompileReturn(
		ReturnStatement returnStatement,
		LocalEnvironments environment,
		NetworkOperationsCollection networkOperations)
	{
		var jumpToNextMeaningfulOperation = new PostfixOperation(OpCode.Goto, uint.MaxValue, 0, returnStatement.Line);
		networkOperations.Add(jumpToNextMeaningfulOperation);
		networkOperations.AddReturnUsageInScope(jumpToNextMeaningfulOperation);
		return networkOperations;
	}

	/// <summary>
	/// Each branch is laid out as condition, JumpNot to the next test, body, Goto to the end. The
	/// pending JumpNot is patched provisionally and then re-patched past each later Goto, so a
	/// false condition skips that Goto and reaches the next ELSIF test or the ELSE body.
	/// </summary>
	private NetworkOperationsCollection CompileIf(
		IfStatement ifStatement,
		LocalEnvironments environments,
		NetworkOperationsCollection networkOperations)
	{
		var currentNetwork = environments.FunctionEnvironment.NetworkNumber;
		CompileExpressionTree(ifStatement.Condition, environments, networkOperations, StType.Bool);
		var jumpToNextOp = new PostfixOperation(OpCode.JumpNot, uint.MaxValue, -1, ifStatement.Line);
		networkOperations.Add(jumpToNextOp);
		// Collects the Goto at the end of each executed branch except the last; all of them are
		// patched to the position after the whole statement.
		var jumpOutOfExecutedBlockOps = new List<PostfixOperation>();
		CompileBlocksBody(ifStatement, environments, networkOperations);
		uint postionAfterIfStatement;
		void CompileElseBlock()
		{
			if (ifStatement.Else != null)
			{
				// With an ELSE, the preceding branch gets its exit Goto, and the pending false
				// jump moves past it onto the ELSE body.
				AddJumpOutOfExecutedBlock(networkOperations, jumpOutOfExecutedBlockOps, ifStatement.Else);
				jumpToNextOp.Patch(new OpLabelData(currentNetwork, networkOperations.LastOpOffset).ToArgument);
				CompileBlocksBody(ifStatement.Else, environments, networkOperations);
			}
		}

		// Provisional target after the THEN body, which stays the end of the statement when there
		// is no ELSIF or ELSE.
		jumpToNextOp.Patch(new OpLabelData(currentNetwork, networkOperations.LastOpOffset).ToArgument);
		foreach (var elif in ifStatement.ElseIfs)
		{
			AddJumpOutOfExecutedBlock(networkOperations, jumpOutOfExecutedBlockOps, elif);
			// Moves the pending false jump past the Goto just added, onto this ELSIF's condition.
			jumpToNextOp.Patch(new OpLabelData(currentNetwork, networkOperations.LastOpOffset).ToArgument);
			CompileExpressionTree(elif.Condition, environments, networkOperations, StType.Bool);
			jumpToNextOp = new PostfixOperation(OpCode.JumpNot, uint.MaxValue, -1, ifStatement.Line);
			networkOperations.Add(jumpToNextOp);
			CompileBlocksBody(elif, environments, networkOperations);
		}

		// The last pending false jump goes to the current position, which is the end of the
		// statement unless an ELSE follows.
		jumpToNextOp.Patch(new OpLabelData(currentNetwork, networkOperations.LastOpOffset).ToArgument);
		CompileElseBlock();
		// Example: IF a THEN x ELSE y END_IF emits a, JumpNot L, x, Goto E, then L: y, then E:,
		// and the Goto is patched to E here.
		postionAfterIfStatement = new OpLabelData(currentNetwork, networkOperations.LastOpOffset).ToArgument;
		jumpOutOfExecutedBlockOps.ForEach(op => op.Patch(postionAfterIfStatement));
		return networkOperations;
	}

	/// <summary>
	/// Emits a Goto with a placeholder target and also records it in the caller's list, so the
	/// caller can patch every such jump at once when the end position is known.
	/// </summary>
	internal static void AddJumpOutOfExecutedBlock(NetworkOperationsCollection networkOperations,
	                        List<PostfixOperation> jumpOutOfExecutedBlockOps, IStatement stm)
	{
		var jumpOutOfExecutedBlockOp = new PostfixOperation(OpCode.Goto, uint.MaxValue, 0, stm.Line);
		jumpOutOfExecutedBlockOps.Add(jumpOutOfExecutedBlockOp);
		networkOperations.Add(jumpOutOfExecutedBlockOp);
	}

	/// <summary>
	/// Layout: the selector; for each case its label tests, JumpNot, Drop, body and Goto out; after
	/// the last case a Drop and the ELSE body. The selector stays below the label results until a
	/// case matches or every test fails.
	/// </summary>
	private NetworkOperationsCollection CompileCaseOf(
		CaseOfStatement caseOfStatement,
		LocalEnvironments environments,
		NetworkOperationsCollection networkOperations)
	{
		var envs = environments.FunctionEnvironment;
		// One out-jump per case, all patched to the position after the ELSE block.
		var jumpOutOps = new List<PostfixOperation>(caseOfStatement.Cases.Count);
		CompileExpressionTree(caseOfStatement.Condition, environments, networkOperations, StType.Int);
		// The selector value stays on the stack for the label tests; this delta lets each label
		// find it again however much has been pushed since.
		var deltaOfConditionValue = networkOperations.StackDelta;
		// Pushes one BOOL per label, reduces them with OR to a single value, then emits the
		// JumpNot that skips this case and returns it so the caller can patch it.
		PostfixOperation CompileCaseConditions(CaseStatement stm)
		{
			var conditions = stm.Conditions.ToArray();
			for (var i = 0; i < conditions.Length; i++)
			{
				// Distance from the top of the stack to the selector: 0 right after the selector
				// was pushed, 1 once an earlier label's result sits above it, and so on.
				var sPos = (ushort)(networkOperations.StackDelta - deltaOfConditionValue);
				if (conditions[i] is IntegerExpression exprInt)
				{
					networkOperations.Add(new PrefixOperation(OpCode.SGet, sPos, 1, stm.Line));
					CompileUIntegerConstantExpression(exprInt, networkOperations, StType.Int);
					networkOperations.Add(new Operation(OpCode.Eq, -1, stm.Line));
				}
				else if (conditions[i] is RangeExpression exprRange)
				{
					// A range label a..b tests selector >= a AND selector <= b.
					networkOperations.Add(new PrefixOperation(OpCode.SGet, sPos, 1, stm.Line));
					CompileExpressionTree(exprRange.Left, environments, networkOperations, StType.Int);
					networkOperations.Add(new Operation(OpCode.Ge, -1, stm.Line));
					// Recomputed because the Ge result now sits above the selector, one slot
					// further from the top.
					sPos = (ushort)(networkOperations.StackDelta - deltaOfConditionValue);
					networkOperations.Add(new PrefixOperation(OpCode.SGet, sPos, 1, stm.Line));
					CompileExpressionTree(exprRange.Right, environments, networkOperations, StType.Int);
					networkOperations.Add(new Operation(OpCode.Le, -1, stm.Line));
					networkOperations.Add(new Operation(OpCode.And, -1, stm.Line));
				}
			}

			// n label results need n - 1 ORs; for example, a case with labels 1, 2 and 5 leaves
			// three values, and two ORs reduce them to one.
			if (conditions.Length > 1)
			{
				for (var index = 0; index < conditions.Length - 1; index++)
					networkOperations.Add(new Operation(OpCode.Or, -1, stm.Line));
			}

			var jumpToNextCase = new PostfixOperation(OpCode.JumpNot, uint.MaxValue, -1, stm.Line);
			networkOperations.Add(jumpToNextCase);
			return jumpToNextCase;
		}

		foreach (var c in caseOfStatement.Cases)
		{
			var jumpToCase = CompileCaseConditions(c);
			// A matched case drops the selector before its body, so EXIT, CONTINUE and RETURN in
			// the body leave the stack as their loop or the function expects it.
			networkOperations.Add(new Operation(OpCode.Drop, -1, c.Line));
			CompileBlocksBody(c, environments, networkOperations);
			//Jump out of case of scope; the next label test is reached with the selector still on
			// the stack, so the jump counts it back.
			var jumpOutOfCase = new PostfixOperation(OpCode.Goto, uint.MaxValue, 1, c.Line);
			jumpOutOps.Add(jumpOutOfCase);
			networkOperations.Add(jumpOutOfCase);
			// A non-matching case jumps past its own out-jump to the next label test, or to the
			// selector's Drop before the ELSE block after the last case.
			jumpToCase.Patch(new OpLabelData(envs.NetworkNumber, networkOperations.LastOpOffset).ToArgument);
		}

		// Removes the selector value that stayed on the stack when no label matched.
		networkOperations.Add(new Operation(OpCode.Drop, -1, caseOfStatement.Line));
		// The ELSE body runs only when no label matched, after the selector has been dropped.
		if (caseOfStatement.Else != null)
			CompileBlocksBody(caseOfStatement.Else, environments, networkOperations);
		uint postionAfterCaseStatement = new OpLabelData(envs.NetworkNumber, networkOperations.LastOpOffset).ToArgument;
		// Matched cases dropped the selector already, so they jump past the ELSE block.
		jumpOutOps.ForEach(op => op.Patch(postionAfterCaseStatement));
		return networkOperations;
	}

	/// <summary>
	/// Compiles the body's statements in source order into the same collection; OfType skips any
	/// body entry that is not a statement.
	/// </summary>
	private void CompileBlocksBody(BodyStatement statement, LocalEnvironments environments,
	                               NetworkOperationsCollection networkOperations)
	{
		foreach (var stm in statement.Body.OfType<IStatement>())
			CompileStatement(stm, environments, networkOperations);
	}

	/// <summary>
	/// Dispatches one expression to its compiler. targetType is passed down to constants and
	/// arithmetic so that literals and opcodes match the expected type; logical operators always
	/// evaluate as BOOL, and an unknown expression type raises NotImplementedException.
	/// </summary>
	private NetworkOperationsCollection CompileExpressionTree(
		IExpression expression,
		LocalEnvironments environment,
		NetworkOperationsCollection networkOperations,
		StType targetType)
	{
		return expression switch
		{
			IntegerExpression intExpr =>
				CompileUIntegerConstantExpression(intExpr, networkOperations, targetType),
			FloatExpression fltExpr =>
				CompileFloatConstantExpression(fltExpr, networkOperations),
			BooleanExpression boolExpr =>
				CompileBooleanConstantExpression(boolExpr, networkOperations),
			AdditionExpression ae =>
				CompileAdditionExpression(ae, environment, networkOperations, targetType),
			SubtractionExpression se =>
				CompileSubtractionExpression(se, environment, networkOperations, targetType),
			MultiplicationExpression me =>
				CompileMultiplicationExpression(me, environment, networkOperations, targetType),
			DivisionExpression de =>
				CompileDivisionExpression(de, environment, networkOperations, targetType),
			ModuloExpression me =>
				CompileModExpression(me, environment, networkOperations, targetType),
			PowerOfExpression pe =>
				CompilePowerOfExpression(pe, environment, networkOperations, targetType),
			NegationExpression ne =>
				CompileNegationExpression(ne, environment, networkOperations, targetType),
			AndExpression ae =>
				CompileAndExpression(ae, environment, networkOperations),
			OrExpression oe =>
				CompileOrExpression(oe, environment, networkOperations),
			XorExpression xe =>
				CompileXorExpression(xe, environment, networkOperations),
			NotExpression ne =>
				CompileNotExpression(ne, environment, networkOperations),
			ComparsionBinaryExpression ce =>
				CompileComparsionExpression(ce, environment, networkOperations, targetType),
			GroupingExpression ge =>
				CompileGroupingExpression(ge, environment, networkOperations, targetType),
			VariableExpression ve =>
				CompileVariableExpression(ve, environment, networkOperations),
			FunctionInvocationExpression fe =>
				CompileFunctionInvocation(fe, environment, networkOperations),
			BitAccessExpression be =>
				CompileBitAccessExpression(be, environment, networkOperations),
			ArrayIndexInvocationExpression ar =>
				CompileArrayIndexInvocationExpression(ar, environment, networkOperations),
			_ => throw new NotImplementedException($"{expression.GetType()}")
		};
	}

	/// <summary>
	/// Pushes the operand value and the bit index as a constant; Extract then replaces the two with
	/// the selected bit (delta -1).
	/// </summary>
	private NetworkOperationsCollection CompileBitAccessExpression(BitAccessExpression ba,
	                                                               LocalEnvironments environment,
	                                                               NetworkOperationsCollection networkOperations)
	{
		CompileExpressionTree(ba.Child, environment, networkOperations, StType.Int);
		uint bitIdx = ba.Bit.Value;
		networkOperations.Add(new PostfixOperation(OpCode.StackLoad, bitIdx, 1, ba.Line));
		networkOperations.Add(new Operation(OpCode.Extract, -1, ba.Line));
		return networkOperations;
	}

	/// <summary>
	/// Pushes the zero-based index and leaves the element read to VariableAccessCompiler.
	/// </summary>
	private NetworkOperationsCollection CompileArrayIndexInvocationExpression(
		ArrayIndexInvocationExpression aie,
		LocalEnvironments environment,
		NetworkOperationsCollection networkOperations)
	{
		// The variable's declared type has to be an ArrayType, because the cast throws
		// InvalidCastException otherwise.
		var targetType = (ArrayType)aie.Variable.Type;
		CompileExpressionTree(aie.InvocationExpressions.Single(), environment, networkOperations, StType.Int);
		NormalizeArrayStartIndex(networkOperations, targetType, aie.Line);
		return environment.VariableAccessCompiler.CompileReadFromArrayIndex(aie, networkOperations);
	}

	/// <summary>
	/// Resolves the callee in the program-wide environment, raising a CompilationException if it is
	/// undeclared, then either inlines a predefined function or emits a call to another network.
	/// </summary>
	private NetworkOperationsCollection CompileFunctionInvocation(
		FunctionInvocationExpression fe,
		LocalEnvironments env,
		NetworkOperationsCollection networkOperations)
	{
		var func = _moduleEnvironment.GetFunction(fe.Name) ?? throw new CompilationException(
			Resources.ProgramError_FunctionIsNotDeclared.Format(fe.Name));
		// A predefined function is inlined: its arguments are pushed, then the fixed operation
		// sequence from PredefinedFunctionsManager is appended, with no Call and no dependency
		// record.
		NetworkOperationsCollection CompilePredefinedFunction(LocalEnvironments env, NetworkOperationsCollection networkOperations,
		                              IFunction func, IExpression[] parametersExpressions)
		{
			CompileParameters(env, networkOperations, func, parametersExpressions);
			foreach (var predefinedOperation in PredefinedFunctionsManager.GetFunctionOperations(func))
				networkOperations.Add(predefinedOperation);

			return networkOperations;
		}
		NetworkOperationsCollection CompileUserFunction(FunctionInvocationExpression expression,
		                                LocalEnvironments localEnvironments,
		                                NetworkOperationsCollection ops,
		                                IFunction func, IExpression[] parametersExpressions)
		{
			// Total stack slots taken by the declared arguments, which is the amount Call removes.
			int StackArgumentsSize()
				=> func.Arguments
				       .Select(v => v.Type)
				       .Select(StackCalculationService.ArgumentToStackSize)
				       .Sum();

			// Return slots are reserved before the arguments so they sit below them. After Call
			// removes the arguments the return value is left on top; for example, one return slot
			// and two one-slot arguments give +1, +2 and -2, a net change of +1.
			var returnStackSize = StackCalculationService.ArgumentToStackSize(func.Type);
			ops.Add(new PrefixOperation(OpCode.MultiPush, (ushort)returnStackSize, returnStackSize, expression.Line));
			CompileParameters(localEnvironments, ops, func, parametersExpressions);
			// This call edge from the current network to the callee is what the stack-size
			// calculation in Compile later uses.
			var functionNetwork = localEnvironments.CompilationEnvironment.GetFunctionNetwork(expression.Name);
			localEnvironments.CallsDependencyService
				.AddFunctionCallInfo(localEnvironments.FunctionEnvironment.NetworkNumber, functionNetwork);
			ops.Add(new PostfixOperation(OpCode.Call, (uint)functionNetwork, -StackArgumentsSize(), expression.Line));
			return ops;
		}
		
		return func.IsPredefined
			       ? CompilePredefinedFunction(env, networkOperations, func, fe.Children.ToArray())
			       : CompileUserFunction(fe, env, networkOperations, func, fe.Children.ToArray());
	}

	/// <summary>
	/// Each argument is compiled by position against its declared parameter type, so an integer
	/// literal passed to a REAL parameter is pushed as float bits.
	/// </summary>
	private void CompileParameters(LocalEnvironments env, NetworkOperationsCollection networkOperations, IFunction func,
	                               IExpression[] parametersExpressions)
	{
		for (var index = 0; index < parametersExpressions.Length; index++)
		{
			var expr = parametersExpressions[index];
			CompileExpressionTree(expr, env, networkOperations, func.Arguments[index].Type);
		}
	}

	private NetworkOperationsCollection CompileVariableExpression(
		VariableExpression ve,
		LocalEnvironments env,
		NetworkOperationsCollection networkOperations)
	{
		// Loading a variable is left to VariableAccessCompiler, which takes the variable's name.
		return env.VariableAccessCompiler.CompileVariableInvocation(ve.Name, ve, networkOperations);
	}

	private NetworkOperationsCollection CompileNegationExpression(
		NegationExpression ne,
		LocalEnvironments env,
		NetworkOperationsCollection networkOperations,
		StType targetType)
	{
		// targetType decides between integer and float negation, and the operand is compiled with
		// that same type.
		var isInt = StType.Int.AreEquivalent(targetType);
		CompileExpressionTree(ne.Expression, env, networkOperations, targetType);
		// Negation multiplies by -1: by 0xFFFFFFFF for UDINT (Mul wraps modulo 2^32), by -1.0 as a
		// float for REAL.
		var index = isInt ? uint.MaxValue : ConvertFloatLiteralToArgumentValue(-1);
		networkOperations.Add(new PostfixOperation(OpCode.StackLoad, index, 1, ne.Line));
		networkOperations.Add(new Operation(isInt ? OpCode.Mul : OpCode.FMul, -1, ne.Line));
		return networkOperations;
	}

	private NetworkOperationsCollection CompileGroupingExpression(
		GroupingExpression ge,
		LocalEnvironments env,
		NetworkOperationsCollection networkOperations,
		StType targetType)
	{
		// Parentheses only shape the tree, so the inner expression is compiled with the same
		// target type and no extra operation.
		return CompileExpressionTree(ge.InnerExpression, env, networkOperations, targetType);
	}

	private NetworkOperationsCollection CompileComparsionExpression(
		ComparsionBinaryExpression ce,
		LocalEnvironments env,
		NetworkOperationsCollection networkOperations,
		StType targetType)
	{
		// The float opcodes are chosen only when both operands have type REAL; in every other case
		// both sides are compiled as integers.
		var isFloatExpression = StType.Real.AreEquivalent(ce.Left.Type) &&
		                        StType.Real.AreEquivalent(ce.Right.Type);

		var evalType = isFloatExpression ? StType.Real : StType.Int;

		NetworkOperationsCollection c;
		switch (ce)
		{
			case EqualityExpression eq:
				// The opcode lambdas read the captured isFloatExpression flag and ignore the type
				// they are passed.
				c = CompileBinaryExpression(eq, env, networkOperations, evalType,
				                            t => isFloatExpression ? OpCode.FEq : OpCode.Eq);
				break;
			case NotEqualityExpression neq:
				c = CompileBinaryExpression(neq, env, networkOperations, evalType, _ => OpCode.NEq);
				break;
			case GreaterThanExpression gt:
				c = CompileBinaryExpression(gt, env, networkOperations, evalType,
				                            t => isFloatExpression ? OpCode.FGt : OpCode.Gt);
				break;
			case LesserThanExpression lt:
				c = CompileBinaryExpression(lt, env, networkOperations, evalType,
				                            t => isFloatExpression ? OpCode.FLt : OpCode.Lt);
				break;
			case GreaterOrEqualsThanExpression ge:
				c = CompileBinaryExpression(ge, env, networkOperations, evalType,
				                            t => isFloatExpression ? OpCode.FGe : OpCode.Ge);
				break;
			case LesserOrEqualsThanExpression le:
				c = CompileBinaryExpression(le, env, networkOperations, evalType,
				                            t => isFloatExpression ? OpCode.FLe : OpCode.Le);
				break;
			default:
				throw new NotImplementedException($"{ce.GetType()}");
		}

		return c;
	}

	private NetworkOperationsCollection CompileAndExpression(
		AndExpression ae,
		LocalEnvironments env,
		NetworkOperationsCollection networkOperations)
	{
		// AND, OR and XOR all compile both operands as BOOL and then apply one two-operand opcode
		// through CompileBinaryExpression.
		return CompileBinaryExpression(ae, env, networkOperations, StType.Bool, _ => OpCode.And);
	}

	private NetworkOperationsCollection CompileOrExpression(
		OrExpression oe,
		LocalEnvironments env,
		NetworkOperationsCollection networkOperations)
	{
		return CompileBinaryExpression(oe, env, networkOperations, StType.Bool, _ => OpCode.Or);
	}

	private NetworkOperationsCollection CompileXorExpression(
		XorExpression xe,
		LocalEnvironments env,
		NetworkOperationsCollection networkOperations)
	{
		return CompileBinaryExpression(xe, env, networkOperations, StType.Bool, _ => OpCode.Xor);
	}

	private NetworkOperationsCollection CompileNotExpression(
		NotExpression ne,
		LocalEnvironments env,
		NetworkOperationsCollection networkOperations)
	{
		// The single operand is compiled as BOOL; Not and FirstBit then each transform that value
		// in place (delta 0).
		CompileExpressionTree(ne.Children.Single(), env, networkOperations, StType.Bool);
		networkOperations.Add(new Operation(OpCode.Not, 0, ne.Line));
		networkOperations.Add(new Operation(OpCode.FirstBit, 0, ne.Line));
		return networkOperations;
	}

	/// <summary>
	/// Shared path for two-operand operators: left operand, right operand, then one opcode that
	/// pops two values and pushes one (delta -1). The selector function maps the operand type to
	/// that opcode.
	/// </summary>
	private NetworkOperationsCollection CompileBinaryExpression(
		BinaryExpression e,
		LocalEnvironments env,
		NetworkOperationsCollection networkOperations,
		StType targetType,
		Func<StType, OpCode> opcodeSelectionFunc)
	{
		CompileExpressionTree(e.Left, env, networkOperations, targetType);
		CompileExpressionTree(e.Right, env, networkOperations, targetType);
		var opcode = opcodeSelectionFunc.Invoke(targetType);
		networkOperations.Add(new Operation(opcode, -1, e.Line));
		return networkOperations;
	}

	private NetworkOperationsCollection CompileAdditionExpression(
		AdditionExpression ae,
		LocalEnvironments env,
		NetworkOperationsCollection networkOperations,
		StType targetType)
	{
		// INT picks the integer opcode, and every other type picks the float opcode; the
		// subtraction, multiplication and division compilers below follow the same rule.
		OpCode SelectOpCode(StType a) => StType.Int.AreEquivalent(a) ? OpCode.Add : OpCode.FAdd;

		return CompileBinaryExpression(ae, env, networkOperations, targetType, SelectOpCode);
	}

	private NetworkOperationsCollection CompileSubtractionExpression(
		SubtractionExpression se,
		LocalEnvironments env,
		NetworkOperationsCollection networkOperations,
		StType targetType)
	{
		OpCode SelectOpCode(StType a) => StType.Int.AreEquivalent(a) ? OpCode.Sub : OpCode.FSub;

		return CompileBinaryExpression(se, env, networkOperations, targetType, SelectOpCode);
	}

	private NetworkOperationsCollection CompileMultiplicationExpression(
		MultiplicationExpression me,
		LocalEnvironments env,
		NetworkOperationsCollection networkOperations,
		StType targetType)
	{
		OpCode SelectOpCode(StType a) => StType.Int.AreEquivalent(a) ? OpCode.Mul : OpCode.FMul;

		return CompileBinaryExpression(me, env, networkOperations, targetType, SelectOpCode);
	}

	private NetworkOperationsCollection CompileDivisionExpression(
		DivisionExpression de,
		LocalEnvironments env,
		NetworkOperationsCollection networkOperations,
		StType targetType)
	{
		OpCode SelectOpCode(StType a) => StType.Int.AreEquivalent(a) ? OpCode.Div : OpCode.FDiv;

		return CompileBinaryExpression(de, env, networkOperations, targetType, SelectOpCode);
	}

	private NetworkOperationsCollection CompileModExpression(
		ModuloExpression me,
		LocalEnvironments env,
		NetworkOperationsCollection networkOperations,
		StType targetType)
	{
		// Mod is emitted whatever the target type is.
		return CompileBinaryExpression(me, env, networkOperations, targetType, _ => OpCode.Mod);
	}

	private NetworkOperationsCollection CompilePowerOfExpression(
		PowerOfExpression pe,
		LocalEnvironments env,
		NetworkOperationsCollection networkOperations,
		StType targetType)
	{
		// Both operands are compiled as REAL whatever the target type is, and the operation is
		// always the float FPow.
		return CompileBinaryExpression(pe, env, networkOperations, StType.Real, _ => OpCode.FPow);
	}

	/// <summary>
	/// With a REAL target the integer is converted to float and pushed as its bit pattern, so 2
	/// becomes the bits of 2.0f (0x40000000); otherwise the raw value is pushed. A null target type
	/// counts as non-REAL.
	/// </summary>
	private NetworkOperationsCollection CompileUIntegerConstantExpression(
		IntegerExpression expression,
		NetworkOperationsCollection networkOperations,
		StType targetType)
	{
		var value = targetType != null && targetType == StType.Real
			? ConvertFloatLiteralToArgumentValue(expression.Value)
			: expression.Value;

		networkOperations.Add(new PostfixOperation(OpCode.StackLoad, value, 1, expression.Line));
		return networkOperations;
	}

	private NetworkOperationsCollection CompileFloatConstantExpression(
		FloatExpression expression,
		NetworkOperationsCollection networkOperations)
	{
		// Float literals are always pushed as their bit pattern.
		var value = ConvertFloatLiteralToArgumentValue(expression.Value);
		networkOperations.Add(new PostfixOperation(OpCode.StackLoad, value, 1, expression.Line));
		return networkOperations;
	}

	private NetworkOperationsCollection CompileBooleanConstantExpression(
		BooleanExpression expression,
		NetworkOperationsCollection networkOperations)
	{
		// TRUE is pushed as 1 and FALSE as 0.
		var value = ConvertBoolLiteralToArgumentValue(expression.Value);
		networkOperations.Add(new PostfixOperation(OpCode.StackLoad, value, 1, expression.Line));
		return networkOperations;
	}

	/// <summary>
	/// Subtracts the array's lower bound so the index counts from zero: for ARRAY[5..9], index 7
	/// becomes 2. A lower bound of 0 emits nothing, and Single throws when the array has more than
	/// one range.
	/// </summary>
	private static void NormalizeArrayStartIndex(
		NetworkOperationsCollection networkOperations,
		ArrayType targetType,
		int line)
	{
		var arrayStartIndex = (uint)targetType.Ranges.Single().Start;
		if (arrayStartIndex > 0)
		{
			networkOperations.Add(new PostfixOperation(OpCode.StackLoad, arrayStartIndex, 1, line));
			networkOperations.Add(new Operation(OpCode.Sub, -1, line));
		}
	}

	/// <summary>
	/// Pushes the initial value of one local, giving the local its slot; CompileFunction calls it
	/// once per local, in declaration order. Scalars use their evaluated default, or 0, 0.0 or
	/// FALSE when the evaluator yields null, and any other type raises a CompilationException.
	/// </summary>
	private NetworkOperationsCollection InitializeLocalVariable(
		IInternalVariable variable,
		NetworkOperationsCollection networkOperations)
	{
		NetworkOperationsCollection InitializeUdint(uint defaultValue)
		{
			networkOperations.Add(new PostfixOperation(OpCode.StackLoad, defaultValue, 1));
			return networkOperations;
		}

		NetworkOperationsCollection InitializeReal(float defaultFloatValue)
		{
			var defaultValue = ConvertFloatLiteralToArgumentValue(defaultFloatValue);
			networkOperations.Add(new PostfixOperation(OpCode.StackLoad, defaultValue, 1));
			return networkOperations;
		}

		NetworkOperationsCollection InitializeBool(bool defaultValue)
		{
			var opDefaultValue = ConvertBoolLiteralToArgumentValue(defaultValue);
			networkOperations.Add(new PostfixOperation(OpCode.StackLoad, opDefaultValue, 1));
			return networkOperations;
		}

		NetworkOperationsCollection InitializeArray(ArrayType at)
		{
			// Calculate array size
			var totalArraySize = at.Ranges.Sum(r => r.End - r.Start) + at.Ranges.Count;
			// If the array is not default initalized, just reserve stack space
			if (variable.DefaultValue is not ArrayDefaultValueExpression defaultSpec)
			{
				networkOperations.Add(new PrefixOperation(OpCode.MultiPush, (ushort)totalArraySize, totalArraySize));
				return networkOperations;
			}

			// Evaluate default values
			var defaultValues = defaultSpec.DefaultExpressions
				.Select(ExpressionEvaluator.Evaluate)
				.Reverse()
				.ToArray();

			// Slots without a default are reserved first, below the defaults: ARRAY[0..4] with
			// defaults 1, 2 and 3 reserves 2 slots, then pushes 3, 2 and 1.
			var pushStackSize = (ushort)(totalArraySize - defaultValues.Length);

			networkOperations.Add(new PrefixOperation(OpCode.MultiPush, pushStackSize, pushStackSize));

			foreach (var rawValue in defaultValues)
			{
				// Each evaluated default is encoded like a literal of its runtime type; any other
				// value type raises NotSupportedException naming the element type.
				var defaultValue = rawValue switch
				{
					float flt => ConvertFloatLiteralToArgumentValue(flt),
					bool tf => ConvertBoolLiteralToArgumentValue(tf),
					uint ui => ui,
					_ => throw new NotSupportedException(at.ElementType.ToString())
				};

				networkOperations.Add(new PostfixOperation(OpCode.StackLoad, defaultValue, 1));
			}

			return networkOperations;
		}

		return variable.Type switch
		{
			{ } t when t == StType.Int =>
				InitializeUdint(Convert.ToUInt32(ExpressionEvaluator.Evaluate(variable.DefaultValue) ?? 0U)),
			{ } t when t == StType.Real =>
				InitializeReal(Convert.ToSingle(ExpressionEvaluator.Evaluate(variable.DefaultValue) ?? 0f)),
			{ } t when t == StType.Bool =>
				InitializeBool(Convert.ToBoolean(ExpressionEvaluator.Evaluate(variable.DefaultValue) ?? false)),
			ArrayType at =>
				InitializeArray(at),
			_ => throw new CompilationException(variable.Type.ToString())
		};
	}

	/// <summary>
	/// Reinterprets the float's IEEE-754 bits as a uint, so 1.0f becomes 0x3F800000 and -1.0f
	/// becomes 0xBF800000; float operands are carried in this form throughout the operations.
	/// </summary>
	private static uint ConvertFloatLiteralToArgumentValue(float value)
		=> BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);

	private static uint ConvertBoolLiteralToArgumentValue(bool value) => value ? 1U : 0U;

	/// <summary>
	/// Bundles the per-function context that every compile method receives: the unit's environment,
	/// the shared compilation environment and call-dependency service, and this function's own
	/// environment and variable access compiler. CompileFunctionToNetwork builds one instance per
	/// compiled function.
	/// </summary>
	private class LocalEnvironments
	{
		public LocalEnvironments(
			ProgramEnvironment moduleEnvironment,
			CompilationEnvironment compilationEnvironment,
			FunctionCompilationEnvironment functionEnvironment,
			CallsDependencyService callsDependencyService,
			VariableAccessCompiler variableAccessCompiler)
		{
			ModuleEnvironment = moduleEnvironment;
			CompilationEnvironment = compilationEnvironment;
			FunctionEnvironment = functionEnvironment;
			CallsDependencyService = callsDependencyService;
			VariableAccessCompiler = variableAccessCompiler;
		}

		public ProgramEnvironment ModuleEnvironment { get; }
		public CompilationEnvironment CompilationEnvironment { get; }
		public FunctionCompilationEnvironment FunctionEnvironment { get; }
		public CallsDependencyService CallsDependencyService { get; }
		public VariableAccessCompiler VariableAccessCompiler { get; }
	}
}
