/*
 * Drives the terminal's service classes one at a time, most tests starting from
 * TestEnvironment.Init. The areas covered are the maintenance user table and the user file kept
 * with it, template printing over a serial port whose output an external helper process captures,
 * a SOAP voucher call to a local server, crontab matching and one pass of the scheduler, and file
 * downloads from an in-process HTTP listener. Several small helpers for parsing, dates, geometry
 * and ciphers are also covered. Settings a test changes are wrapped by Setting in using blocks, so
 * each one is put back when its block ends, even when an assertion throws. Files checked outside
 * the process are found through StubFile.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using BravoNor;
using BravoNor.LiteEngine;
using CommonUtilities;
using CommonUtilities.ConstantValues;
using ZTExtWebServiceClient.Veltalix;
using ZTUtilities;
using ZTUtilities.Crontab;
using ZTUtilities.Utility;
using Xunit;

namespace ZTApps.Tests
{
    /// <summary>
    /// The terminal's services: maintenance users, serial printer, voucher service, scheduler and
    /// the helpers they rest on.
    /// </summary>
    public class ServicesTests
    {
        /// <summary>
        /// Sets a setting for one test and puts the value it had back afterwards.
        /// </summary>
        static IDisposable Setting(SectionDef section, ParamDef key, object value)
        {
            // The old value is captured as the string Configuration holds now, before anything
            // changes, and that string is what Restore later passes back to TestEnvironment.Set.
            string old = Configuration.GetValue(section, key);
            TestEnvironment.Set(section, key, value);
            // The closure keeps section, key and old, so disposing undoes only this change. Nested
            // using blocks undo in reverse order, which keeps the right value when two of them
            // touch the same key.
            return new Restore(() => TestEnvironment.Set(section, key, old));
        }

        /// <summary>
        /// Wraps any undo action as an IDisposable, so a using block runs it at its end whether the
        /// test passes or throws.
        /// </summary>
        class Restore : IDisposable
        {
            readonly Action _undo;
            public Restore(Action undo) { _undo = undo; }
            /// <summary>
            /// Runs the undo on every call, so a second Dispose would set the old value again.
            /// </summary>
            public void Dispose() { _undo(); }
        }

        /// <summary>
        /// Resolves a name in the records folder given by ZT_STUB_DIR, and falls back to the fixed
        /// /tmp folder when the variable is unset or empty.
        /// </summary>
        static string StubFile(string name)
        {
            string dir = Environment.GetEnvironmentVariable("ZT_STUB_DIR");
            return Path.Combine(string.IsNullOrEmpty(dir) ? "/tmp/ztapps-stubs" : dir, name);
        }

        [Fact]
        public void MaintenancePasswordChangedSavedAndLevelFound()
        {
            // CreateTable comes before ResetAllToDefault so the table exists when the defaults are
            // written. The reset gives each run the same three users, whatever an earlier test
            // left.
            TestEnvironment.Init();
            MaintenanceUsers.CreateTable();
            MaintenanceUsers.ResetAllToDefault();

            // Update is keyed by level, not by user name. The user file check below shows that the
            // level 5 row is ztadmin.
            MaintenanceUsers.Update(5, "Adm1n-77");
            // An existing user name is left as stored
            MaintenanceUsers.Insert("ztadmin", 5, "other");

            int level;
            // The lookup goes by password alone and reports the matching user's level through the
            // out parameter.
            Assert.True(MaintenanceUsers.GetLevelByPassword("Adm1n-77", out level));
            Assert.Equal(5, level);
            Assert.False(MaintenanceUsers.GetLevelByPassword("wrong", out level));
            // A failed lookup still writes level, setting it to -1 rather than leaving the earlier
            // 5.
            Assert.Equal(-1, level);
            // The names are sorted before comparing because the order of GetAllUserInfo is not
            // part of the check. The Insert of an existing name added no fourth user.
            Assert.Equal(new[] { "ztadmin", "ztbase", "ztsuperuser" }, MaintenanceUsers.GetAllUserInfo().Select(u => u.Username).OrderBy(u => u));
            // The password change also reaches the user file in the records folder, as a "name
            // password" line.
            Assert.Contains("ztadmin Adm1n-77", File.ReadAllLines(StubFile("ntlm_users.txt")));

            // A second reset brings back the default password, so the changed one no longer gives
            // a level and its line leaves the user file.
            MaintenanceUsers.ResetAllToDefault();
            Assert.False(MaintenanceUsers.GetLevelByPassword("Adm1n-77", out level));
            Assert.DoesNotContain("ztadmin Adm1n-77", File.ReadAllLines(StubFile("ntlm_users.txt")));
        }

        /// <summary>
        /// A caller of Print, as the T&amp;A windows are: fills the badge and the terminal, date
        /// and time tokens, then prints on the configured port.
        /// </summary>
        class ClockingReceipt : Print
        {
            /// <summary>
            /// The template file name goes to Print; the missing-template test shows such names are
            /// looked for in the device templates folder.
            /// </summary>
            public ClockingReceipt(string template) : base(template) { }

            public void Send(string badge, DateTime when, int copies)
            {
                // The badge is the only token taken from the caller, and it is replaced before the
                // others.
                ReplaceInTemplate("$badge$", badge);
                // Each remaining token is formatted by ZTStandardFormat from the same instant. For
                // 9 March 2026 08:05 the expected receipt shows 09/03/2026 08:05, and the system
                // id setting 7 prints as 07.
                foreach (string token in new[] { "$termid$", "$termname$", "$idsystem$", "$day$", "$month$", "$centuryyear$", "$hour$", "$minute$" })
                    ReplaceInTemplate(token, ZTStandardFormat.FormatAll(token, when));
                // The copies count reaches ExecutePrint; with 2, the port receives the filled
                // template twice, back to back.
                ExecutePrint(copies);
            }
        }

        /// <summary>
        /// Runs the serial printer stand-in at COM1 in the working folder, where Mono opens it.
        /// </summary>
        static string PrintOnCom1(Action print)
        {
            // A unique capture file per call keeps two runs from reading each other's output.
            string output = Path.Combine(TestEnvironment.Folder, "printer-" + Guid.NewGuid().ToString("N") + ".out");
            // The helper gets the absolute path of the relative name COM1, and the finally block
            // deletes that path afterwards.
            string port = Path.GetFullPath("COM1");
            // The serial_printer program next to the test binaries takes the port path and the
            // capture path. Its standard output is redirected so the next step can wait on it.
            var printer = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "serial_printer"), "\"" + port + "\" \"" + output + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                // Blocks until the helper writes its first line, so print runs only after the
                // helper has started on the port.
                printer.StandardOutput.ReadLine();
                print();
                // Gives the helper 200 ms to write what it received to the capture file before the
                // file is read.
                Thread.Sleep(200);
                return File.ReadAllText(output);
            }
            finally
            {
                // The helper is killed and waited for before the port file is deleted, so the file
                // goes only after the process using it has ended.
                printer.Kill();
                printer.WaitForExit();
                File.Delete(port);
            }
        }

        [Fact]
        public void ReceiptTemplateFilledAndPrintedOnSerialPort()
        {
            TestEnvironment.Init();
            string printed;
            // Three settings feed the receipt's tokens. Each is restored when the using chain
            // ends, after the capture has been taken.
            using (Setting(SectionDef.Devices, ParamDef.SerialPrinterPort, Port.COM1))
            using (Setting(SectionDef.TransactionsManager, ParamDef.TerminalName, "Gate-3"))
            using (Setting(SectionDef.HRMASTERDB, ParamDef.IDSYSTEM, "7"))
                printed = PrintOnCom1(() => new ClockingReceipt("TandA.txt").Send("00012345", new DateTime(2026, 3, 9, 8, 5, 0), 2));

            // One receipt as the helper captures it, with the template's leading control bytes and
            // trailing blank lines. With copies set to 2, the capture is this text twice.
            string receipt = "\u001b@\nGate-3  99999/07\n09/03/2026 08:05\nBadge 00012345\n\n\n";
            Assert.Equal(receipt + receipt, printed);
        }

        [Fact]
        public void MissingTemplatePrintsNothing()
        {
            TestEnvironment.Init();
            // Confirms that no such template exists, so an empty capture can only come from the
            // missing file.
            Assert.False(File.Exists(Path.Combine(Cvd.DIR_DEV_TEMPLATES, "NoSuch.txt")));

            // With the port configured, a missing template sends nothing, and Send returns without
            // throwing.
            using (Setting(SectionDef.Devices, ParamDef.SerialPrinterPort, Port.COM1))
                Assert.Equal(string.Empty, PrintOnCom1(() => new ClockingReceipt("NoSuch.txt").Send("00012345", DateTime.Now, 1)));
        }

        [Fact]
        public void VoucherOperationAnsweredByServiceAtConfiguredUrl()
        {
            TestEnvironment.Init();
            // Port 0 lets the local server choose a free port; its Url then goes into the setting
            // the client reads.
            using (var server = new VeltalixVoucherServer(0))
            using (Setting(SectionDef.VELTALIX, ParamDef.Url, server.Url))
            {
                // The client's Url is read back from the configuration rather than taken from
                // server.Url, so the setting's round trip is checked too.
                var service = new WSTransazioniCardGarriRex { Url = Configuration.GetValue(SectionDef.VELTALIX, ParamDef.Url) };

                // Of these arguments, the first, third, sixth, ninth and twelfth come back in the
                // reply fields checked below, and the key index 3 comes back as macKeyIndex_r.
                RispostaOpOnline reply = service.operazioneOnline("T0001", "C77", "0200", "01", "20260309080500", "000000000042", "01", "02", "4000123412341234", null, "01", "1x12.50", 3, true, "4D41", "48");

                // Only the reply code 00 and the form of the authorization code, six digits, are
                // checked, not its value.
                Assert.Equal("00", reply.codRisposta);
                Assert.Matches("^[0-9]{6}$", reply.codAutorizzazione);
                Assert.Equal(new[] { "T0001", "0200", "000000000042", "4000123412341234", "1x12.50" }, new[] { reply.idTerminale, reply.funzioneMsg, reply.rrn, reply.numCarta, reply.datiDettaglio_r });
                Assert.Equal(3, reply.macKeyIndex_r);
            }
        }

        [Fact]
        public void SchedulerRunsDueJobsAndDropsRemovedOnes()
        {
            TestEnvironment.Init();
            // An empty holiday list keeps today from counting as a holiday, which would skip any
            // job whose weekday field lacks 7.
            Cronjob.LoadHolidays(new List<DateTime>());
            var ran = new List<string>();
            // A minute 30 away from now, wrapped into 0..59. At 45 past the hour it gives (45 +
            // 30) % 60 = 15, so the later job does not match the current minute.
            string notNow = ((DateTime.Now.Minute + 30) % 60).ToString();
            // Starts from an empty job list, so only the three jobs added here take part in the
            // passes.
            Crontab.ClearJobs();
            Crontab.AddJob(new Cronjob("*", "*", "*", "*", "*") { Name = "due", JobType = 1, Job = () => { ran.Add("due"); return true; } });
            Crontab.AddJob(new Cronjob(notNow, "*", "*", "*", "*") { Name = "later", JobType = 1, Job = () => { ran.Add("later"); return true; } });
            Crontab.AddJob(new Cronjob("*", "*", "*", "*", "*") { Name = "removed", JobType = 2, Job = () => { ran.Add("removed"); return true; } });
            // Drops every job of type 2, here only the removed job, before any pass runs.
            Crontab.RemoveJobType(2);
            // One minute's work of the CRONTAB thread
            MethodInfo minute = typeof(Crontab).GetMethod("DoCrontab", BindingFlags.NonPublic | BindingFlags.Static);

            // DoCrontab is private and static, so it is found by reflection and invoked with no
            // instance. In this first pass only the due job runs.
            minute.Invoke(null, null);
            // After ClearJobs, the second pass has no jobs, so ran keeps the single entry from the
            // first pass.
            Crontab.ClearJobs();
            minute.Invoke(null, null);

            Assert.Equal(new[] { "due" }, ran);
        }

        [Theory]
        [InlineData("*/15", "*", "*", "*", "*", "2026-03-09 08:30", true)]
        [InlineData("*/15", "*", "*", "*", "*", "2026-03-09 08:31", false)]
        [InlineData("0,30", "8-17", "*", "*", "*", "2026-03-09 08:30", true)]
        [InlineData("0,30", "8-17", "*", "*", "*", "2026-03-09 18:30", false)]
        [InlineData("0-30/10", "*", "*", "*", "*", "2026-03-09 08:20", true)]
        [InlineData("0-30/10", "*", "*", "*", "*", "2026-03-09 08:25", false)]
        [InlineData("0", "8", "1-15", "3,6", "*", "2026-03-09 08:00", true)]
        [InlineData("0", "8", "1-15", "3,6", "*", "2026-04-09 08:00", false)]
        [InlineData("0", "8", "1-15", "3,6", "*", "2026-03-16 08:00", false)]
        [InlineData("0", "8", "*", "*", "1-5", "2026-03-08 08:00", false)]
        [InlineData("x", "8", "*", "*", "*", "2026-03-09 08:00", false)]
        public void CronFieldsWithListsRangesAndSteps(string minutes, string hours, string monthDays, string months, string weekDays, string at, bool due)
        {
            TestEnvironment.Init();
            // Cleared so that no date is a holiday and only the five fields decide.
            Cronjob.LoadHolidays(new List<DateTime>());
            Assert.Equal(due, new Cronjob(minutes, hours, monthDays, months, weekDays).CheckExecutionTime(DateTime.ParseExact(at, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture)));
        }

        [Theory]
        [InlineData("1-5", false)]
        [InlineData("1-5,7", true)]
        [InlineData("*", true)]
        public void HolidaySkippedUnlessWeekdaysHold7(string weekDays, bool due)
        {
            TestEnvironment.Init();
            // 9 March 2026, a Monday, becomes the only holiday; 10 March is an ordinary Tuesday.
            Cronjob.LoadHolidays(new List<DateTime> { new DateTime(2026, 3, 9) });
            // On the holiday, the job runs only when its weekday field admits 7: 1-5 is skipped,
            // while 1-5,7 and * run.
            Assert.Equal(due, new Cronjob("0", "8", "*", "*", weekDays).CheckExecutionTime(new DateTime(2026, 3, 9, 8, 0, 0)));
            // On the next day, all three weekday fields match a Tuesday at 08:00.
            Assert.True(new Cronjob("0", "8", "*", "*", weekDays).CheckExecutionTime(new DateTime(2026, 3, 10, 8, 0, 0)));
        }

        /// <summary>
        /// A loopback HTTP server on a free port: /small and /big (one byte over the size limit
        /// set below) answer at once, /slow after two seconds.
        /// </summary>
        static HttpListener DownloadServer(out string url)
        {
            // A TcpListener bound to port 0 gets a free loopback port from the system, then is
            // stopped so that HttpListener can register a prefix on that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    // GetContext throws once the listener is stopped or disposed, which ends this
                    // loop and its thread.
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    // Each request is answered on a pool thread, so the two-second /slow reply
                    // does not hold up the others.
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        string path = context.Request.Url.AbsolutePath;
                        if (path == "/slow") Thread.Sleep(2000);
                        // /big is 1048576 + 1 zero bytes, one over the MaxDownloadFileSize the
                        // test sets. Any other path answers the ASCII text "logo " plus the path,
                        // so /small gives "logo /small".
                        byte[] body = path == "/big" ? new byte[1048576 + 1] : System.Text.Encoding.ASCII.GetBytes("logo " + path);
                        // The length is set before the body is written. Errors from a client that
                        // has already gone away are swallowed.
                        try { context.Response.ContentLength64 = body.Length; context.Response.OutputStream.Write(body, 0, body.Length); context.Response.Close(); } catch (Exception) { }
                    });
                }
            }) { IsBackground = true }.Start();
            // The caller disposes the listener, which ends the accept loop. The thread is a
            // background one, so it never keeps the process alive.
            return listener;
        }

        [Fact]
        public void DownloadReplacesFileAndRefusesOneOverSizeLimitOrTimeout()
        {
            TestEnvironment.Init();
            string dest = Path.Combine(TestEnvironment.Folder, "logo.png");
            // An older, longer file in place shows that a download replaces the whole file rather
            // than writing over its start.
            File.WriteAllText(dest, "an older and longer logo");
            string url;
            // A limit of 1048576 lets /small through and refuses /big. The 500 ms SOAP timeout is
            // shorter than the two seconds /slow waits.
            using (DownloadServer(out url))
            using (Setting(SectionDef.System, ParamDef.MaxDownloadFileSize, 1048576))
            using (Setting(SectionDef.System, ParamDef.SoapHttpTimeout, 500))
            {
                Assert.True(FileDownloader.DownloadFile(url + "small", dest));
                Assert.Equal("logo /small", File.ReadAllText(dest));

                // Both refusals return false and leave the file from the first download as it was.
                Assert.False(FileDownloader.DownloadFile(url + "big", dest));
                Assert.False(FileDownloader.DownloadFile(url + "slow", dest));
                Assert.Equal("logo /small", File.ReadAllText(dest));
            }
        }

        [Theory]
        [InlineData("images/logo.png", "http://127.0.0.1:8080/HRPortal/images/logo.png")]
        [InlineData("/HRPortal/images/logo.png", "http://127.0.0.1:8080/HRPortal/images/logo.png")]
        [InlineData("127.0.0.2:8080/logo.png", "http://127.0.0.2:8080/logo.png")]
        [InlineData("http://127.0.0.2/logo.png", "http://127.0.0.2/logo.png")]
        public void PortalPathResolvedAgainstServicesRoot(string path, string uri)
        {
            Assert.Equal(uri, ParseUri.GetUri("http://127.0.0.1:8080/HRPortal", path));
        }

        [Theory]
        [InlineData("ERM|/ERM|EduRMast|5.1.0|2", "510-2")]
        [InlineData("HM3|/HM3|HR Mobile 3|3.0.1|", "301")]
        [InlineData("HM3|/HM3", "")]
        public void ApplicationRowGivesNormalizedVersion(string row, string version)
        {
            TestEnvironment.Init();
            var app = new ZTUtilities.VersioningControl.ApplicationInfo();
            // Rows split on |. The fourth field loses its dots and the fifth, when not empty,
            // follows a dash: 5.1.0 with 2 gives 510-2, and 3.0.1 with nothing gives 301. A
            // two-field row still fills, but with an empty version.
            Assert.True(app.FillFromHRPortalRow(row));
            Assert.Equal(version, app.NormalizedVersion);
        }

        [Fact]
        public void MainAssemblyCreationTimeReadFromItsFile()
        {
            TestEnvironment.Init();
            // Compared with File.GetCreationTime of the assembly that holds Program, read here the
            // same way.
            Assert.Equal(File.GetCreationTime(typeof(Program).Assembly.Location), ZTUtilities.VersioningControl.AssemblyInformation.MainAssemblyCreationTime);
        }

        [Fact]
        public void LiteIniFileRead()
        {
            TestEnvironment.Init();
            string ini = Path.Combine(TestEnvironment.Folder, "Lite.ini");
            // Lines starting with # are skipped: the commented Direction=1 after Direction=2 does
            // not replace it, and neither does the first line.
            File.WriteAllLines(ini, new[] { "# Lite engine", "[System]", "Firmware=LITE_2.4.1", "RunAsService=0", "[Reader1]", "Direction=2", "CardDecode=43", "#Direction=1", "[Biometric]", "Enabled=1" });
            var lite = new LiteConfiguration();

            lite.LoadFromFile(ini);

            // The firmware value LITE_2.4.1 is shown as Lite 2.4.1.
            Assert.Equal("Lite 2.4.1", lite.DisplayNameVersion);
            // Direction 2, CardDecode 43 and Enabled 1 give the first three flags true, and with
            // RunAsService=0 isEngine is false.
            Assert.Equal(new[] { true, true, true, false }, new[] { lite.isInternalReaderBidirectional, lite.canInternalReaderValnotiaCards, lite.isBiometricEnabled, lite.isEngine });
        }

        [Theory]
        [InlineData(2008, 1, -1, "2007-12")]
        [InlineData(2008, 1, -13, "2006-12")]
        [InlineData(2008, 6, -6, "2007-12")]
        [InlineData(2008, 2, 11, "2009-01")]
        [InlineData(2008, 6, 18, "2009-12")]
        public void YearMonthAddsMonthsAcrossYears(int year, int month, int months, string expected)
        {
            // Months carry across year ends both ways: January 2008 minus 13 is December 2006, and
            // February 2008 plus 11 is January 2009.
            YearMonth result = new YearMonth(year, month).AddMonths(months);
            Assert.Equal(expected, result.Year.ToString("0000") + "-" + result.Month.ToString("00"));
            // Adding the negated count gets back the start, checked through both == and Equals; >
            // then puts a later month above an earlier one.
            Assert.True(result.AddMonths(-months) == new YearMonth(year, month));
            Assert.Equal(new YearMonth(year, month), result.AddMonths(-months));
            Assert.Equal(months > 0, result > new YearMonth(year, month));
        }

        [Fact]
        public void DatesFormattedWhenTheFirstLanguageLoadedIsDoNotLocalize()
        {
            // No TestEnvironment.Init here: this must be the first dictionary loaded. The short
            // date then comes out month first, 03/09/2026 for 9 March.
            CommonUtilities.Localization.Localize.UploadDictionary("do-not-localize");
            Assert.Equal("03/09/2026", CommonUtilities.Localization.Localize.GetLocalizedDateTime(new DateTime(2026, 3, 9), CommonUtilities.Localization.DateTimeFormat.DateShort));
        }

        [Fact]
        public void RectangleCornersAreGivenAsXThenY()
        {
            // x 10, y 20, width 30 and height 40, so the right edge is 10 + 30 = 40 and the bottom
            // edge is 20 + 40 = 60.
            var rect = new System.Drawing.Rectangle(10, 20, 30, 40);
            Assert.Equal(new System.Drawing.Point(10, 20), CommonUtilities.ExtensionMethods.ExtensionMethods.TopLeft(rect));
            Assert.Equal(new System.Drawing.Point(40, 20), CommonUtilities.ExtensionMethods.ExtensionMethods.TopRight(rect));
            Assert.Equal(new System.Drawing.Point(10, 60), CommonUtilities.ExtensionMethods.ExtensionMethods.BottomLeft(rect));
            Assert.Equal(new System.Drawing.Point(40, 60), CommonUtilities.ExtensionMethods.ExtensionMethods.BottomRight(rect));
        }

        [Theory]
        [InlineData("int", "2147483648")]
        [InlineData("byte", "256")]
        [InlineData("short", "-32769")]
        [InlineData("long", "9223372036854775808")]
        [InlineData("decimal", "79228162514264337593543950336")]
        [InlineData("sbyte", "200")]
        [InlineData("uint", "4294967296")]
        [InlineData("ushort", "65536")]
        public void TryParseRefusesANumberOutOfItsTypesRange(string type, string text)
        {
            // Each text lies outside its type's range, all but sbyte's 200 exactly one past the
            // end, such as 2147483648 for int and -32769 for short. The branch is chosen by type
            // name, with ushort as the final case.
            bool parsed = type == "int" ? ParseHelper.TryParse(text, out int _)
                : type == "byte" ? ParseHelper.TryParse(text, out byte _)
                : type == "short" ? ParseHelper.TryParse(text, out short _)
                : type == "long" ? ParseHelper.TryParse(text, out long _)
                : type == "decimal" ? ParseHelper.TryParse(text, out decimal _)
                : type == "sbyte" ? ParseHelper.TryParse(text, out sbyte _)
                : type == "uint" ? ParseHelper.TryParse(text, out uint _)
                : ParseHelper.TryParse(text, out ushort _);
            Assert.False(parsed);
        }

        [Fact]
        public void TripleDesEncryptsCbcWithZeroIvAndPadding()
        {
            // Parses 48 hex digits, two at a time, into the 24-byte key.
            byte[] key = Enumerable.Range(0, 24).Select(i => Convert.ToByte("0123456789ABCDEFFEDCBA987654321089ABCDEF01234567".Substring(i * 2, 2), 16)).ToArray();
            // Eight ASCII bytes fill one block, yet 16 bytes come back: after a full block, the
            // padding adds a whole extra block.
            byte[] encrypted = TripleDESEncryptor.Encrypt(System.Text.Encoding.ASCII.GetBytes("RNDCHLNG"), key);
            Assert.Equal("1c86c124ae557b0f3b4c60c975d8b4ca", string.Concat(encrypted.Select(b => b.ToString("x2"))));
        }
    }
}
