/*
 * Builds the default catalogue of static configuration settings. CreateList first has
 * StaticParameterValuesCollection create its table, then builds one StaticParameterValues per
 * setting from a SectionDef section, a ParamDef name, a number and a default value, and adjusts
 * each one through its properties. Type marks a setting as Integer, Boolean, Enumerated, List,
 * String or CryptedString. Options holds the choices for Enumerated and List settings, Measure
 * holds a unit label, and ValidationRegex holds either a pattern or, on integer settings, a
 * bracketed pair of numbers. ReadMinLevel, WriteMinLevel and IsExportable are set only on some
 * settings, and several option lists are computed while the method runs, so they reflect the
 * enums, dictionaries and dial-up entries present at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonUtilities;
using System.IO.Ports;
using BravoNor.StaticValues;


namespace BravoNor.StaticValues
{
    /// <summary>
    /// Parameters List for Static Configuration
    /// </summary>
    internal class StaticValuesDefintions
    {
        /// <summary>
        /// Crea le tabella ed imposta i valori di default
        /// </summary>
        public static void CreateList()
        {
            // Crea la tabella
            StaticParameterValuesCollection.CreateStaticConfigValuesTable();


            // SectionDef.Logging
            StaticParameterValues coLogLevel = new StaticParameterValues(SectionDef.Logging, ParamDef.Level, 1, LogLevel.Error);
            // The log level is Enumerated and gets no ValidationRegex; the next line supplies its
            // choices, and the constructor receives LogLevel.Error as the default.
            coLogLevel.Type = ParameterType.Enumerated;
            // Options holds every LogLevel value except LogLevel.Admin. The query unboxes each
            // Enum to LogLevel only for the comparison and keeps the boxed Enum, and ConvertAll
            // widens the resulting List<Enum> to List<object>, the element type Options is given
            // throughout this method. A new LogLevel member appears here without further changes
            // unless it is Admin.
            coLogLevel.Options = (from lev in EnumHelper.GetValues(typeof(LogLevel)) where (LogLevel)lev != LogLevel.Admin select lev).ToList().ConvertAll<object>(delegate(Enum lev) { return lev; });  


            // The log file name has no Type, Measure or ValidationRegex of its own, so its text is
            // not constrained anywhere in this method; only its write level is raised.
            StaticParameterValues coLogFileName = new StaticParameterValues(SectionDef.Logging, ParamDef.FileName, 3, "ZT.txt");
            // Nine is the highest WriteMinLevel used in this method. Six is the only other value,
            // so entries set to 9 sit apart from those set to 6 and from those left at the
            // constructor's setting.
            coLogFileName.WriteMinLevel = 9;

            // The third constructor argument runs 1, 3, 4, 5, 6, 7, 8 in this logging block. Other
            // sections use their own bands, such as 101 to 109, 201 to 203 and 1101 to 1109.
            StaticParameterValues coLogMaxFileSize = new StaticParameterValues(SectionDef.Logging, ParamDef.MaxFileSize, 4, 512);
            // On integer settings ValidationRegex holds a bracketed pair of numbers instead of a
            // pattern. Here [256,4096] encloses the default of 512 Kbytes. The same form recurs on
            // most Integer settings below, and in every pair in this method the default falls
            // between the two numbers or equals one of them.
            coLogMaxFileSize.Type = ParameterType.Integer; coLogMaxFileSize.Measure = "Kbytes"; coLogMaxFileSize.ValidationRegex = "[256,4096]";

            // The default of five files lies inside [0,10]. Zero is one end of the pair, so a
            // value of 0 fits this range.
            StaticParameterValues coLogMaxFiles = new StaticParameterValues(SectionDef.Logging, ParamDef.MaxFiles, 5, 5);
            coLogMaxFiles.Type = ParameterType.Integer; coLogMaxFiles.Measure = "nr"; coLogMaxFiles.ValidationRegex = "[0,10]";

            // The format default is a single template string of $-delimited tokens with {13}{10}
            // markers. CreateList stores it exactly as written and attaches no ValidationRegex, so
            // nothing in this method checks the template's contents.
            StaticParameterValues coLogFormat = new StaticParameterValues(SectionDef.Logging, ParamDef.Format, 6, "@ $centuryyear$$month$$day$ $hour$$minute$$second$ $timezone$ $level$ $threadname${13}{10}$message${13}{10}");
            // Only WriteMinLevel is raised here. ReadMinLevel is set on very few entries, namely
            // RunWizardOnStartup, CustomDeliveryMode and the URL and key settings at the end of
            // the method.
            coLogFormat.WriteMinLevel = 6;

            // The auto-flush size default of 1024 bytes equals the upper number of its pair
            // [128,1024], so the default is already the largest value that pair admits.
            StaticParameterValues coLogAutoFlushMaxSize = new StaticParameterValues(SectionDef.Logging, ParamDef.AutoFlushMaxSize, 7, 1024);
            coLogAutoFlushMaxSize.Type = ParameterType.Integer; coLogAutoFlushMaxSize.Measure = "bytes"; coLogAutoFlushMaxSize.WriteMinLevel = 6; coLogAutoFlushMaxSize.ValidationRegex = "[128,1024]";

            // The auto-flush time defaults to 20 secs, well inside [1,300], and like the size
            // entry it needs WriteMinLevel 6.
            StaticParameterValues coLogAutoFlushMaxTime = new StaticParameterValues(SectionDef.Logging, ParamDef.AutoFlushMaxTime, 8, 20);
            coLogAutoFlushMaxTime.Type = ParameterType.Integer; coLogAutoFlushMaxTime.Measure = "secs"; coLogAutoFlushMaxTime.WriteMinLevel = 6; coLogAutoFlushMaxTime.ValidationRegex = "[1,300]";


            // SectionDef.System
            StaticParameterValues csTimeout = new StaticParameterValues(SectionDef.System, ParamDef.SoapHttpTimeout, 101, 15000);
            // The SOAP/HTTP timeout is measured in msec. The default of 15000 is 15 seconds, and
            // the pair [5000,60000] spans 5 to 60 seconds, so entering seconds by mistake, such as
            // 15, falls below the lower number.
            csTimeout.Type = ParameterType.Integer; csTimeout.Measure = "msec"; csTimeout.WriteMinLevel = 6; csTimeout.ValidationRegex = "[5000,60000]";

            StaticParameterValues csBypassCertificateCheck = new StaticParameterValues(SectionDef.System, ParamDef.BypassCertificateCheck, 103, false);
            csBypassCertificateCheck.Type = ParameterType.Boolean;

            // UseProxy defaults to false. The proxy address, port, user and password that follow
            // keep their own defaults independently, because nothing in this method ties them to
            // this flag.
            StaticParameterValues csUseProxy = new StaticParameterValues(SectionDef.System, ParamDef.UseProxy, 103, false);
            csUseProxy.Type = ParameterType.Boolean;

            StaticParameterValues csProxyAddress = new StaticParameterValues(SectionDef.System, ParamDef.ProxyAddress, 104, "server");
            // The pattern has two anchored alternatives. The first is a host name of at most 254
            // characters, made of labels of up to 63 letters, digits, underscores or hyphens
            // separated by dots, where a label may not be digits followed by a dot, and ending in
            // at least two letters. The second is a dotted quad whose four parts each run from 0
            // to 255. The default "server" passes the first alternative through backtracking: the
            // repeated group takes "serv" and the trailing letter run takes "er". A quad
            // containing 256 fails both.
            csProxyAddress.ValidationRegex = "(?=^.{1,254}$)(^(?:(?!\\d+\\.)[a-zA-Z0-9_\\-]{1,63}\\.?)+(?:[a-zA-Z]{2,})$)|^(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$";

            // The port defaults to 80, and [1,65535] covers every TCP port number except 0.
            StaticParameterValues csProxyPort = new StaticParameterValues(SectionDef.System, ParamDef.ProxyPort, 105, 80);
            csProxyPort.Type = ParameterType.Integer; csProxyPort.ValidationRegex = "[1,65535]";

            // The proxy user defaults to string.Empty and, unlike the address, is a plain
            // unconstrained string apart from the whitespace rule below.
            StaticParameterValues csProxyUser = new StaticParameterValues(SectionDef.System, ParamDef.ProxyUser, 106, string.Empty);
            // ^\S*$ accepts any run of non-whitespace, including none, so the empty default
            // passes. Compare ^\S+$ on the SPCONTEXT user name and password, which require at
            // least one character.
            csProxyUser.ValidationRegex = "^\\S*$";

            // The proxy password uses the same empty-tolerant pattern as the user, but Type
            // CryptedString marks it differently from a plain string.
            StaticParameterValues csProxyPassword = new StaticParameterValues(SectionDef.System, ParamDef.ProxyPassword, 107, string.Empty);
            csProxyPassword.Type = ParameterType.CryptedString; csProxyPassword.ValidationRegex = "^\\S*$";

            // The bypass-on-local flag defaults to true, the only proxy boolean in this block that
            // does.
            StaticParameterValues csProxyByPassOnLocal = new StaticParameterValues(SectionDef.System, ParamDef.ProxyByPassOnLocal, 108, true);
            csProxyByPassOnLocal.Type = ParameterType.Boolean;              

            // The default of 5242880 bytes is 5 × 1048576, or 5 MiB. The pair [1048576,10485760]
            // spans exactly 1 to 10 MiB.
            StaticParameterValues csMaxDownloadFileSize = new StaticParameterValues(SectionDef.System, ParamDef.MaxDownloadFileSize, 109, 5242880);
            csMaxDownloadFileSize.Type = ParameterType.Integer; csMaxDownloadFileSize.Measure = "bytes"; csMaxDownloadFileSize.ValidationRegex = "[1048576,10485760]";

            // SectionDef.SPCONTEXT
            StaticParameterValues csSPUserName = new StaticParameterValues(SectionDef.SPCONTEXT, ParamDef.UserName, 201, "HRTERMINALS");
            // ^\S+$ rejects both an empty value and any value containing a space or tab, so this
            // user name must be a single non-empty token.
            csSPUserName.ValidationRegex = "^\\S+$";

            // The password is CryptedString and, with ^\S+$, must be non-empty and free of
            // whitespace. This is stricter than the proxy password above.
            StaticParameterValues csSPPassword = new StaticParameterValues(SectionDef.SPCONTEXT, ParamDef.Password, 202, "PASSWORD_PLACEHOLDER");
            csSPPassword.Type = ParameterType.CryptedString; csSPPassword.ValidationRegex = "^\\S+$";

            StaticParameterValues csSPCompany = new StaticParameterValues(SectionDef.SPCONTEXT, ParamDef.Company, 203, "001");
            // ^\w{1,10}$ accepts one to ten letters, digits or underscores. The default "001" uses
            // three, and a value containing a dash, dot or space fails.
            csSPCompany.ValidationRegex = "^\\w{1,10}$";


            // SectionDef.HRMasterDB
            StaticParameterValues csIDSTATION = new StaticParameterValues(SectionDef.HRMASTERDB, ParamDef.IDSTATION, 301, "99999");
            // The station identifier has no Type or pattern. It is guarded only by WriteMinLevel 9
            // and excluded from export on the next line.
            csIDSTATION.WriteMinLevel = 9;
            csIDSTATION.IsExportable = false;

            StaticParameterValues csIDSYSTEM = new StaticParameterValues(SectionDef.HRMASTERDB, ParamDef.IDSYSTEM, 302, "01");
            // ^\w{1,6}$ has the same shape as the company pattern but a cap of six characters; the
            // default "01" has two.
            csIDSYSTEM.ValidationRegex = "^\\w{1,6}$";

            // This integer and the next carry no bracketed pair, so the Type is the only value
            // constraint set here. Both are raised to WriteMinLevel 9 and marked non-exportable.
            StaticParameterValues csQTCHRBADGE = new StaticParameterValues(SectionDef.HRMASTERDB, ParamDef.QTCHRBADGE, 303, 15);
            csQTCHRBADGE.Type = ParameterType.Integer;
            csQTCHRBADGE.WriteMinLevel = 9;
            csQTCHRBADGE.IsExportable = false;

            StaticParameterValues csQTACHRSYST = new StaticParameterValues(SectionDef.HRMASTERDB, ParamDef.QTACHRSYST, 304, 2);
            csQTACHRSYST.Type = ParameterType.Integer;
            csQTACHRSYST.WriteMinLevel = 9;
            csQTACHRSYST.IsExportable = false;


            // BravoNor.TransactionsManager
            StaticParameterValues tmTerminalName = new StaticParameterValues(SectionDef.TransactionsManager, ParamDef.TerminalName, 401, CommonUtilities.BSP.BspId.GetDefaultTerminalName());
            tmTerminalName.IsExportable = false;
            // The lookahead limits the whole value to 2 to 40 characters drawn from the class,
            // which also contains a comma. The main pattern then requires at least one non-comma
            // character on each side of at most one comma. A leading comma, a trailing comma, two
            // commas or a single character fails.
            tmTerminalName.ValidationRegex = "(?=^[\\w-@,]{2,40}$)^[\\w-@]+[,]?[\\w-@]+$";

            // The push-message block period defaults to 66 secs within [5,300].
            // TransactionsPersistence below uses the same number 66, but in days.
            StaticParameterValues tmPushMessagesProcessorBlocksPeriod = new StaticParameterValues(SectionDef.TransactionsManager, ParamDef.PushMessagesProcessorBlocksPeriod, 402, 66);
            tmPushMessagesProcessorBlocksPeriod.Type = ParameterType.Integer; tmPushMessagesProcessorBlocksPeriod.Measure = "secs";
            tmPushMessagesProcessorBlocksPeriod.ValidationRegex = "[5,300]";

            // Three retries sit inside [1,10]. Zero retries is below the lower number, so the pair
            // expects at least one attempt.
            StaticParameterValues tmPushMessagesProcessorMaxRetries = new StaticParameterValues(SectionDef.TransactionsManager, ParamDef.PushMessagesProcessorMaxRetries, 403, 3);
            tmPushMessagesProcessorMaxRetries.Type = ParameterType.Integer; tmPushMessagesProcessorMaxRetries.Measure = "nr"; tmPushMessagesProcessorMaxRetries.WriteMinLevel = 6;
            tmPushMessagesProcessorMaxRetries.ValidationRegex = "[1,10]";

            // Push messages persist for 2 days by default, under the same [1,999] pair as
            // transactions below, though only this entry requires WriteMinLevel 6.
            StaticParameterValues tmPushMessagesPersistence = new StaticParameterValues(SectionDef.TransactionsManager, ParamDef.PushMessagesPersistence, 404, 2);
            tmPushMessagesPersistence.Type = ParameterType.Integer; tmPushMessagesPersistence.Measure = "days"; tmPushMessagesPersistence.WriteMinLevel = 6;
            tmPushMessagesPersistence.ValidationRegex = "[1,999]";

            // Transactions persist for 66 days, with no raised write level, unlike the
            // push-message persistence just above.
            StaticParameterValues tmTransactionsPersistence = new StaticParameterValues(SectionDef.TransactionsManager, ParamDef.TransactionsPersistence, 405, 66);
            tmTransactionsPersistence.Type = ParameterType.Integer; tmTransactionsPersistence.Measure = "days";
            tmTransactionsPersistence.ValidationRegex = "[1,999]";


            // GalnoVo
            StaticParameterValues zgProtocolEnabled = new StaticParameterValues(SectionDef.GalnoVo, ParamDef.ProtocolEnabled, 601, false);
            // ParamDef.ProtocolEnabled appears again under SectionDef.HRPortal. Names such as
            // ProtocolEnabled, MasterUrl, KeepAliveBlocksPeriod, BaudRate, TemplateName,
            // SharedKey, Enabled and PushTransactionsMaxStamps recur across sections, so a
            // ParamDef name alone does not single out one entry in this list.
            zgProtocolEnabled.Type = ParameterType.Boolean;

            StaticParameterValues zgMasterUrl = new StaticParameterValues(SectionDef.GalnoVo, ParamDef.MasterUrl, 602, "http://server:80");
            zgMasterUrl.ValidationRegex = "^http(s)?://([\\w-.:/])+$";

            // The keep-alive period defaults to 15 secs within [5,600]. The later keep-alive block
            // uses the same pair with a default of 61.
            StaticParameterValues zgKeepAliveBlocksPeriod = new StaticParameterValues(SectionDef.GalnoVo, ParamDef.KeepAliveBlocksPeriod, 603, 15);
            zgKeepAliveBlocksPeriod.Type = ParameterType.Integer; zgKeepAliveBlocksPeriod.Measure = "secs";
            zgKeepAliveBlocksPeriod.ValidationRegex = "[5,600]";

            // Three call attempts sit inside [1,20], the same pair and default the later
            // keep-alive block uses.
            StaticParameterValues zgKeepAliveMaxCallsAttempts = new StaticParameterValues(SectionDef.GalnoVo, ParamDef.KeepAliveMaxCallsAttempts, 604, 3);
            zgKeepAliveMaxCallsAttempts.Type = ParameterType.Integer; zgKeepAliveMaxCallsAttempts.Measure = "nr"; zgKeepAliveMaxCallsAttempts.WriteMinLevel = 6;
            zgKeepAliveMaxCallsAttempts.ValidationRegex = "[1,20]";

            // The gap between attempts is 500 msec in [100,2000]. The later block's equivalent is
            // 5000 msec in [100,55000], a much wider pair.
            StaticParameterValues zgKeepAliveCallsAttemptsBlocksPeriod = new StaticParameterValues(SectionDef.GalnoVo, ParamDef.KeepAliveCallsAttemptsBlocksPeriod, 605, 500);
            zgKeepAliveCallsAttemptsBlocksPeriod.Type = ParameterType.Integer; zgKeepAliveCallsAttemptsBlocksPeriod.Measure = "msec"; zgKeepAliveCallsAttemptsBlocksPeriod.WriteMinLevel = 6;
            zgKeepAliveCallsAttemptsBlocksPeriod.ValidationRegex = "[100,2000]";

            // The transaction template is a comma-separated line of $-delimited tokens and literal
            // fields. It carries no pattern and can only be changed at WriteMinLevel 9.
            StaticParameterValues zgTransactionFormat = new StaticParameterValues(SectionDef.GalnoVo, ParamDef.TransactionFormat, 606, "$centuryyear$$month$$day$,$hour$$minute$$second$,$direction$,$reason$,$badge$,00,0,1");
            zgTransactionFormat.WriteMinLevel = 9;

            // The mode is Enumerated with every value of GalnoVoMode, without filtering, unlike
            // the LogLevel list. The default is GalnoVoMode.Offline, and writing requires level 9.
            StaticParameterValues zgMode = new StaticParameterValues(SectionDef.GalnoVo, ParamDef.TransactionMode, 607, GalnoVoMode.Offline);
            zgMode.Type = ParameterType.Enumerated; zgMode.Options = EnumHelper.GetValues(typeof(GalnoVoMode)).ConvertAll<object>(delegate(Enum mode) { return mode; });
            zgMode.WriteMinLevel = 9;

            // ^/([\w -./?%&=$])+$ requires a leading slash followed only by characters from the
            // class. The default, made of letters, slashes, ?, &, = and $-delimited tokens,
            // satisfies it.
            StaticParameterValues zgKeepAliveMessage = new StaticParameterValues(SectionDef.GalnoVo, ParamDef.KeepAliveMessage, 608, "/keepalive?id=$termname$&mac=$mac$&ip=$localip$&date=$centuryyear$$month$$day$&time=$hour$$minute$$second$");
            zgKeepAliveMessage.WriteMinLevel = 9; zgKeepAliveMessage.ValidationRegex = "^/([\\w -./?%&=$])+$";

            // The batch message uses the same slash-leading pattern and level as the keep-alive
            // message; its default carries three $-delimited tokens in a query string.
            StaticParameterValues zgBatchMessage = new StaticParameterValues(SectionDef.GalnoVo, ParamDef.BatchMessage, 609, "/batch?mac=$mac$&trsn=$transaction$&hash=$hash$");
            zgBatchMessage.WriteMinLevel = 9; zgBatchMessage.ValidationRegex = "^/([\\w -./?%&=$])+$";

            // The online message mirrors the batch message in pattern, level and token set,
            // differing only in its path.
            StaticParameterValues zgOnlineMessage = new StaticParameterValues(SectionDef.GalnoVo, ParamDef.OnLineMessage, 610, "/online?mac=$mac$&trsn=$transaction$&hash=$hash$");
            zgOnlineMessage.WriteMinLevel = 9; zgOnlineMessage.ValidationRegex = "^/([\\w -./?%&=$])+$";

            StaticParameterValues zgSharedKey = new StaticParameterValues(SectionDef.GalnoVo, ParamDef.SharedKey, 611, "SHARED_KEY_PLACEHOLDER");


            // HRPortal
            StaticParameterValues hrProtocolEnabled = new StaticParameterValues(SectionDef.HRPortal, ParamDef.ProtocolEnabled, 701, false);
            // This ProtocolEnabled flag belongs to SectionDef.HRPortal and defaults to false
            // independently of the flag under the previous section.
            hrProtocolEnabled.Type = ParameterType.Boolean;

            StaticParameterValues hrMasterUrl = new StaticParameterValues(SectionDef.HRPortal, ParamDef.MasterUrl, 702, "http://server:8080/HRPortal");
            // The pattern matches the earlier URL rule with the class characters reordered, and it
            // accepts the default, which has a port and a path segment.
            hrMasterUrl.ValidationRegex = "^http(s)?://([\\w-./:])+$";

            // The keep-alive period defaults to 61 secs here against 15 in the earlier block,
            // under the same [5,600] pair.
            StaticParameterValues hrKeepAliveBlocksPeriod = new StaticParameterValues(SectionDef.HRPortal, ParamDef.KeepAliveBlocksPeriod, 703, 61);
            hrKeepAliveBlocksPeriod.Type = ParameterType.Integer; hrKeepAliveBlocksPeriod.Measure = "secs";
            hrKeepAliveBlocksPeriod.ValidationRegex = "[5,600]";

            // This mirrors the earlier block: three attempts within [1,20] at WriteMinLevel 6.
            StaticParameterValues hrKeepAliveMaxCallsAttempts = new StaticParameterValues(SectionDef.HRPortal, ParamDef.KeepAliveMaxCallsAttempts, 704, 3);
            hrKeepAliveMaxCallsAttempts.Type = ParameterType.Integer; hrKeepAliveMaxCallsAttempts.Measure = "nr"; hrKeepAliveMaxCallsAttempts.WriteMinLevel = 6;
            hrKeepAliveMaxCallsAttempts.ValidationRegex = "[1,20]";

            // The default of 5000 msec is 5 seconds between attempts. The pair [100,55000] allows
            // up to 55 seconds.
            StaticParameterValues hrKeepAliveCallsAttemptsBlocksPeriod = new StaticParameterValues(SectionDef.HRPortal, ParamDef.KeepAliveCallsAttemptsBlocksPeriod, 705, 5000);
            hrKeepAliveCallsAttemptsBlocksPeriod.Type = ParameterType.Integer; hrKeepAliveCallsAttemptsBlocksPeriod.Measure = "msec"; hrKeepAliveCallsAttemptsBlocksPeriod.WriteMinLevel = 6;
            hrKeepAliveCallsAttemptsBlocksPeriod.ValidationRegex = "[100,55000]";

            // The transaction template uses spaces, slashes and colons between $-delimited tokens.
            // Like the other templates it has no pattern and needs WriteMinLevel 9.
            StaticParameterValues hrTransactionFormat = new StaticParameterValues(SectionDef.HRPortal, ParamDef.TransactionFormat, 706, "01 $badgeL$ $day$/$month$/$year$ $hour$:$minute$ $directionIU$ $termid$ $reasonL$ $type$");
            hrTransactionFormat.WriteMinLevel = 9;

            // The status template joins tokens with " - " separators and is writable from level 6,
            // lower than the transaction template above.
            StaticParameterValues hrStatusInfoFormat = new StaticParameterValues(SectionDef.HRPortal, ParamDef.StatusInfoFormat, 707, "$termname$ - $localip$ - $applicationname$ $version$ - $bsp$ - $extra$ - $model$");
            hrStatusInfoFormat.WriteMinLevel = 6;

            // A default of 100 stamps lies in [20,5000]. The GTL and HM3 sections reuse
            // ParamDef.PushTransactionsMaxStamps with a default of 50 and the pair [10,500].
            StaticParameterValues hrPushTransactionsMaxStamps = new StaticParameterValues(SectionDef.HRPortal, ParamDef.PushTransactionsMaxStamps, 708, 100);
            hrPushTransactionsMaxStamps.Type = ParameterType.Integer; hrPushTransactionsMaxStamps.Measure = "nr"; hrPushTransactionsMaxStamps.WriteMinLevel = 6;
            hrPushTransactionsMaxStamps.ValidationRegex = "[20,5000]";

            // The default of 1809 secs is just over 30 minutes, and [15,7200] spans 15 seconds to
            // 2 hours.
            StaticParameterValues hrPushTransactionsBlocksPeriod = new StaticParameterValues(SectionDef.HRPortal, ParamDef.PushTransactionsBlocksPeriod, 709, 1809);
            hrPushTransactionsBlocksPeriod.Type = ParameterType.Integer; hrPushTransactionsBlocksPeriod.Measure = "secs";
            hrPushTransactionsBlocksPeriod.ValidationRegex = "[15,7200]";

            StaticParameterValues hrDefaultApplication = new StaticParameterValues(SectionDef.HRPortal, ParamDef.DefaultApplication, 710, "ERM");
            // ^[0-9A-Z]{3}$ requires exactly three uppercase letters or digits. "ERM" passes,
            // while "erm" or a four-character code fails under default case-sensitive matching.
            hrDefaultApplication.ValidationRegex = "^[0-9A-Z]{3}$";

            StaticParameterValues hrCodeTrace = new StaticParameterValues(SectionDef.HRPortal, ParamDef.CodeTrace, 711, "0000000000");
            // The default "0000000000" is ten characters, the most ^\w{1,10}$ allows, so any
            // longer code fails.
            hrCodeTrace.ValidationRegex = "^\\w{1,10}$";

            // The timing interval shares the [15,7200] pair with the push period above but
            // defaults to 30 secs.
            StaticParameterValues hrTransactionsThreadTimingIntervalSecIco = new StaticParameterValues(SectionDef.HRPortal, ParamDef.TransactionsThreadTimingIntervalSecIco, 712, 30);
            hrTransactionsThreadTimingIntervalSecIco.Type = ParameterType.Integer; hrTransactionsThreadTimingIntervalSecIco.Measure = "secs";
            hrTransactionsThreadTimingIntervalSecIco.ValidationRegex = "[15,7200]";

            // This and the next three entries set nothing beyond section, name, number and
            // default: no Type, pattern, level or export flag. The version defaults to "1" and the
            // other three are empty.
            StaticParameterValues hrVersion = new StaticParameterValues(SectionDef.HRPortal, ParamDef.Version, 713, "1");
            StaticParameterValues hrWS_TerminalUnitMedida = new StaticParameterValues(SectionDef.HRPortal, ParamDef.WS_TerminalUnitMedida, 714, string.Empty);
            StaticParameterValues hrWS_subcompañia = new StaticParameterValues(SectionDef.HRPortal, ParamDef.WS_subcompañia, 715, string.Empty);
            StaticParameterValues hrWS_sujetos = new StaticParameterValues(SectionDef.HRPortal, ParamDef.WS_sujetos, 716, string.Empty);

            // Core
            StaticParameterValues csmLanguage = new StaticParameterValues(SectionDef.Core, ParamDef.Language, 801, "ENG");
            // Options is built from LanguageDictionary.AvailableDictionaries() when CreateList
            // runs, each name boxed to object. The default "ENG" is passed independently of that
            // list.
            csmLanguage.Type = ParameterType.Enumerated; csmLanguage.Options = CommonUtilities.Localization.LanguageDictionary.AvailableDictionaries().Select(n => (object)n).ToList();

            // The generic window timeout is 15 secs within [5,900], so the shortest allowed value
            // is 5 seconds.
            StaticParameterValues csmGenericWindowTimeout = new StaticParameterValues(SectionDef.Core, ParamDef.GenericWindowTimeout, 802, 15);
            csmGenericWindowTimeout.Type = ParameterType.Integer; csmGenericWindowTimeout.Measure = "secs";
            csmGenericWindowTimeout.ValidationRegex = "[5,900]";

            // The default of 10000 msec is 10 seconds. The pair [5000,120000] spans 5 seconds to 2
            // minutes, and writing requires level 6.
            StaticParameterValues csmWaitForExit = new StaticParameterValues(SectionDef.Core, ParamDef.WaitForExit, 803, 10000);
            csmWaitForExit.Type = ParameterType.Integer; csmWaitForExit.Measure = "msec"; csmWaitForExit.WriteMinLevel = 6;
            csmWaitForExit.ValidationRegex = "[5000,120000]";

            // PIN retries default to 3 within [1,10], with no Measure label, unlike the other
            // retry counts.
            StaticParameterValues csmPINMaxRetries = new StaticParameterValues(SectionDef.Core, ParamDef.PINMaxRetries, 806, 3);
            csmPINMaxRetries.Type = ParameterType.Integer;
            csmPINMaxRetries.ValidationRegex = "[1,10]";

            // The default of 600 secs is 10 minutes. The lower number of [0,10000] is 0, so zero
            // fits this range.
            StaticParameterValues csmConfigurationWindowTimeout = new StaticParameterValues(SectionDef.Core, ParamDef.ConfigurationWindowTimeout, 808, 600);
            csmConfigurationWindowTimeout.Type = ParameterType.Integer; csmConfigurationWindowTimeout.Measure = "secs";
            csmConfigurationWindowTimeout.ValidationRegex = "[0,10000]";

            // The waiting-window delay is 2000 msec, or 2 seconds, within [100,60000].
            StaticParameterValues csmWaitingWindowDelay = new StaticParameterValues(SectionDef.Core, ParamDef.WaitingWindowDelay, 809, 2000);
            csmWaitingWindowDelay.Type = ParameterType.Integer; csmWaitingWindowDelay.Measure = "msec";
            csmWaitingWindowDelay.ValidationRegex = "[100,60000]";

            // The PDF viewer timeout is 300 secs, or 5 minutes, within [10,600].
            StaticParameterValues csmPdfViewerWindowTimeout = new StaticParameterValues(SectionDef.Core, ParamDef.PdfViewerWindowTimeout, 811, 300);
            csmPdfViewerWindowTimeout.Type = ParameterType.Integer; csmPdfViewerWindowTimeout.Measure = "secs";
            csmPdfViewerWindowTimeout.ValidationRegex = "[10,600]";

            // Measure here is "mins", not secs: the default of 10 minutes sits in [1,360], at most
            // six hours. Writing requires level 9.
            StaticParameterValues csmTempFilePersistence = new StaticParameterValues(SectionDef.Core, ParamDef.TempFilePersistence, 812, 10);
            csmTempFilePersistence.Type = ParameterType.Integer; csmTempFilePersistence.Measure = "mins"; csmTempFilePersistence.WriteMinLevel = 9;
            csmTempFilePersistence.ValidationRegex = "[1,360]";

            // The volume default of 5 sits inside the Range-built options below.
            StaticParameterValues csmVolumeLevel = new StaticParameterValues(SectionDef.Core, ParamDef.VolumeLevel, 813, 5);
            // Enumerable.Range(0, 10) takes a start and a count, so it yields 0 through 9. Ten is
            // not offered, and the default 5 is one of the ten choices.
            csmVolumeLevel.Type = ParameterType.Enumerated; csmVolumeLevel.Options = Enumerable.Range(0, 10).ToList().ConvertAll<object>(n => (object)n);

            StaticParameterValues csmBrightnessLevel = new StaticParameterValues(SectionDef.Core, ParamDef.BrightnessLevel, 814, 5);
            // Range(0, 12) yields the twelve values 0 through 11, so brightness has a wider choice
            // than volume; the default is 5.
            csmBrightnessLevel.Type = ParameterType.Enumerated; csmBrightnessLevel.Options = Enumerable.Range(0, 12).ToList().ConvertAll<object>(n => (object)n);

            StaticParameterValues csmUserIdleBrightnessLevel = new StaticParameterValues(SectionDef.Core, ParamDef.UserIdleBrightnessLevel, 815, 3);
            // Range(0, 6) yields 0 through 5, and the idle default of 3 sits among them.
            csmUserIdleBrightnessLevel.Type = ParameterType.Enumerated; csmUserIdleBrightnessLevel.Options = Enumerable.Range(0, 6).ToList().ConvertAll<object>(n => (object)n);

            // The idle timeout on power defaults to 300 secs within [0,9999]. The lower number 0
            // is part of the range.
            StaticParameterValues csmUserIdleTimeoutPowered = new StaticParameterValues(SectionDef.Core, ParamDef.UserIdleTimeoutPowered, 816, 300);
            csmUserIdleTimeoutPowered.Type = ParameterType.Integer; csmUserIdleTimeoutPowered.Measure = "secs";
            csmUserIdleTimeoutPowered.ValidationRegex = "[0,9999]";

            // On battery the idle timeout defaults to 60 secs, shorter than the 300 on power,
            // under the same [0,9999] pair.
            StaticParameterValues csmUserIdleTimeoutBattery = new StaticParameterValues(SectionDef.Core, ParamDef.UserIdleTimeoutBattery, 817, 60);
            csmUserIdleTimeoutBattery.Type = ParameterType.Integer; csmUserIdleTimeoutBattery.Measure = "secs";
            csmUserIdleTimeoutBattery.ValidationRegex = "[0,9999]";

            // The wizard flag defaults to true and is one of the few entries that sets
            // ReadMinLevel, here together with WriteMinLevel, both to 9. Its number 899 comes
            // before 818 in code order.
            StaticParameterValues csmRunWizardOnStartup = new StaticParameterValues(SectionDef.Core, ParamDef.RunWizardOnStartup, 899, true);
            csmRunWizardOnStartup.Type = ParameterType.Boolean; csmRunWizardOnStartup.ReadMinLevel = 9; csmRunWizardOnStartup.WriteMinLevel = 9;

            // The auto power-off delay defaults to 5 secs, and [0,60] includes zero.
            StaticParameterValues csmApplicationLauncherAutoPowerOffDelay = new StaticParameterValues(SectionDef.Core, ParamDef.ApplicationLauncherAutoPowerOffDelay, 818, 5);
            csmApplicationLauncherAutoPowerOffDelay.Type = ParameterType.Integer; csmApplicationLauncherAutoPowerOffDelay.Measure = "secs";
            csmApplicationLauncherAutoPowerOffDelay.ValidationRegex = "[0,60]";


            // Home
            StaticParameterValues hmThemeColor = new StaticParameterValues(SectionDef.Home, ParamDef.ThemeColor, 901, "#00B8BF");
            // ^#[0-9A-F]{6}$ accepts only a hash followed by six uppercase hexadecimal digits.
            // "#00B8BF" passes, but the same color in lowercase or in three-digit short form
            // fails.
            hmThemeColor.Measure = "hexcolor"; hmThemeColor.ValidationRegex = "^#[0-9A-F]{6}$";

            // The header text carries no pattern or Type, so any string is accepted by this
            // definition.
            StaticParameterValues hmHeaderText = new StaticParameterValues(SectionDef.Home, ParamDef.HeaderText, 902, "GarriRex");

            // The logo default is the constant Cvd.DEFAULT_LOGO rather than a literal, and the
            // next line excludes the setting from export.
            StaticParameterValues hmLogo = new StaticParameterValues(SectionDef.Home, ParamDef.LogoFullName, 903, CommonUtilities.ConstantValues.Cvd.DEFAULT_LOGO);
            hmLogo.IsExportable = false;

            // The group foreground color uses the same uppercase hex rule as the theme color;
            // "#000000" passes.
            StaticParameterValues hmGroupForeColor = new StaticParameterValues(SectionDef.Home, ParamDef.C_SL_GROUP_FG_COLOR, 904, "#000000");
            hmGroupForeColor.Measure = "hexcolor"; hmGroupForeColor.ValidationRegex = "^#[0-9A-F]{6}$";

            // SectionDef.Reader1            
            StaticParameterValues rdrTechnology = new StaticParameterValues(SectionDef.Reader1, ParamDef.Technology, 1101, Technology.Disabled);
            // The reader technology defaults to Technology.Disabled, and the next line offers
            // every Technology value.
            rdrTechnology.Type = ParameterType.Enumerated;
            rdrTechnology.Options = EnumHelper.GetValues(typeof(Technology)).ConvertAll<object>(delegate(Enum tech) { return tech; });

            // Codify is Enumerated over all Codify values, with Codify.RawData as the default.
            StaticParameterValues rdrCodify = new StaticParameterValues(SectionDef.Reader1, ParamDef.Codify, 1102, Codify.RawData);
            rdrCodify.Type = ParameterType.Enumerated;  rdrCodify.Options = EnumHelper.GetValues(typeof(Codify)).ConvertAll<object>(delegate(Enum cod) { return cod; });

            // The direction is Enumerated over all DirectionalMode values, defaulting to
            // DirectionalMode.Default.
            StaticParameterValues rdrDirection = new StaticParameterValues(SectionDef.Reader1, ParamDef.Direction, 1103, DirectionalMode.Default);
            rdrDirection.Type = ParameterType.Enumerated;   rdrDirection.Options = EnumHelper.GetValues(typeof(DirectionalMode)).ConvertAll<object>(delegate(Enum dir) { return dir; });

            // The plant position, plant length, code position and code length are Integer with no
            // bracketed pair, so no range is attached to them here.
            StaticParameterValues rdrPlantPosition = new StaticParameterValues(SectionDef.Reader1, ParamDef.PlantPosition, 1104, 0);
            rdrPlantPosition.Type = ParameterType.Integer;

            StaticParameterValues rdrPlantLength = new StaticParameterValues(SectionDef.Reader1, ParamDef.PlantLength, 1105, 0);
            rdrPlantLength.Type = ParameterType.Integer;

            // The plant filter value defaults to empty and has no Type, pattern or options.
            StaticParameterValues rdrPlantFilter = new StaticParameterValues(SectionDef.Reader1, ParamDef.PlantValue, 1106, string.Empty);

            StaticParameterValues rdrCodePosition = new StaticParameterValues(SectionDef.Reader1, ParamDef.CodePosition, 1107, 0);
            rdrCodePosition.Type = ParameterType.Integer;

            // The code length defaults to 14 and the code position to 0. Neither has a pair, so
            // nothing here relates the two.
            StaticParameterValues rdrCodeLength = new StaticParameterValues(SectionDef.Reader1, ParamDef.CodeLength, 1108, 14);
            rdrCodeLength.Type = ParameterType.Integer;

            // The reader baud rate is limited to the two boxed integers 57600 and 115200, and the
            // default equals the first. The serial port sections below instead use an Integer of
            // 19200 with no options.
            StaticParameterValues rdrBaudRate = new StaticParameterValues(SectionDef.Reader1, ParamDef.BaudRate, 1109, 57600);
            rdrBaudRate.Type = ParameterType.Enumerated; rdrBaudRate.Options = new List<object>(new object[] { 57600, 115200 });

            // SectionDef.Reader3
            StaticParameterValues rdr3Technology = new StaticParameterValues(SectionDef.Reader3, ParamDef.Technology, 1301, Technology.Disabled);
            // The Reader3 block repeats Reader1 with numbers 1301 to 1309 instead of 1101 to 1109.
            // Each block builds its own lists, so a change to one reader is not applied to the
            // other.
            rdr3Technology.Type = ParameterType.Enumerated;
            rdr3Technology.Options = EnumHelper.GetValues(typeof(Technology)).ConvertAll<object>(delegate(Enum tech) { return tech; });

            // The Codify choices and RawData default are copied from Reader1.
            StaticParameterValues rdr3Codify = new StaticParameterValues(SectionDef.Reader3, ParamDef.Codify, 1302, Codify.RawData);
            rdr3Codify.Type = ParameterType.Enumerated; rdr3Codify.Options = EnumHelper.GetValues(typeof(Codify)).ConvertAll<object>(delegate(Enum cod) { return cod; });

            // The direction choices and default also match Reader1.
            StaticParameterValues rdr3Direction = new StaticParameterValues(SectionDef.Reader3, ParamDef.Direction, 1303, DirectionalMode.Default);
            rdr3Direction.Type = ParameterType.Enumerated; rdr3Direction.Options = EnumHelper.GetValues(typeof(DirectionalMode)).ConvertAll<object>(delegate(Enum dir) { return dir; });

            // The Reader3 position and length entries repeat Reader1's integers, defaults 0, 0, 0
            // and 14, with no pairs.
            StaticParameterValues rdr3PlantPosition = new StaticParameterValues(SectionDef.Reader3, ParamDef.PlantPosition, 1304, 0);
            rdr3PlantPosition.Type = ParameterType.Integer;

            StaticParameterValues rdr3PlantLength = new StaticParameterValues(SectionDef.Reader3, ParamDef.PlantLength, 1305, 0);
            rdr3PlantLength.Type = ParameterType.Integer;

            // The Reader3 plant filter is empty by default, as in Reader1.
            StaticParameterValues rdr3PlantFilter = new StaticParameterValues(SectionDef.Reader3, ParamDef.PlantValue, 1306, string.Empty);

            StaticParameterValues rdr3CodePosition = new StaticParameterValues(SectionDef.Reader3, ParamDef.CodePosition, 1307, 0);
            rdr3CodePosition.Type = ParameterType.Integer;

            StaticParameterValues rdr3CodeLength = new StaticParameterValues(SectionDef.Reader3, ParamDef.CodeLength, 1308, 14);
            rdr3CodeLength.Type = ParameterType.Integer;

            // The Reader3 baud rate offers the same two values with a default of 57600.
            StaticParameterValues rdr3BaudRate = new StaticParameterValues(SectionDef.Reader3, ParamDef.BaudRate, 1309, 57600);
            rdr3BaudRate.Type = ParameterType.Enumerated; rdr3BaudRate.Options = new List<object>(new object[] { 57600, 115200 });

            // SectionDef.SerialPortCOM1
            StaticParameterValues spCom1BaudRate = new StaticParameterValues(SectionDef.SerialPortCOM1, ParamDef.BaudRate, 2101, 19200);
            // The COM1 baud rate is a free Integer defaulting to 19200 with no pair or options,
            // unlike the readers' two-value list.
            spCom1BaudRate.Type = ParameterType.Integer;

            // The parity choices are every member of System.IO.Ports.Parity, with Parity.None as
            // the default.
            StaticParameterValues spCom1Parity = new StaticParameterValues(SectionDef.SerialPortCOM1, ParamDef.Parity, 2102, Parity.None);
            spCom1Parity.Type = ParameterType.Enumerated; spCom1Parity.Options = EnumHelper.GetValues(typeof(Parity)).ConvertAll<object>(delegate(Enum par) { return par; });

            // The data bits default to 8 as an Integer with no pair.
            StaticParameterValues spCom1DataBits = new StaticParameterValues(SectionDef.SerialPortCOM1, ParamDef.DataBits, 2103, 8);
            spCom1DataBits.Type = ParameterType.Integer;

            // The stop bits list every member of System.IO.Ports.StopBits unfiltered, defaulting
            // to StopBits.One.
            StaticParameterValues spCom1StopBits = new StaticParameterValues(SectionDef.SerialPortCOM1, ParamDef.StopBits, 2104, StopBits.One);
            spCom1StopBits.Type = ParameterType.Enumerated; spCom1StopBits.Options = EnumHelper.GetValues(typeof(StopBits)).ConvertAll<object>(delegate(Enum sb) { return sb; });

            // The handshake choices are every System.IO.Ports.Handshake member, defaulting to
            // XOnXOff.
            StaticParameterValues spCom1Handshake = new StaticParameterValues(SectionDef.SerialPortCOM1, ParamDef.Handshake, 2105, Handshake.XOnXOff);
            spCom1Handshake.Type = ParameterType.Enumerated; spCom1Handshake.Options = EnumHelper.GetValues(typeof(Handshake)).ConvertAll<object>(delegate(Enum hs) { return hs; });

            // SectionDef.SerialPortCOM2
            StaticParameterValues spCom2BaudRate = new StaticParameterValues(SectionDef.SerialPortCOM2, ParamDef.BaudRate, 2201, 19200);
            // COM2 repeats the COM1 block with numbers 2201 to 2205 and identical defaults and
            // options.
            spCom2BaudRate.Type = ParameterType.Integer;

            // The parity list and default match COM1.
            StaticParameterValues spCom2Parity = new StaticParameterValues(SectionDef.SerialPortCOM2, ParamDef.Parity, 2202, Parity.None);
            spCom2Parity.Type = ParameterType.Enumerated; spCom2Parity.Options = EnumHelper.GetValues(typeof(Parity)).ConvertAll<object>(delegate(Enum par) { return par; });

            StaticParameterValues spCom2DataBits = new StaticParameterValues(SectionDef.SerialPortCOM2, ParamDef.DataBits, 2203, 8);
            spCom2DataBits.Type = ParameterType.Integer;

            // The stop bits and handshake entries for COM2 match COM1 one for one.
            StaticParameterValues spCom2StopBits = new StaticParameterValues(SectionDef.SerialPortCOM2, ParamDef.StopBits, 2204, StopBits.One);
            spCom2StopBits.Type = ParameterType.Enumerated; spCom2StopBits.Options = EnumHelper.GetValues(typeof(StopBits)).ConvertAll<object>(delegate(Enum sb) { return sb; });

            StaticParameterValues spCom2Handshake = new StaticParameterValues(SectionDef.SerialPortCOM2, ParamDef.Handshake, 2205, Handshake.XOnXOff);
            spCom2Handshake.Type = ParameterType.Enumerated; spCom2Handshake.Options = EnumHelper.GetValues(typeof(Handshake)).ConvertAll<object>(delegate(Enum hs) { return hs; });

            // SectionDef.SerialPortCOM3
            StaticParameterValues spCom3BaudRate = new StaticParameterValues(SectionDef.SerialPortCOM3, ParamDef.BaudRate, 2301, 19200); 
            // COM3 is the third copy, numbered 2301 to 2305, and each port's lists are built
            // separately.
            spCom3BaudRate.Type = ParameterType.Integer;

            // The COM3 parity is built the same way as COM1 and COM2.
            StaticParameterValues spCom3Parity = new StaticParameterValues(SectionDef.SerialPortCOM3, ParamDef.Parity, 2302, Parity.None);
            spCom3Parity.Type = ParameterType.Enumerated; spCom3Parity.Options = EnumHelper.GetValues(typeof(Parity)).ConvertAll<object>(delegate(Enum par) { return par; });

            StaticParameterValues spCom3DataBits = new StaticParameterValues(SectionDef.SerialPortCOM3, ParamDef.DataBits, 2303, 8);
            spCom3DataBits.Type = ParameterType.Integer;

            // The COM3 stop bits and handshake follow the same defaults.
            StaticParameterValues spCom3StopBits = new StaticParameterValues(SectionDef.SerialPortCOM3, ParamDef.StopBits, 2304, StopBits.One);
            spCom3StopBits.Type = ParameterType.Enumerated; spCom3StopBits.Options = EnumHelper.GetValues(typeof(StopBits)).ConvertAll<object>(delegate(Enum sb) { return sb; });

            StaticParameterValues spCom3Handshake = new StaticParameterValues(SectionDef.SerialPortCOM3, ParamDef.Handshake, 2305, Handshake.XOnXOff);
            spCom3Handshake.Type = ParameterType.Enumerated; spCom3Handshake.Options = EnumHelper.GetValues(typeof(Handshake)).ConvertAll<object>(delegate(Enum hs) { return hs; });

            // Don't change the following order
            StaticParameterValues dvPdfPrintIpAddress = new StaticParameterValues(SectionDef.Devices, ParamDef.PdfPrintIpAddress, 3002, string.Empty);
            // The pattern is the proxy address rule with a leading ^$ alternative, so an unset
            // printer address passes while a filled one must be a host name or a dotted quad.
            dvPdfPrintIpAddress.ValidationRegex = "^$|(?=^.{1,254}$)(^(?:(?!\\d+\\.)[a-zA-Z0-9_\\-]{1,63}\\.?)+(?:[a-zA-Z]{2,})$)|^(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$"; dvPdfPrintIpAddress.IsExportable = false;
            // The serial printer port lists every Port value with Port.None as the default and is
            // not exportable.
            StaticParameterValues dvSerialPrinterPort = new StaticParameterValues(SectionDef.Devices, ParamDef.SerialPrinterPort, 3003, Port.None); dvSerialPrinterPort.Type = ParameterType.Enumerated; dvSerialPrinterPort.Options = EnumHelper.GetValues(typeof(Port)).ConvertAll<object>(delegate(Enum p) { return p; }); dvSerialPrinterPort.IsExportable = false;
            StaticParameterValues dvBarcodeReaderInstalled = new StaticParameterValues(SectionDef.Devices, ParamDef.BarcodeReaderInstalled, 3004, false); dvBarcodeReaderInstalled.Type = ParameterType.Boolean; dvBarcodeReaderInstalled.IsExportable = false;
            // Remote reader support is a non-exportable boolean that also requires WriteMinLevel
            // 9.
            StaticParameterValues dvRemoteReaderSupport = new StaticParameterValues(SectionDef.Devices, ParamDef.RemoteReaderSupport, 3005, false); dvRemoteReaderSupport.Type = ParameterType.Boolean; dvRemoteReaderSupport.WriteMinLevel = 9; dvRemoteReaderSupport.IsExportable = false;
            // The options come from splitting Cvd.PDF_PRINT_GHOSTSCRIPT_DRIVERS on '|', giving one
            // string option per segment. The default is passed separately as a literal.
            StaticParameterValues dvPdfPrintDriver = new StaticParameterValues(SectionDef.Devices, ParamDef.PdfPrintDriver, 3006, "pxlmono"); dvPdfPrintDriver.Type = ParameterType.Enumerated; dvPdfPrintDriver.Options = new List<object>(CommonUtilities.ConstantValues.Cvd.PDF_PRINT_GHOSTSCRIPT_DRIVERS.Split('|')); dvPdfPrintDriver.IsExportable = false;
            // The PDF print timeout is 300 secs within [10,900], writable from level 6.
            StaticParameterValues dvPdfPrintTimeout = new StaticParameterValues(SectionDef.Devices, ParamDef.PdfPrintTimeout, 3007, 300); dvPdfPrintTimeout.Type = ParameterType.Integer; dvPdfPrintTimeout.Measure = "secs"; dvPdfPrintTimeout.WriteMinLevel = 6; dvPdfPrintTimeout.ValidationRegex = "[10,900]";


            // SectionDef.GPRS
            StaticParameterValues gpConnection = new StaticParameterValues(SectionDef.GPRS, ParamDef.Connection, 4001, "None"); gpConnection.Type = ParameterType.Enumerated; gpConnection.Options = CommonUtilities.RAS.RasEntry.Entries.ConvertAll<object>(delegate(string ent) { return ent; }); gpConnection.IsExportable = false;
            // The connection entry just above draws its options from RasEntry.Entries when
            // CreateList runs, so its choices follow the dial-up entries present then. The retry
            // delay here defaults to 600 secs, or 10 minutes, within [60,3600], one minute to one
            // hour.
            StaticParameterValues gpRetryDelay = new StaticParameterValues(SectionDef.GPRS, ParamDef.RetryDelay, 4002, 600); gpRetryDelay.Type = ParameterType.Integer; gpRetryDelay.WriteMinLevel = 6; gpRetryDelay.Measure = "secs"; gpRetryDelay.ValidationRegex = "[60,3600]";


            // SectionDef.LiteEngine
            StaticParameterValues leEnabled = new StaticParameterValues(SectionDef.LiteEngine, ParamDef.Enabled, 5001, false); leEnabled.Type = ParameterType.Boolean;
            // The startup delay is 10000 msec, or 10 seconds, within [500,60000]. The Enabled flag
            // above defaults to false, while the TandA Enabled flag defaults to true.
            StaticParameterValues leStartupDelay = new StaticParameterValues(SectionDef.LiteEngine, ParamDef.StartupDelay, 5002, 10000); leStartupDelay.Type = ParameterType.Integer; leStartupDelay.Measure = "msec"; leStartupDelay.WriteMinLevel = 6; leStartupDelay.ValidationRegex = "[500,60000]";
            // The message freeze timeout is 30 secs within [1,300].
            StaticParameterValues leMessageFreezeTimeout = new StaticParameterValues(SectionDef.LiteEngine, ParamDef.MessageFreezeTimeout, 5003, 30); leMessageFreezeTimeout.Type = ParameterType.Integer; leMessageFreezeTimeout.Measure = "secs"; leMessageFreezeTimeout.WriteMinLevel = 6; leMessageFreezeTimeout.ValidationRegex = "[1,300]";
            StaticParameterValues leValnotiaCardsSupport = new StaticParameterValues(SectionDef.LiteEngine, ParamDef.ValnotiaCardsSupport, 5004, false); leValnotiaCardsSupport.Type = ParameterType.Boolean;


            // SectionDef.TandA
            StaticParameterValues taStampReviewTimeout = new StaticParameterValues(SectionDef.TandA, ParamDef.StampReviewTimeout, 10001, 10); taStampReviewTimeout.Type = ParameterType.Integer; taStampReviewTimeout.Measure = "secs"; taStampReviewTimeout.ValidationRegex = "[5,900]";
            // The stamp review timeout above defaults to 10 secs within [5,900]. This temporary
            // status timeout defaults to 5 within [1,300].
            StaticParameterValues taTemporaryStatusTimeout = new StaticParameterValues(SectionDef.TandA, ParamDef.TemporaryStatusTimeout, 10002, 5); taTemporaryStatusTimeout.Type = ParameterType.Integer; taTemporaryStatusTimeout.Measure = "secs"; taTemporaryStatusTimeout.ValidationRegex = "[1,300]";
            // Each beep setting lists every BeepType value. Entry and exit default to DOS1, and
            // the error beep uses DOS2.
            StaticParameterValues taEntryBeep = new StaticParameterValues(SectionDef.TandA, ParamDef.EntryBeep, 10003, CommonUtilities.OS.BeepType.DOS1); taEntryBeep.Type = ParameterType.Enumerated; taEntryBeep.Options = EnumHelper.GetValues(typeof(CommonUtilities.OS.BeepType)).ConvertAll<object>(delegate(Enum bt) { return bt; });
            StaticParameterValues taExitBeep = new StaticParameterValues(SectionDef.TandA, ParamDef.ExitBeep, 10004, CommonUtilities.OS.BeepType.DOS1); taExitBeep.Type = ParameterType.Enumerated; taExitBeep.Options = EnumHelper.GetValues(typeof(CommonUtilities.OS.BeepType)).ConvertAll<object>(delegate(Enum bt) { return bt; });
            StaticParameterValues taErrorBeep = new StaticParameterValues(SectionDef.TandA, ParamDef.ErrorBeep, 10005, CommonUtilities.OS.BeepType.DOS2); taErrorBeep.Type = ParameterType.Enumerated; taErrorBeep.Options = EnumHelper.GetValues(typeof(CommonUtilities.OS.BeepType)).ConvertAll<object>(delegate(Enum bt) { return bt; });
            // The registration mode lists every RegistrationMode value, defaulting to
            // LeftEntryRightExit.
            StaticParameterValues taRegistrationMode = new StaticParameterValues(SectionDef.TandA, ParamDef.RegistrationMode, 10006, RegistrationMode.LeftEntryRightExit); taRegistrationMode.Type = ParameterType.Enumerated; taRegistrationMode.Options = EnumHelper.GetValues(typeof(RegistrationMode)).ConvertAll<object>(delegate(Enum dir) { return dir; });
            // The badge filter lists every BadgeFilterMode value, defaulting to Any.
            StaticParameterValues taBadgeFilter = new StaticParameterValues(SectionDef.TandA, ParamDef.BadgeFilter, 10007, BadgeFilterMode.Any); taBadgeFilter.Type = ParameterType.Enumerated; taBadgeFilter.Options = EnumHelper.GetValues(typeof(BadgeFilterMode)).ConvertAll<object>(delegate(Enum mode) { return mode; });
            // This Enabled flag is true by default, the opposite of the LiteEngine Enabled flag
            // above.
            StaticParameterValues taEnabled = new StaticParameterValues(SectionDef.TandA, ParamDef.Enabled, 10008, true); taEnabled.Type = ParameterType.Boolean;
            StaticParameterValues taDirectionLabels = new StaticParameterValues(SectionDef.TandA, ParamDef.DirectionLabels, 10009, false); taDirectionLabels.Type = ParameterType.Boolean;
            // The same-badge timeout defaults to 0, the lower number of [0,900].
            StaticParameterValues taSameBadgeReadTimeout = new StaticParameterValues(SectionDef.TandA, ParamDef.SameBadgeReadTimeout, 10010, 0); taSameBadgeReadTimeout.Type = ParameterType.Integer; taSameBadgeReadTimeout.Measure = "secs"; taSameBadgeReadTimeout.ValidationRegex = "[0,900]";

            // actualReaders joins three SectionDef names with '|' and becomes the shared default
            // for the five List settings that follow. Each of the three names also appears in
            // their options, so the default is a subset of the choices.
            string actualReaders = SectionDef.Reader1 + "|" + SectionDef.LiteReader1 +
                                    "|" + SectionDef.Lite_Biometry;

            // Type List pairs a '|'-joined default with an Options list of section names. Here
            // eight readers are offered, including Reader3 and Reader_Remote, while only three are
            // selected by default.
            StaticParameterValues taRegistration = new StaticParameterValues(SectionDef.TandA_Readers, ParamDef.Registration, 10101, actualReaders); 
            taRegistration.Type = ParameterType.List; taRegistration.Options = new List<object>();
            taRegistration.Options.Add(SectionDef.Reader1); taRegistration.Options.Add(SectionDef.Reader3); taRegistration.Options.Add(SectionDef.Reader_Remote); taRegistration.Options.Add(SectionDef.LiteReader1); taRegistration.Options.Add(SectionDef.LiteReader2); taRegistration.Options.Add(SectionDef.LiteReader3); taRegistration.Options.Add(SectionDef.Lite_Biometry); taRegistration.Options.Add(SectionDef.Lite_Serial);

            // The reason registration repeats the same eight options and three-reader default, but
            // with a fresh List, so adding a reader requires editing every such list.
            StaticParameterValues taReasonRegistration = new StaticParameterValues(SectionDef.TandA_Readers, ParamDef.ReasonRegistration, 10102, actualReaders);
            taReasonRegistration.Type = ParameterType.List; taReasonRegistration.Options = new List<object>();
            taReasonRegistration.Options.Add(SectionDef.Reader1); taReasonRegistration.Options.Add(SectionDef.Reader3); taReasonRegistration.Options.Add(SectionDef.Reader_Remote); taReasonRegistration.Options.Add(SectionDef.LiteReader1); taReasonRegistration.Options.Add(SectionDef.LiteReader2); taReasonRegistration.Options.Add(SectionDef.LiteReader3); taReasonRegistration.Options.Add(SectionDef.Lite_Biometry); taReasonRegistration.Options.Add(SectionDef.Lite_Serial);

            // The registration review uses the same option set and default as the two lists above.
            StaticParameterValues taRegistrationReview = new StaticParameterValues(SectionDef.TandA_Readers, ParamDef.RegistrationReview, 10103, actualReaders);
            taRegistrationReview.Type = ParameterType.List; taRegistrationReview.Options = new List<object>();
            taRegistrationReview.Options.Add(SectionDef.Reader1); taRegistrationReview.Options.Add(SectionDef.Reader3); taRegistrationReview.Options.Add(SectionDef.Reader_Remote); taRegistrationReview.Options.Add(SectionDef.LiteReader1); taRegistrationReview.Options.Add(SectionDef.LiteReader2); taRegistrationReview.Options.Add(SectionDef.LiteReader3); taRegistrationReview.Options.Add(SectionDef.Lite_Biometry); taRegistrationReview.Options.Add(SectionDef.Lite_Serial);

            // The service menu list again offers the eight readers and defaults to actualReaders.
            StaticParameterValues taServiceMenu = new StaticParameterValues(SectionDef.TandA_Readers, ParamDef.ServiceMenu, 10104, actualReaders);
            taServiceMenu.Type = ParameterType.List; taServiceMenu.Options = new List<object>();
            taServiceMenu.Options.Add(SectionDef.Reader1); taServiceMenu.Options.Add(SectionDef.Reader3); taServiceMenu.Options.Add(SectionDef.Reader_Remote);  taServiceMenu.Options.Add(SectionDef.LiteReader1); taServiceMenu.Options.Add(SectionDef.LiteReader2); taServiceMenu.Options.Add(SectionDef.LiteReader3); taServiceMenu.Options.Add(SectionDef.Lite_Biometry); taServiceMenu.Options.Add(SectionDef.Lite_Serial);

            // The notifications list has the same eight options and default, written on one line.
            StaticParameterValues taShowNotifications = new StaticParameterValues(SectionDef.TandA_Readers, ParamDef.ShowNotifications, 10105, actualReaders);
            taShowNotifications.Type = ParameterType.List; taShowNotifications.Options = new List<object>(); taShowNotifications.Options.Add(SectionDef.Reader1); taShowNotifications.Options.Add(SectionDef.Reader3); taShowNotifications.Options.Add(SectionDef.Reader_Remote); taShowNotifications.Options.Add(SectionDef.LiteReader1); taShowNotifications.Options.Add(SectionDef.LiteReader2); taShowNotifications.Options.Add(SectionDef.LiteReader3); taShowNotifications.Options.Add(SectionDef.Lite_Biometry); taShowNotifications.Options.Add(SectionDef.Lite_Serial);


            // The relay activation time is 500 msec within [0,32000].
            StaticParameterValues taRelay1ActivationTime = new StaticParameterValues(SectionDef.TandA_Relay1, ParamDef.ActivationTime, 10201, 500);
            taRelay1ActivationTime.Type = ParameterType.Integer; taRelay1ActivationTime.Measure = "msec"; taRelay1ActivationTime.ValidationRegex = "[0,32000]";

            // The relay entry readers default to empty, selecting none. The seven options leave
            // out Reader_Remote, unlike the TandA_Readers lists.
            StaticParameterValues taRelay1EntryReaders = new StaticParameterValues(SectionDef.TandA_Relay1, ParamDef.EntryReaders, 10202, string.Empty);
            taRelay1EntryReaders.Type = ParameterType.List; taRelay1EntryReaders.Options = new List<object>();
            taRelay1EntryReaders.Options.Add(SectionDef.Reader1); taRelay1EntryReaders.Options.Add(SectionDef.Reader3); taRelay1EntryReaders.Options.Add(SectionDef.LiteReader1); taRelay1EntryReaders.Options.Add(SectionDef.LiteReader2); taRelay1EntryReaders.Options.Add(SectionDef.LiteReader3); taRelay1EntryReaders.Options.Add(SectionDef.Lite_Biometry); taRelay1EntryReaders.Options.Add(SectionDef.Lite_Serial);

            // The exit readers mirror the entry readers: seven options without Reader_Remote and
            // an empty default.
            StaticParameterValues taRelay1ExitReaders = new StaticParameterValues(SectionDef.TandA_Relay1, ParamDef.ExitReaders, 10203, string.Empty);
            taRelay1ExitReaders.Type = ParameterType.List; taRelay1ExitReaders.Options = new List<object>();
            taRelay1ExitReaders.Options.Add(SectionDef.Reader1); taRelay1ExitReaders.Options.Add(SectionDef.Reader3); taRelay1ExitReaders.Options.Add(SectionDef.LiteReader1); taRelay1ExitReaders.Options.Add(SectionDef.LiteReader2); taRelay1ExitReaders.Options.Add(SectionDef.LiteReader3); taRelay1ExitReaders.Options.Add(SectionDef.Lite_Biometry); taRelay1ExitReaders.Options.Add(SectionDef.Lite_Serial);


            // Relay2 repeats Relay1 with numbers 10301 to 10303 and the same 500 msec default
            // within [0,32000].
            StaticParameterValues taRelay2ActivationTime = new StaticParameterValues(SectionDef.TandA_Relay2, ParamDef.ActivationTime, 10301, 500);
            taRelay2ActivationTime.Type = ParameterType.Integer; taRelay2ActivationTime.Measure = "msec"; taRelay2ActivationTime.ValidationRegex = "[0,32000]";

            // The Relay2 entry readers offer the same seven readers and start empty.
            StaticParameterValues taRelay2EntryReaders = new StaticParameterValues(SectionDef.TandA_Relay2, ParamDef.EntryReaders, 10302, string.Empty);
            taRelay2EntryReaders.Type = ParameterType.List; taRelay2EntryReaders.Options = new List<object>();
            taRelay2EntryReaders.Options.Add(SectionDef.Reader1); taRelay2EntryReaders.Options.Add(SectionDef.Reader3); taRelay2EntryReaders.Options.Add(SectionDef.LiteReader1); taRelay2EntryReaders.Options.Add(SectionDef.LiteReader2); taRelay2EntryReaders.Options.Add(SectionDef.LiteReader3); taRelay2EntryReaders.Options.Add(SectionDef.Lite_Biometry); taRelay2EntryReaders.Options.Add(SectionDef.Lite_Serial);

            // The Relay2 exit readers are built the same way as the Relay1 exit readers.
            StaticParameterValues taRelay2ExitReaders = new StaticParameterValues(SectionDef.TandA_Relay2, ParamDef.ExitReaders, 10303, string.Empty);
            taRelay2ExitReaders.Type = ParameterType.List; taRelay2ExitReaders.Options = new List<object>();
            taRelay2ExitReaders.Options.Add(SectionDef.Reader1); taRelay2ExitReaders.Options.Add(SectionDef.Reader3); taRelay2ExitReaders.Options.Add(SectionDef.LiteReader1); taRelay2ExitReaders.Options.Add(SectionDef.LiteReader2); taRelay2ExitReaders.Options.Add(SectionDef.LiteReader3); taRelay2ExitReaders.Options.Add(SectionDef.Lite_Biometry); taRelay2ExitReaders.Options.Add(SectionDef.Lite_Serial);


            // The print template name is explicitly a String, needs WriteMinLevel 9, and defaults
            // to a file name.
            StaticParameterValues taPrintTemplateName = new StaticParameterValues(SectionDef.TandA_Print, ParamDef.TemplateName, 10401, "TandA.txt");
            taPrintTemplateName.Type = ParameterType.String; taPrintTemplateName.WriteMinLevel = 9; taPrintTemplateName.ValidationRegex = "";

            // The print readers offer the same seven readers as the relay lists, with none
            // selected by default.
            StaticParameterValues taPrintReaders = new StaticParameterValues(SectionDef.TandA_Print, ParamDef.PrintReaders, 10402, string.Empty);
            taPrintReaders.Type = ParameterType.List; taPrintReaders.Options = new List<object>();
            taPrintReaders.Options.Add(SectionDef.Reader1); taPrintReaders.Options.Add(SectionDef.Reader3); taPrintReaders.Options.Add(SectionDef.LiteReader1); taPrintReaders.Options.Add(SectionDef.LiteReader2); taPrintReaders.Options.Add(SectionDef.LiteReader3); taPrintReaders.Options.Add(SectionDef.Lite_Biometry); taPrintReaders.Options.Add(SectionDef.Lite_Serial);

            // PrintOnlyWithReason has an empty default and no Type, options or pattern.
            StaticParameterValues taPrintOnlyWithReason = new StaticParameterValues(SectionDef.TandA_Print, ParamDef.PrintOnlyWithReason, 10403, string.Empty);

            // SectionDef.Menu
            StaticParameterValues mnuMainService = new StaticParameterValues(SectionDef.Menu, ParamDef.MainService, 11001, "submenu_main");
            // The main service choices are the string names of SubMenuID followed by those of
            // GenericModuleID. Union keeps the order in which names are first seen and drops a
            // name present in both enums, and ConvertAll boxes the strings to object. The default
            // is passed as a literal string.
            mnuMainService.Type = ParameterType.Enumerated; mnuMainService.Options = EnumHelper.GetValuesAsStrings(typeof(SubMenuID)).Union(EnumHelper.GetValuesAsStrings(typeof(GenericModuleID))).ToList().ConvertAll<object>(m => m);

            // SectionDef.ERM 
            StaticParameterValues ermMinPinLength = new StaticParameterValues(SectionDef.ERM, ParamDef.MinPinLength, 12001, 1); ermMinPinLength.Type = ParameterType.Integer; ermMinPinLength.Measure = "nr"; ermMinPinLength.ValidationRegex = "[1,10]"; ermMinPinLength.WriteMinLevel = 9;
            // The minimum and maximum PIN lengths share the pair [1,10], with defaults 1 and 6 and
            // WriteMinLevel 9. Nothing in this method requires the minimum to stay at or below the
            // maximum.
            StaticParameterValues ermMaxPinLength = new StaticParameterValues(SectionDef.ERM, ParamDef.MaxPinLength, 12002, 6); ermMaxPinLength.Type = ParameterType.Integer; ermMaxPinLength.Measure = "nr"; ermMaxPinLength.ValidationRegex = "[1,10]"; ermMaxPinLength.WriteMinLevel = 9;


            // GTL
            StaticParameterValues gtlMode = new StaticParameterValues(SectionDef.GTL, ParamDef.Mode, 13001, Mode.Disabled); gtlMode.Type = ParameterType.Enumerated; gtlMode.Options = EnumHelper.GetValues(typeof(Mode)).ConvertAll<object>(delegate(Enum md) { return md; }); gtlMode.WriteMinLevel = 9; gtlMode.IsExportable = false;
            // Like the GTL mode above, these three flags default to false, need WriteMinLevel 9
            // and are not exportable.
            StaticParameterValues gltFlagAbbinate = new StaticParameterValues(SectionDef.GTL, ParamDef.FlagAbbinate, 13002, false); gltFlagAbbinate.Type = ParameterType.Boolean; gltFlagAbbinate.WriteMinLevel = 9; gltFlagAbbinate.IsExportable = false;
            StaticParameterValues gltFlagQtaWorked = new StaticParameterValues(SectionDef.GTL, ParamDef.FlagQtaWorked, 13003, false); gltFlagQtaWorked.Type = ParameterType.Boolean; gltFlagQtaWorked.WriteMinLevel = 9; gltFlagQtaWorked.IsExportable = false;
            StaticParameterValues gltFlagQtaDiscarded = new StaticParameterValues(SectionDef.GTL, ParamDef.FlagQtaDiscarded, 13004, false); gltFlagQtaDiscarded.Type = ParameterType.Boolean; gltFlagQtaDiscarded.WriteMinLevel = 9; gltFlagQtaDiscarded.IsExportable = false;
            // A default of 50 stamps within [10,500] is half the default and far below the upper
            // number of the HRPortal equivalent.
            StaticParameterValues gltPushTransactionsMaxStamps = new StaticParameterValues(SectionDef.GTL, ParamDef.PushTransactionsMaxStamps, 13005, 50); gltPushTransactionsMaxStamps.Type = ParameterType.Integer; gltPushTransactionsMaxStamps.Measure = "nr"; gltPushTransactionsMaxStamps.WriteMinLevel = 6;  gltPushTransactionsMaxStamps.ValidationRegex = "[10,500]";
            // The review timeout is 120 secs, or two minutes, within [10,600].
            StaticParameterValues gltTransactionReviewTimeout = new StaticParameterValues(SectionDef.GTL, ParamDef.GTLTransactionReviewTimeout, 13006, 120); gltTransactionReviewTimeout.Type = ParameterType.Integer; gltTransactionReviewTimeout.Measure = "secs"; gltTransactionReviewTimeout.ValidationRegex = "[10,600]";
            // The start timeout is 15 secs within [5,600].
            StaticParameterValues gltTransactionStartTimeout = new StaticParameterValues(SectionDef.GTL, ParamDef.GTLTransactionStartTimeout, 13007, 15); gltTransactionStartTimeout.Type = ParameterType.Integer; gltTransactionStartTimeout.Measure = "secs"; gltTransactionStartTimeout.ValidationRegex = "[5,600]";
            // The view mode lists every GTLViewMode value, defaulting to Description, and is
            // non-exportable at level 9.
            StaticParameterValues gltViewMode = new StaticParameterValues(SectionDef.GTL, ParamDef.ViewMode, 13008, GTLViewMode.Description); gltViewMode.Type = ParameterType.Enumerated; gltViewMode.Options = EnumHelper.GetValues(typeof(GTLViewMode)).ConvertAll<object>(delegate(Enum vm) { return vm; }); gltViewMode.WriteMinLevel = 9; gltViewMode.IsExportable = false;
            // MaxRows defaults to 0 as an Integer with no pair.
            StaticParameterValues gltMaxRows = new StaticParameterValues(SectionDef.GTL, ParamDef.MaxRows, 13009, 0); gltMaxRows.Type = ParameterType.Integer; gltMaxRows.Measure = "nr"; gltMaxRows.WriteMinLevel = 9; gltMaxRows.IsExportable = false;
            // The search mode lists every GTLSearchMode value and defaults to Disabled.
            StaticParameterValues gltSearchMode = new StaticParameterValues(SectionDef.GTL, ParamDef.SearchMode, 13010, GTLSearchMode.Disabled); gltSearchMode.Type = ParameterType.Enumerated; gltSearchMode.Options = EnumHelper.GetValues(typeof(GTLSearchMode)).ConvertAll<object>(delegate(Enum sm) { return sm; }); gltSearchMode.WriteMinLevel = 9; gltSearchMode.IsExportable = false;
            // These last three GTL booleans set no level or export flag, unlike the earlier GTL
            // flags.
            StaticParameterValues gltGTLExitAfterCompletion = new StaticParameterValues(SectionDef.GTL, ParamDef.GTLExitAfterCompletion, 13011, false); gltGTLExitAfterCompletion.Type = ParameterType.Boolean;
            StaticParameterValues gltGTLStartFromTandA = new StaticParameterValues(SectionDef.GTL, ParamDef.GTLStartFromTandA, 13012, false); gltGTLStartFromTandA.Type = ParameterType.Boolean;
            StaticParameterValues gltGTLTandAExitAsGenericEnd = new StaticParameterValues(SectionDef.GTL, ParamDef.GTLTandAExitAsGenericEnd, 13013, false); gltGTLTandAExitAsGenericEnd.Type = ParameterType.Boolean;

            // HM3
            StaticParameterValues hm3ServiceType = new StaticParameterValues(SectionDef.HM3, ParamDef.ServiceType, 14001, HM3ServiceType.Disabled); hm3ServiceType.Type = ParameterType.Enumerated; hm3ServiceType.Options = EnumHelper.GetValues(typeof(HM3ServiceType)).ConvertAll<object>(delegate(Enum st) { return st; }); hm3ServiceType.WriteMinLevel = 9; hm3ServiceType.IsExportable = false;
            // The HM3 service type above is Enumerated with default Disabled. This flag and the
            // similar flags that follow default to false, need WriteMinLevel 9 and are excluded
            // from export.
            StaticParameterValues hm3AllowConsuptionListModification = new StaticParameterValues(SectionDef.HM3, ParamDef.AllowConsuptionListModification, 14002, false); hm3AllowConsuptionListModification.Type = ParameterType.Boolean; hm3AllowConsuptionListModification.WriteMinLevel = 9; hm3AllowConsuptionListModification.IsExportable = false;
            StaticParameterValues hm3AllowReprintConsuption = new StaticParameterValues(SectionDef.HM3, ParamDef.AllowReprintConsuption, 14003, false); hm3AllowReprintConsuption.Type = ParameterType.Boolean; hm3AllowReprintConsuption.WriteMinLevel = 9; hm3AllowReprintConsuption.IsExportable = false;
            // The missing-menu choice lists every HM3OpenOnMissingMenu value, defaulting to Dates.
            StaticParameterValues hm3OpenOnMissingMenu = new StaticParameterValues(SectionDef.HM3, ParamDef.OpenOnMissingMenu, 14004, HM3OpenOnMissingMenu.Dates); hm3OpenOnMissingMenu.Type = ParameterType.Enumerated; hm3OpenOnMissingMenu.Options = EnumHelper.GetValues(typeof(HM3OpenOnMissingMenu)).ConvertAll<object>(delegate(Enum md) { return md; }); hm3OpenOnMissingMenu.WriteMinLevel = 9; hm3OpenOnMissingMenu.IsExportable = false;
            StaticParameterValues hm3AllowDeleteReservation = new StaticParameterValues(SectionDef.HM3, ParamDef.AllowDeleteReservation, 14005, false); hm3AllowDeleteReservation.Type = ParameterType.Boolean; hm3AllowDeleteReservation.WriteMinLevel = 9; hm3AllowDeleteReservation.IsExportable = false;
            StaticParameterValues hm3AllowMultipleQuantity = new StaticParameterValues(SectionDef.HM3, ParamDef.AllowMultipleQuantity, 14006, false); hm3AllowMultipleQuantity.Type = ParameterType.Boolean; hm3AllowMultipleQuantity.WriteMinLevel = 9; hm3AllowMultipleQuantity.IsExportable = false;
            StaticParameterValues hm3ShowPrices = new StaticParameterValues(SectionDef.HM3, ParamDef.ShowPrices, 14007, false); hm3ShowPrices.Type = ParameterType.Boolean; hm3ShowPrices.WriteMinLevel = 9; hm3ShowPrices.IsExportable = false;
            // IdFakeDish defaults to empty and has no Type, unlike the booleans around it.
            StaticParameterValues hm3IdFakeDish = new StaticParameterValues(SectionDef.HM3, ParamDef.IdFakeDish, 14008, string.Empty); hm3IdFakeDish.WriteMinLevel = 9; hm3IdFakeDish.IsExportable = false;
            StaticParameterValues hm3CheckConsumeBeforeUniqueMenu = new StaticParameterValues(SectionDef.HM3, ParamDef.CheckConsumeBeforeUniqueMenu, 14009, false); hm3CheckConsumeBeforeUniqueMenu.Type = ParameterType.Boolean; hm3CheckConsumeBeforeUniqueMenu.WriteMinLevel = 9; hm3CheckConsumeBeforeUniqueMenu.IsExportable = false;
            StaticParameterValues hm3AccumulationMode = new StaticParameterValues(SectionDef.HM3, ParamDef.AccumulationMode, 14010, false); hm3AccumulationMode.Type = ParameterType.Boolean; hm3AccumulationMode.WriteMinLevel = 9; hm3AccumulationMode.IsExportable = false;
            StaticParameterValues hm3CompressedView = new StaticParameterValues(SectionDef.HM3, ParamDef.CompressedView, 14011, false); hm3CompressedView.Type = ParameterType.Boolean; hm3CompressedView.WriteMinLevel = 9; hm3CompressedView.IsExportable = false;
            StaticParameterValues hm3ShowMonthlyCost = new StaticParameterValues(SectionDef.HM3, ParamDef.ShowMonthlyCost, 14012, false); hm3ShowMonthlyCost.Type = ParameterType.Boolean; hm3ShowMonthlyCost.WriteMinLevel = 9; hm3ShowMonthlyCost.IsExportable = false;
            // ^\w{1,4}$ caps the currency caption at four word characters. "EURO" uses all four,
            // so a five-letter caption fails.
            StaticParameterValues hm3CurrencyCaption = new StaticParameterValues(SectionDef.HM3, ParamDef.CurrencyCaption, 14020, "EURO"); hm3CurrencyCaption.Type = ParameterType.String; hm3CurrencyCaption.ValidationRegex = "^\\w{1,4}$";
            // Delivery items may be 3, 4 or 6, given as boxed integers. The default 6 is the last
            // choice, and 5 is not offered.
            StaticParameterValues hm3DeliveryItems = new StaticParameterValues(SectionDef.HM3, ParamDef.DeliveryItems, 14021, 6); hm3DeliveryItems.Type = ParameterType.Enumerated; hm3DeliveryItems.Options = new List<object>(new object[] { 3, 4, 6 });
            // HM3 stamps default to 50 within [10,500], matching the GTL setting.
            StaticParameterValues hm3PushTransactionsMaxStamps = new StaticParameterValues(SectionDef.HM3, ParamDef.PushTransactionsMaxStamps, 14022, 50); hm3PushTransactionsMaxStamps.Type = ParameterType.Integer; hm3PushTransactionsMaxStamps.Measure = "nr"; hm3PushTransactionsMaxStamps.WriteMinLevel = 6; hm3PushTransactionsMaxStamps.ValidationRegex = "[10,500]";
            // BypassMenuList is a plain boolean with no level or export flag.
            StaticParameterValues hm3BypassMenuList = new StaticParameterValues(SectionDef.HM3, ParamDef.BypassMenuList, 14023, false); hm3BypassMenuList.Type = ParameterType.Boolean;
            // The variable name differs from the setting it creates: the entry registered is
            // ParamDef.HM3ExitAfterReservation under SectionDef.HM3.
            StaticParameterValues hm3NotRegisteredTermExit = new StaticParameterValues(SectionDef.HM3, ParamDef.HM3ExitAfterReservation, 14024, false); hm3NotRegisteredTermExit.Type = ParameterType.Boolean;
            // CustomDeliveryMode is one of the few entries with ReadMinLevel set, with both levels
            // at 9.
            StaticParameterValues hm3CustomDeliveryMode = new StaticParameterValues(SectionDef.HM3, ParamDef.CustomDeliveryMode, 14028, false); hm3CustomDeliveryMode.Type = ParameterType.Boolean; hm3CustomDeliveryMode.ReadMinLevel = 9; hm3CustomDeliveryMode.WriteMinLevel = 9;
            StaticParameterValues hm3KeyboardSearch = new StaticParameterValues(SectionDef.HM3, ParamDef.KeyboardSearch, 14029, false); hm3KeyboardSearch.Type = ParameterType.Boolean;
            // The after-reservation timeout is 15 secs within [1,600].
            StaticParameterValues hm3AfterReservationTimeout = new StaticParameterValues(SectionDef.HM3, ParamDef.HM3AfterReservationTimeout, 14030, 15); hm3AfterReservationTimeout.Type = ParameterType.Integer; hm3AfterReservationTimeout.Measure = "secs"; hm3AfterReservationTimeout.ValidationRegex = "[1,600]";
            // The pair [0,1] on this Integer leaves only the values 0 and 1, and the default is 0.
            StaticParameterValues hm3MealDishesListCustomOrder = new StaticParameterValues(SectionDef.HM3, ParamDef.MealDishesListCustomOrder, 14031, 0); hm3MealDishesListCustomOrder.Type = ParameterType.Integer; hm3MealDishesListCustomOrder.ValidationRegex = "[0,1]";

            // HM3_Print
            StaticParameterValues hm3PrintCopies = new StaticParameterValues(SectionDef.HM3_Print, ParamDef.PrintCopies, 14101, 0); hm3PrintCopies.Type = ParameterType.Integer; hm3PrintCopies.ValidationRegex = "[0,9]";
            // The HM3 print copies above default to 0 within [0,9]. The template name here is a
            // String at WriteMinLevel 9.
            StaticParameterValues hm3PrintTemplateName = new StaticParameterValues(SectionDef.HM3_Print, ParamDef.TemplateName, 14102, "HM3.txt"); hm3PrintTemplateName.Type = ParameterType.String; hm3PrintTemplateName.WriteMinLevel = 9; hm3PrintTemplateName.ValidationRegex = "";
            // The delivery template mirrors the print template: a String at WriteMinLevel 9 with a
            // file-name default.
            StaticParameterValues hm3PrintDeliveryTemplateName = new StaticParameterValues(SectionDef.HM3_Print, ParamDef.DeliveryTemplateName, 14103, "HM3_DELIV.txt"); hm3PrintDeliveryTemplateName.Type = ParameterType.String; hm3PrintDeliveryTemplateName.WriteMinLevel = 9; hm3PrintDeliveryTemplateName.ValidationRegex = "";

            // Veltalix
            StaticParameterValues edVELTALIX_TermCode = new StaticParameterValues(SectionDef.VELTALIX, ParamDef.VELTALIX_TermCode, 20001, 0);
            // The terminal code is an Integer defaulting to 0 and is not exportable. The shop code
            // on the next lines sets no export flag.
            edVELTALIX_TermCode.Type = ParameterType.Integer; edVELTALIX_TermCode.IsExportable = false;
            StaticParameterValues edVELTALIX_ShopCode = new StaticParameterValues(SectionDef.VELTALIX, ParamDef.VELTALIX_ShopCode, 20002, 0);
            edVELTALIX_ShopCode.Type = ParameterType.Integer;
            // The service URL can be read or written only at level 9, is not exportable, and must
            // pass the http or https URL pattern used earlier.
            StaticParameterValues edUrl = new StaticParameterValues(SectionDef.VELTALIX, ParamDef.Url, 20011, "https://vouchers.example/services/WSTransazioniCardGarriRex");
            edUrl.WriteMinLevel = 9; edUrl.ReadMinLevel = 9; edUrl.IsExportable = false; edUrl.ValidationRegex = "^http(s)?://([\\w-./:])+$";
            // This key entry sets both levels to 9 and excludes itself from export. It has no
            // Type.
            StaticParameterValues edSharedKey = new StaticParameterValues(SectionDef.VELTALIX, ParamDef.SharedKey, 20012, "SHARED_KEY_PLACEHOLDER");
            edSharedKey.WriteMinLevel = 9; edSharedKey.ReadMinLevel = 9; edSharedKey.IsExportable = false;
            // The test URL mirrors the main URL: both levels at 9, not exportable, and the same
            // URL pattern.
            StaticParameterValues edTestUrl = new StaticParameterValues(SectionDef.VELTALIX, ParamDef.TestUrl, 20021, "http://test.vouchers.example/services/WSTransazioniCardGarriRex");
            edTestUrl.WriteMinLevel = 9; edTestUrl.ReadMinLevel = 9; edTestUrl.IsExportable = false; edTestUrl.ValidationRegex = "^http(s)?://([\\w-./:])+$";
            // The test key mirrors the main key entry's levels and export flag.
            StaticParameterValues edTestSharedKey = new StaticParameterValues(SectionDef.VELTALIX, ParamDef.TestSharedKey, 20022, "SHARED_KEY_PLACEHOLDER");
            edTestSharedKey.WriteMinLevel = 9; edTestSharedKey.ReadMinLevel = 9; edTestSharedKey.IsExportable = false;
            // The transaction counter is an Integer starting at 0, writable only at level 9 and
            // not exportable, and it is the last entry CreateList defines.
            StaticParameterValues edVELTALIX_TransactionCounter = new StaticParameterValues(SectionDef.VELTALIX, ParamDef.VELTALIX_TransactionCounter, 20090, 0);
            edVELTALIX_TransactionCounter.Type = ParameterType.Integer; edVELTALIX_TransactionCounter.WriteMinLevel = 9; edVELTALIX_TransactionCounter.IsExportable = false;
        }
    }
}
