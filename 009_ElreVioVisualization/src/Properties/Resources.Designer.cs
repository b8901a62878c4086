namespace ElreVio.Visualization.Properties {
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
                    resourceMan = new global::System.Resources.ResourceManager("ElreVio.Visualization.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string AddLoop {
            get {
                return ResourceManager.GetString("AddLoop", resourceCulture);
            }
        }

        internal static string AddNewLoop {
            get {
                return ResourceManager.GetString("AddNewLoop", resourceCulture);
            }
        }

        internal static string ClipboardDataFormatError {
            get {
                return ResourceManager.GetString("ClipboardDataFormatError", resourceCulture);
            }
        }

        internal static string CopyScreens {
            get {
                return ResourceManager.GetString("CopyScreens", resourceCulture);
            }
        }

        internal static string CopyString {
            get {
                return ResourceManager.GetString("CopyString", resourceCulture);
            }
        }

        internal static string DecPlacesError {
            get {
                return ResourceManager.GetString("DecPlacesError", resourceCulture);
            }
        }

        internal static string DisplayTypeNotSupported {
            get {
                return ResourceManager.GetString("DisplayTypeNotSupported", resourceCulture);
            }
        }

        internal static string DropWithButtonShift {
            get {
                return ResourceManager.GetString("DropWithButtonShift", resourceCulture);
            }
        }

        internal static string EditLoop {
            get {
                return ResourceManager.GetString("EditLoop", resourceCulture);
            }
        }

        internal static string EditorDocumentNotFound {
            get {
                return ResourceManager.GetString("EditorDocumentNotFound", resourceCulture);
            }
        }

        internal static string IllegalSymbols {
            get {
                return ResourceManager.GetString("IllegalSymbols", resourceCulture);
            }
        }

        internal static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }

        internal static string Json_ElementPrimitiveDiscriminatorNotDefine {
            get {
                return ResourceManager.GetString("Json_ElementPrimitiveDiscriminatorNotDefine", resourceCulture);
            }
        }

        internal static string Json_ElementPropertyDiscriminatorNotDefine {
            get {
                return ResourceManager.GetString("Json_ElementPropertyDiscriminatorNotDefine", resourceCulture);
            }
        }

        internal static string Json_TransitionConditionDiscriminatorNotDefine {
            get {
                return ResourceManager.GetString("Json_TransitionConditionDiscriminatorNotDefine", resourceCulture);
            }
        }

        internal static string Loop {
            get {
                return ResourceManager.GetString("Loop", resourceCulture);
            }
        }

        internal static string LoopEditor {
            get {
                return ResourceManager.GetString("LoopEditor", resourceCulture);
            }
        }

        internal static string Loops {
            get {
                return ResourceManager.GetString("Loops", resourceCulture);
            }
        }

        internal static string NoName {
            get {
                return ResourceManager.GetString("NoName", resourceCulture);
            }
        }

        internal static string OutOfCanvas {
            get {
                return ResourceManager.GetString("OutOfCanvas", resourceCulture);
            }
        }

        internal static string PasteString {
            get {
                return ResourceManager.GetString("PasteString", resourceCulture);
            }
        }

        internal static string ScreenGroupNameMustNotBeEmpty {
            get {
                return ResourceManager.GetString("ScreenGroupNameMustNotBeEmpty", resourceCulture);
            }
        }

        internal static string ScreenNameMustNotBeEmpty {
            get {
                return ResourceManager.GetString("ScreenNameMustNotBeEmpty", resourceCulture);
            }
        }

        internal static string ScreenNotDefined {
            get {
                return ResourceManager.GetString("ScreenNotDefined", resourceCulture);
            }
        }

        internal static string ScreenTransitionNotRemoved {
            get {
                return ResourceManager.GetString("ScreenTransitionNotRemoved", resourceCulture);
            }
        }

        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }

        internal static string String10 {
            get {
                return ResourceManager.GetString("String10", resourceCulture);
            }
        }

        internal static string String11 {
            get {
                return ResourceManager.GetString("String11", resourceCulture);
            }
        }

        internal static string String13 {
            get {
                return ResourceManager.GetString("String13", resourceCulture);
            }
        }

        internal static string String16 {
            get {
                return ResourceManager.GetString("String16", resourceCulture);
            }
        }

        internal static string String17 {
            get {
                return ResourceManager.GetString("String17", resourceCulture);
            }
        }

        internal static string String2 {
            get {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }

        internal static string String23 {
            get {
                return ResourceManager.GetString("String23", resourceCulture);
            }
        }

        internal static string String24 {
            get {
                return ResourceManager.GetString("String24", resourceCulture);
            }
        }

        internal static string String25 {
            get {
                return ResourceManager.GetString("String25", resourceCulture);
            }
        }

        internal static string String26 {
            get {
                return ResourceManager.GetString("String26", resourceCulture);
            }
        }

        internal static string String27 {
            get {
                return ResourceManager.GetString("String27", resourceCulture);
            }
        }

        internal static string String3 {
            get {
                return ResourceManager.GetString("String3", resourceCulture);
            }
        }

        internal static string String31 {
            get {
                return ResourceManager.GetString("String31", resourceCulture);
            }
        }

        internal static string String32 {
            get {
                return ResourceManager.GetString("String32", resourceCulture);
            }
        }

        internal static string String33 {
            get {
                return ResourceManager.GetString("String33", resourceCulture);
            }
        }

        internal static string String35 {
            get {
                return ResourceManager.GetString("String35", resourceCulture);
            }
        }

        internal static string String37 {
            get {
                return ResourceManager.GetString("String37", resourceCulture);
            }
        }

        internal static string String39 {
            get {
                return ResourceManager.GetString("String39", resourceCulture);
            }
        }

        internal static string String4 {
            get {
                return ResourceManager.GetString("String4", resourceCulture);
            }
        }

        internal static string String40 {
            get {
                return ResourceManager.GetString("String40", resourceCulture);
            }
        }

        internal static string String43 {
            get {
                return ResourceManager.GetString("String43", resourceCulture);
            }
        }

        internal static string String44 {
            get {
                return ResourceManager.GetString("String44", resourceCulture);
            }
        }

        internal static string String46 {
            get {
                return ResourceManager.GetString("String46", resourceCulture);
            }
        }

        internal static string String48 {
            get {
                return ResourceManager.GetString("String48", resourceCulture);
            }
        }

        internal static string String49 {
            get {
                return ResourceManager.GetString("String49", resourceCulture);
            }
        }

        internal static string String5 {
            get {
                return ResourceManager.GetString("String5", resourceCulture);
            }
        }

        internal static string String50 {
            get {
                return ResourceManager.GetString("String50", resourceCulture);
            }
        }

        internal static string String51 {
            get {
                return ResourceManager.GetString("String51", resourceCulture);
            }
        }

        internal static string String52 {
            get {
                return ResourceManager.GetString("String52", resourceCulture);
            }
        }

        internal static string String53 {
            get {
                return ResourceManager.GetString("String53", resourceCulture);
            }
        }

        internal static string String54 {
            get {
                return ResourceManager.GetString("String54", resourceCulture);
            }
        }

        internal static string String55 {
            get {
                return ResourceManager.GetString("String55", resourceCulture);
            }
        }

        internal static string String56 {
            get {
                return ResourceManager.GetString("String56", resourceCulture);
            }
        }

        internal static string String57 {
            get {
                return ResourceManager.GetString("String57", resourceCulture);
            }
        }

        internal static string String58 {
            get {
                return ResourceManager.GetString("String58", resourceCulture);
            }
        }

        internal static string String59 {
            get {
                return ResourceManager.GetString("String59", resourceCulture);
            }
        }

        internal static string String6 {
            get {
                return ResourceManager.GetString("String6", resourceCulture);
            }
        }

        internal static string String60 {
            get {
                return ResourceManager.GetString("String60", resourceCulture);
            }
        }

        internal static string String61 {
            get {
                return ResourceManager.GetString("String61", resourceCulture);
            }
        }

        internal static string String62 {
            get {
                return ResourceManager.GetString("String62", resourceCulture);
            }
        }

        internal static string String64 {
            get {
                return ResourceManager.GetString("String64", resourceCulture);
            }
        }

        internal static string String65 {
            get {
                return ResourceManager.GetString("String65", resourceCulture);
            }
        }

        internal static string String66 {
            get {
                return ResourceManager.GetString("String66", resourceCulture);
            }
        }

        internal static string String67 {
            get {
                return ResourceManager.GetString("String67", resourceCulture);
            }
        }

        internal static string String7 {
            get {
                return ResourceManager.GetString("String7", resourceCulture);
            }
        }

        internal static string String70 {
            get {
                return ResourceManager.GetString("String70", resourceCulture);
            }
        }

        internal static string String71 {
            get {
                return ResourceManager.GetString("String71", resourceCulture);
            }
        }

        internal static string String72 {
            get {
                return ResourceManager.GetString("String72", resourceCulture);
            }
        }

        internal static string String73 {
            get {
                return ResourceManager.GetString("String73", resourceCulture);
            }
        }

        internal static string String74 {
            get {
                return ResourceManager.GetString("String74", resourceCulture);
            }
        }

        internal static string String75 {
            get {
                return ResourceManager.GetString("String75", resourceCulture);
            }
        }

        internal static string String76 {
            get {
                return ResourceManager.GetString("String76", resourceCulture);
            }
        }

        internal static string String77 {
            get {
                return ResourceManager.GetString("String77", resourceCulture);
            }
        }

        internal static string String78 {
            get {
                return ResourceManager.GetString("String78", resourceCulture);
            }
        }

        internal static string String79 {
            get {
                return ResourceManager.GetString("String79", resourceCulture);
            }
        }

        internal static string String8 {
            get {
                return ResourceManager.GetString("String8", resourceCulture);
            }
        }

        internal static string String82 {
            get {
                return ResourceManager.GetString("String82", resourceCulture);
            }
        }

        internal static string String83 {
            get {
                return ResourceManager.GetString("String83", resourceCulture);
            }
        }

        internal static string String84 {
            get {
                return ResourceManager.GetString("String84", resourceCulture);
            }
        }

        internal static string String89 {
            get {
                return ResourceManager.GetString("String89", resourceCulture);
            }
        }

        internal static string String9 {
            get {
                return ResourceManager.GetString("String9", resourceCulture);
            }
        }

        internal static string String90 {
            get {
                return ResourceManager.GetString("String90", resourceCulture);
            }
        }

        internal static string String91 {
            get {
                return ResourceManager.GetString("String91", resourceCulture);
            }
        }

        internal static string SymbolCountError {
            get {
                return ResourceManager.GetString("SymbolCountError", resourceCulture);
            }
        }

        internal static string TransitionFromScreenToScreenConditionIsNotDetermined {
            get {
                return ResourceManager.GetString("TransitionFromScreenToScreenConditionIsNotDetermined", resourceCulture);
            }
        }

        internal static string TransitionToScreen {
            get {
                return ResourceManager.GetString("TransitionToScreen", resourceCulture);
            }
        }

        internal static string TypeNotSupported {
            get {
                return ResourceManager.GetString("TypeNotSupported", resourceCulture);
            }
        }

        internal static string VariableTypeWarning {
            get {
                return ResourceManager.GetString("VariableTypeWarning", resourceCulture);
            }
        }

        internal static string VisualizationDataObject {
            get {
                return ResourceManager.GetString("VisualizationDataObject", resourceCulture);
            }
        }

        internal static string VisualizationNodeNameMustBeUnique {
            get {
                return ResourceManager.GetString("VisualizationNodeNameMustBeUnique", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap GroupEdit_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("GroupEdit_16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap Group_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Group_16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap Information_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Information_16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap Menu_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Menu_16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap ScreenAdd_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ScreenAdd_16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap ScreenDel_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ScreenDel_16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap ScreenEdit_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ScreenEdit_16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap Screen_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Screen_16", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap Screens_32 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Screens_32", resourceCulture);
            }
        }
    }
}
