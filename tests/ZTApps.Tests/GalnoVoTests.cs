using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using BravoNor;
using CommonUtilities.ConstantValues;
using CommonUtilities.Localization;
using SQLiteDBManager;
using Xunit;
using ZTTransactions;
using ZTTransactions.ClassDbWrappers;
using ZTTransactions.Classes;
using ZTTransactions.GalnoVo;
using ZTUtilities;
using ZTUtilities.Logging;
using ZTUtilities.ThreadManager;

namespace ZTApps.Tests
{
    /// <summary>
    /// The GalnoVo stand-in on a free loopback port and ZTTransactionsManager started against it,
    /// once for the GalnoVo job tests.
    /// </summary>
    public class GalnoVoFixture : IDisposable
    {
        public const string Key = "k3y";
        public readonly string Folder = Path.Combine(TestEnvironment.Folder, "galnovo");
        public readonly GalnoVoServer Server;
        /// <summary>
        /// Filled on the manager's thread, so every read and write locks the list.
        /// </summary>
        public readonly List<AsyncDataReceivedEventArgs> Received = new List<AsyncDataReceivedEventArgs>();

        /// <summary>Database, settings and what the log lines and texts need.</summary>
        public static void Init()
        {
            TestEnvironment.Init();
            Localize.UploadDictionary("do-not-localize");
        }

        public GalnoVoFixture()
        {
            Init();
            Server = new GalnoVoServer(Folder, Key);
            // Port 0 takes a free port, and Server.Port then gives it for MasterUrl and for later
            // restarts on the same port.
            Server.Start(0);
            TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.ProtocolEnabled, "True");
            TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.MasterUrl, "http://127.0.0.1:" + Server.Port);
            TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.SharedKey, Key);
            TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.KeepAliveBlocksPeriod, "5");
            // One failed keep-alive call is enough to go Offline, which the online and connection
            // tests wait for.
            TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.KeepAliveMaxCallsAttempts, "1");
            TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.KeepAliveCallsAttemptsBlocksPeriod, "100");
            TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.TransactionMode, "Offline");
            // Subscribing before Start means no event from the first poll is missed.
            ZTTransactionsManager.AsyncDataReceivedFromServer += OnReceived;
            ZTTransactionsManager.Start();
        }

        void OnReceived(object sender, AsyncDataReceivedEventArgs e)
        {
            // The parser clears its lists once the handlers return
            lock (Received)
                Received.Add(new AsyncDataReceivedEventArgs(Copy(e.Reasons), Copy(e.Alarms), Copy(e.Subjects), Copy(e.Badges), Copy(e.Holidays), Copy(e.WhiteListedBadges), e.IsIncremental));
        }

        static List<T> Copy<T>(IEnumerable<T> list)
        {
            return list == null ? null : list.ToList();
        }

        public void Dispose()
        {
            // The manager is stopped before the handler is removed, and the protocol is disabled
            // so later tests that share the settings do not run GalnoVo. The server stops last,
            // after nothing polls it.
            ZTTransactionsManager.Stop();
            ZTTransactionsManager.AsyncDataReceivedFromServer -= OnReceived;
            TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.ProtocolEnabled, "False");
            Server.Stop();
        }

        /// <summary>Writes a file for the stand-in to hand out, whole at once.</summary>
        public void Feed(string name, params string[] lines)
        {
            string temp = Path.Combine(TestEnvironment.Folder, name);
            File.WriteAllText(temp, string.Join("\n", lines) + "\n");
            // Move throws if the folder still holds a file of that name.
            File.Move(temp, Path.Combine(Folder, name));
        }

        public static string[] Lines(string path)
        {
            if (!File.Exists(path))
                return new string[0];
            // FileShare.ReadWrite lets the file be read while it is open for writing elsewhere.
            // Splitting drops empty lines, including the last one after the final newline.
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public string[] Requests { get { return Lines(Path.Combine(Folder, "requests.log")); } }
        public string[] Clockings { get { return Lines(Path.Combine(Folder, "clockings.log")); } }

        /// <summary>The request that followed the one answered with <paramref name="handed"/>.</summary>
        public string RequestAfter(string handed)
        {
            string next = null;
            WaitFor(() =>
            {
                string[] requests = Requests;
                int i = Array.FindLastIndex(requests, r => r.Contains(handed));
                next = i >= 0 ? requests.Skip(i + 1).FirstOrDefault(r => r.Contains("/keepalive")) : null;
                return next != null;
            });
            return next;
        }

        public static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!condition())
            {
                // Failing the assertion ends the test after 15 s; otherwise the condition is
                // checked again every 50 ms.
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(50);
            }
        }

        public static bool Sent(long id)
        {
            // True only when exactly one row with this id has SENT=1.
            return Convert.ToInt64(SQLiteDatabase.ExecuteScalar("SELECT COUNT(*) FROM TRANSACTIONS WHERE SENT=1 AND IDTRANSACTION=" + id)) == 1;
        }
    }

    public class GalnoVoTests : IClassFixture<GalnoVoFixture>
    {
        readonly GalnoVoFixture gv;

        public GalnoVoTests(GalnoVoFixture fixture)
        {
            gv = fixture;
        }

        static string StubLog(string name)
        {
            return Path.Combine(Environment.GetEnvironmentVariable("ZT_STUB_DIR") ?? "/tmp/ztapps-stubs", name);
        }

        static string UserRow(string id, string name)
        {
            // 16 + 20 + 37 = 73 characters, the USERS.TXT row length. FileBlockRowsAndByteCount
            // shows that a 72-character row is not read as a user.
            return id.PadRight(16) + name.PadRight(20) + new string('0', 37);
        }

        static string CardRow(string ticket, string subject)
        {
            // With a ten-digit subject: 2 + 16 + 12 + 10 + 27 = 67 characters.
            return "01" + ticket.PadLeft(16, '0') + new string(' ', 12) + subject + new string('0', 27);
        }

        [Fact]
        public void KeepAliveSetsClockPeriodAndOnline()
        {
            // Only time.log lines written after this count are checked, since earlier tests may
            // have set the time too.
            int timeLines = GalnoVoFixture.Lines(StubLog("time.log")).Length;
            // The keep-alive starts again when the client is stopped and started
            ZTTransactionsManager.Stop();
            ZTTransactionsManager.Start();
            gv.Feed("date", "20200102");
            gv.Feed("time", "030405");
            gv.Feed("keepaliveperiod", "7");

            ZTThread keepAlive = null;
            GalnoVoFixture.WaitFor(() => (keepAlive = ZTThread.RunningThreads.FirstOrDefault(t => t.ThreadName == "GalnoVoKeepAlive")) != null);
            // A period of 7 gives a sleep of 7000 ms. Online is set once a keep-alive succeeds.
            GalnoVoFixture.WaitFor(() => keepAlive.SleepingTime == 7000 && GarriRexConnectionStatus.Status == ConnectionStatus.Online);
            Assert.Contains(GalnoVoFixture.Lines(StubLog("time.log")).Skip(timeLines), l => l.Contains("SetLocalTime 2020-01-02 03:04:05"));
        }

        [Fact]
        public void DownloadedFilesReachTheHandlerAndAreAcknowledged()
        {
            lock (gv.Received)
                gv.Received.Clear();
            gv.Feed("USERS.TXT", UserRow("0000000042", "Ann Smith"), UserRow("0000000043", "Bob Jones"));
            gv.Feed("CARDS.TXT", CardRow("1234", "0000000042"));
            gv.Feed("ALARMS.TXT", "730,2,500,0111110");
            gv.Feed("REASONS.TXT", "01,Doctor");
            gv.Feed("CALENDAR.TXT", "251224_010125_000000");

            // CALENDAR.TXT is fed last, and its acknowledgement is awaited before the events are
            // read.
            Assert.Contains("&file=ok", gv.RequestAfter("file=CALENDAR.TXT"));
            List<AsyncDataReceivedEventArgs> received;
            lock (gv.Received)
                received = gv.Received.ToList();
            // Whole files are delivered as full data, not increments.
            Assert.DoesNotContain(received, e => e.IsIncremental);
            Assert.Equal(new[] { "0000000042/Ann Smith", "0000000043/Bob Jones" }, received.Where(e => e.Subjects != null).SelectMany(e => e.Subjects).Select(s => s.IdSubject + "/" + s.Name));
            Badge badge = received.Where(e => e.Badges != null).SelectMany(e => e.Badges).Single();
            Assert.Equal("0000000042", badge.IdSubject);
            Assert.EndsWith("1234", badge.IdTicket);
            Alarm alarm = received.Where(e => e.Alarms != null).SelectMany(e => e.Alarms).Single();
            Assert.Equal(new TimeSpan(7, 30, 0), alarm.Time);
            Assert.Equal(2, alarm.Relay);
            Assert.Equal(500, alarm.Duration);
            // "0111110" gives Monday to Friday, so the seven flags start with Sunday. "730" is
            // 7:30.
            Assert.Equal(new[] { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday }, alarm.ActivationDays);
            Assert.Equal("Doctor", received.Where(e => e.Reasons != null).SelectMany(e => e.Reasons).Single(r => r.CodReason == "01").DsReason);
            // "251224_010125_000000" is read as day, month and two-digit year: 25/12/24 and
            // 01/01/25. The all-zero field adds no date.
            Assert.Equal(new[] { new DateTime(2024, 12, 25), new DateTime(2025, 1, 1) }, received.Where(e => e.Holidays != null).SelectMany(e => e.Holidays).Select(h => h.Date));
        }

        [Fact]
        public void CommandsRunAndAreAcknowledged()
        {
            // An earlier test may have left the mode or the client changed, so both are set again
            // here.
            TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.TransactionMode, "Offline");
            ZTTransactionsManager.Start();
            lock (gv.Received)
                gv.Received.Clear();
            // A clocking already sent is sent again after RECOVER from today
            var old = new Transaction("7301", "00", Direction.Entry, DateTime.Now, TransactionType.Attendance);
            old.UniqueIdTransaction = TransactionDbWrapper.Insert(old);
            TransactionDbWrapper.UpdateAsSent(old, DateTime.Now);
            // The RM rows become one incremental event holding the added user and card. The
            // RECOVER date uses the ddMMyyyy form.
            gv.Feed("cmd", "DEL USERS", "RM USERS \"" + UserRow("0000000044", "Cy Dee") + "\"", "RM CARDS \"" + CardRow("5678", "0000000044") + "\"", "RECOVER " + DateTime.Now.ToString("ddMMyyyy"));

            Assert.Contains("&cmd=ok", gv.RequestAfter("RECOVER"));
            GalnoVoFixture.WaitFor(() => gv.Clockings.Any(c => c.Contains(",7301,")));
            GalnoVoFixture.WaitFor(() => { lock (gv.Received) return gv.Received.Count > 0; });
            // Single expects the whole cmd file to give exactly one event.
            AsyncDataReceivedEventArgs e = gv.Received.Single();
            Assert.True(e.IsIncremental);
            Assert.Equal("0000000044", e.Subjects.Single().IdSubject);
            Assert.Equal("0000000044", e.Badges.Single().IdSubject);

            // CONSIDLE holds clockings made after it until OFFLINE
            gv.Feed("cmd", "CONSIDLE");
            long held = ZTTransactionsManager.SendTransaction("7302", "00", Direction.Exit, DateTime.Now);
            Assert.Contains("&cmd=ok", gv.RequestAfter("CONSIDLE"));
            // Gives the sender time to act, so "not sent" is not just "not yet sent".
            Thread.Sleep(300);
            Assert.False(GalnoVoFixture.Sent(held));
            gv.Feed("cmd", "OFFLINE");
            Assert.Contains("&cmd=ok", gv.RequestAfter("OFFLINE"));
            GalnoVoFixture.WaitFor(() => GalnoVoFixture.Sent(held));
        }

        [Fact]
        public void StoredClockingWaitsForTheBatchAndNeedsTheRightHash()
        {
            TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.TransactionMode, "Offline");
            TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.SharedKey, "wrong");
            ZTTransactionsManager.Start();
            long id = ZTTransactionsManager.SendTransaction("7401", "01", Direction.Entry, DateTime.Now);
            // In Offline mode SendTransaction only stores the clocking; the batch sends it later.
            Assert.False(GalnoVoFixture.Sent(id));

            GalnoVoFixture.WaitFor(() => gv.Clockings.Any(c => c.Contains(",7401,")));
            Assert.Contains("/batch", gv.Clockings.Last(c => c.Contains(",7401,")));
            Assert.Contains("hash WRONG", gv.Clockings.Last(c => c.Contains(",7401,")));
            // A clocking the server rejects for its hash stays unsent and is tried again in a
            // later batch.
            Assert.False(GalnoVoFixture.Sent(id));

            TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.SharedKey, GalnoVoFixture.Key);
            GalnoVoFixture.WaitFor(() => GalnoVoFixture.Sent(id));
            Assert.Contains("hash ok", gv.Clockings.Last(c => c.Contains(",7401,")));
        }

        [Fact]
        public void ClockingTheBatchCannotFormatStaysAndIsLogged()
        {
            // The log's base name is taken from the Logging file name setting. Both the rotated
            // .1.txt and the current .txt are read, in case the marked lines span a rotation.
            string logs = Path.Combine(Cvd.DIR_APP_LOGS, Path.GetFileNameWithoutExtension(Configuration.GetValue(SectionDef.Logging, ParamDef.FileName)));
            string marker = "batch test " + Guid.NewGuid().ToString("N");
            TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.TransactionMode, "Offline");
            ZTTransactionsManager.Start();
            string format = Configuration.GetValue(SectionDef.GalnoVo, ParamDef.BatchMessage);
            // The added unknown tag $term$ makes the batch message fail to format. The "Unknown
            // tag" error is expected in the log.
            TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.BatchMessage, format + "&term=$term$");
            try
            {
                LogWriter.WriteLogEntry(marker, LogLevel.Forced);
                long id = ZTTransactionsManager.SendTransaction("7411", "01", Direction.Entry, DateTime.Now);
                int polls = gv.Requests.Count(r => r.Contains("/keepalive"));
                // Two more keep-alive polls leave time for at least one batch attempt before
                // checking that the clocking is still stored.
                GalnoVoFixture.WaitFor(() => gv.Requests.Count(r => r.Contains("/keepalive")) >= polls + 2);
                Assert.False(GalnoVoFixture.Sent(id));
                LogWriter.WriteLogEntry(marker + " end", LogLevel.Forced, true);
                string log = null;
                GalnoVoFixture.WaitFor(() => (log = string.Concat(GalnoVoFixture.Lines(logs + ".1.txt").Concat(GalnoVoFixture.Lines(logs + ".txt")).ToArray())).Contains(marker + " end"));
                // Only the log after the marker is searched, so errors from earlier tests do not
                // count.
                Assert.Contains("Error in http get request-->", log.Substring(log.IndexOf(marker)));
                Assert.Contains("Unknown tag", log.Substring(log.IndexOf(marker)));
            }
            finally
            {
                TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.BatchMessage, format);
            }
        }

        [Fact]
        public void OnlineClockingIsSentAtOnceOrWhenTheServerIsBack()
        {
            TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.TransactionMode, "Online");
            ZTTransactionsManager.Start();
            long id = ZTTransactionsManager.SendTransaction("7501", "00", Direction.Entry, DateTime.Now);
            // In Online mode SendTransaction sends at once, so the row is already marked sent when
            // it returns.
            Assert.True(GalnoVoFixture.Sent(id));
            Assert.Contains(gv.Clockings, c => c.Contains("/online") && c.Contains(",7501,"));

            // Online mode sends the stored ones when the keep-alive finds the server again
            GalnoVoFixture.WaitFor(() => GarriRexConnectionStatus.Status == ConnectionStatus.Online);
            gv.Server.Stop();
            try
            {
                long whileDown = ZTTransactionsManager.SendTransaction("7502", "00", Direction.Exit, DateTime.Now);
                Assert.False(GalnoVoFixture.Sent(whileDown));
                // With one allowed attempt, the first failed keep-alive turns the status Offline.
                GalnoVoFixture.WaitFor(() => GarriRexConnectionStatus.Status == ConnectionStatus.Offline);
                gv.Server.Start(gv.Server.Port);
                GalnoVoFixture.WaitFor(() => GalnoVoFixture.Sent(whileDown));
                Assert.Equal(ConnectionStatus.Online, GarriRexConnectionStatus.Status);
            }
            finally
            {
                // Stopped and started again, so the server runs on its port whichever way the try
                // block ended.
                gv.Server.Stop();
                gv.Server.Start(gv.Server.Port);
                TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.TransactionMode, "Offline");
                ZTTransactionsManager.Start();
            }
        }

        [Fact]
        public void SentClockingsOlderThanThePersistenceAreCleaned()
        {
            // Sent clockings older than 5 days are cleaned.
            TestEnvironment.Set(SectionDef.TransactionsManager, ParamDef.TransactionsPersistence, "5");
            TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.TransactionMode, "Online");
            ZTTransactionsManager.Start();
            try
            {
                long oldSent = ZTTransactionsManager.SendTransaction("7601", "00", Direction.Entry, DateTime.Now.AddDays(-6));
                long recentSent = ZTTransactionsManager.SendTransaction("7602", "00", Direction.Entry, DateTime.Now.AddDays(-4));
                TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.SharedKey, "wrong");
                // With the wrong key this one is not accepted, so it stays unsent even though it
                // is 6 days old.
                long oldUnsent = ZTTransactionsManager.SendTransaction("7603", "00", Direction.Entry, DateTime.Now.AddDays(-6));
                Assert.True(GalnoVoFixture.Sent(oldSent));

                ZTTransactionsManager.CleanTransactionTable();
                var left = TransactionDbWrapper.GetAll().Select(t => t.UniqueIdTransaction).ToList();
                Assert.DoesNotContain(oldSent, left);
                Assert.Contains(recentSent, left);
                // The 6-day-old sent row is removed, while the 4-day-old sent row and the unsent
                // 6-day-old row are kept.
                Assert.Contains(oldUnsent, left);
            }
            finally
            {
                TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.SharedKey, GalnoVoFixture.Key);
                TestEnvironment.Set(SectionDef.GalnoVo, ParamDef.TransactionMode, "Offline");
                ZTTransactionsManager.Start();
            }
        }

        [Fact]
        public void TestConnectionSucceedsOrGivesTheFailure()
        {
            string response;
            Assert.True(ZTTransactionsManager.GalnoVoTestConnection(out response));
            Assert.Equal("Connection test succeeded!", response);

            gv.Server.Stop();
            try
            {
                Assert.False(ZTTransactionsManager.GalnoVoTestConnection(out response));
                // When the server is down, the response starts with the failure's name.
                Assert.StartsWith("ConnectFailure", response);
            }
            finally
            {
                gv.Server.Start(gv.Server.Port);
            }
        }
    }

    /// <summary>
    /// The keep-alive reply rules, parsed as the keep-alive does while no GalnoVo client runs.
    /// </summary>
    public class GalnoVoParserTests
    {
        static KeepAliveParser Parse(string reply)
        {
            // Each parse runs on a new parser, but the lists and flags it fills are static and
            // shared across parses.
            var parser = new KeepAliveParser(reply);
            parser.DoParse();
            return parser;
        }

        static void Reset()
        {
            // Clears the static state so one test's data does not reach another. The tests call it
            // before and after.
            KeepAliveParser.ClearLists();
            KeepAliveParser.ReleaseData = false;
            KeepAliveParser.IsIncremental = false;
        }

        [Theory]
        [InlineData("file=USERS.TXT,74", new[] { 73, 73 }, "[0000000042]", false)] // the count covers the first row only
        [InlineData("file=USERS.TXT,999", new[] { 73, 73 }, "[0000000042][0000000043]", false)] // a count past the reply ends with it
        [InlineData("file=USERS.TXT,x", new[] { 73 }, "", true)]
        [InlineData("file=USERS.TXT", new[] { 73 }, "", true)]
        [InlineData("file=USERS.TXT,73", new[] { 72 }, "[]", false)] // a row of another length is not read
        public void FileBlockRowsAndByteCount(string header, int[] rowLengths, string ids, bool error)
        {
            GalnoVoFixture.Init();
            Reset();
            // Ids start at "0000000042". Each row is padded to 16 characters, then filled with N
            // to 73 and cut to the given length.
            string rows = string.Concat(rowLengths.Select((length, i) => ("00000000" + (42 + i)).PadRight(16).PadRight(73, 'N').Substring(0, length) + "\n").ToArray());

            KeepAliveParser parser = Parse(header + "\n" + rows);

            Assert.True(parser.FileReceived);
            Assert.Equal(error, parser.IsFileError);
            Assert.Equal(!error, KeepAliveParser.ReleaseData);
            Assert.Equal(ids, string.Concat(KeepAliveParser.Subjects.Select(s => "[" + s.IdSubject + "]").ToArray()));
            // A good block of the same file clears an error
            Assert.False(Parse("file=USERS.TXT,0\n").IsFileError);
            Reset();
        }

        [Fact]
        public void MalformedCalendarIsAnErrorUntilItComesAgain()
        {
            GalnoVoFixture.Init();
            Reset();
            // The count of 5 covers "2512" and its newline, too short for a calendar row.
            Assert.True(Parse("file=CALENDAR.TXT,5\n2512\n").IsFileError);
            Assert.False(KeepAliveParser.ReleaseData);

            // 21 bytes is the 20-character row plus its newline. The all-zero middle field gives
            // no date.
            KeepAliveParser parser = Parse("file=CALENDAR.TXT,21\n251224_000000_010125\n");
            Assert.False(parser.IsFileError);
            Assert.Equal(new[] { new DateTime(2024, 12, 25), new DateTime(2025, 1, 1) }, KeepAliveParser.Holidays.Select(h => h.Date));
            Reset();
        }

        [Theory]
        [InlineData("RECOVER 01032024", false, false)]
        [InlineData("CONSIDLE", false, false)] // with no clocking sent yet
        [InlineData("FOO BAR", false, true)] // an unknown command is taken as incremental
        public void CommandsAreTakenOrRefused(string command, bool error, bool incremental)
        {
            GalnoVoFixture.Init();
            Reset();
            TransactionDbWrapper.CreateTable();
            // Starting from an empty table gives RECOVER and CONSIDLE no clockings to work on.
            TransactionDbWrapper.DeleteAllTransactions();

            KeepAliveParser parser = Parse("cmd=" + command + "\n");
            Assert.True(parser.CommandReceived);
            Assert.Equal(error, parser.IsCommandError);
            Assert.Equal(incremental, KeepAliveParser.IsIncremental);
            Assert.Equal(command.StartsWith("RECOVER"), parser.Recover);
            if (parser.Recover)
                Assert.Equal(new DateTime(2024, 3, 1), parser.RecoverFrom);
            Assert.Equal(command == "CONSIDLE", KeepAliveParser.ConsidleStatus);
            // OFFLINE clears the hold that CONSIDLE set.
            Parse("cmd=OFFLINE\n");
            Assert.False(KeepAliveParser.ConsidleStatus);
            Reset();
        }

        [Theory]
        [InlineData("date=20240301\ntime=101500\n", "2024-03-01 10:15:00")]
        [InlineData("time=101500\nkeepaliveperiod=9\n", "today 10:15:00")] // the date missing is today's
        public void ServerTimeAndPeriod(string reply, string expected)
        {
            KeepAliveParser parser = Parse(reply);
            // The date is read as yyyyMMdd and the time as HHmmss; without a date line, today is
            // used.
            Assert.Equal(expected.Replace("today", DateTime.Today.ToString("yyyy-MM-dd")), parser.DateTimeServer.ToString("yyyy-MM-dd HH:mm:ss"));
            // Without a keepaliveperiod line the period stays 0.
            Assert.Equal(reply.Contains("keepaliveperiod=9") ? 9 : 0, parser.KeepAlivePeriod);
        }
    }
}
