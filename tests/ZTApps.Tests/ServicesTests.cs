using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using BravoNor;
using CommonUtilities.ConstantValues;
using ZTExtWebServiceClient.Veltalix;
using ZTUtilities;
using ZTUtilities.Utility;
using ZTUtilities.VersioningControl;
using Xunit;

namespace ZTApps.Tests
{
    /// <summary>
    /// The terminal's services: maintenance users, serial printer, voucher service, scheduler and
    /// the helpers they rest on.
    /// </summary>
    public class ServicesTests
    {
        // The log lines read the program's name and version, as after the start
        static void Init()
        {
            TestEnvironment.Init();
            AssemblyInformation.SetMainAssemblyInformation(typeof(Program).Assembly);
        }

        static string StubFile(string name)
        {
            string dir = Environment.GetEnvironmentVariable("ZT_STUB_DIR");
            return Path.Combine(string.IsNullOrEmpty(dir) ? "/tmp/ztapps-stubs" : dir, name);
        }

        [Fact]
        public void MaintenancePasswordChangedSavedAndLevelFound()
        {
            Init();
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

        /// <summary>
        /// A caller of Print, as the T&amp;A windows are: fills the badge and the terminal, date
        /// and time tokens, then prints on the configured port.
        /// </summary>
        class ClockingReceipt : Print
        {
            public ClockingReceipt(string template) : base(template) { }

            public void Send(string badge, DateTime when, int copies)
            {
                ReplaceInTemplate("$badge$", badge);
                foreach (string token in new[] { "$termid$", "$termname$", "$idsystem$", "$day$", "$month$", "$centuryyear$", "$hour$", "$minute$" })
                    ReplaceInTemplate(token, ZTStandardFormat.FormatAll(token, when));
                ExecutePrint(copies);
            }
        }

        /// <summary>
        /// Runs the serial printer stand-in at COM1 in the working folder, where Mono opens it.
        /// </summary>
        static string PrintOnCom1(Action print)
        {
            string output = Path.Combine(TestEnvironment.Folder, "printer-" + Guid.NewGuid().ToString("N") + ".out");
            string port = Path.GetFullPath("COM1");
            var printer = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "serial_printer"), "\"" + port + "\" \"" + output + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                printer.StandardOutput.ReadLine();
                print();
                Thread.Sleep(200);
                return File.ReadAllText(output);
            }
            finally
            {
                printer.Kill();
                printer.WaitForExit();
                File.Delete(port);
            }
        }

        [Fact]
        public void ReceiptTemplateFilledAndPrintedOnSerialPort()
        {
            Init();
            Configuration.SetParameterValue(SectionDef.Devices, ParamDef.SerialPrinterPort, Port.COM1, Configuration.EditSources.System);
            Configuration.SetParameterValue(SectionDef.TransactionsManager, ParamDef.TerminalName, "Gate-3", Configuration.EditSources.System);
            Configuration.SetParameterValue(SectionDef.HRMASTERDB, ParamDef.IDSYSTEM, "7", Configuration.EditSources.System);

            string printed = PrintOnCom1(() => new ClockingReceipt("TandA.txt").Send("00012345", new DateTime(2026, 3, 9, 8, 5, 0), 2));

            string receipt = "\u001b@\nGate-3  99999/07\n09/03/2026 08:05\nBadge 00012345\n\n\n";
            Assert.Equal(receipt + receipt, printed);
        }

        [Fact]
        public void MissingTemplatePrintsNothing()
        {
            Init();
            Configuration.SetParameterValue(SectionDef.Devices, ParamDef.SerialPrinterPort, Port.COM1, Configuration.EditSources.System);
            Assert.False(File.Exists(Path.Combine(Cvd.DIR_DEV_TEMPLATES, "NoSuch.txt")));

            Assert.Equal(string.Empty, PrintOnCom1(() => new ClockingReceipt("NoSuch.txt").Send("00012345", DateTime.Now, 1)));
        }

        [Fact]
        public void VoucherOperationAnsweredByServiceAtConfiguredUrl()
        {
            Init();
            using (var server = new VeltalixVoucherServer(0))
            {
                Configuration.SetParameterValue(SectionDef.VELTALIX, ParamDef.Url, server.Url, Configuration.EditSources.System);
                var service = new WSTransazioniCardGarriRex { Url = Configuration.GetValue(SectionDef.VELTALIX, ParamDef.Url) };

                RispostaOpOnline reply = service.operazioneOnline("T0001", "C77", "0200", "01", "20260309080500", "000000000042", "01", "02", "4000123412341234", null, "01", "1x12.50", 3, true, "4D41", "48");

                Assert.Equal("00", reply.codRisposta);
                Assert.Matches("^[0-9]{6}$", reply.codAutorizzazione);
                Assert.Equal(new[] { "T0001", "0200", "000000000042", "4000123412341234", "1x12.50" }, new[] { reply.idTerminale, reply.funzioneMsg, reply.rrn, reply.numCarta, reply.datiDettaglio_r });
                Assert.Equal(3, reply.macKeyIndex_r);
            }
        }
    }
}
