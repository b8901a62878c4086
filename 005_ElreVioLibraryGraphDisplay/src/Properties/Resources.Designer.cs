namespace ElreVio.LibraryGraphDisplay.Properties {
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
                    resourceMan = new global::System.Resources.ResourceManager("ElreVio.LibraryGraphDisplay.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string AddGroup {
            get {
                return ResourceManager.GetString("AddGroup", resourceCulture);
            }
        }

        internal static string AddHelpLabelToScreenCommand {
            get {
                return ResourceManager.GetString("AddHelpLabelToScreenCommand", resourceCulture);
            }
        }

        internal static string AddScreen {
            get {
                return ResourceManager.GetString("AddScreen", resourceCulture);
            }
        }

        internal static string ActionType_ScreenTransition {
            get {
                return ResourceManager.GetString("ActionType_ScreenTransition", resourceCulture);
            }
        }

        internal static string ActionType_SetToTrue {
            get {
                return ResourceManager.GetString("ActionType_SetToTrue", resourceCulture);
            }
        }

        internal static string ActionType_SetToFalse {
            get {
                return ResourceManager.GetString("ActionType_SetToFalse", resourceCulture);
            }
        }

        internal static string ActionType_InvertValue {
            get {
                return ResourceManager.GetString("ActionType_InvertValue", resourceCulture);
            }
        }

        internal static string ActionType_KeepTrueWhenActive {
            get {
                return ResourceManager.GetString("ActionType_KeepTrueWhenActive", resourceCulture);
            }
        }

        internal static string ActionType_Write {
            get {
                return ResourceManager.GetString("ActionType_Write", resourceCulture);
            }
        }

        internal static string ActionType_Falling {
            get {
                return ResourceManager.GetString("ActionType_Falling", resourceCulture);
            }
        }

        internal static string ActionType_Rising {
            get {
                return ResourceManager.GetString("ActionType_Rising", resourceCulture);
            }
        }

        internal static string ActionType_Reset {
            get {
                return ResourceManager.GetString("ActionType_Reset", resourceCulture);
            }
        }

        internal static string ControlBarTitle {
            get {
                return ResourceManager.GetString("ControlBarTitle", resourceCulture);
            }
        }

        internal static string ControlDoesnotHaveExpectedPropertyError {
            get {
                return ResourceManager.GetString("ControlDoesnotHaveExpectedPropertyError", resourceCulture);
            }
        }

        internal static string ControlDynamicTextTitle {
            get {
                return ResourceManager.GetString("ControlDynamicTextTitle", resourceCulture);
            }
        }

        internal static string ControlFloatEditorTitle {
            get {
                return ResourceManager.GetString("ControlFloatEditorTitle", resourceCulture);
            }
        }

        internal static string ControlIndicationTitle {
            get {
                return ResourceManager.GetString("ControlIndicationTitle", resourceCulture);
            }
        }

        internal static string ControlIntegerEditorTitle {
            get {
                return ResourceManager.GetString("ControlIntegerEditorTitle", resourceCulture);
            }
        }

        internal static string ControlIpTitle {
            get {
                return ResourceManager.GetString("ControlIpTitle", resourceCulture);
            }
        }

        internal static string ControlLabelTitle {
            get {
                return ResourceManager.GetString("ControlLabelTitle", resourceCulture);
            }
        }

        internal static string ControlTimeTitle {
            get {
                return ResourceManager.GetString("ControlTimeTitle", resourceCulture);
            }
        }

        internal static string Copy {
            get {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }

        internal static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }

        internal static string DeleteActions {
            get {
                return ResourceManager.GetString("DeleteActions", resourceCulture);
            }
        }

        internal static string DeleteActionsCommand {
            get {
                return ResourceManager.GetString("DeleteActionsCommand", resourceCulture);
            }
        }

        internal static string DeleteAllActionsOnButtonConfirmation {
            get {
                return ResourceManager.GetString("DeleteAllActionsOnButtonConfirmation", resourceCulture);
            }
        }

        internal static string DescriptionForAddGroup {
            get {
                return ResourceManager.GetString("DescriptionForAddGroup", resourceCulture);
            }
        }

        internal static string DescriptionForAddScreen {
            get {
                return ResourceManager.GetString("DescriptionForAddScreen", resourceCulture);
            }
        }

        internal static string DescriptionForCopy {
            get {
                return ResourceManager.GetString("DescriptionForCopy", resourceCulture);
            }
        }

        internal static string DescriptionForDelete {
            get {
                return ResourceManager.GetString("DescriptionForDelete", resourceCulture);
            }
        }

        internal static string DescriptionForOpenEditor {
            get {
                return ResourceManager.GetString("DescriptionForOpenEditor", resourceCulture);
            }
        }

        internal static string DescriptionForOpenTransitionsEditor {
            get {
                return ResourceManager.GetString("DescriptionForOpenTransitionsEditor", resourceCulture);
            }
        }

        internal static string DescriptionForPaste {
            get {
                return ResourceManager.GetString("DescriptionForPaste", resourceCulture);
            }
        }

        internal static string DeviceButtonLongClickPropertyName {
            get {
                return ResourceManager.GetString("DeviceButtonLongClickPropertyName", resourceCulture);
            }
        }

        internal static string DeviceButtonPressedPropertyName {
            get {
                return ResourceManager.GetString("DeviceButtonPressedPropertyName", resourceCulture);
            }
        }

        internal static string DeviceButtonShortClickPropertyName {
            get {
                return ResourceManager.GetString("DeviceButtonShortClickPropertyName", resourceCulture);
            }
        }

        internal static string DeviceButtonSimulationTooltip {
            get {
                return ResourceManager.GetString("DeviceButtonSimulationTooltip", resourceCulture);
            }
        }

        internal static string ErrorNoScreenConfiguration {
            get {
                return ResourceManager.GetString("ErrorNoScreenConfiguration", resourceCulture);
            }
        }

        internal static string ErrorPasteControlFromAnotherProjectType {
            get {
                return ResourceManager.GetString("ErrorPasteControlFromAnotherProjectType", resourceCulture);
            }
        }

        internal static string ErrorPasteScreenFromAnotherProjectType {
            get {
                return ResourceManager.GetString("ErrorPasteScreenFromAnotherProjectType", resourceCulture);
            }
        }

        internal static string ErrorScreenConfigurationNotSupported {
            get {
                return ResourceManager.GetString("ErrorScreenConfigurationNotSupported", resourceCulture);
            }
        }

        internal static string ErrorScreenWithNameNotFound {
            get {
                return ResourceManager.GetString("ErrorScreenWithNameNotFound", resourceCulture);
            }
        }

        internal static string ErrorTitleTaken {
            get {
                return ResourceManager.GetString("ErrorTitleTaken", resourceCulture);
            }
        }

        internal static string Group {
            get {
                return ResourceManager.GetString("Group", resourceCulture);
            }
        }

        internal static string NamelessButtonTitle {
            get {
                return ResourceManager.GetString("NamelessButtonTitle", resourceCulture);
            }
        }

        internal static string OpenEditor {
            get {
                return ResourceManager.GetString("OpenEditor", resourceCulture);
            }
        }

        internal static string OpenTransitionsEditor {
            get {
                return ResourceManager.GetString("OpenTransitionsEditor", resourceCulture);
            }
        }

        internal static string Paste {
            get {
                return ResourceManager.GetString("Paste", resourceCulture);
            }
        }

        internal static string PressButtonHelpLabelTemplate {
            get {
                return ResourceManager.GetString("PressButtonHelpLabelTemplate", resourceCulture);
            }
        }

        internal static string Screen {
            get {
                return ResourceManager.GetString("Screen", resourceCulture);
            }
        }

        internal static string ScreenTransitions {
            get {
                return ResourceManager.GetString("ScreenTransitions", resourceCulture);
            }
        }

        internal static string SetupButtonActions {
            get {
                return ResourceManager.GetString("SetupButtonActions", resourceCulture);
            }
        }

        internal static string SimulationDynamicStringOutOfRange {
            get {
                return ResourceManager.GetString("SimulationDynamicStringOutOfRange", resourceCulture);
            }
        }

        internal static string SimulationWindowTitle {
            get {
                return ResourceManager.GetString("SimulationWindowTitle", resourceCulture);
            }
        }

        internal static string TextTooLong {
            get {
                return ResourceManager.GetString("TextTooLong", resourceCulture);
            }
        }

        internal static string ThemeDark {
            get {
                return ResourceManager.GetString("ThemeDark", resourceCulture);
            }
        }

        internal static string ThemeLight {
            get {
                return ResourceManager.GetString("ThemeLight", resourceCulture);
            }
        }

        internal static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }

        internal static string TransitionToScreen {
            get {
                return ResourceManager.GetString("TransitionToScreen", resourceCulture);
            }
        }

        internal static string TransitionsEditorNoVariableError {
            get {
                return ResourceManager.GetString("TransitionsEditorNoVariableError", resourceCulture);
            }
        }

        internal static string TransitionsEditorTitle {
            get {
                return ResourceManager.GetString("TransitionsEditorTitle", resourceCulture);
            }
        }

        internal static string ValueIsNotSet {
            get {
                return ResourceManager.GetString("ValueIsNotSet", resourceCulture);
            }
        }

        internal static string ValueIsSet {
            get {
                return ResourceManager.GetString("ValueIsSet", resourceCulture);
            }
        }

        internal static string ValueMustBeInRange {
            get {
                return ResourceManager.GetString("ValueMustBeInRange", resourceCulture);
            }
        }

        internal static string VisualizationRoot {
            get {
                return ResourceManager.GetString("VisualizationRoot", resourceCulture);
            }
        }

        internal static string WrongTreeNodeType {
            get {
                return ResourceManager.GetString("WrongTreeNodeType", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap GroupAdd_16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("GroupAdd_16", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap LibraryElement_32 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("LibraryElement_32", resourceCulture)));
            }
        }
    }
}
