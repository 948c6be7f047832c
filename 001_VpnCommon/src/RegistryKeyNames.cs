namespace Vpn.Common
{
    public static class RegistryKeyNames
    {
        //=== App uuid
        public const string UIID = "uuid";

        //=== Application settings names

        public const string VERSION = "version";

        //=== Uninstall settings of application

        // The module name of app
        public const string APP_NAME = "ApplicationName";
        // Name of the application publisher
        public const string PUBLISHER = "Publisher";
        // Name of Icon file in the app bin directory
        public const string DISPLAY_ICON = "DisplayIcon";
        // App version
        public const string DISPLAY_VERSION = "DisplayVersion";
        // the name of the module in add/remove programs
        public const string DISPLAY_NAME = "DisplayName";
        // The path of application binary files
        public const string APP_BIN_DIRECTORY = "InstallLocation";
        // string to uninstall application
        public const string UNINSTALL_STRING = "UninstallString";
        // Installed date
        public const string INSTALL_DATE = "InstallDate";
        // Current install update errors count
        public const string UPDATE_ERROR_COUNT = "UpdateErrorCount";

        //=== Update related
        public const string FORCED_UPDATE_REQUIRED = "ForcedUpdate";

        //=== Signaling server info stored on install
        public const string SIGNALING_SERVER = "Server";
        public const string SIGNALING_PORT = "Port";

        //=== Debug value
        public const string PROXY_DEBUG = "Debug";
    }

    public enum VersionSetupStatus
    {
        Uninstalled = 1,
        Stopped,
        Started
    }
}
