using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BravoNor;
using BravoNor.StaticValues;
using CommonUtilities;
using CommonUtilities.BSP;
using CommonUtilities.ConstantValues;
using CommonUtilities.Localization;
using SQLiteDBManager;
using ZTGraphicLib.Controls;
using ZTGraphicLib.GraphicsObjects;
using ZTTransactions;
using ZTTransactions.Classes;
using ZTTransactions.Messages;
using ZTUtilities;
using ZTUtilities.Crontab;
using ZTUtilities.Logging;
using ZTUtilities.Utility;
using ZTUtilities.VersioningControl;
using ZTUtilities.WebServiceHandling;

namespace ZTApps
{
    /// <summary>
    /// Starts the terminal: database and settings, log, language, screen, tables, the transaction
    /// clients and the scheduler; runs the kiosk window until it closes, then stops them all and
    /// hands a pending restart or power-off to the launcher.
    /// </summary>
    static class Program
    {
        // Crontab job type of the relay alarms downloaded from the server
        const int ALARM_JOB_TYPE = 1;

        [STAThread]
        static void Main()
        {
            Start();
            Application.Run(new ZTFormBase());
            Stop();
        }

        static bool _settingsLoaded;

        /// <summary>
        /// The database and the settings catalogue, once per process.
        /// </summary>
        internal static void LoadSettings()
        {
            if (_settingsLoaded)
                return;
            Paths.CheckFolder(Cvd.DIR_APP_DB);
            SQLiteDatabase.CreateDbFile();
            StaticValuesDefintions.CreateList();
            StaticParameterValuesCollection.SyncDBValues();
            Configuration.LoadParameters();
            ParametersDefinitions.AddParameters();
            _settingsLoaded = true;
        }

        /// <summary>
        /// The configured language and the fonts, layout and images of this screen.
        /// </summary>
        internal static void LoadLanguageAndScreen()
        {
            Localize.LanguageDictionaryChangedNotification += (message, isInfo) => LogWriter.WriteLogEntry(message, isInfo ? LogLevel.Info : LogLevel.Warning);
            Localize.SetTerminalLanguage(Configuration.GetValue(SectionDef.Core, ParamDef.Language));
            Localize.UploadDictionary();
            BspFormFactor.UploadFormFactor();
            FormFactor.UploadLabelsFontSize();
            FormFactor.UploadControlsSizeAndLocations();
            FormFactor.UploadImages();
        }

        internal static void Start()
        {
            // PARAMSDELTA.TXT is applied after the stored settings and deleted
            LoadSettings();
            Paths.CheckFolder(Cvd.DIR_APP_TEMP);
            Paths.CheckFolder(Cvd.DIR_APP_LOGO);
            bool imported = Configuration.ImportParametersFromFile();

            AssemblyInformation.SetMainAssemblyInformation(Assembly.GetExecutingAssembly());
            LogWriter.WriteLogEntry(AssemblyInformation.MainApplicationDisplayNameVersion + " starting" + (imported ? ", " + Cvd.PARAMS_DELTA_FILE_NAME + " imported" : string.Empty), LogLevel.Forced, true);

            LoadLanguageAndScreen();
            X509CertificatePolicy.SetValidationCertificate(!Configuration.GetValueAsBool(SectionDef.System, ParamDef.BypassCertificateCheck));

            ApplicationInfoDictionary.CreateTable();
            ApplicationInfoDictionary.LoadDictionaryFromDB();
            MaintenanceUsers.CreateTable();
            MaintenanceUsers.InsertDefaultUsers();

            Cronjob.LoadHolidays(new List<DateTime>());
            ZTTransactionsManager.AsyncDataReceivedFromServer += OnDataReceivedFromServer;
            MessagesEventNotifiers.NotifyChanged += OnNotifyChanged;
            ZTTransactionsManager.Start();
            RASManager.StartManager();
            Crontab.Start();
        }

        internal static void Stop()
        {
            ZTTransactionsManager.Stop();
            Crontab.Stop();
            RASManager.StopManager();
            LogWriter.WriteLogEntry(AssemblyInformation.MainApplicationName + " stopped", LogLevel.Forced, true);
            LogWriter.StopLogThread();
            if (WinCE.LastLauncherInvocation != LauncherInvokeType.None)
                Process.Start(Cvd.LAUNCHER_FULL_PATHNAME, WinCE.LauncherArguments);
        }

        /// <summary>
        /// Hands each downloaded list to the part that uses it: holidays to the scheduler, alarms
        /// to crontab jobs that pulse their relay; the other lists are only counted.
        /// </summary>
        static void OnDataReceivedFromServer(object sender, AsyncDataReceivedEventArgs e)
        {
            if (e.Holidays != null)
                Cronjob.LoadHolidays(e.Holidays.Select(h => h.Date).ToList());

            if (e.Alarms != null)
            {
                Crontab.RemoveJobType(ALARM_JOB_TYPE);
                foreach (Alarm alarm in e.Alarms)
                {
                    Alarm relayAlarm = alarm;
                    string days = string.Join(",", alarm.ActivationDays.Select(d => ((int)d).ToString()).ToArray()) + (alarm.Holiday ? ",7" : string.Empty);
                    Crontab.AddJob(new Cronjob(alarm.Time.Minutes.ToString(), alarm.Time.Hours.ToString(), "*", "*", days.TrimStart(','))
                    {
                        Name = "Alarm " + alarm.ActivationTime + " relay " + alarm.Relay,
                        JobType = ALARM_JOB_TYPE,
                        Job = () => BspRelais.CloseRelay(relayAlarm.Relay, relayAlarm.Duration)
                    });
                }
            }

            LogWriter.WriteLogEntry(string.Format("Data received{0}: {1} reasons, {2} alarms, {3} subjects, {4} badges, {5} white-listed badges, {6} holidays",
                e.IsIncremental ? " (incremental)" : string.Empty, Count(e.Reasons), Count(e.Alarms), Count(e.Subjects), Count(e.Badges), Count(e.WhiteListedBadges), Count(e.Holidays)), LogLevel.Info);
        }

        static string Count<T>(IEnumerable<T> list)
        {
            return list == null ? "-" : list.Count().ToString();
        }

        /// <summary>
        /// The pending notifications are shown by windows outside this tree; here they are logged.
        /// </summary>
        static StatusValues OnNotifyChanged(List<PendingNotification> notifies)
        {
            LogWriter.WriteLogEntry("Pending notifications received: " + notifies.Count, LogLevel.Info);
            return StatusValues.OK;
        }
    }
}
