/*
 * Checks start-up and the settings store against the database. Program.Start applies a params
 * import file and then removes it, crypted values are stored scrambled but read plain, and a
 * changed setting is still there after a reload. Each test calls TestEnvironment.Init before
 * touching Configuration.
 */
using System.IO;
using System.Reflection;
using BravoNor;
using CommonUtilities.ConstantValues;
using SQLiteDBManager;
using Xunit;
using ZTUtilities.Logging;

namespace ZTApps.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartCreatesDatabaseAppliesParamsDeltaAndLogs()
        {
            TestEnvironment.Init();
            Directory.CreateDirectory(Cvd.DIR_APP_STARTUP);
            // Section.Key=value lines that mix accepted values with an unknown key and a value
            // below its range; all but Logging.Level are checked below.
            File.WriteAllLines(Cvd.PARAMS_IMPORT_FILE, new[] { "Logging.Level=Info", "Core.TempFilePersistence=42", "Core.NoSuchKey=1", "Core.GenericWindowTimeout=1", "Home.HeaderText=Kiosk 7" });

            Program.Start();
            try
            {
                // Applying the delta consumes the import file.
                Assert.False(File.Exists(Cvd.PARAMS_IMPORT_FILE));
                Assert.Equal(42, Configuration.GetValueAsInt(SectionDef.Core, ParamDef.TempFilePersistence));
                Assert.Equal("Kiosk 7", Configuration.GetValue(SectionDef.Home, ParamDef.HeaderText));
                // Out of its [5,900] range: skipped, the default stays
                Assert.Equal(15, Configuration.GetValueAsInt(SectionDef.Core, ParamDef.GenericWindowTimeout));
                // The applied value is also in the CONFIGURATION table, stored as text.
                Assert.Equal("42", SQLiteDatabase.ExecuteScalar("SELECT VALUE FROM CONFIGURATION WHERE SECTION='Core' AND KEY='TempFilePersistence'"));
            }
            finally
            {
                Program.Stop();
                // Stop ends the log writer for good; the next log call starts it again, as the tests after this one need
                typeof(LogWriter).GetField("initialized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
            }
            // The log file name is itself a setting, read after Stop.
            string log = File.ReadAllText(Path.Combine(Cvd.DIR_APP_LOGS, Configuration.GetValue(SectionDef.Logging, ParamDef.FileName)));
            Assert.Contains("ZTApps [", log);
        }

        [Fact]
        public void CryptedSettingIsStoredScrambledAndReadBackPlain()
        {
            TestEnvironment.Init();
            Configuration.SetParameterValue(SectionDef.SPCONTEXT, ParamDef.Password, "s3cret!", Configuration.EditSources.System);

            string stored = (string)SQLiteDatabase.ExecuteScalar("SELECT VALUE FROM CONFIGURATION WHERE SECTION='SPCONTEXT' AND KEY='Password'");
            // The stored text differs from the plain password, yet reloading from the table gives
            // the plain value back, so the value is unscrambled when loaded.
            Assert.NotEqual("s3cret!", stored);
            Configuration.LoadParameters();
            Assert.Equal("s3cret!", Configuration.GetValue(SectionDef.SPCONTEXT, ParamDef.Password));
        }

        [Fact]
        public void ChangedSettingSurvivesARestart()
        {
            TestEnvironment.Init();
            Configuration.SetParameterValue(SectionDef.Home, ParamDef.ThemeColor, "#123456", Configuration.EditSources.System);

            // A restart reads the settings back from the database, then registers the catalogue
            ParametersDefinitions.AddParameters();
            Configuration.LoadParameters();
            ParametersDefinitions.AddParameters();
            Assert.Equal("#123456", Configuration.GetValue(SectionDef.Home, ParamDef.ThemeColor));
        }
    }
}
