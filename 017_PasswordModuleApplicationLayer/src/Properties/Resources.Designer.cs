namespace PasswordModule.Properties {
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
                    resourceMan = new global::System.Resources.ResourceManager("PasswordModule.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }

        internal static string PasswordUsageDescription {
            get {
                return ResourceManager.GetString("PasswordUsageDescription", resourceCulture);
            }
        }

        internal static string PasswordCreated {
            get {
                return ResourceManager.GetString("PasswordCreated", resourceCulture);
            }
        }

        internal static string PasswordReset {
            get {
                return ResourceManager.GetString("PasswordReset", resourceCulture);
            }
        }

        internal static string PasswordChanged {
            get {
                return ResourceManager.GetString("PasswordChanged", resourceCulture);
            }
        }

        internal static string WritePasswordTitle {
            get {
                return ResourceManager.GetString("WritePasswordTitle", resourceCulture);
            }
        }

        internal static string OldPasswordIncorrectBold {
            get {
                return ResourceManager.GetString("OldPasswordIncorrectBold", resourceCulture);
            }
        }

        internal static string OldPasswordIncorrectDescription {
            get {
                return ResourceManager.GetString("OldPasswordIncorrectDescription", resourceCulture);
            }
        }

        internal static string PasswordWriteFailedBold {
            get {
                return ResourceManager.GetString("PasswordWriteFailedBold", resourceCulture);
            }
        }

        internal static string CheckDeviceConnection {
            get {
                return ResourceManager.GetString("CheckDeviceConnection", resourceCulture);
            }
        }

        internal static string PasswordsNotMatchValidationError {
            get {
                return ResourceManager.GetString("PasswordsNotMatchValidationError", resourceCulture);
            }
        }

        internal static string OldPassword {
            get {
                return ResourceManager.GetString("OldPassword", resourceCulture);
            }
        }

        internal static string NewPassword {
            get {
                return ResourceManager.GetString("NewPassword", resourceCulture);
            }
        }

        internal static string ConfirmPassword {
            get {
                return ResourceManager.GetString("ConfirmPassword", resourceCulture);
            }
        }

        internal static string CreatePassword {
            get {
                return ResourceManager.GetString("CreatePassword", resourceCulture);
            }
        }

        internal static string ChangePassword {
            get {
                return ResourceManager.GetString("ChangePassword", resourceCulture);
            }
        }

        internal static string ResetPassword {
            get {
                return ResourceManager.GetString("ResetPassword", resourceCulture);
            }
        }

        internal static string Retry {
            get {
                return ResourceManager.GetString("Retry", resourceCulture);
            }
        }

        internal static string PasswordStateNotRead {
            get {
                return ResourceManager.GetString("PasswordStateNotRead", resourceCulture);
            }
        }
    }
}
