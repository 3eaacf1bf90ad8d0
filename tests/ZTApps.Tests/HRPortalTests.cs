using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using BravoNor;
using CommonUtilities.ConstantValues;
using CommonUtilities.Localization;
using SQLiteDBManager;
using Xunit;
using ZTTransactions;
using ZTTransactions.ClassDbWrappers;
using ZTTransactions.Classes;
using ZTTransactions.HRPortal;
using ZTTransactions.Messages;
using ZTUtilities;
using ZTUtilities.Utility;
using ZTUtilities.VersioningControl;
using ZTUtilities.WebServiceHandling;

namespace ZTApps.Tests
{
    /// <summary>
    /// The HR portal stand-in on a free loopback port, its tables, and the transaction manager
    /// started in HRPortal mode against it (its threads start 5, 10 and 15 s after the start).
    /// </summary>
    public class PortalFixture : IDisposable
    {
        /// <summary>
        /// A new GUID per fixture gives each run its own folder. As a field initializer it is set
        /// before the constructor body, so Prepare and the server both see it.
        /// </summary>
        public readonly string Folder = Path.Combine(TestEnvironment.Folder, "portal-" + Guid.NewGuid().ToString("N"));
        public readonly HRPortalServer Server;
        public readonly int Port;

        public PortalFixture()
        {
            Prepare();
            Server = new HRPortalServer(Folder);
            Port = Server.Start(0);
            // Each file holds pipe-separated records that the tests assert on later. For example,
            // ANNA is the second subject, and the handed-over list must end with her.
            Write("allsubjects.txt", "000001|0000000042|ROSSI|MARIO", "000001|0000000043|BIANCHI|ANNA");
            Write("allbadges.txt", "000001|0000000042|x|000000000001234|true|true|true|false|true");
            Write("whitelistedbadges.txt", "000001|0000000042|x|000000000001234");
            Write("alarms.txt", "1|0800|3000|1|S|S|S|S|S|N|N|N");
            Write("reasons.1.txt", "1|01|Medical visit", "1|02|Business trip");
            Write("holidays.txt", "0101|0|N|N|S", "2512|0|N|N|S");
            // Holidays are written as day then month. The year's own file gives "0104" as 1 April
            // this year, and the fixed list gives 0101 and 2512 as 1 January and 25 December of
            // next year; that is the three dates the commands test expects.
            Write("holidays." + DateTime.Today.Year + ".txt", "0104|" + DateTime.Today.Year + "|N|N|S");
            // These are key|value pairs. namecompany, colordevice and IDSTATION come back as the
            // HeaderText, ThemeColor and IDSTATION settings, and urllogopublic names the file that
            // is downloaded as the logo.
            Write("portalinfo.txt", "IDSTATION|00042", "colordevice|#FF8800", "urllogopublic|/HRPortal/images/logo.png", "namecompany|ACME Works", "QTCHRBADGE|15", "QTACHRSYST|2");
            Write("applications.txt", "ERM|/ERM|EduRMast|5.1.0|2", "HM3|/HM3|HR Mobile 3|3.0.1|");
            Write("notifications.txt", "000001|0000000042|x|2");
            // The logo is placed under www at the same path as urllogopublic, and its content
            // "LOGO" is compared after download.
            Directory.CreateDirectory(Path.Combine(Folder, "www/HRPortal/images"));
            Write("www/HRPortal/images/logo.png", "LOGO");

            // The settings must be in place before Start, which reads them. Short periods and a
            // single keep-alive attempt keep the tests' waits, of 10 to 35 s, within reach.
            TestEnvironment.Set(SectionDef.HRPortal, ParamDef.ProtocolEnabled, true);
            TestEnvironment.Set(SectionDef.HRPortal, ParamDef.MasterUrl, "http://127.0.0.1:" + Port + "/HRPortal");
            TestEnvironment.Set(SectionDef.HRPortal, ParamDef.KeepAliveBlocksPeriod, 5);
            TestEnvironment.Set(SectionDef.HRPortal, ParamDef.KeepAliveMaxCallsAttempts, 1);
            TestEnvironment.Set(SectionDef.HRPortal, ParamDef.PushTransactionsBlocksPeriod, 15);
            TestEnvironment.Set(SectionDef.HRPortal, ParamDef.TransactionsThreadTimingIntervalSecIco, 15);
            TestEnvironment.Set(SectionDef.TransactionsManager, ParamDef.PushMessagesProcessorBlocksPeriod, 5);
            // With a valid URL the start succeeds. A root that is not a URL makes it return false,
            // as FailingCommandIsRetriedUpToTheLimitThenClosed checks.
            Assert.True(ZTTransactionsManager.Start());
        }

        /// <summary>What the start does before the clients: the main assembly, a language and the applications.</summary>
        public static void Prepare()
        {
            TestEnvironment.Init();
            // Language-change notifications are given an empty handler, so they go nowhere during
            // the tests.
            Localize.LanguageDictionaryChangedNotification += (message, isInfo) => { };
            Localize.UploadDictionary();
            // The APPLICATIONS table is created before it is loaded. Later, applications.txt rows
            // are asserted in it.
            ApplicationInfoDictionary.CreateTable();
            ApplicationInfoDictionary.LoadDictionaryFromDB();
        }

        public void Write(string name, params string[] lines)
        {
            // Lines are joined with "\n" and have no trailing newline. Called with no lines, as
            // for "maintenance", it writes an empty file whose presence alone is the signal.
            File.WriteAllText(Path.Combine(Folder, name), string.Join("\n", lines));
        }

        public string Calls()
        {
            return File.ReadAllText(Path.Combine(Folder, "calls.log"));
        }

        public void Dispose()
        {
            // The manager is stopped before the server it calls. ProtocolEnabled and the
            // connection status are then reset, so later classes do not inherit HRPortal mode or
            // an Online status.
            ZTTransactionsManager.Stop();
            Server.Stop();
            TestEnvironment.Set(SectionDef.HRPortal, ParamDef.ProtocolEnabled, false);
            GarriRexConnectionStatus.SetNewStatus(ConnectionStatus.Offline);
        }

        public static void WaitFor(Func<bool> done, int seconds)
        {
            // The condition is checked before any sleep, so one that already holds returns at
            // once. Otherwise it is polled every 200 ms until the deadline fails the assert: 15 s
            // allows about 75 polls.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "not reached in " + seconds + " s");
                Thread.Sleep(200);
            }
        }

        public static object Scalar(string sql)
        {
            return SQLiteDatabase.ExecuteScalar(sql);
        }

        public static long Count(string tableAndWhere)
        {
            // SQLite returns COUNT(*) as a 64-bit integer, hence the cast to long. The argument is
            // pasted after FROM as it stands, table name and WHERE together.
            return (long)Scalar("SELECT COUNT(*) FROM " + tableAndWhere);
        }

        /// <summary>A loopback port that nothing serves.</summary>
        public static int DeadPort()
        {
            // Binding port 0 makes the system choose a free port. The listener is stopped at once,
            // leaving a port number with nothing listening on it.
            System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    public class HRPortalTests : IClassFixture<PortalFixture>
    {
        readonly PortalFixture _portal;

        public HRPortalTests(PortalFixture portal)
        {
            _portal = portal;
        }

        [Fact]
        public void KeepAliveSetsStatusAndClockAndQueuesAndAcknowledgesCommands()
        {
            // The stubs append to time.log. The lines already there are counted so that only the
            // lines added during this test are searched.
            string timeLog = Path.Combine(Environment.GetEnvironmentVariable("ZT_STUB_DIR") ?? "/tmp/ztapps-stubs", "time.log");
            int timeLines = File.Exists(timeLog) ? File.ReadAllLines(timeLog).Length : 0;
            // A 3600 s offset puts the portal's clock an hour ahead. The maintenance file and an
            // unknown command are served on the next keep-alive.
            _portal.Write("clockoffset.txt", "3600");
            _portal.Write("maintenance");
            _portal.Write("commands.txt", "nosuchcommand");

            PortalFixture.WaitFor(() => GarriRexConnectionStatus.Status == ConnectionStatus.Maintenance, 15);
            // The keep-alive is logged with its credentials and with the password shown as "*".
            Assert.Contains("usws_fwbkeepalive m_UserName=HRTERMINALS m_Password=* m_Company=001 pANMACTER=", _portal.Calls());
            // The portal's clock, an hour ahead, is asked of the device as UTC
            string set = File.ReadAllLines(timeLog).Skip(timeLines).Last(l => l.Contains("SetSystemTime"));
            // "SetSystemTime " is 14 characters long, and the 19 characters after it are the
            // "yyyy-MM-dd HH:mm:ss" time.
            DateTime asked = DateTime.ParseExact(set.Substring(set.IndexOf("SetSystemTime ") + 14, 19), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            // Allows the asked time to lie up to 60 s behind or 10 s ahead of UTC plus one hour,
            // covering the time passed since the call.
            Assert.InRange((asked - DateTime.UtcNow.AddHours(1)).TotalSeconds, -60, 10);

            // Queued under the portal's row number, rejected, then acknowledged on a later call
            object row = PortalFixture.Scalar("SELECT CPROWNUM FROM PUSHMESSAGES WHERE MNMESSAGE='nosuchcommand'");
            // The command is marked as acknowledged-sent with the UnknownMessage code, since the
            // processor does not know it.
            PortalFixture.WaitFor(() => PortalFixture.Count("PUSHMESSAGES WHERE MNMESSAGE='nosuchcommand' AND ACKSENT=1 AND MSGACKNOWLEDGEMENT=" + (int)Message.Acknowledgement.UnknownMessage) == 1, 15);
            // The row number must follow "pAckMessages=" or a pipe and be followed by a pipe or
            // whitespace. So row 7 does not match inside 17 or 70.
            Assert.Matches("pAckMessages=([0-9|]*\\|)?" + row + "(\\||\\s)", _portal.Calls());

            // No reply: Offline; a reply without MAINT: Online
            _portal.Server.Stop();
            // Whatever happens, the maintenance and clock files are removed and the server
            // restarts on the same port, so the next tests find a portal that answers normally.
            try
            {
                PortalFixture.WaitFor(() => GarriRexConnectionStatus.Status == ConnectionStatus.Offline, 10);
            }
            finally
            {
                File.Delete(Path.Combine(_portal.Folder, "maintenance"));
                File.Delete(Path.Combine(_portal.Folder, "clockoffset.txt"));
                _portal.Server.Start(_portal.Port);
            }
            // After the restart the replies carry no maintenance flag, so the status must return
            // to Online.
            PortalFixture.WaitFor(() => GarriRexConnectionStatus.Status == ConnectionStatus.Online, 10);
        }

        [Fact]
        public void ServerCommandsDownloadStoreAndHandOverTheirData()
        {
            List<AsyncDataReceivedEventArgs> received = new List<AsyncDataReceivedEventArgs>();
            List<PendingNotification> notified = new List<PendingNotification>();
            // The handlers collect what the manager hands over. They are removed in finally so
            // later tests do not keep adding to these lists.
            ZTTransactionsManager.AsyncDataReceivedEventHandler onData = (sender, e) => received.Add(e);
            MessagesEventNotifiers.PendingNotifyListDownload onNotify = list => { notified.AddRange(list); return StatusValues.OK; };
            ZTTransactionsManager.AsyncDataReceivedFromServer += onData;
            MessagesEventNotifiers.NotifyChanged += onNotify;
            Directory.CreateDirectory(Cvd.DIR_APP_LOGO);
            Directory.CreateDirectory(Cvd.DIR_APP_TEMP);
            string oldTemp = Path.Combine(Cvd.DIR_APP_TEMP, "old.tmp");
            File.WriteAllText(oldTemp, "x");
            File.SetCreationTime(oldTemp, DateTime.Now.AddDays(-1));
            File.SetLastWriteTime(oldTemp, DateTime.Now.AddDays(-1));
            // sections and keys are paired by index. The four values that portalchanged overwrites
            // are saved here and written back in finally.
            SectionDef[] sections = { SectionDef.Home, SectionDef.Home, SectionDef.Home, SectionDef.HRMASTERDB };
            ParamDef[] keys = { ParamDef.HeaderText, ParamDef.ThemeColor, ParamDef.LogoFullName, ParamDef.IDSTATION };
            string[] before = keys.Select((k, i) => Configuration.GetValue(sections[i], k)).ToArray();
            string[] commands = { "portalchanged", "subjectschanged", "whitelistchanged", "alarmschanged", "reasonschanged",
                "holidayschanged", "registerterminal", "notifychanged", "cleantables", "cleantemp", "restartapplication" };
            try
            {
                // All eleven commands are served as one line each, in a single keep-alive reply.
                _portal.Write("commands.txt", commands);
                // Waits until every command has at least one processed row; one with none keeps
                // the wait going until it fails.
                PortalFixture.WaitFor(() => commands.All(c => PortalFixture.Count("PUSHMESSAGES WHERE MSGPROCESSED=1 AND MNMESSAGE='" + c + "'") > 0), 25);

                Assert.Equal("ACME Works", Configuration.GetValue(SectionDef.Home, ParamDef.HeaderText));
                Assert.Equal("#FF8800", Configuration.GetValue(SectionDef.Home, ParamDef.ThemeColor));
                Assert.Equal("00042", Configuration.GetValue(SectionDef.HRMASTERDB, ParamDef.IDSTATION));
                string logo = Configuration.GetValue(SectionDef.Home, ParamDef.LogoFullName);
                Assert.Equal(Path.Combine(Cvd.DIR_APP_LOGO, "logo.png"), logo);
                Assert.Equal("LOGO", File.ReadAllText(logo));
                Assert.Equal("5.1.0|2|/ERM", PortalFixture.Scalar("SELECT WEBAPP_VERSION_RELEASE||'|'||WEBAPP_VERSION_UPDATE||'|'||WEBAPP_PATH FROM APPLICATIONS WHERE WEBAPP='ERM'"));
                // HM3's empty update field in applications.txt gives an empty
                // WEBAPP_VERSION_UPDATE, hence the two adjacent pipes.
                Assert.Equal("3.0.1||/HM3", PortalFixture.Scalar("SELECT WEBAPP_VERSION_RELEASE||'|'||WEBAPP_VERSION_UPDATE||'|'||WEBAPP_PATH FROM APPLICATIONS WHERE WEBAPP='HM3'"));

                Assert.Equal("ANNA", received.Single(e => e.Subjects != null).Subjects.Last().Name);
                // The single badge from allbadges.txt is enabled for CANTEEN. CheckBadge's test
                // finds the same badge refused for PRODUCTION and enabled for ACCESS.
                Assert.True(received.Single(e => e.Badges != null).Badges.Single().IsEnabledForUsage(BadgeUsage.CANTEEN));
                Assert.Equal("000000000001234", received.Single(e => e.WhiteListedBadges != null).WhiteListedBadges.Single().IdTicket);
                Alarm alarm = received.Single(e => e.Alarms != null).Alarms.Single();
                // Relay 1 and duration 3000 come from the one record in alarms.txt.
                Assert.Equal(new[] { 1, 3000 }, new[] { alarm.Relay, alarm.Duration });
                Assert.Equal("Business trip", received.Single(e => e.Reasons != null).Reasons.Last().DsReason);
                // This year's own list, then next year's from the fixed holidays
                Assert.Equal(new[] { new DateTime(DateTime.Today.Year, 4, 1), new DateTime(DateTime.Today.Year + 1, 1, 1), new DateTime(DateTime.Today.Year + 1, 12, 25) },
                    received.Single(e => e.Holidays != null).Holidays.Select(h => h.Date));
                // The notifications.txt record ends in 2, and exactly one notification with that
                // number is passed on.
                Assert.Equal(2, notified.Single().Number);
                Assert.Contains("usws_fwbregisterterminal m_UserName=HRTERMINALS m_Password=* m_Company=001 pANMACTER=", _portal.Calls());
                Assert.False(File.Exists(oldTemp));
                // restartapplication goes through the launcher, whose arguments end in "
                // -apprestart".
                Assert.Equal(LauncherInvokeType.RestartApplication, WinCE.LastLauncherInvocation);
                Assert.EndsWith(" -apprestart", WinCE.LauncherArguments);
                // Each one is acknowledged and leaves the portal's queue
                PortalFixture.WaitFor(() => File.ReadAllText(Path.Combine(_portal.Folder, "queue.txt")).Trim() == string.Empty, 15);
            }
            finally
            {
                ZTTransactionsManager.AsyncDataReceivedFromServer -= onData;
                MessagesEventNotifiers.NotifyChanged -= onNotify;
                WinCE.ApplicationExit();
                // Restores each saved value into its own section, including a null one as it was
                // read.
                for (int i = 0; i < keys.Length; i++)
                    TestEnvironment.Set(sections[i], keys[i], before[i]);
            }
        }

        [Fact]
        public void ClockingsAreStoredThenPushedAndMarkedSent()
        {
            // The push starts again when the client is stopped and started
            ZTTransactionsManager.Stop();
            Assert.True(ZTTransactionsManager.Start());
            // A fixed time makes the pushed text predictable: 5 March 2024 08:01 is written as
            // "05/03/24 08:01".
            DateTime when = new DateTime(2024, 3, 5, 8, 1, 0);
            long first = ZTTransactionsManager.SendTransaction("000000000001234", "01", Direction.Entry, when);
            // The exit, nine hours later, appears as 17:01. An entry is pushed as "I" and an exit
            // as "U".
            long second = ZTTransactionsManager.SendTransaction("000000000005678", "", Direction.Exit, when.AddHours(9));
            // Right after SendTransaction the row is stored and not yet sent.
            Assert.Equal(1, PortalFixture.Count("TRANSACTIONS WHERE SENT=0 AND IDTRANSACTION=" + first));

            // Both rows must be marked sent and given a sent time. The 35 s cover the 15 s push
            // period after the restart.
            PortalFixture.WaitFor(() => PortalFixture.Count("TRANSACTIONS WHERE SENT=1 AND TSSENT IS NOT NULL AND IDTRANSACTION IN (" + first + "," + second + ")") == 2, 35);
            // Exactly one logged push call may carry the first badge, so both clockings went in
            // the same call.
            string push = _portal.Calls().Split('\n').Single(l => l.Contains("usws_fwbterminals") && l.Contains("000000000001234"));
            Assert.Contains("file=01 000000000001234 05/03/24 08:01 I ", push);
            // In the logged call the records are separated by a backslash followed by n.
            Assert.Contains("\\n01 000000000005678 05/03/24 17:01 U ", push);
            Assert.Contains("applicativo= codiceTracciato= codiceImpianto=01 postazione= nomeFile=ZTApps file=", push);
        }

        [Fact]
        public void CheckBadgeGivesThePortalsUserOrItsRefusal()
        {
            // Earlier tests in the class may leave the status Offline or Maintenance, so the check
            // starts only once it is Online.
            PortalFixture.WaitFor(() => GarriRexConnectionStatus.Status == ConnectionStatus.Online, 15);

            ZTWBSResponse<HRUser> known = CheckBadge.CheckHRPortalBadge("000000000001234");
            Assert.Equal(StatusValues.OK, known.Status);
            Assert.Equal("ROSSI MARIO", known.DataContent.Subject.FormalName);
            Assert.Equal("000000000001234", known.DataContent.Badge.IdTicket);
            // The modules follow the order of applications.txt.
            Assert.Equal(new[] { "ERM", "HM3" }, known.DataContent.Modules);
            Assert.False(known.DataContent.Badge.IsEnabledForUsage(BadgeUsage.PRODUCTION));
            Assert.True(known.DataContent.Badge.IsEnabledForUsage(BadgeUsage.ACCESS));

            ZTWBSResponse<HRUser> unknown = CheckBadge.CheckHRPortalBadge("999");
            // An unknown badge gives ParseError with the portal's text as Message and no user.
            Assert.Equal(StatusValues.ParseError, unknown.Status);
            Assert.Equal("badge 999 is not known", unknown.Message);
            Assert.Null(unknown.DataContent);
        }
    }

    /// <summary>Calls a service by namespace and name, and reads replies, as the program's clients do.</summary>
    class AnyService : WBSClient
    {
        public AnyService(string wbsNamespace, string service) : base(ParseUri.GetHRPortalRootUri(), service, wbsNamespace)
        {
            _skipOnlineRequirement = true;
        }

        public ZTWBSResponse<string> Run(params object[] arguments)
        {
            // Calls run in the context that the log shows as m_UserName=HRTERMINALS with
            // m_Company=001.
            return RunWbs(SPContext.HRTerminals_SPContext, arguments);
        }

        public static bool Parse(string response, out string message, out List<string> payload)
        {
            // Makes the base class's protected reply parser reachable from tests.
            return ParseTotemStyleResponseMessage(response, out message, out payload);
        }
    }

    public class HRPortalRuleTests
    {
        [Fact]
        public void TestConnectionAgainstThePortalAndAPortNothingServes()
        {
            // Only the preparation is done. The manager is not started, and the connection test
            // calls the portal directly.
            PortalFixture.Prepare();
            string folder = Path.Combine(TestEnvironment.Folder, "portal-" + Guid.NewGuid().ToString("N"));
            HRPortalServer server = new HRPortalServer(folder);
            int port = server.Start(0);
            string response;
            try
            {
                TestEnvironment.Set(SectionDef.HRPortal, ParamDef.MasterUrl, "http://127.0.0.1:" + port + "/HRPortal");
                Assert.True(ZTTransactionsManager.HRPortalTestConnection(out response));
                Assert.Equal("Connection test succeeded!", response);
                // The test call carries status info that starts with "ZTApps [".
                Assert.Contains("pStatusInfo=ZTApps [", File.ReadAllText(Path.Combine(folder, "calls.log")));
            }
            finally
            {
                server.Stop();
            }

            TestEnvironment.Set(SectionDef.HRPortal, ParamDef.MasterUrl, "http://127.0.0.1:" + PortalFixture.DeadPort() + "/HRPortal");
            // With nothing listening, the test fails, and the response starts with the EX_PROTOCOL
            // status name.
            Assert.False(ZTTransactionsManager.HRPortalTestConnection(out response));
            Assert.StartsWith("EX_PROTOCOL: ", response);
        }

        // The stand-in reads the arguments only inside the <service>_Run element, as the wrapped service does
        [Theory]
        [InlineData("GTLTotem", "htws_fgetconfiguration", "pANMACTER=MAC pIDSYSTEM=01 pLANG=ENG")]
        [InlineData("GTLTotem", "htws_fgetentityrelations", "pANMACTER=MAC pIDSYSTEM=01 pLANG=ENG pDATE=05/03/2024")]
        [InlineData("GTLTotem", "htws_fgetentityonline", "pANMACTER=MAC pIDSYSTEM=01 pIDCOMPANY=1 pIDEMPLOY=42 pDATE=05/03/2024 pLANG=ENG pENTCURR=A pIDJOBORDER=B pIDACTIVITY=C pIDCOSTCENTER=D pIDUNIT=E pIDDEPENDEN=F pIDTEAM=G pIDARTICOLO=H pIDENTK4=I pIDENTK5=J pIDCLIENT=K pFLBARCODE=N pFILTRO=L")]
        [InlineData("ERMMobile", "usws_bchangepin", "pOLDPIN=1234 pNEWPIN=5678")]
        [InlineData("HRWMobile", "hfws_fgetanomalies", "pMonthStart=01/2024 pMonthEnd=03/2024")]
        [InlineData("HRWMobile", "hfws_fviewpersonalreq", "pDateStart=01/03/2024 pDateEnd=31/03/2024 pTipologia=F")]
        [InlineData("HRWMobile", "hfws_fjustifications", "")]
        [InlineData("HM3Totem", "hptm_fwsconsume", "pANMACTER=MAC pIDSYSTEM=01 pLANG=ENG pGmnCode=G1 IdPrenotaz=7 pChkType=1 pIDSUBCOMP=000001 pIDSUBJECT=0000000042 pCourseList=1;2")]
        [InlineData("HM3Totem", "hptm_fwsdelreserve", "pANMACTER=MAC pIDSYSTEM=01 pLANG=ENG IdPrenotaz=7")]
        [InlineData("HM3Totem", "hptm_fwsgetmenulist", "pANMACTER=MAC pIDSYSTEM=01 pLANG=ENG pGmnCode=G1 pChkType=1 pIDSUBCOMP=000001 pIDSUBJECT=0000000042 pDate=05/03/2024")]
        [InlineData("HM3Totem", "hptm_fwsgetrules", "pANMACTER=MAC pIDSYSTEM=01 pLANG=ENG pGmnCode=G1 pMnuCode=M1 pChkType=1 pIDSUBCOMP=000001 pIDSUBJECT=0000000042 pDate=05/03/2024")]
        [InlineData("HM3Totem", "hptm_fwsgetreserve_d", "pANMACTER=MAC pIDSYSTEM=01 pLANG=ENG pGmnCode=G1")]
        [InlineData("HM3Totem", "hptm_fwsgettotalvox", "pANMACTER=MAC pIDSYSTEM=01 pLANG=ENG pGmnCode=G1 pChkType=1 pIDSUBCOMP=000001 pIDSUBJECT=0000000042 pDate=05/03/2024")]
        public void AnyServiceIsReachedByNamespaceAndName(string wbsNamespace, string service, string arguments)
        {
            PortalFixture.Prepare();
            string folder = Path.Combine(TestEnvironment.Folder, "portal-" + Guid.NewGuid().ToString("N"));
            HRPortalServer server = new HRPortalServer(folder);
            // Each service reads its reply rows from a file named after it, here two SHIFT rows.
            File.WriteAllText(Path.Combine(folder, service + ".txt"), "SHIFT|A|06:00\nSHIFT|B|14:00");
            TestEnvironment.Set(SectionDef.HRPortal, ParamDef.MasterUrl, "http://127.0.0.1:" + server.Start(0) + "/HRPortal");
            try
            {
                // Keeps the text after the first '=' of each token, so "pOLDPIN=1234 pNEWPIN=5678"
                // becomes "1234" and "5678". An empty string gives no values.
                object[] values = arguments.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(a => (object)a.Substring(a.IndexOf('=') + 1)).ToArray();
                ZTWBSResponse<string> reply = new AnyService(wbsNamespace, service).Run(values);
                Assert.Equal(StatusValues.OK, reply.Status);
                Assert.Equal("true|" + service + "\nSHIFT|A|06:00\nSHIFT|B|14:00", reply.DataContent);
                // Trim drops the trailing space when there are no arguments. The NewLine requires
                // the arguments to end the logged line.
                Assert.Contains((service + " m_UserName=HRTERMINALS m_Password=* m_Company=001 " + arguments).Trim() + Environment.NewLine, File.ReadAllText(Path.Combine(folder, "calls.log")));
            }
            finally
            {
                server.Stop();
            }
        }

        [Theory]
        [InlineData("true|done\nA|1\nB|2", true, "done", 2)]
        [InlineData("true|", true, "", 0)]
        [InlineData("false|not registered", false, "not registered", 0)]
        [InlineData("maybe|x\nA", false, "invalid response from server", 1)]
        public void ReplyParserReadsStatusMessageAndRows(string reply, bool status, string message, int rows)
        {
            string parsedMessage;
            List<string> payload;
            // "maybe|x\nA" has neither true nor false first, so it fails with the fixed message,
            // yet its one row is still put in the payload.
            Assert.Equal(status, AnyService.Parse(reply, out parsedMessage, out payload));
            Assert.Equal(message, parsedMessage);
            Assert.Equal(rows, payload.Count);
        }

        /// <summary>
        /// A command the server cannot serve now stays queued for the next run, up to the
        /// configured count, then is closed; one that fails otherwise stays queued without ending
        /// the run in a loop.
        /// </summary>
        [Fact]
        public void FailingCommandIsRetriedUpToTheLimitThenClosed()
        {
            PortalFixture.Prepare();
            // A root that is not a URL leaves the client unstarted, in HRPortal mode
            TestEnvironment.Set(SectionDef.HRPortal, ParamDef.ProtocolEnabled, true);
            // Start fails on this root and leaves no threads running, so the runs below are driven
            // only by this test.
            TestEnvironment.Set(SectionDef.HRPortal, ParamDef.MasterUrl, "nowhere");
            Assert.False(ZTTransactionsManager.Start());
            // The manager did not start, so the message table is created here.
            MessagesTable.CreateTable();
            // A port nothing serves makes registerterminal fail to reach the server.
            TestEnvironment.Set(SectionDef.HRPortal, ParamDef.MasterUrl, "http://127.0.0.1:" + PortalFixture.DeadPort() + "/HRPortal");
            TestEnvironment.Set(SectionDef.TransactionsManager, ParamDef.PushMessagesProcessorMaxRetries, 3);
            // With the temp folder gone, cleantemp fails in a way that is not a server failure;
            // its row must stay 0|0|0 through every run.
            if (Directory.Exists(Cvd.DIR_APP_TEMP))
                Directory.Delete(Cvd.DIR_APP_TEMP, true);
            // The private static run is called through reflection, so that each Invoke is one run.
            MethodInfo run = typeof(MessagesProcessor).GetMethod("ProcessMessagesExecutor", BindingFlags.NonPublic | BindingFlags.Static);
            MessagesTable.EnqueueMessage(new Message(9001, "registerterminal"));
            MessagesTable.EnqueueMessage(new Message(9002, "cleantemp"));
            try
            {
                foreach (int retry in new[] { 1, 2, 3 })
                {
                    // Each run must end within 10 s. A run that loops on the unchanged row fails
                    // here.
                    Assert.True(Task.Run(() => run.Invoke(null, null)).Wait(10000), "the run does not end");
                    // After runs 1 and 2 the row is unprocessed with a retry count of 1 and 2. Run
                    // 3 reaches the limit of 3 and closes it as processed with acknowledgement -1.
                    Assert.Equal(retry == 3 ? "1|-1|3" : "0|0|" + retry, PortalFixture.Scalar("SELECT MSGPROCESSED||'|'||MSGACKNOWLEDGEMENT||'|'||RETRYCOUNT FROM PUSHMESSAGES WHERE CPROWNUM=9001"));
                    Assert.Equal("0|0|0", PortalFixture.Scalar("SELECT MSGPROCESSED||'|'||MSGACKNOWLEDGEMENT||'|'||RETRYCOUNT FROM PUSHMESSAGES WHERE CPROWNUM=9002"));
                }
            }
            finally
            {
                // Removes the two test rows so the shared table holds no leftover pending
                // messages.
                SQLiteDatabase.ExecuteNonQuery("DELETE FROM PUSHMESSAGES WHERE CPROWNUM IN (9001,9002)");
                TestEnvironment.Set(SectionDef.HRPortal, ParamDef.ProtocolEnabled, false);
            }
        }

        /// <summary>A row that fails to read leaves no reading open on the database.</summary>
        [Theory]
        [InlineData("TRANSACTIONS", "SENT")]
        [InlineData("PUSHMESSAGES", "MSGPROCESSED")]
        public void RowThatFailsToReadLeavesNoReadingOpen(string table, string pendingColumn)
        {
            TestEnvironment.Init();
            TransactionDbWrapper.CreateTable();
            MessagesTable.CreateTable();
            // Only the pending column is set, leaving the other columns without values, so reading
            // the row back throws FormatException.
            SQLiteDatabase.ExecuteNonQuery("INSERT INTO " + table + " (" + pendingColumn + ") VALUES (0)");
            // The row's id is kept so that it can be deleted in finally.
            object row = PortalFixture.Scalar("SELECT last_insert_rowid()");
            try
            {
                if (table == "TRANSACTIONS")
                    Assert.Throws<FormatException>(() => TransactionDbWrapper.GetAllTransactionsToSend());
                else
                    Assert.Throws<FormatException>(() => MessagesTable.GetAllToBeProcessed());
                // CleanDb succeeding after the exception is the check that the failed read left
                // nothing open.
                Assert.True(SQLiteDatabase.CleanDb());
            }
            finally
            {
                SQLiteDatabase.ExecuteNonQuery("DELETE FROM " + table + " WHERE rowid=" + row);
            }
        }

        /// <summary>The comparisons the clients make on StatusValues.</summary>
        [Theory]
        [InlineData(StatusValues.OK, StatusValues.WARN)]
        [InlineData(StatusValues.IndividualRowError, StatusValues.ParseError)]
        [InlineData(StatusValues.ParseError, StatusValues.ClientWarning)]
        [InlineData(StatusValues.WrongFileFormat, StatusValues.ClientWarning)]
        [InlineData(StatusValues.ErrorEmptyResponseData, StatusValues.ParseError)]
        [InlineData(StatusValues.ClientWarning, StatusValues.KO_OFFLINE)]
        [InlineData(StatusValues.ClientWarning, StatusValues.EX_PROTOCOL)]
        [InlineData(StatusValues.ClientWarning, StatusValues.EX)]
        public void StatusValuesOrderAsTheCallersCompare(StatusValues lower, StatusValues higher)
        {
            // OK must be 0. Each pair then checks one ordering, e.g. ClientWarning below
            // KO_OFFLINE, EX_PROTOCOL and EX.
            Assert.Equal(0, (int)StatusValues.OK);
            Assert.True(lower < higher);
        }
    }
}
