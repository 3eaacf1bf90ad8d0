using System;
using System.IO;
using System.Reflection;
using System.Threading;
using CommonUtilities.RAS;
using Xunit;
using ZTUtilities.Queues;
using ZTUtilities.Utility;
using ZTUtilities.VersioningControl;

namespace ZTApps.Tests
{
    /// <summary>
    /// The terminal's system services against the native stand-ins of stubs/native, whose state
    /// and records are in the folder ZT_STUB_DIR.
    /// </summary>
    public class SystemServicesTests
    {
        static string StubFile(string name)
        {
            string dir = Environment.GetEnvironmentVariable("ZT_STUB_DIR");
            return Path.Combine(string.IsNullOrEmpty(dir) ? "/tmp/ztapps-stubs" : dir, name);
        }

        static RasEntry GprsEntry()
        {
            File.WriteAllText(StubFile("ras-entries.txt"), "ZTGPRS,*99#,gprs,secret,\n");
            return new RasEntry("ZTGPRS", true);
        }

        static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(50);
            Assert.True(condition());
        }

        [Fact]
        public void GprsEntryDialsReportsStatusAndHangsUp()
        {
            TestEnvironment.Init();
            RasEntry entry = GprsEntry();
            Assert.Contains("ZTGPRS", RasEntry.Entries);
            RasConnectionStatus last = RasConnectionStatus.Disconnected;
            entry.DialConnectionStatusChanged += (sender, status, result) => last = status;

            Assert.Equal(RasResult.Success, entry.TryDial());
            Assert.Equal(RasResult.DialAlreadyInProgress, entry.TryDial());
            Assert.Equal(RasResult.DialAlreadyInProgress, entry.Hangup());
            WaitFor(() => last == RasConnectionStatus.Connected);
            Assert.Equal(RasConnectionStatus.Connected, entry.Connection.CurrentStatus);

            Assert.Equal(RasResult.Success, entry.Hangup());
            Assert.Equal(RasConnectionStatus.Disconnected, entry.Connection.CurrentStatus);
            // The link is gone: nothing to hang up
            Assert.Equal(RasResult.NoConnection, entry.Connection.Hangup(1000));
            Assert.Equal(RasResult.Success, entry.Hangup());
        }

        [Fact]
        public void GprsManagerRedialsADroppedLink()
        {
            TestEnvironment.Init();
            AssemblyInformation.SetMainAssemblyInformation(typeof(Program).Assembly);
            RasEntry entry = GprsEntry();
            FieldInfo gprsEntry = typeof(RASManager).GetField("gprsEntry", BindingFlags.NonPublic | BindingFlags.Static);
            MethodInfo check = typeof(RASManager).GetMethod("PPPThread", BindingFlags.NonPublic | BindingFlags.Static);
            gprsEntry.SetValue(null, entry);
            try
            {
                check.Invoke(null, null);
                WaitFor(() => entry.Connection.CurrentStatus == RasConnectionStatus.Connected);
                IntPtr first = entry.Connection.Handle;

                File.WriteAllText(StubFile("ras-drop"), string.Empty);
                WaitFor(() => entry.Connection.CurrentStatus == RasConnectionStatus.Disconnected);
                check.Invoke(null, null);
                WaitFor(() => entry.Connection.CurrentStatus == RasConnectionStatus.Connected);
                Assert.NotEqual(first, entry.Connection.Handle);
            }
            finally
            {
                gprsEntry.SetValue(null, null);
                WaitFor(() => entry.Hangup() == RasResult.Success);
            }
        }

        [Fact]
        public void MessageQueuePassesMessagesBetweenAWriterAndAReader()
        {
            TestEnvironment.Init();
            AssemblyInformation.SetMainAssemblyInformation(typeof(Program).Assembly);
            MessageQueue writer = new MessageQueue("CNS_QUEUE", MessageQueueAccess.Write);
            MessageQueue reader = new MessageQueue("CNS_QUEUE", MessageQueueAccess.Read);
            Assert.True(writer.Create(4, 16));
            Assert.True(reader.Create(4, 16));
            try
            {
                Assert.True(writer.Write(0, "IN 0042"));
                Assert.True(writer.Write(0, "OUT 0042"));
                Assert.Equal(2, reader.CurrentMessages);
                Assert.Equal(1, reader.NumWriters);
                string message;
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
                Assert.True(reader.Close());
                Assert.True(writer.Close());
            }
            Assert.False(writer.Close());
        }
    }
}
