namespace PluginUpdaterUI.Properties {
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
                    resourceMan = new global::System.Resources.ResourceManager("PluginUpdaterUI.Properties.Resources", typeof(Resources).Assembly);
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

        internal static string AllPluginsTab {
            get {
                return ResourceManager.GetString("AllPluginsTab", resourceCulture);
            }
        }

        internal static string InstalledPluginsTab {
            get {
                return ResourceManager.GetString("InstalledPluginsTab", resourceCulture);
            }
        }

        internal static string UpdatesPluginsTab {
            get {
                return ResourceManager.GetString("UpdatesPluginsTab", resourceCulture);
            }
        }

        internal static string InstallSelectedButton {
            get {
                return ResourceManager.GetString("InstallSelectedButton", resourceCulture);
            }
        }

        internal static string InstallSelectedButtonTooltip {
            get {
                return ResourceManager.GetString("InstallSelectedButtonTooltip", resourceCulture);
            }
        }

        internal static string DeleteSelectedButton {
            get {
                return ResourceManager.GetString("DeleteSelectedButton", resourceCulture);
            }
        }

        internal static string DeleteSelectedButtonTooltip {
            get {
                return ResourceManager.GetString("DeleteSelectedButtonTooltip", resourceCulture);
            }
        }

        internal static string UpdateSelectedButton {
            get {
                return ResourceManager.GetString("UpdateSelectedButton", resourceCulture);
            }
        }

        internal static string UpdateSelectedButtonTooltip {
            get {
                return ResourceManager.GetString("UpdateSelectedButtonTooltip", resourceCulture);
            }
        }

        internal static string NoAvailablePluginsTitle {
            get {
                return ResourceManager.GetString("NoAvailablePluginsTitle", resourceCulture);
            }
        }

        internal static string NoAvailablePluginsDescription {
            get {
                return ResourceManager.GetString("NoAvailablePluginsDescription", resourceCulture);
            }
        }

        internal static string NoInstalledPluginsTitle {
            get {
                return ResourceManager.GetString("NoInstalledPluginsTitle", resourceCulture);
            }
        }

        internal static string NoInstalledPluginsDescription {
            get {
                return ResourceManager.GetString("NoInstalledPluginsDescription", resourceCulture);
            }
        }

        internal static string NoUpdatePluginsTitle {
            get {
                return ResourceManager.GetString("NoUpdatePluginsTitle", resourceCulture);
            }
        }

        internal static string NoUpdatePluginsDescription {
            get {
                return ResourceManager.GetString("NoUpdatePluginsDescription", resourceCulture);
            }
        }

        internal static string NoInternetConnectionTitle {
            get {
                return ResourceManager.GetString("NoInternetConnectionTitle", resourceCulture);
            }
        }

        internal static string NoInternetConnectionDescription {
            get {
                return ResourceManager.GetString("NoInternetConnectionDescription", resourceCulture);
            }
        }

        internal static string InstallPluginError {
            get {
                return ResourceManager.GetString("InstallPluginError", resourceCulture);
            }
        }

        internal static string UninstallPluginError {
            get {
                return ResourceManager.GetString("UninstallPluginError", resourceCulture);
            }
        }

        internal static string UpdatePluginError {
            get {
                return ResourceManager.GetString("UpdatePluginError", resourceCulture);
            }
        }
    }
}
