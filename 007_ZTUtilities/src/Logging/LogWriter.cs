/*
 * Buffers formatted log entries in memory and appends them to a rotating log file from one
 * low-priority writer thread. The first WriteLogEntry call reads the settings and starts the
 * thread. Each later call filters by level, formats the entry with FormatLogEntry and appends it
 * to messageBuffer under bufferSyncObject. WriteLine wakes the thread when a flush is forced or
 * the buffer grows past flushAfterBytes. Otherwise the thread wakes after flushAfterSeconds, moves
 * the buffer out, rotates files through CleanLogs and writes the batch. StopLogThread wakes the
 * thread for a last pass and waits for it to end.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using CommonUtilities;
using CommonUtilities.ExtensionMethods;
using CommonUtilities.SmartCard;
using BravoNor;
using ZTUtilities.Utility;
using ZTUtilities.WebServiceHandling;

namespace ZTUtilities.Logging
{
    internal class LogWriter
    {
        /// <summary>
        /// Shared by every caller and the writer thread; it is only appended to, or replaced by a
        /// new builder, while bufferSyncObject is held.
        /// </summary>
        static StringBuilder messageBuffer = new StringBuilder();
        /// <summary>
        /// Guards messageBuffer and also serialises first-time initialisation in WriteLogEntry.
        /// </summary>
        static Object bufferSyncObject = new Object();
        /// <summary>
        /// An auto-reset event, so each Set releases one wait of the writer thread and then resets.
        /// </summary>
        static AutoResetEvent logWriterThreadEvent;

        /// <summary>
        /// Becomes true only after the settings are read and the writer thread has started; until
        /// then entries are dropped.
        /// </summary>
        static bool initialized = false;
        static bool isRunning;
        static String logDir = String.Empty;
        static String logFileName = String.Empty;

        /// <summary>
        /// Debug until the settings are read, so CurrentLogLevel reports Debug before the first log
        /// call.
        /// </summary>
        static LogLevel _logLevel = LogLevel.Debug;

        /// <summary>
        /// These defaults are replaced by the configured values in InitializeLocal; numOfFiles 0
        /// keeps every rotated file and logFileSizeKB 0 turns rotation off (see CleanLogs).
        /// </summary>
        static int numOfFiles = 5;
        static int logFileSizeKB = 512;
        static int flushAfterBytes = 1024;
        static int flushAfterSeconds = 20;
        static String filePath = String.Empty;
        static String logEntryFormat;
        /// <summary>
        /// Text already taken from messageBuffer but not yet written, touched only by the writer
        /// thread; after a failed write it is kept and the next batch is appended to it.
        /// </summary>
        static String privateBuffer;
        static Thread writeFileThread;

        /// <summary>
        /// Formats line of text to log to file
        /// </summary>
        /// <param name="format">Output format</param>
        /// <param name="level">Level code</param>
        /// <param name="entryDateTime">EntryTime</param>
        /// <param name="threadName">Name of the thread</param>
        /// <param name="message">Messaje</param>
        /// <returns>line</returns>
        static String FormatLogEntry(String format,
                                    LogLevel level, DateTime entryDateTime, String threadName, String message)
        {
            // Date and time placeholders are handled by ZTStandardFormat first; the level, thread
            // name and message tokens are handled below.
            String formattedMessage = ZTStandardFormat.FormatAll(format, entryDateTime);
            // Matches "$level$" or "$level:N$". With "$level:3$" and Warning the text becomes
            // "War"; with no length only the first letter, "W", is kept.
            String levelPattern = @"\$level(\:(?<length>\d+))?\$";
            Regex levelRegex = new Regex(levelPattern);
            Match levelMatch = levelRegex.Match(formattedMessage);
            if (levelMatch.Success)
            {
                int len = 1;
                if (levelMatch.Groups["length"].Value != String.Empty)
                    len = Math.Min(level.ToString().Length, int.Parse(levelMatch.Groups["length"].Value));
                // Every match is replaced with the text sized by the first match's length.
                formattedMessage = levelRegex.Replace(formattedMessage, level.ToString().Substring(0, len));
            }
            else
                formattedMessage = formattedMessage.Replace("$level$", level.ToString().Substring(0, 1));

            // An unnamed thread has a null name, which String.Replace treats as removing the
            // token.
            formattedMessage = formattedMessage.Replace("$threadname$", threadName);
            // The message is inserted last, so placeholder-like text inside the message itself is
            // not replaced.
            formattedMessage = formattedMessage.Replace("$message$", message);

            return formattedMessage;
        }

        static void WriteLine(String message)
        {
            WriteLine(message, false);
        }

        /// <summary>
        /// The text is appended as given, with no line break added. The threshold counts
        /// characters, which equal bytes because the file is written as ASCII.
        /// </summary>
        static void WriteLine(String message, bool forced)
        {
            lock (bufferSyncObject)
            {
                messageBuffer.Append(message);

                if (forced || messageBuffer.Length > flushAfterBytes)
                    logWriterThreadEvent.Set();
            }
        }

        #region Cleaning logs
        /// <summary>
        /// Because the loop tests isRunning only at the end, the pass triggered by StopLogThread
        /// still writes whatever is buffered before the thread exits.
        /// </summary>
        static void WriteFile()
        {
            do
            {
                // Returns on a Set or when the interval runs out. The result is ignored, so the
                // buffer is checked in both cases.
                logWriterThreadEvent.WaitOne(flushAfterSeconds * 1000, false);
                try
                {
                    // Read without the lock; an entry added during this check is simply picked up
                    // on the next pass.
                    if (messageBuffer.Length > 0)
                    {
                        lock (bufferSyncObject)
                        {
                            // The buffer is swapped under the lock and the file I/O happens
                            // outside it, so callers never wait on the disk.
                            privateBuffer += messageBuffer.ToString();
                            messageBuffer = new StringBuilder();
                        }

                        // Rotation runs before the write, so once the current file is over the
                        // size limit this batch starts a fresh file.
                        CleanLogs();

                        SynchFileWriter.WriteFile(privateBuffer, filePath, Encoding.ASCII, true);
                        // Cleared only after a successful write. An exception skips this line and
                        // is swallowed, so the batch is retried with the next one.
                        privateBuffer = String.Empty;
                    }
                }
                catch (Exception)
                {
                }
            }
            while (isRunning);
        }

        /// <summary>
        /// Rename log files depends on configuration
        /// </summary>
        private static void CleanLogs()
        {
            // Rotation works only on the current log name inside logDir and does nothing while
            // that file is missing or within logFileSizeKB.
            String logFullPath = Path.Combine(logDir, logFileName);
            if (!File.Exists(logFullPath)) return;

            FileInfo currFile = new FileInfo(logFullPath);
            if (logFileSizeKB == 0 || currFile.Length <= logFileSizeKB * 1024)
                return;

            // For "app.log" this finds "app.log", "app.1.log", "app.2.log" and so on in logDir.
            var files = new System.Collections.Generic.List<String>(
                Directory.GetFiles(logDir,
                Path.GetFileNameWithoutExtension(logFileName) + "*" + Path.GetExtension(logFileName)));

            // The numbered files are ordered highest number first; the zero padding makes the
            // string sort match numeric order. The current file is added last, so every number is
            // freed before a lower one moves into it.
            files.Remove(logFullPath);
            files = files.OrderByDescending(
                (f) => LogNumber(f).ToString().PadLeft(5, '0')).ToList();

            files.Add(logFullPath);
            foreach (String logFile in files)
            {
                // For "app.log" the number is 0, so it becomes ".1". With numOfFiles 5,
                // "app.4.log" becomes ".5" and "app.5.log" (6 > 5) is deleted.
                int num = LogNumber(logFile);
                // The length of the old number plus its dot, handed to RenameInsertSuffix together
                // with the new suffix.
                int snum = num.ToString().Length + 1;
                FileInfo file = new FileInfo(logFile);
                num = num + 1;
                if (numOfFiles > 0 && num > numOfFiles)
                    file.Delete();
                else
                    file.RenameInsertSuffix("." + num, snum);
            }
        }

        /// <summary>
        /// Parses the last dot-separated part of the name without extension; when it is not
        /// numeric, TryParse leaves 0.
        /// </summary>
        private static int LogNumber(String fileName)
        {
            String logName = Path.GetFileNameWithoutExtension(fileName);
            int num = 0;
            Int32.TryParse(logName.LastSubstringFrom('.'), out num);

            return num;
        }
        #endregion


        /// <summary>
        /// Settings are read and the writer thread is started on first use. When anything throws,
        /// initialized stays false, entries are not kept, and the next log call tries again.
        /// </summary>
        static void InitializeLocal()
        {
            if (!initialized)
            {
                try
                {
                    // The directory is fixed here, not taken from configuration.
                    logDir = @"\Flash Disk\Logs";
                    logFileName = Configuration.GetValue(SectionDef.Logging, ParamDef.FileName);
                    _logLevel = (LogLevel)Configuration.GetValueAsEnum(SectionDef.Logging, ParamDef.Level, typeof(LogLevel));
                    numOfFiles = Configuration.GetValueAsInt(SectionDef.Logging, ParamDef.MaxFiles);
                    logFileSizeKB = Configuration.GetValueAsInt(SectionDef.Logging, ParamDef.MaxFileSize);
                    logEntryFormat = Configuration.GetValue(SectionDef.Logging, ParamDef.Format);
                    flushAfterBytes = Configuration.GetValueAsInt(SectionDef.Logging, ParamDef.AutoFlushMaxSize);
                    flushAfterSeconds = Configuration.GetValueAsInt(SectionDef.Logging, ParamDef.AutoFlushMaxTime);
                    filePath = Path.Combine(logDir, logFileName);

                    if (!Directory.Exists(logDir))
                        Directory.CreateDirectory(logDir);

                    // The event must exist before the thread starts, because WriteFile waits on it
                    // straight away.
                    logWriterThreadEvent = new AutoResetEvent(false);

                    writeFileThread = new Thread(WriteFile);
                    writeFileThread.Priority = ThreadPriority.Lowest;
                    // A foreground thread, so the process does not end until StopLogThread lets
                    // the loop finish.
                    writeFileThread.IsBackground = false;
                    writeFileThread.Start();

                    initialized = true;
                    isRunning = true;
                }
                catch (Exception)
                {
                }
            }
        }

        public static LogLevel CurrentLogLevel
        {
            get
            {
                return _logLevel;
            }
        }

        public static void WriteLogEntry(String messageLog, LogLevel levelMessage, bool forced)
        {
            // Until the settings are read, one caller at a time, so only one writer thread is
            // started; once read, no lock is taken here.
            if (!initialized)
                lock (bufferSyncObject)
                    InitializeLocal();
            // Lower enum values are more important; an entry is kept when its level is at or below
            // the configured level, once the settings are read and the writer thread runs.
            if (initialized && levelMessage <= _logLevel)
            {
                // Captured here on the calling thread; the writer thread only writes text that is
                // already formatted.
                String threadName = Thread.CurrentThread.Name;
                // The time stamp is the moment of the call, not the moment the entry reaches the
                // file.
                String formattedMessage = FormatLogEntry(logEntryFormat, levelMessage, DateTime.Now, threadName, messageLog);
                WriteLine(formattedMessage, forced);
            }
        }

        public static void StopLogThread()
        {
            // Does nothing if the writer thread was never started or has already been stopped.
            if (!isRunning) return;
            isRunning = false;
            if (logWriterThreadEvent != null)
                logWriterThreadEvent.Set();

            if (writeFileThread != null)
            {
                // Blocks until the final pass has written the remaining buffer.
                writeFileThread.Join();
            }
        }

        public static void WriteLogEntry(String messageLog, LogLevel levelMessage)
        {
            WriteLogEntry(messageLog, levelMessage, false);
        }

        public static void WriteLogEntryUnexpectedException(Exception ex, String friendlyMessage)
        {
            // Below Debug only the messages are logged; at Debug or higher the full
            // exception with stack trace is logged.
            if (_logLevel < LogLevel.Debug)
            {
                // The single-argument overload passes ex.Message as the friendly text, so in that
                // case the message is not repeated.
                if (friendlyMessage == ex.Message)
                    WriteLogEntry("Unexpected Exception: " + ex.Message, LogLevel.Error);
                else
                    WriteLogEntry("Unexpected Exception: " + friendlyMessage + "-->" + ex.Message, LogLevel.Error);
            }
            else
                WriteLogEntry("Unexpected Exception: " + friendlyMessage + "-->" + ex.ToString(), LogLevel.Error);
        }

        public static void WriteLogEntryUnexpectedException(Exception ex)
        {
            WriteLogEntryUnexpectedException(ex, ex.Message);
        }

        /// <summary>
        /// Logged at Forced level with a forced flush; any exception from logging is swallowed so
        /// this handler cannot throw.
        /// </summary>
        public static void WriteLogEntryUnmanagedException(Exception ex)
        {
            try
            {
                WriteLogEntry("Unmanaged exception: " + ex.ToString(), LogLevel.Forced, true);
            }
            catch { }
        }

        public static void WriteLogEntrySilentException(Exception ex)
        {
            WriteLogEntry("Silent exception: " + ex.ToString(), LogLevel.Error);
        }

        public static void WriteLogEntryAPDUResponse(APDUResponse r)
        {
            WriteLogEntry("APDU: " + r.ErrMessage, LogLevel.Error);
        }

        public static void WriteLogEntryServletRequest(LogLevel level, String normalResponse, String debugResponse, String url, ParameterInfo[] argsInfo, Object[] argsValue)
        {
            String param = GetArguments((argsInfo.Select((arg) => arg.Name)).ToArray(), argsValue);

            String response = String.Empty;
            // Only exactly Debug selects the debug text here, while WriteLogEntryGenericWebRequest
            // also uses it for levels above Debug.
            if (_logLevel == LogLevel.Debug)
                response = debugResponse;
            else
                response = normalResponse;

            WriteLogEntry(String.Format("HRPortal RequestUrl: {0}{3}Parameters: {1}{3}Response: {2}", url, param, response, Environment.NewLine), level);

        }

        public static void WriteLogEntryServletExcpetion(LogLevel level, ZTWebServiceException exception, String url, ParameterInfo[] paramInfo, Object[] valueInfo)
        {
            WriteLogEntryServletRequest(level, exception.FormattedMessage, exception.ToString(), url, paramInfo, valueInfo);
        }

        public static void WriteLogEntryGalnoVoRequest(LogLevel level, String url, String normalResponse, String debugResponse)
        {
            String param = String.Empty;

            var temp = url.Split('?');
            if (temp.Length > 1)
            {
                var paramlist = temp[1].Split('&');
                foreach (var item in paramlist)
                {
                    // A value that itself holds '=' keeps only its first part: "c=x=y" logs
                    // "c:=(x)".
                    var keyvalue = item.Split('=');
                    if(keyvalue.Length>1)
                    param += String.Format("{0}:=({1}),", keyvalue[0], keyvalue[1]);
                }
                param = param.TrimEnd(',');
            }

            String response = String.Empty;
            if (_logLevel == LogLevel.Debug)
                response = debugResponse;
            else
                response = normalResponse;

            WriteLogEntry(String.Format("GalnoVo RequestUrl: {0}{3}Parameters: {1}{3}Response: {2}", temp[0], param, response, Environment.NewLine), level);
        }

        public static void WriteLogEntryGenericWebRequest(LogLevel level, String normalResponse, String debugResponse, String url, String[] paramInfo, Object[] valueInfo)
        {
            String param = GetArguments(paramInfo, valueInfo);

            String response = String.Empty;

            if (_logLevel >= LogLevel.Debug)
                response = debugResponse;
            else
                response = normalResponse;

            WriteLogEntry(String.Format("RequestUrl: {0}{3}Parameters: {1}{3}Response: {2}", url, param, response, Environment.NewLine), level);
        }

        public static void WriteLogEntryGenericWebException(LogLevel level, ZTWebServiceException exception, String url, String[] paramInfo, Object[] valueInfo)
        {
            String param = GetArguments(paramInfo, valueInfo);

            String response = String.Empty;
            if (_logLevel == LogLevel.Debug)
                response = exception.ToString();
            else
                response = exception.FormattedMessage;

            WriteLogEntry(String.Format("RequestUrl: {0}{3}Parameters: {1}{3}Response: {2}", url, param, response, Environment.NewLine), level);
        }

        public static void WriteLogMessageProcessing(LogLevel level, long idMessage, long cpRowNum, String message, String acknowledgement, String response)
        {
            WriteLogEntry(String.Format("End processing Message:{0}, MessageID:{4}, CPROWNUM:{1}, Acknowledgement:{2}, Response:{3}", message, cpRowNum, acknowledgement, response, idMessage), level);
        }

        public static void WriteLogMessageStartProcessing(long idMessage, long cpRowNum, String message)
        {
            WriteLogEntry(String.Format("Start processing Message:{0}, MessageID:{2}, CPROWNUM:{1}", message, cpRowNum, idMessage), LogLevel.Debug);
        }

        public static void WriteLogEntryWin32(LogLevel level, int errorCode)
        {
            WriteLogEntry("Win32Exception: " + new System.ComponentModel.Win32Exception(errorCode).Message, level);
        }

        /// <summary>
        /// Names and values are paired up to the shorter array, so {"id","name"} with {5} gives
        /// "id:=(5)". A null for either array gives an empty string.
        /// </summary>
        static String GetArguments(String[] argsInfo, Object[] argsValue)
        {
            String param = String.Empty;

            if (argsValue != null && argsInfo != null)
            {
                var size = Math.Min(argsInfo.Length, argsValue.Length);
                for (int i = 0; i < size; i++)
                {
                    param += String.Format("{0}:=({1}),", argsInfo[i], argsValue[i]);
                }
                param = param.TrimEnd(',');
            }
            return param;
        }

    }
}
