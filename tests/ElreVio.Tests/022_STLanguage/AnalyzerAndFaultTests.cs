using System.Linq;
using ElreVio.STLanguage;
using Xunit;
using static ElreVio.Tests.STLanguage.CompilationModuleTests;

namespace ElreVio.Tests.STLanguage
{
    public class AnalyzerAndFaultTests
    {
        /// <summary>
        /// A minimal second function for cases that need more than one declaration.
        /// </summary>
        private const string G = "FUNCTION g : UDINT VAR_INPUT b : UDINT; END_VAR g := b; END_FUNCTION ";

        /// <summary>
        /// One rule of each analyzer; a text without FUNCTION goes into the body of f(a : UDINT).
        /// </summary>
        [Theory]
        [InlineData("VAR x : ARRAY[0..2] OF UDINT; END_VAR f := x[1, 2];", "The array has 1 dimension(s) but 2 index(es) are given")]
        [InlineData("CASE a OF 1..3: f := 1; 2: f := 2; END_CASE", "Case labels 1 .. 3 and 2 overlap")]
        [InlineData("CASE a OF 3..1: f := 1; END_CASE", "The left bound of a range must be lower than the right bound")]
        [InlineData("EXIT;", "EXIT and CONTINUE must stand within a loop")]
        [InlineData("VAR r : REAL; END_VAR FOR r := 1 TO 3 DO END_FOR;", "The FOR counter must be of type UDINT")]
        [InlineData("f := shl(a);", "Wrong arguments in the call of function shl")]
        [InlineData("FUNCTION f__x : UDINT VAR_INPUT a : UDINT; END_VAR f__x := a; END_FUNCTION", "Invalid function name")]
        [InlineData("f := 1; " + G, "A function can only be declared at the top of a file or in a program")]
        [InlineData("FUNCTION f : ARRAY[0..1] OF UDINT VAR_INPUT a : UDINT; END_VAR END_FUNCTION", "Arrays are not supported in a function's signature")]
        [InlineData("VAR a : UDINT; END_VAR", "Variable a is already declared")]
        [InlineData("VAR x : UDINT; X : UDINT; END_VAR", "Variable X is already declared")]
        [InlineData("VAR F : UDINT; END_VAR", "A variable cannot have the name of its function")]
        [InlineData("FUNCTION f : UDINT f := 1; VAR_INPUT a : UDINT; END_VAR END_FUNCTION", "Statements cannot stand before declarations")]
        [InlineData("IF a THEN f := 1; END_IF;", "The IF condition must be of type BOOL")]
        [InlineData("BEGIN END;", "A BEGIN...END block can only stand at the end of a program")]
        [InlineData("PROGRAM p " + G + G + "BEGIN END.", "Function g is already declared")]
        [InlineData("PROGRAM p " + G + "FUNCTION G : UDINT VAR_INPUT b : UDINT; END_VAR G := b; END_FUNCTION BEGIN END.", "Function g is already declared")]
        [InlineData("f := 1; PROGRAM p BEGIN END.", "A program can only be declared at the top of a file")]
        [InlineData("REPEAT f := 1; UNTIL a END_REPEAT;", "The loop condition must be of type BOOL")]
        [InlineData("WHILE a DO f := 1; END_WHILE;", "The loop condition must be of type BOOL")]
        [InlineData("VAR x : ARRAY[0..2] OF UDINT; END_VAR x[5] := 1;", "The array index is out of the array's range")]
        [InlineData("f := TRUE;", "Cannot assign an expression of type BOOL to a target of type UDINT")]
        [InlineData("VAR r : REAL; END_VAR r.3 := TRUE;", "Bit assignment cannot be used on a variable of type REAL")]
        [InlineData("VAR x__y : UDINT; END_VAR", "The variable name x__y contains invalid characters")]
        [InlineData("VAR x : UDINT := TRUE; END_VAR", "The default value must be a literal of type UDINT")]
        [InlineData("FUNCTION f : UDINT VAR_INPUT END_VAR f := 1; END_FUNCTION", "At least one input variable must be declared")]
        [InlineData("f := a + 1.5;", "The types of the operands do not match")]
        [InlineData("f := a ** 2;", "The expression a ** 2 does not support operands of type UDINT")]
        [InlineData("f := 2 ** 3;", "Cannot assign an expression of type REAL to a target of type UDINT")]
        [InlineData("VAR r : REAL; END_VAR r := r MOD 2.5;", "The expression r mod 2.5 does not support operands of type REAL")]
        [InlineData("VAR r : REAL; END_VAR r := 7 MOD 2;", "Cannot assign an expression of type UDINT to a target of type REAL")]
        [InlineData("f := -5;", "An integer literal can only be positive")]
        [InlineData("", "A file must contain a function")]
        [InlineData(G + G, "A file can contain only one function or program")]
        public void EachAnalyzerReportsItsRule(string code, string message)
        {
            // Texts that already declare a FUNCTION or PROGRAM, and the empty text, are used as
            // they are. Every other text is wrapped, so f and its input a exist. The data also
            // shows names compare without case: a redeclared input, X after x, F for f.
            var source = code.StartsWith("FUNCTION") || code.StartsWith("PROGRAM") || code.Length == 0 ? code : Function(code);

            var unit = Module().AddNewSource("f.st", source);

            Assert.Contains(message, unit.Errors.Select(e => e.Message));
        }

        [Fact]
        public void ElsifErrorIsAtTheElsifConditionAndUnknownTypeNamesTheType()
        {
            var unit = Module().AddNewSource("f.st", Function("VAR x : FOO; y : ARRAY[0..1] OF BAR; END_VAR\nIF a > 1 THEN f := 1; ELSIF a THEN f := 2; END_IF;"));

            Assert.Equal(new[] { (3, 5, "Unknown type FOO"), (3, 14, "Unknown type BAR"), (4, 29, "The ELSIF condition must be of type BOOL") },
                unit.Errors.Select(e => (e.Line, e.Column, e.Message)).OrderBy(e => e.Line).ThenBy(e => e.Column));
        }

        [Fact]
        public void ReturnSlotIsAboveAFirstVariableThatIsAnArray()
        {
            var module = Module(("f.st", "FUNCTION f : UDINT VAR x : ARRAY[0..2] OF UDINT; END_VAR x[2] := 7; f := 321; END_FUNCTION"));

            // The return value must not share a slot with x, even when x is the first variable.
            Assert.Equal(321u, Simulate(module, "f.st", 0));
        }

        [Fact]
        public void WholeArrayCopyWritesOnlyItsTarget()
        {
            var module = Module(("f.st", Function("VAR s : ARRAY[0..1] OF UDINT := [1, 2]; t : ARRAY[0..1] OF UDINT; c : ARRAY[0..1] OF UDINT := [5, 20]; END_VAR\n" +
                                                  "t := s; f := t[0] * 100 + t[1] * 10 + c[0] + c[1];")));

            // 1 × 100 + 2 × 10 + 5 + 20 = 145: t received s, and c kept its own values.
            Assert.Equal(145u, Simulate(module, "f.st", 0));
        }

        [Theory]
        [InlineData("CASE a OF 7: f := 77; 8: f := 88; RETURN; ELSE f := 5; END_CASE;", 88u)]
        [InlineData("VAR i, t : UDINT; END_VAR t := 1000; FOR i := 1 TO 10 DO CASE i OF 4: EXIT; END_CASE; t := t + i; END_FOR; f := t + a;", 1014u)]
        [InlineData("VAR i, t : UDINT; END_VAR t := 1000; FOR i := 1 TO 10 DO CASE i OF 4: CONTINUE; END_CASE; t := t + i; END_FOR; f := t + a;", 1059u)]
        public void ReturnExitAndContinueInACaseBranchLeaveTheStackAsItWas(string body, uint expected)
        {
            var module = Module(("f.st", Function(body)));

            // With a = 8, CASE gives 88 and returns. EXIT at i = 4 gives 1000 + 1 + 2 + 3 + 8 =
            // 1014. CONTINUE skips only 4: 1000 + 55 − 4 + 8 = 1059.
            Assert.Equal(expected, Simulate(module, "f.st", 8));
        }

        [Theory]
        [InlineData("f := 10 + -a;", 7u)]
        [InlineData("IF -a > 5 THEN f := -(a * 2); END_IF;", 4294967290u)]
        public void NegationOfAUdintWrapsModulo2To32(string body, uint expected)
        {
            var module = Module(("f.st", Function(body)));

            // With a = 3, −a is 2^32 − 3, so 10 + −a wraps to 7. −3 > 5 holds, and −6 is
            // 4294967290.
            Assert.Equal(expected, Simulate(module, "f.st", 3));
        }

        [Theory]
        [InlineData("f := 7 MOD a;", 0u, 0u)]
        [InlineData("IF a.31 THEN f := 1; END_IF;", 0x80000000u, 1u)]
        [InlineData("a.0 := FALSE; f := a;", 0x80000001u, 0x80000000u)]
        [InlineData("a.31 := TRUE; f := a;", 1u, 0x80000001u)]
        [InlineData("f := dc32(a);", 31u, 0x80000000u)]
        [InlineData("f := cd32(a);", 0x80000000u, 31u)]
        public void ModByZeroAndBit31DoNotAbortTheSimulation(string body, uint a, uint expected)
        {
            var module = Module(("f.st", Function(body)));

            // 7 MOD 0 must yield 0 rather than stop the run. dc32 maps bit index 31 to 0x80000000,
            // and cd32 maps it back.
            Assert.Equal(expected, Simulate(module, "f.st", a));
        }

        [Fact]
        public void RecursionIsAnErrorWhenFilesAreLoaded()
        {
            const string selfRec = "FUNCTION SelfRec : UDINT VAR_INPUT x : UDINT; END_VAR IF x > 1 THEN SelfRec := x * SelfRec(x - 1); ELSE SelfRec := 1; END_IF; END_FUNCTION";
            var added = Module(("s.st", selfRec));
            var loaded = CompilationModuleFactory.CreateModule();
            // a and b call each other across two files loaded together. The message may name
            // either function, hence EndsWith.
            loaded.UpdateSources(new[] { new SourceDocument("FUNCTION a : UDINT VAR_INPUT x : UDINT; END_VAR a := b(x); END_FUNCTION", "a.st"),
                                         new SourceDocument("FUNCTION b : UDINT VAR_INPUT x : UDINT; END_VAR b := a(x); END_FUNCTION", "b.st") });

            Assert.Contains("Function SelfRec calls itself (recursion)", added.Errors.Select(e => e.Message));
            Assert.Contains(loaded.Errors, e => e.Message.EndsWith("calls itself (recursion)"));
            // With recursion present, nothing is compiled.
            Assert.Empty(added.CompileProgram().Networks);
            Assert.Empty(loaded.CompileProgram().Networks);
        }

        [Fact]
        public void CompilerFailuresComeBackAsErrors()
        {
            var program = Module(("p.st", "PROGRAM p BEGIN END."));
            // A function with no input variables fails at compile time with one error, returned
            // rather than thrown.
            var noVariables = Module(("g.st", "FUNCTION g : UDINT g := 5; END_FUNCTION"));

            Assert.Equal("Only functions can be compiled", Assert.Single(program.CompileProgram().Errors).Message);
            Assert.Single(noVariables.CompileProgram().Errors);
        }
    }
}
