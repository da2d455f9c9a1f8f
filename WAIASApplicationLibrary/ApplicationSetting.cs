using System;
using System.IO;

namespace WAIASApplicationLibrary
{
    /// <summary>
    /// The folders the applications keep their data in, all under one base folder: the machine's
    /// common application-data folder, or the folder named by the WAIAS_DATA_DIR environment
    /// variable when it is set (so a run or a test can use a folder of its own).
    /// </summary>
    public static class ApplicationSetting
    {
        public const string BaseDirVariable = "WAIAS_DATA_DIR";

        public static string GetBaseDir()
        {
            string dir = Environment.GetEnvironmentVariable(BaseDirVariable);
            if (string.IsNullOrEmpty(dir))
            {
                dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "WAIAS");
            }
            return dir;
        }

        public static string GetSystemDataDir()
        {
            return Path.Combine(GetBaseDir(), "SystemData");
        }

        public static string GetEventBusConfigDir()
        {
            return Path.Combine(GetBaseDir(), "EventBus");
        }

        public static string GetWCFDir()
        {
            return Path.Combine(GetBaseDir(), "WCF");
        }

        public static string GetASSensorsDir()
        {
            return Path.Combine(GetBaseDir(), "ASSensors");
        }
    }
}
