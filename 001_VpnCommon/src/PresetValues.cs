using System;
using System.IO;

namespace Vpn.Common
{
    public static class PresetValues
    {
        // The folder name the app uses under LocalApplicationData
        private const string APP_FOLDER_NAME = "Vpn";

        //=== Paths

        // Default installation folder, inside LocalApplicationData\Programs
        public static readonly string DEFAULT_INSTALLATION_FOLDER_PATH = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Programs", APP_FOLDER_NAME);
        // JSON file the app's settings are stored in
        public static readonly string APP_SETTINGS_FILE_PATH = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), APP_FOLDER_NAME, "settings.json");
    }
}
