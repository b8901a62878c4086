namespace ElreVio.InterfaceRs485.Properties {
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
                    resourceMan = new global::System.Resources.ResourceManager("ElreVio.InterfaceRs485.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string AddVariable {
            get {
                return ResourceManager.GetString("AddVariable", resourceCulture);
            }
        }

        internal static string DescRS485 {
            get {
                return ResourceManager.GetString("DescRS485", resourceCulture);
            }
        }

        internal static string DeviceModelNotFound {
            get {
                return ResourceManager.GetString("DeviceModelNotFound", resourceCulture);
            }
        }

        internal static string DeviceTemplateSave {
            get {
                return ResourceManager.GetString("DeviceTemplateSave", resourceCulture);
            }
        }

        internal static string DeviceTemplates {
            get {
                return ResourceManager.GetString("DeviceTemplates", resourceCulture);
            }
        }

        internal static string InterfaceName {
            get {
                return ResourceManager.GetString("InterfaceName", resourceCulture);
            }
        }

        internal static string InterfaceType {
            get {
                return ResourceManager.GetString("InterfaceType", resourceCulture);
            }
        }

        internal static string RemoveDevice {
            get {
                return ResourceManager.GetString("RemoveDevice", resourceCulture);
            }
        }

        internal static string Replicate {
            get {
                return ResourceManager.GetString("Replicate", resourceCulture);
            }
        }

        internal static string Rs485Device_addr {
            get {
                return ResourceManager.GetString("Rs485Device_addr", resourceCulture);
            }
        }

        internal static string Rs485Device_addrDesc {
            get {
                return ResourceManager.GetString("Rs485Device_addrDesc", resourceCulture);
            }
        }

        internal static string Rs485Device_attempts {
            get {
                return ResourceManager.GetString("Rs485Device_attempts", resourceCulture);
            }
        }

        internal static string Rs485Device_attemptsDesc {
            get {
                return ResourceManager.GetString("Rs485Device_attemptsDesc", resourceCulture);
            }
        }

        internal static string Rs485Device_eldByteFwd {
            get {
                return ResourceManager.GetString("Rs485Device_eldByteFwd", resourceCulture);
            }
        }

        internal static string Rs485Device_eldByteFwdDesc {
            get {
                return ResourceManager.GetString("Rs485Device_eldByteFwdDesc", resourceCulture);
            }
        }

        internal static string Rs485Device_eldRegFwd {
            get {
                return ResourceManager.GetString("Rs485Device_eldRegFwd", resourceCulture);
            }
        }

        internal static string Rs485Device_eldRegFwdDesc {
            get {
                return ResourceManager.GetString("Rs485Device_eldRegFwdDesc", resourceCulture);
            }
        }

        internal static string Rs485Device_masteAaddr {
            get {
                return ResourceManager.GetString("Rs485Device_masteAaddr", resourceCulture);
            }
        }

        internal static string Rs485Device_masteAaddrDesc {
            get {
                return ResourceManager.GetString("Rs485Device_masteAaddrDesc", resourceCulture);
            }
        }

        internal static string Rs485Device_polling {
            get {
                return ResourceManager.GetString("Rs485Device_polling", resourceCulture);
            }
        }

        internal static string Rs485Device_pollingDesc {
            get {
                return ResourceManager.GetString("Rs485Device_pollingDesc", resourceCulture);
            }
        }

        internal static string Rs485Device_timeout {
            get {
                return ResourceManager.GetString("Rs485Device_timeout", resourceCulture);
            }
        }

        internal static string Rs485Device_timeoutDesc {
            get {
                return ResourceManager.GetString("Rs485Device_timeoutDesc", resourceCulture);
            }
        }

        internal static string Rs485Interf_dataBits {
            get {
                return ResourceManager.GetString("Rs485Interf_dataBits", resourceCulture);
            }
        }

        internal static string Rs485Interf_dataBitsDesc {
            get {
                return ResourceManager.GetString("Rs485Interf_dataBitsDesc", resourceCulture);
            }
        }

        internal static string Rs485Interf_mode {
            get {
                return ResourceManager.GetString("Rs485Interf_mode", resourceCulture);
            }
        }

        internal static string Rs485Interf_modeDesc {
            get {
                return ResourceManager.GetString("Rs485Interf_modeDesc", resourceCulture);
            }
        }

        internal static string Rs485Interf_parity {
            get {
                return ResourceManager.GetString("Rs485Interf_parity", resourceCulture);
            }
        }

        internal static string Rs485Interf_parityDesc {
            get {
                return ResourceManager.GetString("Rs485Interf_parityDesc", resourceCulture);
            }
        }

        internal static string Rs485Interf_protocol {
            get {
                return ResourceManager.GetString("Rs485Interf_protocol", resourceCulture);
            }
        }

        internal static string Rs485Interf_protocolDesc {
            get {
                return ResourceManager.GetString("Rs485Interf_protocolDesc", resourceCulture);
            }
        }

        internal static string Rs485Interf_speed {
            get {
                return ResourceManager.GetString("Rs485Interf_speed", resourceCulture);
            }
        }

        internal static string Rs485Interf_speedDesc {
            get {
                return ResourceManager.GetString("Rs485Interf_speedDesc", resourceCulture);
            }
        }

        internal static string Rs485Interf_stopBits {
            get {
                return ResourceManager.GetString("Rs485Interf_stopBits", resourceCulture);
            }
        }

        internal static string Rs485Interf_stopBitsDesc {
            get {
                return ResourceManager.GetString("Rs485Interf_stopBitsDesc", resourceCulture);
            }
        }

        internal static string Rs485Interf_timeout {
            get {
                return ResourceManager.GetString("Rs485Interf_timeout", resourceCulture);
            }
        }

        internal static string Rs485Interf_timeoutDesc {
            get {
                return ResourceManager.GetString("Rs485Interf_timeoutDesc", resourceCulture);
            }
        }

        internal static string SaveAsTemplate {
            get {
                return ResourceManager.GetString("SaveAsTemplate", resourceCulture);
            }
        }

        internal static string SelfName {
            get {
                return ResourceManager.GetString("SelfName", resourceCulture);
            }
        }

        internal static string String2 {
            get {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }

        internal static string String3 {
            get {
                return ResourceManager.GetString("String3", resourceCulture);
            }
        }

        internal static string String4 {
            get {
                return ResourceManager.GetString("String4", resourceCulture);
            }
        }

        internal static string String5 {
            get {
                return ResourceManager.GetString("String5", resourceCulture);
            }
        }

        internal static string String6 {
            get {
                return ResourceManager.GetString("String6", resourceCulture);
            }
        }

        internal static string String7 {
            get {
                return ResourceManager.GetString("String7", resourceCulture);
            }
        }

        internal static string String11 {
            get {
                return ResourceManager.GetString("String11", resourceCulture);
            }
        }

        internal static string String14 {
            get {
                return ResourceManager.GetString("String14", resourceCulture);
            }
        }

        internal static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }

        internal static string VariableName {
            get {
                return ResourceManager.GetString("VariableName", resourceCulture);
            }
        }

        internal static string VariableNameExists {
            get {
                return ResourceManager.GetString("VariableNameExists", resourceCulture);
            }
        }

        internal static string NameVariableIsEmpty {
            get {
                return ResourceManager.GetString("NameVariableIsEmpty", resourceCulture);
            }
        }

        internal static string Speed9600 {
            get {
                return ResourceManager.GetString("Speed9600", resourceCulture);
            }
        }

        internal static string Speed14400 {
            get {
                return ResourceManager.GetString("Speed14400", resourceCulture);
            }
        }

        internal static string Speed19200 {
            get {
                return ResourceManager.GetString("Speed19200", resourceCulture);
            }
        }

        internal static string Speed38400 {
            get {
                return ResourceManager.GetString("Speed38400", resourceCulture);
            }
        }

        internal static string Speed57600 {
            get {
                return ResourceManager.GetString("Speed57600", resourceCulture);
            }
        }

        internal static string Speed115200 {
            get {
                return ResourceManager.GetString("Speed115200", resourceCulture);
            }
        }

        internal static string Bits7 {
            get {
                return ResourceManager.GetString("Bits7", resourceCulture);
            }
        }

        internal static string Bits8 {
            get {
                return ResourceManager.GetString("Bits8", resourceCulture);
            }
        }

        internal static string Bits1 {
            get {
                return ResourceManager.GetString("Bits1", resourceCulture);
            }
        }

        internal static string Bits2 {
            get {
                return ResourceManager.GetString("Bits2", resourceCulture);
            }
        }

        internal static string ParityNo {
            get {
                return ResourceManager.GetString("ParityNo", resourceCulture);
            }
        }

        internal static string ParityOdd {
            get {
                return ResourceManager.GetString("ParityOdd", resourceCulture);
            }
        }

        internal static string ParityEven {
            get {
                return ResourceManager.GetString("ParityEven", resourceCulture);
            }
        }

        internal static string AddDevice {
            get {
                return ResourceManager.GetString("AddDevice", resourceCulture);
            }
        }

        internal static string AddDevicesFromTemplates {
            get {
                return ResourceManager.GetString("AddDevicesFromTemplates", resourceCulture);
            }
        }

        internal static string SaveAsDefaultSettings {
            get {
                return ResourceManager.GetString("SaveAsDefaultSettings", resourceCulture);
            }
        }

        internal static string DeviceDefaultName {
            get {
                return ResourceManager.GetString("DeviceDefaultName", resourceCulture);
            }
        }

        internal static string ModeChangeRemovesDevices {
            get {
                return ResourceManager.GetString("ModeChangeRemovesDevices", resourceCulture);
            }
        }

        internal static string MetaDataDates {
            get {
                return ResourceManager.GetString("MetaDataDates", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap rs485 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("rs485", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap netDevice64 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("netDevice64", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap save_template {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("save_template", resourceCulture);
            }
        }

        internal static global::System.Drawing.Bitmap CopyVar_16 {
            get {
                return (global::System.Drawing.Bitmap)ResourceManager.GetObject("CopyVar_16", resourceCulture);
            }
        }
    }
}
