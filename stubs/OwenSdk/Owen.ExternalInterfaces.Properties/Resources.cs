// Stand-in for the IDE SDK's own texts (Resources.resx beside this file).
namespace Owen.ExternalInterfaces.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        public Resources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Owen.ExternalInterfaces.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string ReadFromParameterError {
            get {
                return ResourceManager.GetString("ReadFromParameterError", resourceCulture);
            }
        }

        public static string WriteToParameterError {
            get {
                return ResourceManager.GetString("WriteToParameterError", resourceCulture);
            }
        }

        public static string ModuleDescriptionNotFound {
            get {
                return ResourceManager.GetString("ModuleDescriptionNotFound", resourceCulture);
            }
        }

        public static string InterfaceNotImplement {
            get {
                return ResourceManager.GetString("InterfaceNotImplement", resourceCulture);
            }
        }

        public static string TitleSlotTemplate {
            get {
                return ResourceManager.GetString("TitleSlotTemplate", resourceCulture);
            }
        }

        public static string RangeError {
            get {
                return ResourceManager.GetString("RangeError", resourceCulture);
            }
        }

        public static string String10 {
            get {
                return ResourceManager.GetString("String10", resourceCulture);
            }
        }

        /// <summary>The warning icon of an error provider: the system's own.</summary>
        public static global::System.Drawing.Icon warning_2099 {
            get {
                return global::System.Drawing.SystemIcons.Warning;
            }
        }

        public static string EmptyVariable {
            get {
                return ResourceManager.GetString("EmptyVariable", resourceCulture);
            }
        }

        public static string Device {
            get {
                return ResourceManager.GetString("Device", resourceCulture);
            }
        }

        public static string AddressRangeExhaused {
            get {
                return ResourceManager.GetString("AddressRangeExhaused", resourceCulture);
            }
        }

        public static string InvalidAddress {
            get {
                return ResourceManager.GetString("InvalidAddress", resourceCulture);
            }
        }

        public static string ShouldRemoveAllReferences {
            get {
                return ResourceManager.GetString("ShouldRemoveAllReferences", resourceCulture);
            }
        }

        public static string String8 {
            get {
                return ResourceManager.GetString("String8", resourceCulture);
            }
        }

        public static string String9 {
            get {
                return ResourceManager.GetString("String9", resourceCulture);
            }
        }

        public static string VariableDefaultName {
            get {
                return ResourceManager.GetString("VariableDefaultName", resourceCulture);
            }
        }

        public static global::System.Drawing.Bitmap AddVar_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("AddVar_16", resourceCulture);
            }
        }

        public static global::System.Drawing.Bitmap Delete_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Delete_16", resourceCulture);
            }
        }

        public static global::System.Drawing.Bitmap remove_device {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("remove_device", resourceCulture);
            }
        }

        public static string NewLine {
            get {
                return ResourceManager.GetString("NewLine", resourceCulture);
            }
        }

        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }

        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }

        public static string ServiceNotFound {
            get {
                return ResourceManager.GetString("ServiceNotFound", resourceCulture);
            }
        }

        public static global::System.Drawing.Bitmap Copy_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Copy_16", resourceCulture);
            }
        }

        public static global::System.Drawing.Bitmap Paste_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Paste_16", resourceCulture);
            }
        }
    }
}
