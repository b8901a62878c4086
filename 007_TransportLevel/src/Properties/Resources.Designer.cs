namespace TransportLevel.Properties {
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
                    resourceMan = new global::System.Resources.ResourceManager("TransportLevel.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }

        internal static string String6 {
            get {
                return ResourceManager.GetString("String6", resourceCulture);
            }
        }

        internal static string String9 {
            get {
                return ResourceManager.GetString("String9", resourceCulture);
            }
        }

        internal static string TypeNotDefined {
            get {
                return ResourceManager.GetString("TypeNotDefined", resourceCulture);
            }
        }

        internal static string WriteFirmwareError {
            get {
                return ResourceManager.GetString("WriteFirmwareError", resourceCulture);
            }
        }
    }
}
