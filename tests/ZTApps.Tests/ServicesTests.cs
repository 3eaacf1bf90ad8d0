using System;
using System.IO;
using System.Linq;
using CommonUtilities.OS;
using ZTUtilities;
using Xunit;

namespace ZTApps.Tests
{
    /// <summary>
    /// The terminal's services: maintenance users, serial printer, voucher service, scheduler and
    /// the helpers they rest on.
    /// </summary>
    public class ServicesTests
    {
        static string StubFile(string name)
        {
            string dir = Environment.GetEnvironmentVariable("ZT_STUB_DIR");
            return Path.Combine(string.IsNullOrEmpty(dir) ? "/tmp/ztapps-stubs" : dir, name);
        }

        [Fact]
        public void MaintenancePasswordChangedSavedAndLevelFound()
        {
            TestEnvironment.Init();
            MaintenanceUsers.CreateTable();
            MaintenanceUsers.ResetAllToDefault();

            MaintenanceUsers.Update(5, "Adm1n-77");
            // An existing user name is left as stored
            MaintenanceUsers.Insert("ztadmin", 5, "other");

            int level;
            Assert.True(MaintenanceUsers.GetLevelByPassword("Adm1n-77", out level));
            Assert.Equal(5, level);
            Assert.False(MaintenanceUsers.GetLevelByPassword("wrong", out level));
            Assert.Equal(-1, level);
            Assert.Equal(new[] { "ztadmin", "ztbase", "ztsuperuser" }, MaintenanceUsers.GetAllUserInfo().Select(u => u.Username).OrderBy(u => u));
            Assert.Contains("ztadmin Adm1n-77", File.ReadAllLines(StubFile("ntlm_users.txt")));

            MaintenanceUsers.ResetAllToDefault();
            Assert.False(MaintenanceUsers.GetLevelByPassword("Adm1n-77", out level));
            Assert.DoesNotContain("ztadmin Adm1n-77", File.ReadAllLines(StubFile("ntlm_users.txt")));
        }
    }
}
