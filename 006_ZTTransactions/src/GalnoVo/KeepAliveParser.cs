/*
 * Parses the text body of a GalnoVo keep-alive HTTP response, where key=value lines give the
 * server date, time and keep-alive period, file= headers introduce whole data files and cmd= lines
 * carry single commands. The constructor only splits the body into lines; DoParse must run before
 * the instance properties hold results. DoParse reads date, period, files and then commands, so a
 * command in the same response can override the incremental flag a file has just cleared. Parsed
 * records go into five static lists that every instance and caller shares until ClearLists empties
 * them, and ReleaseData, IsIncremental and ConsidleStatus are static as well, while the
 * per-response results are instance fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonUtilities;
using CommonUtilities.ExtensionMethods;

using ZTTransactions.Classes;
using ZTUtilities;
using ZTTransactions.ClassDbWrappers;
using ZTUtilities.Logging;
using BravoNor;

namespace ZTTransactions.GalnoVo
{
    class KeepAliveParser
    {
        #region [ Attibutes ]

        /// <summary>
        /// Body lines, each ending in '\n', which is re-added after the split so that a line's
        /// Length includes its terminator when file sizes are tallied.
        /// </summary>
        List<string> response;
        int _keepAlivePeriod;
        /// <summary>
        /// Static, so records accumulate across all parser instances and keep-alives until
        /// ClearLists; each list also carries the FileStatus of the last file parsed into it.
        /// </summary>
        static DataFileList<Alarm> _alarms = new DataFileList<Alarm>();
        static DataFileList<Reason> _reasons = new DataFileList<Reason>();
        static DataFileList<Subject> _subjects = new DataFileList<Subject>();
        static DataFileList<Badge> _badges = new DataFileList<Badge>();
        static DataFileList<Holiday> _holidays = new DataFileList<Holiday>();
        bool _receivedData;
        bool _receivedFile;
        bool _receivedCommand;
        bool _isCommandError;
        /// <summary>
        /// Set when a whole file or a finished command batch has arrived; it stays true until a
        /// caller resets it through the ReleaseData setter.
        /// </summary>
        static bool _releaseData = false;
        /// <summary>
        /// Survives between responses to remember that RM USERS/CARDS commands have been arriving,
        /// so that a later response with no commands can release the batch.
        /// </summary>
        static bool _downloadingCommands = false;
        static bool _isIncremental = false;
        static bool _considleStatus = false;
        /// <summary>
        /// Highest sent transaction id captured on CONSIDLE, reset to 0 on OFFLINE.
        /// </summary>
        static long _lastTransationId = 0;

        /// <summary>
        /// Stays MinValue until DoParse runs SetDateTime.
        /// </summary>
        DateTime _dateTimeServer = DateTime.MinValue;
        DateTime _recoverFrom;
        bool _recover = false;

        #endregion

        #region [ Properties ]

        public static DataFileList<Alarm> Alarms
        {
            get { return KeepAliveParser._alarms; }
        }
        public static DataFileList<Reason> Reasons
        {
            get { return KeepAliveParser._reasons; }
        }
        internal static DataFileList<Subject> Subjects
        {
            get { return KeepAliveParser._subjects; }
        }
        internal static DataFileList<Badge> Badges
        {
            get { return KeepAliveParser._badges; }
        }
        internal static DataFileList<Holiday> Holidays
        {
            get { return KeepAliveParser._holidays; }
        }
        public static bool ReleaseData
        {
            get { return KeepAliveParser._releaseData; }
            set { KeepAliveParser._releaseData = value; }
        }

        public DateTime DateTimeServer
        {
            get
            {
                return _dateTimeServer;
            }
        }
        public int KeepAlivePeriod
        {
            get
            {
                return _keepAlivePeriod;
            }
        }
        public bool DataReceived
        {
            get
            {
                return _receivedData;
            }
        }
        public bool FileReceived
        {
            get
            {
                return _receivedFile;
            }
        }
        /// <summary>
        /// Because the statuses are static, an Error from an earlier response persists until a good
        /// file with the same name arrives or ClearLists resets a non-empty list.
        /// </summary>
        public bool IsFileError
        {
            get
            {
                return Alarms.FileStatus == File_Status.Error
                    || Reasons.FileStatus == File_Status.Error
                    || Subjects.FileStatus == File_Status.Error
                    || Badges.FileStatus == File_Status.Error
                    || Holidays.FileStatus == File_Status.Error;
            }
        }
        public bool CommandReceived
        {
            get
            {
                return _receivedCommand;
            }
        }
        public bool IsCommandError
        {
            get
            {
                return _isCommandError;
            }
        }
        public static bool IsIncremental
        {
            get { return KeepAliveParser._isIncremental; }
            set { KeepAliveParser._isIncremental = value; }
        }
        public DateTime RecoverFrom
        {
            get
            {
                return _recoverFrom;
            }
        }
        public bool Recover
        {
            get
            {
                return _recover;
            }
        }
        public static bool ConsidleStatus
        {
            get
            {
                return KeepAliveParser._considleStatus;
            }
        }
        public static long LastTransactionId
        {
            get
            {
                return KeepAliveParser._lastTransationId;
            }
        }
        #endregion

        #region [ Public Methods ]

        public KeepAliveParser(string responseHttp)
        {
            response = responseHttp.Split('\n').ToList();
            // Splitting removes the '\n' terminators. Putting one back on every piece, including
            // the last piece, which had none, keeps line lengths comparable with the sizes in
            // file= headers.
            for (int i = 0; i < response.Count; i++)
            {
                response[i] += '\n';
            }
            _receivedData = (response.Count > 0);
            // This is only a text check on the whole body; the file rows themselves are read in
            // DoParse.
            _receivedFile = responseHttp.Contains("file=");
            if (_receivedData)
            {
                // List.Remove deletes only the first matching element, so one bare '\n' line and
                // one bare '\r\n' line are dropped. Any other blank lines stay in the list and
                // count toward a file's size if they fall inside its rows.
                response.Remove("\n");
                response.Remove("\r\n");
            }
        }
        /// <summary>
        /// Order matters: files run before commands, so a file sets IsIncremental to false and a
        /// later RM or unrecognised command in the same call sets it back to true.
        /// </summary>
        public void DoParse()
        {
            SetDateTime();
            SetKeepAlivePeriod();
            SetDataFromFiles();
            SetDataFromCommand();
        }
        /// <summary>
        /// A list's FileStatus is reset to NotReceived only when the list has items; an empty list
        /// keeps its old status, including Error.
        /// </summary>
        public static void ClearLists()
        {
            if (KeepAliveParser._reasons.Count > 0)
            {
                KeepAliveParser._reasons.Clear();
                KeepAliveParser._reasons.FileStatus = File_Status.NotReceived;
            }
            if (KeepAliveParser._alarms.Count > 0)
            {
                KeepAliveParser._alarms.Clear();
                KeepAliveParser._alarms.FileStatus = File_Status.NotReceived;
            }
            if (KeepAliveParser._subjects.Count > 0)
            {
                KeepAliveParser._subjects.Clear();
                KeepAliveParser._subjects.FileStatus = File_Status.NotReceived;
            }
            if (KeepAliveParser._badges.Count > 0)
            {
                KeepAliveParser._badges.Clear();
                KeepAliveParser._badges.FileStatus = File_Status.NotReceived;
            }
            if (KeepAliveParser._holidays.Count > 0)
            {
                KeepAliveParser._holidays.Clear();
                KeepAliveParser._holidays.FileStatus = File_Status.NotReceived;
            }
        }

        #endregion

        #region [ Private Methods ]

        void SetDateTime()
        {
            string serverDate = string.Empty;
            string serverTime = string.Empty;
            string keepAliveDate = string.Empty;

            // Every line is scanned and the last date= or time= line wins; a line that contains
            // date= is never also taken as time=.
            foreach (string line in response)
            {
                if (line.Contains("date="))
                {
                    serverDate = ExtractValueFromLine(line);
                }
                else if (line.Contains("time="))
                {
                    serverTime = ExtractValueFromLine(line);
                }
            }
            // Missing parts fall back to the local clock, e.g. when only date= was sent, the
            // server's date is combined with the local time in yyyyMMdd then HHmmss order.
            if (serverDate != string.Empty)
                keepAliveDate += serverDate;
            else
                keepAliveDate += DateTime.Today.ToString("yyyyMMdd");
            if (serverTime != string.Empty)
                keepAliveDate += serverTime;
            else
                keepAliveDate += DateTime.Now.ToString("HHmmss");

            _dateTimeServer = DataParser.ParseExactDateTime(keepAliveDate, "yyyyMMddHHmmss");
        }
        void SetKeepAlivePeriod()
        {
            string keepAliveString = string.Empty;
            foreach (string line in response)
            {
                // As with the date, the last keepaliveperiod= line wins; with no such line, the
                // empty string is passed to TryParse.
                if (line.Contains("keepaliveperiod="))
                {
                    keepAliveString = ExtractValueFromLine(line);
                }
            }
            ParseHelper.TryParse(keepAliveString, out _keepAlivePeriod);
        }
        void SetDataFromFiles()
        {
            string currentFileName = string.Empty;
            try
            {
                for (int index = 0; index < response.Count; index++)
                {
                    // A header has the form file=NAME,SIZE, and the lines after it are the rows of
                    // that file.
                    if (response[index].Contains("file="))
                    {
                        List<string> _dataTxtRows = new List<string>();
                        string downloadFilesResponse = ExtractValueFromLine(response[index]);
                        string[] responseTokens = downloadFilesResponse.Trim().Split(',');

                        currentFileName = responseTokens[0];
                        // A missing or non-numeric size throws here. The catch below then marks
                        // this file name Error and skips any later files in the response.
                        int bytes = int.Parse(responseTokens[1]);

                        // Rows are consumed until their lengths, terminators included, reach SIZE
                        // or the body ends. Example: with SIZE 10 and rows "abc\r\n" and "def\r\n"
                        // (5 characters each), two rows are read and readBytes ends at 10.
                        int readBytes = 0;
                        // Short-circuit evaluation matters here: once readBytes reaches the size,
                        // ++index is not evaluated, so index stays on the last row consumed and
                        // the for-loop increment moves on to the next unread line.
                        while (readBytes < bytes
                                && response.Count > ++index)
                        {
                            // The stored row has its '\r' and '\n' stripped, but the length added
                            // below still counts them.
                            _dataTxtRows.Add(RemoveEscape(response[index]));
                            readBytes += response[index].Length;
                        }
                        // If FillList throws, the three steps after it are skipped, so the file is
                        // not marked Ok or released.
                        FillList(currentFileName, _dataTxtRows);
                        KeepAliveParser._isIncremental = false;
                        SetFileReceivedStatus(currentFileName, File_Status.Ok);
                        KeepAliveParser._releaseData = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // currentFileName holds the file being read when the exception occurred, so only
                // that list is marked Error; earlier files in the response keep Ok.
                SetFileReceivedStatus(currentFileName, File_Status.Error);
                ExceptionManager.ManageClassException(ex);
            }
        }
        void SetDataFromCommand()
        {
            try
            {
                // Any cmd= line sets this flag, not only incremental ones; after the loop it
                // detects a response with no commands at all.
                bool foundIncrementalInResponse = false;
                for (int index = 0; index < response.Count; index++)
                {
                    if (response[index].Contains("cmd="))
                    {
                        foundIncrementalInResponse = true;
                        _receivedCommand = true;

                        string command = ExtractValueFromLine(response[index]);
                        // Deletion commands only clear the incremental flag; the lists are not
                        // touched here.
                        if (command.StartsWith("DEL USERS") ||
                            command.StartsWith("DEL CARDS"))
                        {
                            KeepAliveParser._isIncremental = false;
                        }
                        else if (command.StartsWith("RM"))
                        {
                            _isIncremental = true;

                            // "USERS ".Trim() is just "USERS", so this is a plain substring test.
                            // USERS is checked before CARDS, so a command that contains both
                            // becomes a Subject.
                            if (command.Contains("USERS ".Trim()))
                            {
                                KeepAliveParser._downloadingCommands = true;
                                // The record is the text LastSubstringFrom returns for "USERS ",
                                // with double quotes trimmed from both ends, and it goes through
                                // the same FillFromGalnoVoRow as a row of the users file.
                                var galnoVoData = command.LastSubstringFrom("USERS ")
                                                        .Trim(new char[] { '"' });
                                var item = new Subject();
                                item.FillFromGalnoVoRow(galnoVoData);
                                _subjects.Add(item);
                            }
                            else if (command.Contains("CARDS ".Trim()))
                            {
                                KeepAliveParser._downloadingCommands = true;
                                var galnoVoData = command.LastSubstringFrom("CARDS ")
                                                        .Trim(new char[] { '"' });
                                var item = new Badge();
                                item.FillFromGalnoVoRow(galnoVoData);
                                _badges.Add(item);
                            }
                        }
                        else if (command.StartsWith("RECOVER"))
                        {
                            // The keyword and every space are removed, and the remainder is parsed
                            // exactly as ddMMyyyy.
                            string dateArgument = command.Replace("RECOVER", string.Empty).Replace(" ", string.Empty);
                            DateTime recoverDate = DataParser.ParseExactDateTime(dateArgument, "ddMMyyyy");
                            _recover = true;
                            _recoverFrom = recoverDate;
                        }
                        else if (command.StartsWith("CONSIDLE"))
                        {
                            _considleStatus = true;
                            // Captures the highest already-sent transaction id from the database
                            // at the moment the command arrives.
                            _lastTransationId = TransactionDbWrapper.GetMaxIdSent();
                            LogWriter.WriteLogEntry("CONSIDLE command received", LogLevel.Info);
                        }
                        else if (command.StartsWith("OFFLINE"))
                        {
                            _considleStatus = false;
                            _lastTransationId = 0;
                            LogWriter.WriteLogEntry("OFFLINE command received", LogLevel.Info);
                        }
                        else
                        {
                            // Any other command counts as incremental and clears the command error
                            // flag.
                            _isIncremental = true;
                            _isCommandError = false;
                        }
                    }
                }
                // Ends a command download. Example: response 1 carries RM USERS lines and sets
                // _downloadingCommands, then response 2 has no cmd= line, so response 2 sets
                // ReleaseData and clears the flag.
                if (!foundIncrementalInResponse && _downloadingCommands)
                {
                    KeepAliveParser.ReleaseData = true;
                    _downloadingCommands = false;
                }
            }
            catch (Exception ex)
            {
                // One failing command skips the rest of this response's commands; records added
                // before it stay in the lists.
                _isCommandError = true;
                ExceptionManager.ManageClassException(ex);
            }
        }
        string ExtractValueFromLine(string line)
        {
            // Returns only the text between the first '=' and any second '=', with terminators
            // removed. Callers pass only lines containing a key= marker, so index 1 exists.
            return RemoveEscape(line.Split('=')[1]);
        }
        string RemoveEscape(string line)
        {
            return line.Replace("\r", string.Empty).Replace("\n", string.Empty);
        }
        void SetFileReceivedStatus(string fileName, File_Status status)
        {
            // The upper-cased name is compared with each type's GalnoVoServerFileName; a name that
            // matches none changes no status.
            if (fileName.ToUpper() == Alarm.GalnoVoServerFileName)
                _alarms.FileStatus = status;
            else if (fileName.ToUpper() == Reason.GalnoVoServerFileName)
                _reasons.FileStatus = status;
            else if (fileName.ToUpper() == Subject.GalnoVoServerFileName)
                _subjects.FileStatus = status;
            else if (fileName.ToUpper() == Badge.GalnoVoServerFileName)
                _badges.FileStatus = status;
            else if (fileName.ToUpper() == Holiday.GalnoVoServerFileName)
                _holidays.FileStatus = status;
        }
        /// <summary>
        /// The file name is re-checked for every row, and rows of a name that matches no type are
        /// dropped without error.
        /// </summary>
        void FillList(string fileName, List<string> _dataTxtRows)
        {
            try
            {
                foreach (var line in _dataTxtRows)
                {
                    if (fileName.ToUpper() == Alarm.GalnoVoServerFileName)
                    {
                        Alarm item = new Alarm();
                        item.FillFromGalnoVoRow(line);
                        _alarms.Add(item);
                    }
                    else if (fileName.ToUpper() == Reason.GalnoVoServerFileName)
                    {
                        Reason item = new Reason();
                        item.FillFromGalnoVoRow(line);
                        _reasons.Add(item);
                    }
                    else if (fileName.ToUpper() == Subject.GalnoVoServerFileName)
                    {
                        Subject item = new Subject();
                        item.FillFromGalnoVoRow(line);
                        _subjects.Add(item);
                    }
                    else if (fileName.ToUpper() == Badge.GalnoVoServerFileName)
                    {
                        Badge item = new Badge();
                        item.FillFromGalnoVoRow(line);
                        _badges.Add(item);
                    }
                    else if (fileName.ToUpper() == Holiday.GalnoVoServerFileName)
                    {
                        // Holiday rows hold several entries joined by '_', and entries equal to
                        // "000000" are skipped. Example: "A_B_000000" yields two Holiday items,
                        // built from A and B.
                        string[] holidays = line.Split('_');
                        foreach (var data in holidays.Where(x => x != "000000"))
                        {
                            Holiday item = new Holiday();
                            item.FillFromGalnoVoRow(data);
                            _holidays.Add(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Marks the list Error before rethrowing, so SetDataFromFiles's catch also handles
                // the failure; items added before the bad row remain in the list.
                SetFileReceivedStatus(fileName, File_Status.Error);
                throw ex;
            }
        }

        #endregion
    }
}
