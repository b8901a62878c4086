using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.STLanguage;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SourceModel.CodeActions;
using ElreVio.STLanguage.SourceModel.Snippets;
using ElreVio.STLanguage.SyntaxTree.Statements;
using Xunit;

namespace ElreVio.Tests.STLanguage
{
    public class CompilationModuleTests
    {
        private const string Add2 = "FUNCTION add2 : UDINT\nVAR_INPUT a, b : UDINT; END_VAR\n    add2 := a + b;\nEND_FUNCTION";

        private const string Main = @"FUNCTION calc : UDINT
VAR_INPUT n : UDINT; END_VAR
VAR
    i, sum : UDINT;
    arr : ARRAY[1..5] OF UDINT := [10, 20, 30, 40, 50];
    copy : ARRAY[1..5] OF UDINT;
    other : ARRAY[0..1] OF UDINT := [7, 8];
END_VAR
    FOR i := 1 TO 5 DO sum := sum + arr[i]; END_FOR;
    copy := arr;
    IF n = 0 THEN calc := sum;
    ELSIF n = 1 THEN calc := add2(sum, copy[2]);
    ELSIF n = 2 THEN calc := other[0] + other[1];
    ELSE
        CASE n OF
            3: calc := 3;
            4..6: calc := 46;
            7, 8: i := 0;
                WHILE i < 10 DO i := i + 3; END_WHILE;
                calc := i;
        ELSE
            i := 0;
            REPEAT
                i := i + 1;
                IF i = 4 THEN EXIT; END_IF;
            UNTIL i > 100
            END_REPEAT;
            calc := 20 - 5 - 3 + i * 10 MOD 7;
        END_CASE;
    END_IF;
END_FUNCTION";

        internal static ICompilationModule Module(params (string file, string code)[] sources)
        {
            var module = CompilationModuleFactory.CreateModule();
            foreach (var (file, code) in sources)
                module.AddNewSource(file, code);
            return module;
        }

        internal static string Function(string body) => "FUNCTION f : UDINT\nVAR_INPUT a : UDINT; END_VAR\n" + body + "\nEND_FUNCTION";

        internal static uint Simulate(ICompilationModule module, string file, params uint[] wordsAfterReturnSlot)
        {
            // Compiling first also checks that the module is error-free, so a failing simulation
            // is not blamed on a unit that never compiled.
            Assert.Empty(module.CompileProgram().Errors);
            // The stack starts with one zero word for the return value, followed by the inputs as
            // 4-byte words. The result is read back from the first word.
            var stack = new uint[] { 0 }.Concat(wordsAfterReturnSlot).SelectMany(BitConverter.GetBytes);
            return BitConverter.ToUInt32(module.SimulateUnit(file, stack).ToArray(), 0);
        }

        private static string[] Messages(ICompilationUnit unit) => unit.Errors.Select(e => e.Message).ToArray();

        [Fact]
        public void AddNewSourceGivesTheUnitWithItsSignatureAndErrorsAtTheirPlace()
        {
            var unit = Module().AddNewSource("f.st", "FUNCTION f : REAL\nVAR_INPUT a : UDINT; b : BOOL; END_VAR\n    f := a;\nEND_FUNCTION");

            Assert.Equal("f", unit.Name);
            // The UDINT input is reported as StType.Int.
            Assert.Equal(new[] { new UnitInput(StType.Int, "a"), new UnitInput(StType.Bool, "b") }, unit.Inputs);
            Assert.Equal(StType.Real, unit.Output);
            var error = Assert.Single(unit.Errors);
            // Column 5 is the assignment target f.
            Assert.Equal((3, 5, "Cannot assign an expression of type UDINT to a target of type REAL"), (error.Line, error.Column, error.Message));
        }

        [Fact]
        public void UpdateUnitReanalysesTheUnitsThatCallIt()
        {
            var module = Module(("lib.st", Add2), ("main.st", Main));
            Assert.Empty(module.Errors);
            var updates = new List<UnitUpdateEventArgs>();
            module.UnitUpdated += (_, e) => updates.Add(e);

            module.UpdateUnit("lib.st", Add2.Replace("add2", "add3"));

            Assert.Contains(updates, e => e.Unit.SourceFile == "lib.st" && e.IsNameChanged);
            Assert.Contains("Function add2 is not declared", Messages(module.GetUnit("main.st")));
            // Restoring the old name reanalyses main.st again and clears its error.
            module.UpdateUnit("lib.st", Add2);
            Assert.Empty(module.Errors);
        }

        [Fact]
        public void RemoveUnitLeavesItsCallersWithAnError()
        {
            var module = Module(("lib.st", Add2), ("main.st", Main));

            module.RemoveUnit("lib.st");

            Assert.Equal(new[] { "main.st" }, module.CurrentUnits.Select(u => u.SourceFile));
            Assert.Contains("Function add2 is not declared", Messages(module.GetUnit("main.st")));
        }

        [Fact]
        public void UpdateSourcesParsesEveryFileBeforeAnyIsAnalysed()
        {
            // Each file calls the next; analysing one before the next is parsed reported it undeclared.
            var files = Enumerable.Range(0, 12).Select(i => new SourceDocument(
                $"FUNCTION f{i} : UDINT\nVAR_INPUT a : UDINT; END_VAR\n    f{i} := {(i < 11 ? $"f{i + 1}(a)" : "a")};\nEND_FUNCTION", $"f{i}.st")).ToArray();
            // The check is repeated so that a parse/analyse ordering that only sometimes occurs is
            // still caught.
            for (var run = 0; run < 20; run++)
            {
                var module = CompilationModuleFactory.CreateModule();

                var units = module.UpdateSources(files).ToArray();

                Assert.Equal(12, units.Length);
                Assert.Empty(module.Errors);
            }
        }

        [Fact]
        public void DependantsUsagesRecursionAndNameClashes()
        {
            var module = Module(("lib.st", Add2), ("main.st", Main));

            Assert.Equal(new[] { "main.st" }, module.GetDependentUnits("lib.st").Select(u => u.SourceFile));
            var usage = Assert.Single(module.SelectUnitUsages("ADD2"));
            Assert.Equal(("main.st", 12, 30), (usage.SourceFile, usage.Line, usage.Column));

            module.AddNewSource("twin.st", Add2);
            Assert.Contains(module.Errors, e => e.SourceFile == "twin.st" && e.Message == "Function add2 is already declared");
            module.UpdateUnit("lib.st", Add2.Replace("a + b", "calc(a)"));
            Assert.Contains(module.Errors, e => e.Message == "Function add2 calls itself (recursion)");
        }

        [Fact]
        public void ADuplicateThatIsRenamedOrRemovedLeavesTheOwnerAndNoClashError()
        {
            // lib.st is added first and owns add2. Both twins clash with it until they are renamed
            // or removed.
            var module = Module(("lib.st", Add2), ("main.st", Main), ("twin.st", Add2), ("twin2.st", Add2));

            module.UpdateUnit("twin.st", Add2.Replace("add2", "add4"));
            module.RemoveUnit("twin2.st");

            Assert.Empty(module.Errors);
            // 170 shows that main still calls the remaining add2 successfully.
            Assert.Equal(170u, Simulate(module, "main.st", 1));
        }

        [Fact]
        public void SnippetsOfferVariablesCodeBlocksAndOtherFunctions()
        {
            var module = Module(("lib.st", Add2), ("main.st", Main));

            var snippets = module.GetSnippetsForUnit("main.st").ToArray();

            Assert.Contains(snippets, s => s.Name == "n" && s.Type == SnippetType.InputVariable);
            Assert.Contains(snippets, s => s.Name == "arr" && s.Type == SnippetType.LocalVariable);
            Assert.Contains(snippets, s => s.Name == "while" && s.Type == SnippetType.Statement);
            var add2 = Assert.Single(snippets, s => s.Name == "add2");
            // The inserted call selects its first argument, the single character at column 6.
            Assert.Equal(("add2(a, b)", 6, 1), (add2.GetSourceForCurrentIdentation(4), add2.SelectionPosition.Column, add2.SelectionPosition.Length));
            // calc is not offered as a function in its own unit, since calling it would be the
            // reported recursion.
            Assert.DoesNotContain(snippets, s => s.Name == "calc" && s.Type == SnippetType.Function);
        }

        [Fact]
        public void ActionsGoFromACallToTheDeclarationAndBack()
        {
            var module = Module(("lib.st", Add2), ("main.st", Main));
            // The +2 puts the offset inside the identifier. The usage found from lib.st reports
            // the start of the call, callOffset - 2.
            var callOffset = Main.IndexOf("add2(", StringComparison.Ordinal) + 2;
            var copyOffset = Main.IndexOf("copy[2]", StringComparison.Ordinal);

            var definition = Assert.IsType<GotoDefinitionAction>(Assert.Single(module.GetActionsForUnit("main.st", callOffset, 0)));
            // Offset 11 lies inside add2, just after "FUNCTION ".
            var usage = Assert.IsType<GotoUsageAction>(Assert.Single(module.GetActionsForUnit("lib.st", 11, 2)));
            var declaration = Assert.IsType<GotoDefinitionAction>(Assert.Single(module.GetActionsForUnit("main.st", copyOffset, 4)));

            // Column 10 with length 4 is the name in the FUNCTION header.
            Assert.Equal(("lib.st", 1, 10, 4), (definition.SourceFile, definition.Line, definition.Column, definition.Length));
            Assert.Equal(("main.st", callOffset - 2), (usage.SourceFile, usage.Offset));
            Assert.Equal((6, 5), (declaration.Line, declaration.Column));
        }

        [Fact]
        public void CompileProgramGivesOneNetworkPerErrorFreeUnit()
        {
            // bad.st has a type error. It yields no network and adds nothing to result.Errors.
            var module = Module(("lib.st", Add2), ("main.st", Main), ("bad.st", Function("f := TRUE;")));

            var result = module.CompileProgram();

            Assert.Empty(result.Errors);
            // Networks are numbered from 1 in the order the sources were added.
            Assert.Equal(new[] { (1, "lib.st"), (2, "main.st") }, result.Networks.Select(n => (n.Number, n.SourceFile)));
            // Enter with 3 words (a, b, result) ... Exit, RetFunc.
            var code = result.Networks.First().Code;
            Assert.Equal(new byte[] { 3, 0, 0x64, 0x80 }, code.Take(4));
            Assert.Equal(new byte[] { 0xFE, 0xFF }, code.Skip(code.Length - 2));
            Assert.True(result.Networks.Last().MaxStackSize > result.Networks.First().MaxStackSize);
        }

        /// <summary>
        /// 0 gives 10+20+30+40+50 = 150, and 1 gives add2(150, copy[2]) = 170. 8 gives 12 because
        /// the WHILE loop steps 0,3,6,9,12. 9 gives 17 because the REPEAT loop EXITs at i = 4, and
        /// 20-5-3 + (4*10) MOD 7 = 12 + 5.
        /// </summary>
        [Theory]
        [InlineData(0u, 150u)]
        [InlineData(1u, 170u)]
        [InlineData(3u, 3u)]
        [InlineData(5u, 46u)]
        [InlineData(8u, 12u)]
        [InlineData(9u, 17u)]
        public void SimulateUnitRunsTheCompiledFunction(uint n, uint expected)
        {
            var module = Module(("lib.st", Add2), ("main.st", Main));

            Assert.Equal(expected, Simulate(module, "main.st", n));
        }

        [Fact]
        public void OperatorsBindByIecPrecedence()
        {
            // This is TRUE only if NOT binds before AND, comparisons bind before AND, and < and >
            // bind before =. For example 2 < 3 = 4 > 3 reads as TRUE = TRUE.
            var module = Module(("f.st", Function(@"IF (TRUE OR TRUE AND FALSE) AND NOT (NOT FALSE AND FALSE) = TRUE
    AND 1 + 2 * 3 = 7 AND 2 < 3 = 4 > 3 THEN f := 1; END_IF")));

            Assert.Equal(1u, Simulate(module, "f.st", 0));
        }

        [Fact]
        public void SyntaxErrorsArePlacedAndParsingGoesOn()
        {
            var unit = Module().AddNewSource("f.st", Function("IF a > 1\n    f := 1;\nEND_IF;\nf := (a + 1;\nf := a b;\nf := 2\nzz := 1;\nf := ;"));

            // The errors are sorted because the order in which they are reported is not asserted.
            Assert.Equal(new[]
            {
                (3, 9, "THEN expected"), (6, 12, "')' expected"), (7, 8, "Unexpected b"), (8, 7, "';' expected"),
                (9, 1, "Variable zz is not declared"), (10, 6, "Expression expected")
            }, unit.Errors.Select(e => (e.Line, e.Column, e.Message)).OrderBy(e => e.Line).ThenBy(e => e.Column));
        }
    }
}
