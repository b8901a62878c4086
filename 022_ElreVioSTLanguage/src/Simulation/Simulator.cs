/*
 * Executes compiled ST p-code on a stack machine in which every stack slot is a 32-bit unsigned
 * word, and floats are held as their raw bit patterns. SimulateFunction turns a byte buffer into
 * the starting stack and calls RunSingleNetwork. RunSingleNetwork resets the per-run state, then
 * calls StepPCode until an End instruction or a top-level RetFunc, and fails once its step budget
 * is spent. StepPCode fetches the 16-bit word at the program counter in the current network, steps
 * over operand words below 0x8000, and passes opcodes to the private instruction methods, many of
 * which read operands stored before the opcode. Calls and returns move between networks through
 * the return address on the data stack, CallingFunctionStack and _callDepth, which are all
 * instance state, so two runs on one instance at the same time would interfere.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.STLanguage.Backend;
using ElreVio.STLanguage.Backend.Operations;
using ElreVio.STLanguage.Properties;

namespace ElreVio.STLanguage.Simulation
{
    /// <summary>
    /// Simulator for compiled ST Code. Simulates ST Code on pcode base (on virtual machine)
    /// </summary>
    class Simulator
    {
        /// <summary>
        /// Networks on the current call chain, with the running network on top. Call pushes onto
        /// it, ReturnFromFunction pops it, and every error report takes the network number from its
        /// top.
        /// </summary>
        public Stack<int> CallingFunctionStack { get; } = new Stack<int>();

        private readonly ProgramCode _code;

        /// <summary>
        /// Data stack of 32-bit words. RunSingleNetwork replaces it with the caller's stack, and
        /// StackStack replaces it with a rebuilt copy, so the object can change in the middle of a
        /// run.
        /// </summary>
        private Stack<uint> _stack = new Stack<uint>();

        /// <summary>
        /// Maps network numbers to unit names. Only CurrentFunction reads it, and only to build
        /// error messages.
        /// </summary>
        private readonly IReadOnlyDictionary<int, string> _networkToUnitName;

        /// <summary>
        /// Byte offset of the next word in the current network. Each 16-bit word moves it by 2, and
        /// instructions with an inline 32-bit operand move it by 6.
        /// </summary>
        private uint _programCounter;

        /// <summary>
        /// Number of the network the program counter points into. Call and ReturnFromFunction
        /// switch it.
        /// </summary>
        private int _networkPointer;

        /// <summary>
        /// Step budget that SimulateFunction passes to RunSingleNetwork. Steps in called networks
        /// count against the same budget.
        /// </summary>
        private const int MaxSimulationStepsPerNetwork = 1000000;

        /// <summary>
        /// Count of Call instructions not yet matched by RetFunc. While it is zero, RetFunc ends
        /// the run instead of returning into a caller.
        /// </summary>
        private int _callDepth;

        /// <summary>
        /// Depth limit that StepPCode checks at the start of every step.
        /// </summary>
        private readonly int _maxStack;

        /// <summary>
        /// Highest stack depth seen at the start of any step in the last run. RunSingleNetwork
        /// resets it.
        /// </summary>
        public int MaxSP { get; private set; }

        /// <summary>
        /// Stores only the code and the name table. No run state is prepared until RunSingleNetwork
        /// is called.
        /// </summary>
        public Simulator(ProgramCode programCode, IReadOnlyDictionary<int, string> networkToUnitName)
        {
            _code = programCode;
            _networkToUnitName = networkToUnitName;
            _maxStack = 128;
        }

        /// <summary>
        /// Simulates a compiled function
        /// </summary>
        /// <param name="networkNumber">Starting function</param>
        /// <param name="stack">Input and output stack</param>
        /// <returns>Result of simulation</returns>
        public byte[] SimulateFunction(int networkNumber, byte[] stack)
        {
            var stackAsIntBytes = new Stack<uint>();
            // The buffer must hold whole 32-bit words and at least two of them, so a 6-byte or a
            // 4-byte buffer throws before anything runs.
            if (stack.Length % 4 != 0 || stack.Length < 8)
            {
                throw new ArgumentException(Resources.SimulationError_StackCorruption);
            }

            // The first word goes to the bottom. The loop then pushes words from the last one down
            // to the second, so the second word ends up nearest the top. For 12 bytes w0, w1, w2
            // the stack from bottom to top is w0, w2, w1.
            stackAsIntBytes.Push(BitConverter.ToUInt32(stack, 0));
            for (var i = stack.Length - 4; i >= 4; i -= 4)
            {
                stackAsIntBytes.Push(BitConverter.ToUInt32(stack, i));
            }

            // A fixed marker word is placed above the arguments, so the program starts with it as
            // the top word.
            stackAsIntBytes.Push(0xFEFEFEFEu);

            var result = RunSingleNetwork(networkNumber, MaxSimulationStepsPerNetwork, stackAsIntBytes);

            // Only the top word left after the run is returned, as 4 bytes in machine byte order.
            // Every other word is dropped.
            return BitConverter.GetBytes(result.Pop());
        }

        /// <summary>
        /// Runs a network on callingStack until it completes, following calls into other networks,
        /// and returns the data stack. maxSteps limits the number of unfinished steps in the whole
        /// run.
        /// </summary>
        public Stack<uint> RunSingleNetwork(int networkNumber, int maxSteps, Stack<uint> callingStack)
        {
            if (!_code.HasNetwork(networkNumber))
            {
                throw new SimulationException(
                    Resources.SimulationError_NetworkHasNotBeenCompiled.Format(networkNumber),
                    networkNumber);
            }

            // The caller's stack object is used directly, so its contents are changed in place
            // unless StackStack swaps in a new stack.
            _networkPointer = networkNumber;
            _stack = callingStack;
            MaxSP = 0;
            _callDepth = 0;

            // The starting network sits at the bottom of the call chain. ReturnFromFunction never
            // removes it, because a RetFunc at depth zero ends the run first.
            CallingFunctionStack.Clear();
            CallingFunctionStack.Push(networkNumber);

            _programCounter = 0;
            // The budget is checked after each unfinished step with a post-decrement. With
            // maxSteps 2, the third unfinished step throws, and the step that completes is never
            // counted.
            while (StepPCode() != SimulationResult.Completed)
            {
                if (maxSteps-- == 0)
                {
                    throw new SimulationException(
                    Resources.SimulationError_InfiniteLoop.Format(CurrentFunction()),
                        CallingFunctionStack.Peek());

                }
            }

            // This can be a different object from callingStack if StackStack ran during the run.
            return _stack;
        }

        #region Code simulation functions

        private SimulationResult End()
        {
            return SimulationResult.Completed;
        }

        /// <summary>
        /// The top word must be the return address that Call pushed. It is popped into the program
        /// counter, and the network below the finished one on CallingFunctionStack becomes current.
        /// StepPCode calls this only while _callDepth is above zero.
        /// </summary>
        private SimulationResult ReturnFromFunction()
        {
            CheckForStackCorruption(0);
            _programCounter = _stack.Pop();

            CallingFunctionStack.Pop();
            _networkPointer = CallingFunctionStack.Peek();
            return SimulationResult.InProgress;
        }

        private SimulationResult Drop()
        {
            CheckForStackCorruption(0);
            _stack.Pop();
            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        private SimulationResult Dup()
        {
            CheckForStackCorruption(0);
            var temp = _stack.Pop();
            _stack.Push(temp);
            _stack.Push(temp);
            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        private SimulationResult Swap()
        {
            // Requires two words and exchanges them.
            CheckForStackCorruption(1);
            var left = _stack.Pop();
            var right = _stack.Pop();
            _stack.Push(left);
            _stack.Push(right);
            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Pops a condition word. Zero jumps to the offset in the upper 16 bits of the 32-bit
        /// operand after the opcode, in the same network; for example, an operand of 0x00400000
        /// sets the counter to 0x0040. Any non-zero word steps past the 6-byte instruction.
        /// </summary>
        private SimulationResult JumpNot()
        {
            CheckForStackCorruption(0);
            if (!Convert.ToBoolean(_stack.Pop()))
            {
                var address = _code.GetCode32(_programCounter + 2, _networkPointer);
                _programCounter = (address >> 16) & 0x0000ffff;
            }
            else
            {
                _programCounter += 6;
            }

            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Jumps without a condition, using the same operand layout as JumpNot.
        /// </summary>
        private SimulationResult Goto()
        {
            var address = _code.GetCode32(_programCounter + 2, _networkPointer);
            _programCounter = (address >> 16) & 0x0000ffff;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Pushes the offset after this 6-byte instruction as the return address, then starts the
        /// network numbered by the 16-bit word after the opcode, at offset 0. StepPCode has already
        /// raised _callDepth before this runs.
        /// </summary>
        private SimulationResult Call()
        {
            _stack.Push(_programCounter + 6);
            var programPointer = _code.GetCode(_programCounter + 2, _networkPointer);
            _programCounter = 0;
            _networkPointer = programPointer;
            CallingFunctionStack.Push(programPointer);
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Reads the argument count from the operand word before the opcode, then moves the top
        /// word down below that many words, keeping their order. With top-to-bottom [R, a1, a2] and
        /// count 2 the result is [a1, a2, R]. A count of zero leaves the stack as it is.
        /// </summary>
        private SimulationResult Enter()
        {
            var argumentCount = _code.GetCode(_programCounter - 2, _networkPointer);
            CheckForStackCorruption(0);
            var tmp = new Stack<uint>();
            if (argumentCount != 0)
            {
                var saveBp = _stack.Pop();
                for (ushort i = 0; i < argumentCount; i++)
                {
                    tmp.Push(_stack.Pop());
                }

                _stack.Push(saveBp);

                for (ushort i = 0; i < argumentCount; i++)
                {
                    _stack.Push(tmp.Pop());
                }
            }

            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Undoes Enter. The word found argumentCount places below the top is moved back to the
        /// top, and the words above it keep their order. With [a1, a2, R] and count 2 the result is
        /// [R, a1, a2]. The check only requires two words, whatever the count.
        /// </summary>
        private SimulationResult Exit()
        {
            var argumentCount = _code.GetCode(_programCounter - 2, _networkPointer);
            if (argumentCount != 0)
            {
                CheckForStackCorruption(1);
                var tmp = new Stack<uint>();
                for (var i = 0; i < argumentCount; i++)
                {
                    tmp.Push(_stack.Pop());
                }

                var result = _stack.Pop();
                for (var i = 0; i < argumentCount; i++)
                {
                    _stack.Push(tmp.Pop());
                }

                _stack.Push(result);
            }

            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Pushes the 32-bit inline operand that follows the opcode, then steps over the 6-byte
        /// instruction.
        /// </summary>
        private SimulationResult StackLoad()
        {
            _stack.Push(_code.GetCode32(_programCounter + 2, _networkPointer));
            _programCounter += 6;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Pops the top value and writes it into the slot offset places below it, removing the old
        /// word there. With [v, x1, x2] and offset 2 the result is [x1, v]. With offset 1, [v, x1]
        /// becomes [v]. Offset 0 leaves the value on top.
        /// </summary>
        private SimulationResult SPut()
        {
            var tmp = new Stack<uint>();

            // index over stack. Dont forget that start index is 1.
            var offset = _code.GetCode(_programCounter - 2, _networkPointer);

            if (offset != 0)
            {
                CheckForStackCorruption(offset);
                var value = _stack.Pop();
                for (var i = 0; i < offset; i++)
                {
                    tmp.Push(_stack.Pop());
                }

                _stack.Push(value);
                tmp.Pop();

                for (var i = 0; i < (offset - 1); i++)
                {
                    _stack.Push(tmp.Pop());
                }
            }

            _programCounter += 2;

            return SimulationResult.InProgress;
        }

        private SimulationResult StackStack()
        {
            // Three operand words precede the opcode: the source position, then the destination
            // position, then the length.
            var dest = _code.GetCode(_programCounter - 4, _networkPointer);
            var source = _code.GetCode(_programCounter - 6, _networkPointer);
            var length = _code.GetCode(_programCounter - 2, _networkPointer);
            // ToArray lists the top word first, so source and destination count down from the top,
            // with 0 as the top word. The copy runs in ascending order, one word at a time.
            var tmp = _stack.ToArray();
            try
            {
                for (var i = 0; i < length; i++)
                {
                    tmp[dest + i] = tmp[source + i];
                }
            }
            catch (Exception)
            {
                _programCounter += 2;
                throw new SimulationException(
                    Resources.SimulationError_StackCorruption,
                    CallingFunctionStack.Peek());
            }

            // Reversing puts the bottom word first, and the Stack constructor pushes in
            // enumeration order, so the rebuilt stack keeps the original order with the copied
            // words in place.
            Array.Reverse(tmp);
            _stack = new Stack<uint>(tmp);
            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Reads an array element. The index is popped, and the upper 16 bits of the 32-bit word at
        /// PC-6 give the array size that bounds it.
        /// </summary>
        private SimulationResult RsGet()
        {
            // Cursor for array stored in address part of instruction
            var nextStackPointer = _code.GetCode32(_programCounter - 6, _networkPointer);
            // Bound for array stored in size part of instruction
            var arraySize = (nextStackPointer >> 16) & 0x0000ffff;
            // Offset in array
            var offset = _code.GetCode(_programCounter - 2, _networkPointer);
            // Index in array
            var index = _stack.Pop();
            
            // Rejects an index at or beyond the size. It also rejects offset plus index equal to
            // zero, which would read position -1.
            if ((index >= arraySize) || (offset + index) == 0)
            {
                // Strange situation
                throw new SimulationException(
                    Resources.SimulationError_ArrayIndexOutOfRange.Format(CurrentFunction()),
                    CallingFunctionStack.Peek());
            }

            // After the index is popped, position 0 is the top word, so this copies the word
            // offset+index-1 places down. For example, offset 3 and index 1 copy the word at
            // position 3.
            _stack.Push(
                _stack.ToArray()[Convert.ToInt32(offset + index - 1)]);

            _programCounter += 2;

            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Writes an array element. The value is popped first and the index below it. The size is
        /// unpacked from the 32-bit word at PC-6, and the offset comes from PC-2.
        /// </summary>
        private SimulationResult RsPut()
        {
            var tmpStack = new Stack<uint>();

            var value = _stack.Pop();
            var index = _stack.Pop();
            var packedArrayDimensionsInInstruction = _code.GetCode32(_programCounter - 6, _networkPointer);
            var offset = _code.GetCode(_programCounter - 2, _networkPointer);

            var arraySize = VariableAttribute.GetArraySize(packedArrayDimensionsInInstruction);

            var effectiveBegin = offset;
            var effectiveEnd = offset + arraySize - 1;

            // offset+index below 2 would make the number of words to set aside negative. An index
            // above offset+size-1 is also rejected.
            if ((effectiveBegin + index) < 2 || index > effectiveEnd)
            {
                // Strange situation
                throw new SimulationException(
                    Resources.SimulationError_ArrayIndexOutOfRange,
                    CallingFunctionStack.Peek());
            }

            // Counted from the top after both pops. With offset 3 and index 1, two words are set
            // aside, the third is replaced by the value, and the two are pushed back.
            var effectiveIndex = Convert.ToInt32(offset + index - 2);
            for (var i = 0; i < effectiveIndex; i++)
            {
                tmpStack.Push(_stack.Pop());
            }

            _stack.Pop();
            _stack.Push(value);
            for (var i = 0; i < effectiveIndex; i++)
            {
                _stack.Push(tmpStack.Pop());
            }

            _programCounter += 2;

            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Copies the word at the given position from the top onto the stack, so position 0
        /// duplicates the top word.
        /// </summary>
        private SimulationResult SGet()
        {
            var offset = _code.GetCode(_programCounter - 2, _networkPointer);
            var value = _stack.ToArray()[offset];
            _stack.Push(value);
            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Pushes as many zero words as the preceding operand word says.
        /// </summary>
        private SimulationResult MultiPush()
        {
            var topush = _code.GetCode(_programCounter - 2, _networkPointer);
            for (var index = 0; index < topush; index++)
            {
                _stack.Push(0);
            }

            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Pops as many words as the preceding operand word says.
        /// </summary>
        private SimulationResult MultiDrop()
        {
            var topop = _code.GetCode(_programCounter - 2, _networkPointer);
            for (var index = 0; index < topop; index++)
            {
                _stack.Pop();
            }

            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Needs three words, top to bottom: arg1, arg2, condition. A non-zero condition keeps
        /// arg1, otherwise arg2, and all three words are replaced by the chosen one.
        /// </summary>
        private SimulationResult Sel()
        {
            CheckForStackCorruption(2);
            var arg1 = _stack.Pop();
            var arg2 = _stack.Pop();
            if (Convert.ToBoolean(_stack.Pop()))
            {
                _stack.Push(arg1);
            }
            else
            {
                _stack.Push(arg2);
            }

            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// The top word is the right operand and the word below it is the left one. Both are
        /// replaced by the result, and this code adds no overflow check.
        /// </summary>
        private SimulationResult UintMathOperation(Func<uint, uint, uint> operation)
        {
            CheckForStackCorruption(1);
            var right = _stack.Pop();
            var left = _stack.Pop();
            var result = operation(left, right);
            _stack.Push(result);
            _programCounter += 2;
            return SimulationResult.InProgress;
        }
        
        private SimulationResult Add()
        {
            return UintMathOperation((left, right) => left + right);
        }

        private SimulationResult Sub()
        {
            return UintMathOperation((left, right) => left - right);
        }

        private SimulationResult Mul()
        {
            return UintMathOperation((left, right) => left * right);
        }

        /// <summary>
        /// A zero divisor gives 0 instead of an exception. Mod below does the same.
        /// </summary>
        private SimulationResult Div()
        {
            return UintMathOperation((left, right) => right == 0 ? 0 : left / right);
        }

        private SimulationResult Mod()
        {
            return UintMathOperation((left, right) => right == 0 ? 0 : left % right);
        }

        /// <summary>
        /// Takes the bitwise complement of all 32 bits, so 1 becomes 0xFFFFFFFE and 0 becomes
        /// 0xFFFFFFFF.
        /// </summary>
        private SimulationResult Not()
        {
            CheckForStackCorruption(0);
            _stack.Push(Convert.ToUInt32(~_stack.Pop()));
            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Keeps only bit 0, so 6 becomes 0 and 7 becomes 1.
        /// </summary>
        private SimulationResult FirstBit()
        {
            CheckForStackCorruption(0);
            _stack.Push(_stack.Pop() & 1);
            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Instruction "convert to bit". Non zero - one
        /// </summary>
        /// <returns></returns>
        private SimulationResult ToBit()
        {
            CheckForStackCorruption(0);
            _stack.Push(Convert.ToUInt32(_stack.Pop() != 0));
            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Any non-zero word counts as true, and the result is pushed as 1 or 0. Both operands are
        /// popped before the operation, so nothing is skipped.
        /// </summary>
        private SimulationResult BooleanOperation(Func<bool, bool, bool> operation)
        {
            CheckForStackCorruption(1);
            var right = Convert.ToBoolean(_stack.Pop());
            var left = Convert.ToBoolean(_stack.Pop());
            _stack.Push(Convert.ToUInt32(operation(left, right)));
            _programCounter += 2;
            return SimulationResult.InProgress;
        }
        
        private SimulationResult Or()
        {
            return BooleanOperation((left, right) => left || right);
        }

        private SimulationResult And()
        {
            return BooleanOperation((left, right) => left && right);
        }

        private SimulationResult Xor()
        {
            return BooleanOperation((left, right) => left ^ right);
        }

        /// <summary>
        /// Compares as unsigned. For example, 0xFFFFFFFF is greater than 1 here.
        /// </summary>
        private SimulationResult UintComparsionOperation(Func<uint, uint, bool> operation)
        {
            CheckForStackCorruption(1);
            var right = _stack.Pop();
            var left = _stack.Pop();
            _stack.Push(Convert.ToUInt32(operation(left, right)));
            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        private SimulationResult Eq()
        {
            return UintComparsionOperation((left, right) => left == right);
        }

        private SimulationResult Gt()
        {
            return UintComparsionOperation((left, right) => left > right);
        }

        private SimulationResult Ge()
        {
            return UintComparsionOperation((left, right) => left >= right);
        }

        private SimulationResult Lt()
        {
            return UintComparsionOperation((left, right) => left < right);
        }

        private SimulationResult Le()
        {
            return UintComparsionOperation((left, right) => left <= right);
        }

        private SimulationResult Neq()
        {
            return UintComparsionOperation((left, right) => left != right);
        }

        /// <summary>
        /// Converts the integer value to a float and pushes its bit pattern. For example, 3 becomes
        /// 3.0f. Values above 2^24 can round, so 16777217 becomes 16777216.
        /// </summary>
        private SimulationResult UIntToFloat()
        {
            CheckForStackCorruption(0);
            _stack.Push(RealToUInt(Convert.ToSingle(_stack.Pop())));
            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Reads the word as a float and truncates toward zero, so 2.7 gives 2. Negatives give 0.
        /// Values too large for uint, and NaN, make the checked cast throw, which yields
        /// uint.MaxValue.
        /// </summary>
        private SimulationResult FloatToUInt()
        {
            uint GetValue(float valueAsFloat)
            {
                try { return valueAsFloat < 0 ? 0 : checked((uint)valueAsFloat); }
                catch (OverflowException) { return uint.MaxValue; }
            }

            CheckForStackCorruption(0);
            var value = UIntToReal(_stack.Pop());
            _stack.Push(GetValue(value));
            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Reads the word as a float, takes its absolute value and stores the bit pattern back.
        /// </summary>
        private SimulationResult FAbs()
        {
            CheckForStackCorruption(0);
            _stack.Push(RealToUInt((float)Math.Abs(UIntToReal(_stack.Pop()))));
            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Both words are read as floats, with the top word as the right operand. The float result
        /// is stored back as its bit pattern.
        /// </summary>
        private SimulationResult FloatMathOperation(Func<float, float, float> operation)
        {
            CheckForStackCorruption(1);
            var right = UIntToReal(_stack.Pop());
            var left = UIntToReal(_stack.Pop());
            var result = RealToUInt(operation(left, right));
            _stack.Push(result);
            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        private SimulationResult FAdd()
        {
            return FloatMathOperation((left, right) => left + right);
        }

        private SimulationResult FSub()
        {
            return FloatMathOperation((left, right) => left - right);
        }

        private SimulationResult FMul()
        {
            return FloatMathOperation((left, right) => left * right);
        }

        private SimulationResult FPow()
        {
            return FloatMathOperation((left, right) => (float)Math.Pow(left, right));
        }

        /// <summary>
        /// A divisor equal to zero, including negative zero, gives 0.0 instead of infinity or NaN.
        /// </summary>
        private SimulationResult FDiv()
        {
            return FloatMathOperation((left, right) => right == 0 ? 0 : left / right);
        }

        /// <summary>
        /// The top word is the right operand and the result is 1 or 0. A NaN operand makes every
        /// comparison here false.
        /// </summary>
        private SimulationResult FloatComparsionOperation(Func<float, float, bool> operation)
        {
            CheckForStackCorruption(1);
            var right = UIntToReal(_stack.Pop());
            var left = UIntToReal(_stack.Pop());
            _stack.Push(Convert.ToUInt32(operation(left, right)));
            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        private SimulationResult Feq()
        {
            return FloatComparsionOperation((left, right) => left == right);
        }

        private SimulationResult Fgt()
        {
            return FloatComparsionOperation((left, right) => left > right);
        }

        private SimulationResult Fge()
        {
            return FloatComparsionOperation((left, right) => left >= right);
        }

        private SimulationResult Flt()
        {
            return FloatComparsionOperation((left, right) => left < right);
        }

        private SimulationResult Fle()
        {
            return FloatComparsionOperation((left, right) => left <= right);
        }

        /// <summary>
        /// The top word is the bit number and the word below is the source. C# keeps only the low 5
        /// bits of a shift count, so bit 35 reads bit 3. For example, source 8 with bit 3 gives 1.
        /// </summary>
        private SimulationResult Extract()
        {
            CheckForStackCorruption(1);
            var right = unchecked((int)_stack.Pop());
            var left = unchecked((int)_stack.Pop());
            _stack.Push(Convert.ToUInt32((1 & (left >> right))));
            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Stack top to bottom: the bit value (only bit 0 used), the position (masked to 0-31),
        /// then the word. For example, word 0, position 4 and value 1 give 0x10.
        /// </summary>
        private SimulationResult PutBit()
        {
            CheckForStackCorruption(2);
            var right = Convert.ToInt32(_stack.Pop() & 1);
            var middle = Convert.ToInt32(_stack.Pop() & 31);
            var left = unchecked((int)_stack.Pop());
            if (right == 0)
            {
                _stack.Push(unchecked((uint)(left & ~(1 << middle))));
            }
            else
            {
                _stack.Push(unchecked((uint)(left | (1 << middle))));
            }

            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// The top word is the shift count. C# uses only its low 5 bits, so a count of 32 leaves
        /// the value unchanged.
        /// </summary>
        private SimulationResult LShift()
        {
            CheckForStackCorruption(1);
            var shiftsCount = unchecked((int)_stack.Pop());
            var result = _stack.Pop();
            _stack.Push(result << shiftsCount);
            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Shifts a uint, so zeros fill from the left. The count is masked to 5 bits as in LShift.
        /// </summary>
        private SimulationResult RShift()
        {
            CheckForStackCorruption(1);
            var shiftsCount = unchecked((int)_stack.Pop());
            var result = _stack.Pop();
            _stack.Push(result >> shiftsCount);
            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Pushes a word with only the given bit set. For example, 3 gives 8 and 31 gives
        /// 0x80000000. The count is masked to 5 bits, so 32 gives 1.
        /// </summary>
        private SimulationResult Decode32()
        {
            CheckForStackCorruption(0);
            var index = unchecked((int)_stack.Pop());
            _stack.Push(unchecked((uint)(1 << index)));
            _programCounter += 2;
            return SimulationResult.InProgress;
        }

        /// <summary>
        /// Counts how many shifts empty the word, which is the position of the highest set bit plus
        /// one. For example, 0x50 needs 7 shifts and gives 6. Both 0 and 1 give 0.
        /// </summary>
        private SimulationResult Code32()
        {
            CheckForStackCorruption(0);
            var current = _stack.Pop();
            uint index = 0;
            for (; (current > 0); current = current >> 1)
            {
                index++;
            }

            if (index > 0)
            {
                _stack.Push(index - 1);
            }
            else
            {
                _stack.Push(0);
            }

            _programCounter += 2;
            return SimulationResult.InProgress;
        }
        #endregion Code simulation functions

        /// <summary>
        /// Single step of execution inside Simulator. Assumes that nested functions are called inside it
        /// </summary>
        /// <returns>Result of step</returns>
        private SimulationResult StepPCode()
        {
            // The limit is checked before the fetch, so one step can grow the stack past 128
            // words. The error is then raised at the start of the next step.
            if (_stack.Count > _maxStack)
            {
                throw new SimulationException(
                    Resources.SimulationError_StackToLarge,
                    CallingFunctionStack.Peek());
            }

            var instruction = _code.GetCode(_programCounter, _networkPointer);

            // The high-water mark is taken before the instruction runs.
            if (_stack.Count > MaxSP)
            {
                MaxSP = _stack.Count;
            }

            // Words below 0x8000 are operands and not opcodes. They are stepped over, and the
            // opcode that follows reads them back at PC-2, PC-4 or PC-6.
            if (instruction < 0x8000)
            {
                _programCounter += 2;
                return SimulationResult.InProgress;
            }
            
            // Words from 0x8F00 up are used unchanged. Lower opcode words lose the top bit, so
            // 0x8005 is matched as 5.
            var code  = instruction >= 0x8f00 ? instruction : instruction & 0x7fff;
            switch ((OpCode) code)
            {
                case OpCode.Call:
                    // The depth is raised before Call moves into the callee, so the matching
                    // RetFunc sees a non-zero depth.
                    _callDepth++;
                    return Call();
                case OpCode.End:
                    return End();
                case OpCode.RetFunc:
                    // At depth zero there is no caller. The top word is discarded, the run ends,
                    // and the word below it is what SimulateFunction then returns.
                    if (_callDepth == 0)
                    {
                        _stack.Pop(); // Return value
                        return SimulationResult.Completed;
                    }
                    _callDepth--;
                    return ReturnFromFunction();
                case OpCode.Enter:
                    return Enter();
                case OpCode.Exit:
                    return Exit();
                case OpCode.LShift:
                    return LShift();
                case OpCode.RShift:
                    return RShift();
                case OpCode.StackLoad:
                    return StackLoad();
                case OpCode.SPut:
                    return SPut();
                case OpCode.MultiPush:
                    return MultiPush();
                case OpCode.MultiDrop:
                    return MultiDrop();
                case OpCode.SGet:
                    return SGet();
                case OpCode.Add:
                    return Add();
                case OpCode.Sub:
                    return Sub();
                case OpCode.Mul:
                    return Mul();
                case OpCode.Div:
                    return Div();
                case OpCode.Mod:
                    return Mod();
                case OpCode.FAdd:
                    return FAdd();
                case OpCode.FSub:
                    return FSub();
                case OpCode.FMul:
                    return FMul();
                case OpCode.FDiv:
                    return FDiv();
                case OpCode.FAbs:
                    return FAbs();
                case OpCode.Swap:
                    return Swap();
                case OpCode.Dup:
                    return Dup();
                case OpCode.Drop:
                    return Drop();
                case OpCode.And:
                    return And();
                case OpCode.Or:
                    return Or();
                case OpCode.Xor:
                    return Xor();
                case OpCode.NEq:
                    return Neq();
                case OpCode.Eq:
                    return Eq();
                case OpCode.Lt:
                    return Lt();
                case OpCode.Le:
                    return Le();
                case OpCode.Gt:
                    return Gt();
                case OpCode.Ge:
                    return Ge();
                case OpCode.FLt:
                    return Flt();
                case OpCode.FLe:
                    return Fle();
                case OpCode.FEq:
                    return Feq();
                case OpCode.FGt:
                    return Fgt();
                case OpCode.FGe:
                    return Fge();
                case OpCode.FPow:
                    return FPow();
                case OpCode.Sel:
                    return Sel();
                case OpCode.Extract:
                    return Extract();
                case OpCode.PutBit:
                    return PutBit();
                case OpCode.Code32:
                    return Code32();
                case OpCode.Decode32:
                    return Decode32();
                case OpCode.UlongToFloat:
                    return UIntToFloat();
                case OpCode.FloatToUlong:
                    return FloatToUInt();
                case OpCode.ToBit:
                    return ToBit();
                case OpCode.RsGet:
                    return RsGet();
                case OpCode.RsPut:
                    return RsPut();
                case OpCode.JumpNot:
                    return JumpNot();
                case OpCode.Goto:
                    return Goto();
                case OpCode.Not:
                    return Not();
                case OpCode.FirstBit:
                    return FirstBit();
                case OpCode.StackStack:
                    return StackStack();
                // Any opcode value without a case ends the run with an invalid-code error.
                default:
                    throw new SimulationException(
                        Resources.SimulationError_InvalidPCode.Format((OpCode) code),
                        CallingFunctionStack.Peek());
            }
        }

        /// <summary>
        /// Reinterprets the float's bits as a uint; for example, 1.0f becomes 0x3F800000. Both
        /// helpers use machine byte order, so a round trip gives back the same bits.
        /// </summary>
        public static uint RealToUInt(float value)
        {
            return BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
        }

        /// <summary>
        /// Reinterprets a uint's bits as a float, the reverse of RealToUInt.
        /// </summary>
        public static float UIntToReal(uint value)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(value), 0);
        }

        /// <summary>
        /// Looks up the name of the network on top of CallingFunctionStack for error messages.
        /// </summary>
        private string CurrentFunction()
        {
            return _networkToUnitName[CallingFunctionStack.Peek()];
        }

        /// <summary>
        /// Requires more than stackSize words, so callers pass one less than the number of operands
        /// they pop: Swap passes 1 for two words, and Sel passes 2 for three.
        /// </summary>
        private void CheckForStackCorruption(int stackSize = 0)
        {
            if (_stack.Count <= stackSize)
            {
                throw new SimulationException(
                    Resources.SimulationError_StackCorruption,
                    CallingFunctionStack.Peek());
            }
        }
    }
}
