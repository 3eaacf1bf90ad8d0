using System;
using System.IO;
using BravoNor;
using CommonUtilities.ConstantValues;
using SQLiteDBManager;
using ZTUtilities.VersioningControl;

namespace ZTApps.Tests
{
    /// <summary>
    /// Points the program's database at a fresh file in a temp folder, loads the settings
    /// catalogue into it and sets the main assembly, once per test run.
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
                // Every log line reads the program's name and version, as after the start
                AssemblyInformation.SetMainAssemblyInformation(typeof(Program).Assembly);
                _done = true;
            }
        }

        public static void Set(SectionDef section, ParamDef key, object value)
        {
            Configuration.SetParameterValue(section, key, value, Configuration.EditSources.System);
        }
    }
}
