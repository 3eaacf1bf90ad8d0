using System;
using System.IO;
using CommonUtilities.ConstantValues;
using SQLiteDBManager;

namespace ZTApps.Tests
{
    /// <summary>
    /// Points the program's database at a fresh file in a temp folder and loads the settings
    /// catalogue into it, once per test run.
    /// </summary>
    static class TestEnvironment
    {
        static bool _done;
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "ZTAppsTests-" + Guid.NewGuid().ToString("N"));

        public static void Init()
        {
            lock (Folder)
            {
                if (_done) return;
                Directory.CreateDirectory(Folder);
                Directory.CreateDirectory(Cvd.DIR_DEV_LIBRARY);
                File.WriteAllText(Cvd.DATABASE_INFO_FILE_NAME, Path.Combine(Folder, "test.db"));
                Program.LoadSettings();
                _done = true;
            }
        }
    }
}
