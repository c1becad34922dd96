/*
 * Builds the paths the application uses. The settings and calibration JSON files share one folder
 * under the user's roaming application data, and the projection executable is looked up in the
 * application's base directory.
 */
using System;
using System.IO;

namespace FOCUSLE.Model
{
    /// <summary>
    /// ファイルの場所
    /// </summary>
    public static class AppConfig
    {
        public static string GetConfigurationFolderPath()
        {
            // Only builds the path; the folder is not created here.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FOCUSLE");
        }

        public static string GetAppSettingsFilePath()
        {
            return Path.Combine(GetConfigurationFolderPath(), "settings.json");
        }

        public static string GetCalibrationFilePath()
        {
            return Path.Combine(GetConfigurationFolderPath(), "calibration.json");
        }

        public static string ProjectionManagerExePath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectionManager.exe");
        }
    }
}
