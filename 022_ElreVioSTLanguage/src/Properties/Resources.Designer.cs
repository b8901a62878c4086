namespace ElreVio.STLanguage.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ElreVio.STLanguage.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string CompilerError_NetworkHasNotBeenCompiled {
            get {
                return ResourceManager.GetString("CompilerError_NetworkHasNotBeenCompiled", resourceCulture);
            }
        }

        internal static string CompilerError_OnlyFunctionsSupportedForCompilation {
            get {
                return ResourceManager.GetString("CompilerError_OnlyFunctionsSupportedForCompilation", resourceCulture);
            }
        }

        internal static string CompilerError_TooManyNetworksHaveBeenAllocated {
            get {
                return ResourceManager.GetString("CompilerError_TooManyNetworksHaveBeenAllocated", resourceCulture);
            }
        }

        internal static string SimulationError_ArrayIndexOutOfRange {
            get {
                return ResourceManager.GetString("SimulationError_ArrayIndexOutOfRange", resourceCulture);
            }
        }

        internal static string SimulationError_InfiniteLoop {
            get {
                return ResourceManager.GetString("SimulationError_InfiniteLoop", resourceCulture);
            }
        }

        internal static string SimulationError_InvalidPCode {
            get {
                return ResourceManager.GetString("SimulationError_InvalidPCode", resourceCulture);
            }
        }

        internal static string SimulationError_NetworkHasNotBeenCompiled {
            get {
                return ResourceManager.GetString("SimulationError_NetworkHasNotBeenCompiled", resourceCulture);
            }
        }

        internal static string SimulationError_StackCorruption {
            get {
                return ResourceManager.GetString("SimulationError_StackCorruption", resourceCulture);
            }
        }

        internal static string SimulationError_StackToLarge {
            get {
                return ResourceManager.GetString("SimulationError_StackToLarge", resourceCulture);
            }
        }

        internal static string ProgramError_ArrayElementAccessArgumentsCount {
            get {
                return ResourceManager.GetString("ProgramError_ArrayElementAccessArgumentsCount", resourceCulture);
            }
        }

        internal static string ProgramError_ArrayHaveOnlyOneDimension {
            get {
                return ResourceManager.GetString("ProgramError_ArrayHaveOnlyOneDimension", resourceCulture);
            }
        }

        internal static string ProgramError_ArrayIndexMustBeInt {
            get {
                return ResourceManager.GetString("ProgramError_ArrayIndexMustBeInt", resourceCulture);
            }
        }

        internal static string ProgramError_ArrayInvocationMustBeOfTypeUdint {
            get {
                return ResourceManager.GetString("ProgramError_ArrayInvocationMustBeOfTypeUdint", resourceCulture);
            }
        }

        internal static string ProgramError_ArrayInvocationMustBeWithinRange {
            get {
                return ResourceManager.GetString("ProgramError_ArrayInvocationMustBeWithinRange", resourceCulture);
            }
        }

        internal static string ProgramError_ArrayValueAssignmentMustHaveAtleasOneArgument {
            get {
                return ResourceManager.GetString("ProgramError_ArrayValueAssignmentMustHaveAtleasOneArgument", resourceCulture);
            }
        }

        internal static string ProgramError_ArraysInSignatureAreNotSupported {
            get {
                return ResourceManager.GetString("ProgramError_ArraysInSignatureAreNotSupported", resourceCulture);
            }
        }

        internal static string ProgramError_AtLeastOneInputVariableDeclarationIsRequired {
            get {
                return ResourceManager.GetString("ProgramError_AtLeastOneInputVariableDeclarationIsRequired", resourceCulture);
            }
        }

        internal static string ProgramError_BeginEndCanBeOnlyAtTheEndOfProgram {
            get {
                return ResourceManager.GetString("ProgramError_BeginEndCanBeOnlyAtTheEndOfProgram", resourceCulture);
            }
        }

        internal static string ProgramError_BitAccessCanBeAppliedOnlyToAVariable {
            get {
                return ResourceManager.GetString("ProgramError_BitAccessCanBeAppliedOnlyToAVariable", resourceCulture);
            }
        }

        internal static string ProgramError_BitAccesssMustBeIntInRange {
            get {
                return ResourceManager.GetString("ProgramError_BitAccesssMustBeIntInRange", resourceCulture);
            }
        }

        internal static string ProgramError_CanBeOnlyPositiveNumber {
            get {
                return ResourceManager.GetString("ProgramError_CanBeOnlyPositiveNumber", resourceCulture);
            }
        }

        internal static string ProgramError_CanNegateOnlyBoolExpression {
            get {
                return ResourceManager.GetString("ProgramError_CanNegateOnlyBoolExpression", resourceCulture);
            }
        }

        internal static string ProgramError_CanNegateOnlyIntAndRealTypes {
            get {
                return ResourceManager.GetString("ProgramError_CanNegateOnlyIntAndRealTypes", resourceCulture);
            }
        }

        internal static string ProgramError_CannotAssignExpressionOfTargetType {
            get {
                return ResourceManager.GetString("ProgramError_CannotAssignExpressionOfTargetType", resourceCulture);
            }
        }

        internal static string ProgramError_CannotDeclareVariableWithFuncName {
            get {
                return ResourceManager.GetString("ProgramError_CannotDeclareVariableWithFuncName", resourceCulture);
            }
        }

        internal static string ProgramError_CannotUseBitAssignmentToVariableOfType {
            get {
                return ResourceManager.GetString("ProgramError_CannotUseBitAssignmentToVariableOfType", resourceCulture);
            }
        }

        internal static string ProgramError_CantHaveStatementsBeforeDeclarations {
            get {
                return ResourceManager.GetString("ProgramError_CantHaveStatementsBeforeDeclarations", resourceCulture);
            }
        }

        internal static string ProgramError_CaseOfConditionMustBeOfTypeInt {
            get {
                return ResourceManager.GetString("ProgramError_CaseOfConditionMustBeOfTypeInt", resourceCulture);
            }
        }

        internal static string ProgramError_CaseOverlap {
            get {
                return ResourceManager.GetString("ProgramError_CaseOverlap", resourceCulture);
            }
        }

        internal static string ProgramError_CounterMustBeOfTypeInt {
            get {
                return ResourceManager.GetString("ProgramError_CounterMustBeOfTypeInt", resourceCulture);
            }
        }

        internal static string ProgramError_CycleConditionShouldBeOfBoolType {
            get {
                return ResourceManager.GetString("ProgramError_CycleConditionShouldBeOfBoolType", resourceCulture);
            }
        }

        internal static string ProgramError_DeclarationsMustBeInVarBlocks {
            get {
                return ResourceManager.GetString("ProgramError_DeclarationsMustBeInVarBlocks", resourceCulture);
            }
        }

        internal static string ProgramError_DefaultValueArrayIsEmpty {
            get {
                return ResourceManager.GetString("ProgramError_DefaultValueArrayIsEmpty", resourceCulture);
            }
        }

        internal static string ProgramError_DefaultValueExceedsLengthOfArray {
            get {
                return ResourceManager.GetString("ProgramError_DefaultValueExceedsLengthOfArray", resourceCulture);
            }
        }

        internal static string ProgramError_DefaultValueMustBeLiteralOfType {
            get {
                return ResourceManager.GetString("ProgramError_DefaultValueMustBeLiteralOfType", resourceCulture);
            }
        }

        internal static string ProgramError_ElsifConditionShouldBeOfBoolType {
            get {
                return ResourceManager.GetString("ProgramError_ElsifConditionShouldBeOfBoolType", resourceCulture);
            }
        }

        internal static string ProgramError_ExitMustBeWithinCycle {
            get {
                return ResourceManager.GetString("ProgramError_ExitMustBeWithinCycle", resourceCulture);
            }
        }

        internal static string ProgramError_ExpressionDoesNotSupportNodeOfType {
            get {
                return ResourceManager.GetString("ProgramError_ExpressionDoesNotSupportNodeOfType", resourceCulture);
            }
        }

        internal static string ProgramError_FileCannotContainAnyOtherNodes {
            get {
                return ResourceManager.GetString("ProgramError_FileCannotContainAnyOtherNodes", resourceCulture);
            }
        }

        internal static string ProgramError_FileMustHaveAtleastOneFunction {
            get {
                return ResourceManager.GetString("ProgramError_FileMustHaveAtleastOneFunction", resourceCulture);
            }
        }

        internal static string ProgramError_FunctionInvocationWrongArguments {
            get {
                return ResourceManager.GetString("ProgramError_FunctionInvocationWrongArguments", resourceCulture);
            }
        }

        internal static string ProgramError_FunctionIsAlreadyDeclared {
            get {
                return ResourceManager.GetString("ProgramError_FunctionIsAlreadyDeclared", resourceCulture);
            }
        }

        internal static string ProgramError_FunctionIsNotDeclared {
            get {
                return ResourceManager.GetString("ProgramError_FunctionIsNotDeclared", resourceCulture);
            }
        }

        internal static string ProgramError_FunctionNameError {
            get {
                return ResourceManager.GetString("ProgramError_FunctionNameError", resourceCulture);
            }
        }

        internal static string ProgramError_FunctionRecursion {
            get {
                return ResourceManager.GetString("ProgramError_FunctionRecursion", resourceCulture);
            }
        }

        internal static string ProgramError_FunctionWrongScope {
            get {
                return ResourceManager.GetString("ProgramError_FunctionWrongScope", resourceCulture);
            }
        }

        internal static string ProgramError_IfConditionShouldBeOfBoolType {
            get {
                return ResourceManager.GetString("ProgramError_IfConditionShouldBeOfBoolType", resourceCulture);
            }
        }

        internal static string ProgramError_IteratorMustBeOfTypeUdint {
            get {
                return ResourceManager.GetString("ProgramError_IteratorMustBeOfTypeUdint", resourceCulture);
            }
        }

        internal static string ProgramError_LeftIsNotLowerThenRightInRange {
            get {
                return ResourceManager.GetString("ProgramError_LeftIsNotLowerThenRightInRange", resourceCulture);
            }
        }

        internal static string ProgramError_LimitMustBeOfTypeInt {
            get {
                return ResourceManager.GetString("ProgramError_LimitMustBeOfTypeInt", resourceCulture);
            }
        }

        internal static string ProgramError_MustBeIntLiteral {
            get {
                return ResourceManager.GetString("ProgramError_MustBeIntLiteral", resourceCulture);
            }
        }

        internal static string ProgramError_ProgramCanBeDeclaredOnlyAtTopScope {
            get {
                return ResourceManager.GetString("ProgramError_ProgramCanBeDeclaredOnlyAtTopScope", resourceCulture);
            }
        }

        internal static string ProgramError_TypesDoNotMatch {
            get {
                return ResourceManager.GetString("ProgramError_TypesDoNotMatch", resourceCulture);
            }
        }

        internal static string ProgramError_UnknownType {
            get {
                return ResourceManager.GetString("ProgramError_UnknownType", resourceCulture);
            }
        }

        internal static string ProgramError_VariableAlreadyDeclared {
            get {
                return ResourceManager.GetString("ProgramError_VariableAlreadyDeclared", resourceCulture);
            }
        }

        internal static string ProgramError_VariableIsNotDeclared {
            get {
                return ResourceManager.GetString("ProgramError_VariableIsNotDeclared", resourceCulture);
            }
        }

        internal static string ProgramError_VariableNameContainsInvalidChars {
            get {
                return ResourceManager.GetString("ProgramError_VariableNameContainsInvalidChars", resourceCulture);
            }
        }

        internal static string ParserError_Expected {
            get {
                return ResourceManager.GetString("ParserError_Expected", resourceCulture);
            }
        }

        internal static string ParserError_ExpressionExpected {
            get {
                return ResourceManager.GetString("ParserError_ExpressionExpected", resourceCulture);
            }
        }

        internal static string ParserError_InvalidNumber {
            get {
                return ResourceManager.GetString("ParserError_InvalidNumber", resourceCulture);
            }
        }

        internal static string ParserError_UnexpectedToken {
            get {
                return ResourceManager.GetString("ParserError_UnexpectedToken", resourceCulture);
            }
        }
    }
}
