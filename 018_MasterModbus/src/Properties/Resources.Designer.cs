namespace MasterModbus.Properties {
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
                    resourceMan = new global::System.Resources.ResourceManager("MasterModbus.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string BitRange {
            get {
                return ResourceManager.GetString("BitRange", resourceCulture);
            }
        }

        internal static string DeviceAddressRange {
            get {
                return ResourceManager.GetString("DeviceAddressRange", resourceCulture);
            }
        }

        internal static string DeviceAlreadyExistOnThisInterface {
            get {
                return ResourceManager.GetString("DeviceAlreadyExistOnThisInterface", resourceCulture);
            }
        }

        internal static string DeviceName {
            get {
                return ResourceManager.GetString("DeviceName", resourceCulture);
            }
        }

        internal static string DeviceWithAddressAndIpAddressAndPortAlreadyExists {
            get {
                return ResourceManager.GetString("DeviceWithAddressAndIpAddressAndPortAlreadyExists", resourceCulture);
            }
        }

        internal static string DeviceWithThisAddressAlreadyExists {
            get {
                return ResourceManager.GetString("DeviceWithThisAddressAlreadyExists", resourceCulture);
            }
        }

        internal static string DeviceWithThisAddressAndIpAddressAndPortAlreadyExists {
            get {
                return ResourceManager.GetString("DeviceWithThisAddressAndIpAddressAndPortAlreadyExists", resourceCulture);
            }
        }

        internal static string IpAddressRange {
            get {
                return ResourceManager.GetString("IpAddressRange", resourceCulture);
            }
        }

        internal static string NameVariableIsAlreadyUsed {
            get {
                return ResourceManager.GetString("NameVariableIsAlreadyUsed", resourceCulture);
            }
        }

        internal static string NotSelected {
            get {
                return ResourceManager.GetString("NotSelected", resourceCulture);
            }
        }

        internal static string PeriodInvalid {
            get {
                return ResourceManager.GetString("PeriodInvalid", resourceCulture);
            }
        }

        internal static string PortRange {
            get {
                return ResourceManager.GetString("PortRange", resourceCulture);
            }
        }

        internal static string RegisterRange {
            get {
                return ResourceManager.GetString("RegisterRange", resourceCulture);
            }
        }

        internal static string VariableName {
            get {
                return ResourceManager.GetString("VariableName", resourceCulture);
            }
        }

        internal static string VariableNameInvalid {
            get {
                return ResourceManager.GetString("VariableNameInvalid", resourceCulture);
            }
        }
    }
}
