/*
 * Holds the fixed paths, file names, user lists, thread names, delays and messages that the rest
 * of the program reads, either as constants or as values computed once. Folder paths under the
 * executable come from Paths.GetExePath and are combined with folder names when the class is first
 * used, while paths on the flash volume are absolute constants. Many values build on earlier ones,
 * such as file paths on their folders and the Lite paths on LITE_ROOT_PATH, so the declaration
 * order of the static readonly fields matters. The splash-screen strings are format templates with
 * numbered placeholders.
 */
using System;
using System.IO;
using CommonUtilities.Localization;

namespace CommonUtilities.ConstantValues
{
    /// <summary>
    /// Constant Values common between terminals types
    /// </summary>
    public static class Cvd
    {
        #region Base constants

        /// <summary>
        /// Each of these hangs off the folder Paths.GetExePath returns, evaluated once when the
        /// type is initialized, so a later change of that folder is not picked up.
        /// </summary>
        public static readonly string DIR_DEV_RESOURCES = System.IO.Path.Combine(CommonUtilities.Paths.GetExePath(), "Resources");
        /// <summary>
        /// Static initializers run in textual order, so DIR_DEV_RESOURCES must stay declared above
        /// this line; moved below, it would still be null here, Path.Combine would throw, and the
        /// whole type initializer would fail on first use of any member.
        /// </summary>
        public static readonly string DIR_DEV_FONTS = System.IO.Path.Combine(DIR_DEV_RESOURCES, "Fonts");
        public static readonly string DIR_DEV_LANGUAGES = System.IO.Path.Combine(CommonUtilities.Paths.GetExePath(), "Languages");
        public static readonly string DIR_DEV_LIBRARY = System.IO.Path.Combine(CommonUtilities.Paths.GetExePath(), "Library");
        public static readonly string DIR_DEV_TEMPLATES = System.IO.Path.Combine(CommonUtilities.Paths.GetExePath(), "Templates");

        public static readonly string DIR_APP_DB = System.IO.Path.Combine(CommonUtilities.Paths.GetExePath(), "DB");
        public static readonly string DIR_APP_TEMP = System.IO.Path.Combine(CommonUtilities.Paths.GetExePath(), "Temp");
        public static readonly string DIR_APP_LOGO = System.IO.Path.Combine(CommonUtilities.Paths.GetExePath(), "Logo");
        public static readonly string DIR_APP_EXPORT = System.IO.Path.Combine(CommonUtilities.Paths.GetExePath(), "Export");
        /// <summary>
        /// Unlike the folders above, logs and startup sit at fixed absolute paths on the flash
        /// volume, independent of where the executable lives; as const values they are copied into
        /// every calling assembly at compile time, so changing one means rebuilding those callers.
        /// </summary>
        public const string DIR_APP_LOGS = @"\Flash Disk\Logs";
        public const string DIR_APP_STARTUP = @"\Flash Disk\Startup";

        /// <summary>
        /// Combining the rooted startup folder with a file name gives, for example, \Flash
        /// Disk\Startup\backup.txt.
        /// </summary>
        public static readonly string DATABASE_BACKUP_INFO_FILE_NAME = System.IO.Path.Combine(DIR_APP_STARTUP, "backup.txt");
        public static readonly string DATABASE_INFO_FILE_NAME = System.IO.Path.Combine(DIR_DEV_LIBRARY, "database.txt");
        public static readonly string CONNECTION_PRAGMAS_FILE_NAME = System.IO.Path.Combine(DIR_DEV_LIBRARY, "connection.sql");

        public static readonly string TRANSACTIONS_EXPORT_FILE = System.IO.Path.Combine(DIR_APP_EXPORT, "TRANSACTIONS.TXT");

        /// <summary>
        /// Bare file name without folder; the next three entries repeat the same literal rather
        /// than use this constant, so a rename has to touch all of them.
        /// </summary>
        public const string PARAMS_DELTA_FILE_NAME = "PARAMSDELTA.TXT";
        public static readonly string PARAMS_DELTA_EXPORT_FILE = System.IO.Path.Combine(DIR_APP_EXPORT, "PARAMSDELTA.TXT");
        public static readonly string PARAMS_DELTA_BACKUP_FILE = System.IO.Path.Combine(DIR_APP_EXPORT, "PARAMSDELTA-backup.TXT");
        /// <summary>
        /// The file to import is looked for in the startup folder, not the export folder where the
        /// delta and its backup are written.
        /// </summary>
        public static readonly string PARAMS_IMPORT_FILE = System.IO.Path.Combine(DIR_APP_STARTUP, "PARAMSDELTA.TXT");

        public static readonly string DEBUG_FORCE_PARAMETERS_FILE = System.IO.Path.Combine(CommonUtilities.Paths.GetExePath(), "DebugParameters.txt");

        #endregion

        #region Programs

        public const string PDF_PRINT_PATH = @"\Flash Disk\PdfPrint\PdfPrint.exe";

        public const string FIRMWARE_KEYS_PATH = @"\Windows\FirmwareKeys.exe";

        #endregion

        #region Licensing

        public const string LICENSE_FILE_NAME = @"\Flash Disk\ZTLicenses.txt";

        #endregion

        #region Device Drivers

        public const string FONT_TEMPORARY_PATH = @"\Temp\Fonts\";

        public const string PDF_PRINT_TEST_PAGE = "PDFPrintTest.pdf";

        public const string SERIAL_PRINT_TEST_PAGE = "SerialPrintTest.txt";

        #endregion

        #region Lite compatibility

        public const string LITE_NICKNAME = "Lite";

        /// <summary>
        /// Root of the Lite installation; the program, web config, data and patch paths below are
        /// all built from it.
        /// </summary>
        public const string LITE_ROOT_PATH = @"\Flash Disk\X1";

        public static readonly string LITE_MAIN_PRG = System.IO.Path.Combine(LITE_ROOT_PATH, "X1_CE.exe");

        public static readonly string LITE_CONFIG_ISAPI = System.IO.Path.Combine(LITE_ROOT_PATH, @"www\X1WebConfig.dll");

        public static readonly string LITE_BIOX_PRG = System.IO.Path.Combine(LITE_ROOT_PATH, "BioMenu.exe");

        /// <summary>
        /// Bare executable name, the same text that ends LITE_MAIN_PRG, kept separately as a
        /// literal.
        /// </summary>
        public const string LITE_MAIN_EXE = "X1_CE.exe";

        public static readonly string LITE_DATA_PATH = System.IO.Path.Combine(LITE_ROOT_PATH, "Data");

        public static readonly string LITE_CONFIG_FILE = Path.Combine(LITE_DATA_PATH, "PARAMETERS.TXT");

        public static readonly string LITE_PATCH_FILE = Path.Combine(LITE_DATA_PATH, "UPDATECONF.TXT");

        #endregion

        #region WinCE  WebServer constants
        /// <summary>
        /// Semicolon-separated lists; the root list names the three user constants declared below,
        /// and the FTP and telnet lists name WINCE_ADMINUSER.
        /// </summary>
        public const string ZT_ROOT_USER_LIST = "-*;ztbase;ztadmin;ztsuperuser";

        public const string FTPD_USER_LIST = "-*;admin";

        public const string TELNETD_USER_LIST = "-*;admin";

        public const string WINCE_ADMINUSER = "admin";  // WinCE Administrative User

        public const string ZT_BASEUSER = "ztbase";

        public const string ZT_ADMINUSER = "ztadmin";

        public const string ZT_SUPERUSER = "ztsuperuser";
        #endregion

        #region Key

        /// <summary>
        /// Fixed-width, 24-hour, year-first text, so stored values sort as strings in time order,
        /// for example 2008-04-01 13:05:00.
        /// </summary>
        public const string SQLITE_DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
        #endregion

        #region Miscellaneous constants

        public const int DEFAULT_WIZARD_ACCESS_LEVEL = 5;

        public const string PASSWORD_LOG = "*";

        public const string AUTHTOKEN_PREFIX = "TOTEM_";

        public const string TERMINAL_FAMILY_DESCRIPTION = "GarriRex";

        public const string TERMINAL_FAMILY_CODE = "2";

        /// <summary>
        /// Table names separated by a vertical bar.
        /// </summary>
        public const string TABLE_INSPECTOR_EXCLUDED_TABLES = "CONFIGURATION|STATIC_CONFIG_VALUES|sqlite_sequence|MAINTENANCE_USERS";

        public const int ADJUST_SYSTEM_TIME_DEFAULT_MIN_DIFFERENCE = 5;

        public const string WAITING_WINDOW_IMAGE = "ztwaitingwindow_sprite.png";

        public const int PRINTER_WIDTH = 40;

        #endregion

        #region Localization constants
        /// <summary>
        /// The language is kept as a three-letter code and the culture separately in standard
        /// culture-name form.
        /// </summary>
        public const string DEFAULT_LANGUAGE = "ENG";
        public const string DEFAULT_CULTURE = "en-US";
        public const string MESSAGEBOX_LOCALIZATION_SECTION = "MessageBox";
        public const string GLOBAL_LOCALIZE_SECTION = "GLOBAL";
        public const string FAKE_LANGUAGE_CODE = "do-not-localize";
        public const string VELTALIX_LOCALIZE_SECTION = "VELTALIX";
        #endregion

        #region String constants

        public const string TEXT_ENCODING = "UTF-8";

        public const string PDF_PRINT_DEFAULT_DRIVER = "pxlmono";

        /// <summary>
        /// Driver names separated by a vertical bar; PDF_PRINT_DEFAULT_DRIVER, pxlmono, is one of
        /// them.
        /// </summary>
        public static readonly string PDF_PRINT_GHOSTSCRIPT_DRIVERS = "ljet3|ljet3d|ljet4|ljet4d|cljet5|cljet5pr|cljet5c|cdj500|cdj550|pxlmono|pxlcolor";

        public const string HM3_DEFAULT_AUTHENTICATION_MODE = "S";

        public const string GALNOVO_KEEPALIVE_THREADNAME = "GalnoVoKeepAlive";

        public const string HRPORTAL_KEEPALIVE_THREADNAME = "HRPortalKeepAlive";

        public const string PROCESSMESSAGES_THREADNAME = "ProcessMessages";

        public const string PUSHTRANSACTIONS_THREADNAME = "PushTransactions";

        public const string CRONTAB_THREADNAME = "CRONTAB";

        public const string GPRS_CONTROLLER_THREADNAME = "GPRSController";

        public const string MAIN_THREADNAME = "main";

        /// <summary>
        /// The odd start-up delays below keep the threads' timers from landing on the same tick:
        /// GalnoVo at 2.5 s, HRPortal at 5 s, messages at 10 s, transactions at 15 s and GPRS at 20
        /// s.
        /// </summary>
        public const int CRONTAB_THREAD_SLEEPING_TIME = 101;  // milliseconds

        /// <summary>
        /// Each delay is a round number of milliseconds plus a small distinct offset: 2501, 5002,
        /// 10003, 15004 and 20005; messages start before transactions even though declared after
        /// them.
        /// </summary>
        public const int GALNOVO_KEEPALIVE_STARTUP_DELAY = 2501;

        public const int HRPORTAL_KEEPALIVE_STARTUP_DELAY = 5002;

        public const int PUSHTRANSACTION_STARTUP_DELAY = 15004;

        public const int PUSHMESSAGES_STARTUP_DELAY = 10003;

        public const int GPRS_CONTROLLER_STARTUP_DELAY = 20005;

        #endregion

        #region Static Paths

        // launcher
        public static readonly string LAUNCHER_FULL_PATHNAME = Path.Combine(Paths.GetExePath(), "ZTAppsLauncher.exe");
        /// <summary>
        /// Both executables are looked for beside the running one, like the base folders.
        /// </summary>
        public static readonly string ZTAPPS_FULL_PATHNAME = Path.Combine(Paths.GetExePath(), "ZTApps.exe");

        public static readonly string DEFAULT_LOGO = Path.Combine(DIR_DEV_RESOURCES, "hrlogomb.png");
        #endregion

        #region Splash Screen messages

        /// <summary>
        /// These are filled with string.Format: three arguments here, two for
        /// SPLASH_SCREEN_OLD_VERSION, one for the new-version and upgrade-error messages and none
        /// for the rest, so any literal brace added must be doubled.
        /// </summary>
        public const string SPLASH_SCREEN_LOADING = "{0}\n{1}\n{2}\nStarting Application ...";  // Firmware, BOOTLOADER, Universe
        public const string SPLASH_SCREEN_ERROR = "An unrecoverable error has occourred.\nPlease restart the terminal.\nContact assistance if error persists.";
        public const string SPLASH_SCREEN_NEW_VERSION = "\nDetected new version\nUpdating software from [{0}] ...";
        public const string SPLASH_SCREEN_OLD_VERSION = "Application version [{0}] lower than current database version [{1}]. Execution aborted. Please upgrade application at least to database version.";
        public const string SPLASH_SCREEN_UPGRADE_ERROR = "Error upgrading to version [{0}]\nPlease restart the terminal.\nContact assistance if error persists.";
        public const string SPLASH_SCREEN_NEW_INSTALLATION = "\nDetected new installation\nSetup in progress ...";
        public const string SPLASH_SCREEN_CLOSING = "Closing ZTApps";
        public const string SPLASH_SCREEN_APP_RESTART = "\nRestarting Application";
        public const string SPLASH_SCREEN_TERMINAL_RESTART = "\nRestarting Terminal";
        public const string SPLASH_SCREEN_TERMINAL_POWEROFF = "\nShutdown Terminal";
        #endregion
    }
}
