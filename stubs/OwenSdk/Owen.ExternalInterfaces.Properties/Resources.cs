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

        public static System.Drawing.Bitmap remove_device {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("remove_device", resourceCulture);
            }
        }

        public static System.Drawing.Icon warning_2099 {
            get {
                return (System.Drawing.Icon)ResourceManager.GetObject("warning_2099", resourceCulture);
            }
        }
    }
}
