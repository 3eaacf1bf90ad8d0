/*
 * Drives the terminal's system wrappers for dial-up links, message queues, power and sound, fonts,
 * processes, network settings and time zones. Their effects are checked through the registry kept
 * under the test folder, and through the last line a native helper appends to its log in the
 * ZT_STUB_DIR folder. Dial tests write the entry file first and then poll with WaitFor, because
 * status changes arrive on other threads. Some tests create registry keys first, and the code
 * under test then writes values under them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using CommonUtilities;
using CommonUtilities.BSP;
using CommonUtilities.OS;
using CommonUtilities.RAS;
using Microsoft.Win32;
using Xunit;
using ZTUtilities.Queues;
using ZTUtilities.Utility;

namespace ZTApps.Tests
{
    /// <summary>
    /// The terminal's system services against the native stand-ins of stubs/native, whose state
    /// and records are in the folder ZT_STUB_DIR.
    /// </summary>
    public class SystemServicesTests
    {
        // The device's registry is Mono's, kept in the test's own folder
        static SystemServicesTests()
        {
            // Set in the static constructor so it is in place before any test in the class first
            // uses Microsoft.Win32.Registry.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(TestEnvironment.Folder, "registry"));
        }

        /// <summary>
        /// The newest record a helper appended to its .log file. Tests read it right after the
        /// call, so the last line is that call's own record.
        /// </summary>
        static string LastRecord(string stub)
        {
            return File.ReadAllLines(StubFile(stub + ".log")).Last();
        }

        static string StubFile(string name)
        {
            string dir = Environment.GetEnvironmentVariable("ZT_STUB_DIR");
            return Path.Combine(string.IsNullOrEmpty(dir) ? "/tmp/ztapps-stubs" : dir, name);
        }

        /// <summary>
        /// Rewrites the entry file with a single ZTGPRS line that has a phone number, then opens
        /// that entry by name.
        /// </summary>
        static RasEntry GprsEntry()
        {
            File.WriteAllText(StubFile("ras-entries.txt"), "ZTGPRS,*99#,gprs,secret,\n");
            return new RasEntry("ZTGPRS", true);
        }

        /// <summary>
        /// Polls up to 100 times at 50 ms, about five seconds, then asserts once more, so a
        /// condition that is still false fails the test.
        /// </summary>
        static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(50);
            Assert.True(condition());
        }

        [Fact]
        public void GprsEntryDialsReportsStatusAndHangsUp()
        {
            RasEntry entry = GprsEntry();
            // Entries lists the names from the entry file just written.
            Assert.Contains("ZTGPRS", RasEntry.Entries);
            RasConnectionStatus last = RasConnectionStatus.Disconnected;
            entry.DialConnectionStatusChanged += (sender, status, result) => last = status;

            // The first dial starts and returns at once. While it runs, a second dial and even a
            // hangup answer DialAlreadyInProgress.
            Assert.Equal(RasResult.Success, entry.TryDial());
            Assert.Equal(RasResult.DialAlreadyInProgress, entry.TryDial());
            Assert.Equal(RasResult.DialAlreadyInProgress, entry.Hangup());
            // Status arrives through the event, so the test waits for Connected before reading the
            // connection.
            WaitFor(() => last == RasConnectionStatus.Connected);
            Assert.Equal(RasConnectionStatus.Connected, entry.Connection.CurrentStatus);
            // The modem holds the link: another dial is refused at once and leaves no dial pending
            RasEntry other = new RasEntry("ZTGPRS", true);
            Assert.Equal(RasResult.InvalidState, other.TryDial());

            Assert.Equal(RasResult.Success, entry.Hangup());
            Assert.Equal(RasConnectionStatus.Disconnected, entry.Connection.CurrentStatus);
            // The link is gone: nothing to hang up
            Assert.Equal(RasResult.NoConnection, entry.Connection.Hangup(1000));
            // Hangup on the entry succeeds even with no link, unlike the connection's own Hangup
            // above. The other entry, whose dial was refused, hangs up as well.
            Assert.Equal(RasResult.Success, entry.Hangup());
            Assert.Equal(RasResult.Success, other.Hangup());
        }

        [Fact]
        public void GprsDialFailingBeforeTheLinkIsUpCanBeHungUpAndRedialled()
        {
            // No phone number: the modem gets no carrier while connecting the device
            File.WriteAllText(StubFile("ras-entries.txt"), "ZTNOPHONE,,gprs,secret,\n");
            RasEntry entry = new RasEntry("ZTNOPHONE", true);
            RasResult last = RasResult.Success;
            entry.DialConnectionStatusChanged += (sender, status, result) => last = result;
            // Two rounds show that after a failed dial and a hangup, the same entry can dial
            // again.
            for (int dial = 0; dial < 2; dial++)
            {
                // Reset before each dial so the wait sees this round's result, not the previous
                // round's NoConnection.
                last = RasResult.Success;
                // TryDial still succeeds; the failure comes later, as the NoConnection result of a
                // status event.
                Assert.Equal(RasResult.Success, entry.TryDial());
                WaitFor(() => last == RasResult.NoConnection);
                Assert.Equal(RasResult.Success, entry.Hangup());
            }
        }

        [Fact]
        public void GprsManagerRedialsADroppedLink()
        {
            TestEnvironment.Init();
            RasEntry entry = GprsEntry();
            // gprsEntry and PPPThread are private statics of RASManager. The test plants its own
            // entry and calls PPPThread once per step.
            FieldInfo gprsEntry = typeof(RASManager).GetField("gprsEntry", BindingFlags.NonPublic | BindingFlags.Static);
            MethodInfo check = typeof(RASManager).GetMethod("PPPThread", BindingFlags.NonPublic | BindingFlags.Static);
            gprsEntry.SetValue(null, entry);
            try
            {
                // With no link up, one call dials the planted entry.
                check.Invoke(null, null);
                WaitFor(() => entry.Connection.CurrentStatus == RasConnectionStatus.Connected);
                IntPtr first = entry.Connection.Handle;

                // Creating ras-drop in the records folder drops the link, and the status then
                // shows Disconnected.
                File.WriteAllText(StubFile("ras-drop"), string.Empty);
                WaitFor(() => entry.Connection.CurrentStatus == RasConnectionStatus.Disconnected);
                // A check after the drop dials again, and a different handle shows the result is a
                // new connection.
                check.Invoke(null, null);
                WaitFor(() => entry.Connection.CurrentStatus == RasConnectionStatus.Connected);
                Assert.NotEqual(first, entry.Connection.Handle);
            }
            finally
            {
                // Cleared before hanging up so that RASManager keeps no reference to this entry.
                // WaitFor repeats the hangup until it succeeds.
                gprsEntry.SetValue(null, null);
                WaitFor(() => entry.Hangup() == RasResult.Success);
            }
        }

        [Fact]
        public void MessageQueuePassesMessagesBetweenAWriterAndAReader()
        {
            TestEnvironment.Init();
            // Two handles on the same named queue, one per direction. The 16 given to Create is
            // the length limit the long message below goes over.
            MessageQueue writer = new MessageQueue("CNS_QUEUE", MessageQueueAccess.Write);
            MessageQueue reader = new MessageQueue("CNS_QUEUE", MessageQueueAccess.Read);
            Assert.True(writer.Create(4, 16));
            Assert.True(reader.Create(4, 16));
            try
            {
                Assert.True(writer.Write(0, "IN 0042"));
                Assert.True(writer.Write(0, "OUT 0042"));
                // The reader sees both messages and counts one writer.
                Assert.Equal(2, reader.CurrentMessages);
                Assert.Equal(1, reader.NumWriters);
                string message;
                // Reads with timeout 0 return messages in the order they were written.
                Assert.True(reader.Read(0, out message));
                Assert.Equal("IN 0042", message);
                Assert.True(reader.Read(0, out message));
                Assert.Equal("OUT 0042", message);

                // Empty: the read waits out its timeout and gives nothing
                Assert.False(reader.Read(100, out message));
                Assert.Equal(string.Empty, message);
                // Longer than the queue's maximum, and the wrong way
                Assert.False(writer.Write(0, "a message longer than sixteen"));
                Assert.False(reader.Write(0, "IN 0043"));
                Assert.Equal(0, reader.CurrentMessages);
            }
            finally
            {
                // Each handle closes once, and a second Close on the writer returns false.
                Assert.True(reader.Close());
                Assert.True(writer.Close());
            }
            Assert.False(writer.Close());
        }

        [Fact]
        public void PowerAndSoundSettingsReachTheDevice()
        {
            TestEnvironment.Init();
            // With false, the state reads back as useridle, together with the flags value the
            // helper reports.
            PowerManagement.ChangePowerState(false);
            StringBuilder state = new StringBuilder(32);
            uint flags;
            PowerManagement.GetSystemPowerState(state, 32, out flags);
            Assert.Equal("useridle", state.ToString());
            Assert.Equal(0x01000000u, flags);

            // The backlight and timeouts keys are created first, so the setters below have keys to
            // write into.
            Registry.LocalMachine.CreateSubKey(@"Drivers\BuiltIn\Backlight").Close();
            Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\Power\Timeouts").Close();
            // Levels 10 and 2 are written as five DutyCycles strings.
            PowerManagement.SetBrightnessLevels(10, 2);
            Assert.Equal(new[] { "320", "96", "0", "0", "0" }, Registry.LocalMachine.OpenSubKey(@"Drivers\BuiltIn\Backlight").GetValue("DutyCycles"));
            // The two timeouts are stored as ACUserIdle 120 and BattUserIdle 30.
            PowerManagement.SetUserIdleTimeouts(120, 30);
            RegistryKey timeouts = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Power\Timeouts");
            Assert.Equal(120, timeouts.GetValue("ACUserIdle"));
            Assert.Equal(30, timeouts.GetValue("BattUserIdle"));

            // Out of range levels are brought into 0..11 and 0..9
            BspPowerManagement.SetCurrentPowerOnBrightness(15);
            Assert.EndsWith("SetBrightnessEx level=11", LastRecord("power"));
            // Volume 12 is brought into 0..9 and gives 65535 on both channels; level 1 gives
            // 48063.
            Volume.SetVolume(12);
            Assert.EndsWith("waveOutSetVolume left=65535 right=65535", LastRecord("power"));
            Volume.SetVolume(1);
            Assert.EndsWith("waveOutSetVolume left=48063 right=48063", LastRecord("power"));
            // The hand scanner key beep is recorded as a MessageBeep in the ui log.
            Sounds.SystemBeep(BeepType.HandScannerKeyDown);
            Assert.EndsWith("MessageBeep 0x0300", LastRecord("ui"));

            // GetMemory returns newline-separated lines with two-decimal MB figures; only their
            // form is checked.
            string[] memory = MemoryStatus.GetMemory().Split('\n');
            Assert.Matches(@"^Total \d+\.\d\d MB$", memory[0]);
            Assert.Matches(@"^Avail \d+\.\d\d MB$", memory[1]);
        }

        [Fact]
        public void FontsAreAddedFromTheResourcesFolder()
        {
            string fonts = Path.Combine(TestEnvironment.Folder, "Fonts");
            Directory.CreateDirectory(fonts);
            string name = "ZTTest" + Guid.NewGuid().ToString("N") + ".ttf";
            File.WriteAllText(Path.Combine(fonts, name), "font");
            // A name ending in .txt must be left behind, so only the .ttf file is copied.
            File.WriteAllText(Path.Combine(fonts, name + ".txt"), "not a font");
            // Records whether \Temp already existed, so the finally block removes it only when
            // this test created it.
            bool hadTemp = Directory.Exists(@"\Temp");
            try
            {
                FontsManager.AddResourcesStoredFonts(fonts);
                Assert.True(File.Exists(@"\Temp\Fonts\" + name));
                Assert.False(File.Exists(@"\Temp\Fonts\" + name + ".txt"));
                // The record shows the font registered from the copied path, written with forward
                // slashes.
                Assert.Contains("AddFontResource /Temp/Fonts/" + name + ":", LastRecord("fonts"));
            }
            finally
            {
                File.Delete(@"\Temp\Fonts\" + name);
                if (!hadTemp)
                    Directory.Delete(@"\Temp", true);
            }
        }

        [Fact]
        public void ProcessesAreListedAndEndedByName()
        {
            // A process of the test's own, under a name no other has
            string name = "ztsleep-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string program = Path.Combine(TestEnvironment.Folder, name);
            Directory.CreateDirectory(TestEnvironment.Folder);
            // A copy of /bin/sleep under a unique name gives a process the lookups can find by
            // that name alone.
            File.Copy("/bin/sleep", program);
            Process sleeper = Process.Start(program, "30");
            try
            {
                // Name matching ignores case: the upper-case name finds the same process.
                WaitFor(() => ProcessManager.IsProcessRunning(name.ToUpper()));
                Assert.Equal(sleeper.Id, ProcessManager.GetIdProcessByName(name));
                Assert.Equal(sleeper.Id, ProcessManager.GetIdProcessByName(name.ToUpper()));
                // KillProcessByName ends it, and WaitForExit confirms the exit within two seconds.
                ProcessManager.KillProcessByName(name);
                Assert.True(sleeper.WaitForExit(2000));
                Assert.False(ProcessManager.IsProcessRunning(name));
                // Nothing by that name runs now: nothing is ended, and there is no id
                ProcessManager.KillProcessByName(name);
                // A name with no running process gives -1.
                Assert.Equal(-1, ProcessManager.GetIdProcessByName(name));
            }
            finally
            {
                if (!sleeper.HasExited)
                    sleeper.Kill();
            }
        }

        [Fact]
        public void LanSettingsAreReadChangedAndTheAddressRenewed()
        {
            // The terminal's adapter key, as the device has it
            Registry.LocalMachine.CreateSubKey(@"Comm\EMAC1\Parms\TcpIp").Close();
            // Before any change, the adapter reports DHCP on and a mask of 255.255.255.0.
            Assert.True(NetworkInterfacesInfo.DhcpEnabled);
            Assert.Equal("255.255.255.0", NetworkInterfacesInfo.SubnetMask);
            // DHCP is turned off first, then each static value is set in turn.
            NetworkInterfacesInfo.DhcpEnabled = false;
            NetworkInterfacesInfo.IpAddress = "10.0.0.20";
            NetworkInterfacesInfo.SubnetMask = "255.255.0.0";
            NetworkInterfacesInfo.DefaultGateway = "10.0.0.1";
            NetworkInterfacesInfo.PrimaryDns = "10.0.0.2";
            // No DNS was set before: the secondary is written empty
            Assert.Equal(new[] { "10.0.0.2", "" }, Registry.LocalMachine.OpenSubKey(@"Comm\EMAC1\Parms\TcpIp").GetValue("DNS"));
            NetworkInterfacesInfo.SecondaryDns = "10.0.0.3";
            NetworkInterfacesInfo.PrimaryDomain = "kiosk.lan";

            Assert.False(NetworkInterfacesInfo.DhcpEnabled);
            Assert.Equal("10.0.0.20", NetworkInterfacesInfo.IpAddress);
            Assert.Equal("255.255.0.0", NetworkInterfacesInfo.SubnetMask);
            Assert.Equal("10.0.0.1", NetworkInterfacesInfo.DefaultGateway);
            // Setting SecondaryDns rewrites the DNS list with the primary still first.
            Assert.Equal(new[] { "10.0.0.2", "10.0.0.3" }, Registry.LocalMachine.OpenSubKey(@"Comm\EMAC1\Parms\TcpIp").GetValue("DNS"));
            Assert.Equal("kiosk.lan", NetworkInterfacesInfo.PrimaryDomain);

            // IpRenew returns true and leaves a record naming EMAC1; the address afterwards is
            // still IPv4.
            Assert.True(NetworkInterfacesInfo.IpRenew());
            Assert.Contains("IpRenewAddress EMAC1 (", LastRecord("iphlpapi"));
            Assert.Equal(AddressFamily.InterNetwork, IPAddress.Parse(NetworkInterfacesInfo.GetIpAddress()).AddressFamily);
        }

        // A zone as the device's registry lists it: its bias and daylight bias in minutes (TZI)
        static void AddTimeZone(string display, string standardName, int bias)
        {
            // Each zone is a key under Time Zones, named by its standard name.
            RegistryKey zone = Registry.LocalMachine.CreateSubKey(@"Time Zones\" + standardName);
            // 44 bytes: bias at offset 0 and daylight bias at offset 8, fixed here at -60; the
            // other bytes stay zero.
            byte[] tzi = new byte[44];
            BitConverter.GetBytes(bias).CopyTo(tzi, 0);
            BitConverter.GetBytes(-60).CopyTo(tzi, 8);
            zone.SetValue("ID", display.Length);
            zone.SetValue("Display", display);
            zone.SetValue("Std", standardName);
            zone.SetValue("Dlt", standardName.Replace("Standard", "Daylight"));
            zone.SetValue("TZI", tzi);
            zone.Close();
        }

        [Fact]
        public void TimeZoneAndDaylightSavingAreSetAndATimeOnlyRecorded()
        {
            TestEnvironment.Init();
            AddTimeZone("(GMT+01:00) Rome", "W. Europe Standard Time", -60);
            AddTimeZone("(GMT-05:00) Eastern Time", "Eastern Standard Time", 300);
            // Display names are listed with Eastern before Rome, even though Rome was added first.
            Assert.Equal(new[] { "(GMT-05:00) Eastern Time", "(GMT+01:00) Rome" }, SysTime.TimeZones);
            // Setting a zone by display name passes its bias, standard name and daylight bias to
            // the helper, as the record shows.
            Assert.True(SysTime.SetTimeZone("(GMT+01:00) Rome"));
            Assert.EndsWith("SetTimeZoneInformation bias=-60 standard=W. Europe Standard Time daylightBias=-60", LastRecord("time"));
            Assert.Equal("(GMT+01:00) Rome", SysTime.GetCurrentTimeZone());

            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Clock").Close();
            // The AutoDST flag is kept under the Clock key just created and reads back as it was
            // set.
            SysTime.AutoDST = true;
            Assert.True(SysTime.AutoDST);
            SysTime.AutoDST = false;
            Assert.False(SysTime.AutoDST);

            // Three hours off: set, recorded, and this machine's clock left as it is
            DateTime server = DateTime.Now.AddHours(3);
            // UpdateSystemTime returns true when it sets the time, and the record holds the server
            // time to the minute.
            Assert.True(SysTime.UpdateSystemTime(0, server));
            Assert.Contains("SetLocalTime " + server.ToString("yyyy-MM-dd HH:mm"), LastRecord("time"));
            // Had the machine's clock moved, server minus now would be near zero; a gap of 2.9 to
            // 3 hours shows it did not.
            Assert.InRange(server - DateTime.Now, TimeSpan.FromHours(2.9), TimeSpan.FromHours(3));
            // Within the five seconds' margin nothing is set
            Assert.False(SysTime.UpdateSystemTime(0, DateTime.Now.AddSeconds(2)));
        }
    }
}
