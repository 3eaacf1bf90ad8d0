/*
 * Decides whether a scheduled job is due at a given minute and runs it, using five crontab-style
 * text fields and a holiday list shared by all jobs. Each field is kept as text and parsed again
 * into a list of allowed values every time CheckExecutionTime reads it, so a bad field is logged
 * on each check, not once at construction. LoadHolidays must be called before any
 * CheckExecutionTime, because the static holiday list is read without a null check. ExecuteJob
 * runs the delegate and turns its result or any exception into a log entry and a boolean.
 */
using System;
using System.Collections.Generic;

using CommonUtilities;
using BravoNor;
using ZTUtilities.Logging;

namespace ZTUtilities.Crontab
{
    class Cronjob
    {
        /// <summary>
        /// Actions code the cron ask for
        /// </summary>        
        public delegate bool JobAction();
        private String _name;
        private JobAction _job;
        private String _minutes;
        private String _hours;
        private String _mDays;
        private String _months;
        private String _wDays;
        /// <summary>
        /// Shared by every Cronjob instance; its dates are compared with the date part of the
        /// tested time.
        /// </summary>
        private static List<DateTime> _holidays;
        private int _jobType;
        /// <summary>
        /// False until the first parse failure, so the first bad field is logged at Admin level and
        /// later ones at Warning.
        /// </summary>
        private bool _loggedError;        

        /// <summary>
        /// Job description
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int JobType
        {
            get { return _jobType; }
            set { _jobType = value; }
        }

        public JobAction Job
        {
            get { return _job; }
            set { _job = value; }
        }


        private List<int> Minutes
        {
            get { return ParseTimes(_minutes, 0, 59); }
        }
        private List<int> Hours
        {
            get { return ParseTimes(_hours, 0, 23); }
        }
        private List<int> MonthDays
        {
            get { return ParseTimes(_mDays, 1, 31); }
        }
        private List<int> Months
        {
            get { return ParseTimes(_months, 1, 12); }
        }
        private List<int> WeekDays
        {
            get { return ParseTimes(_wDays, 0, 6); }
        }
        private bool OnHoliday
        {
            // A week-day field of "*" or one containing "7" lets the job run on holiday dates;
            // DayOfWeek only runs 0 to 6, so "7" never matches a weekday and serves only as this
            // flag.
            get { return _wDays.Contains("7") || _wDays == "*"; }
        }

        public static void LoadHolidays(List<DateTime> holidays)
        {
            _holidays = holidays;
        }

        public Cronjob(String minutes, String hours, String dayOfMonth, String months, String dayOfWeek)
        {
            _minutes = minutes;
            _hours = hours;
            _mDays = dayOfMonth;
            _months = months;
            _wDays = dayOfWeek;
        }

        public bool CheckExecutionTime(DateTime testDateTime)
        {
            // All six conditions must hold, so day of month and day of week both have to match;
            // DayOfWeek gives Sunday as 0. Example: fields "0","8","*","*","1-5" match 08:00
            // Monday to Friday, unless the date is a holiday.
            return Contains(Months, testDateTime.Month)
                && Contains(MonthDays, testDateTime.Day)
                && Contains(WeekDays, (int)testDateTime.DayOfWeek)
                && Contains(Hours, testDateTime.Hour)
                && Contains(Minutes, testDateTime.Minute)
                && (!_holidays.Contains(testDateTime.Date) || OnHoliday);
        }

        public bool ExecuteJob()
        {
            // The timestamp is taken before the job runs, so the log shows its start time.
            String jobLogInfo = "CRONTAB " + DateTime.Now.ToString("HH:mm:ss") + " - " + _name;
            try
            {                
                bool jobStatus = _job();
                if (jobStatus)
                {
                    LogWriter.WriteLogEntry(jobLogInfo + " executed", LogLevel.Info);
                }
                else
                {
                    LogWriter.WriteLogEntry(jobLogInfo + " not executed", LogLevel.Warning);                    
                }
                return jobStatus;
            }
            catch (Exception ex)
            {
                // A job that throws, including a null delegate, is logged and reported as not run.
                ExceptionManager.ManageClassException(ex, jobLogInfo + " exception");
                return false;
            }
        }


        private bool Contains(List<Int32> timeValues, Int32 compareValue)
        {
            // -1 is the marker ParseTimes emits for a bare "*", so it matches any value.
            return timeValues.Contains(compareValue) || timeValues.Contains(-1);
        }
        
        private List<Int32> ParseTimes(String timeData, Int32 minNr, Int32 maxNr)
        {
            try
            {
                List<Int32> ret = new List<Int32>();
                String[] crontabRanges = timeData.Split(',');
                foreach (String range in crontabRanges)
                {
                    Int32 iniTime = 0;
                    Int32 endTime = 0;
                    Int32 modTime = 0;

                    String[] timeRange = range.Split('-', '/');
                    if (timeRange[0] == "*")
                    {
                        if (timeRange.Length > 1)
                        {
                            // if its like "*/1", modTimes mean steps like (0, 1, 2) or (0, 2, 4)
                            iniTime = minNr;
                            endTime = maxNr;
                            modTime = Int32.Parse(timeRange[1]);
                        }
                        else
                        {
                            // A bare "*" becomes the single value -1, the wildcard that Contains
                            // recognises.
                            iniTime = -1;
                            endTime = -1;
                            modTime = 1;
                        }
                    }
                    else
                    {
                        iniTime = Int32.Parse(timeRange[0]);
                        // A single number such as "5" gives start and end 5 with step 1, so
                        // exactly one value; explicit values are not checked against minNr or
                        // maxNr.
                        endTime = timeRange.Length > 1 ? Int32.Parse(timeRange[1]) : Int32.Parse(timeRange[0]);
                        modTime = timeRange.Length > 2 ? Int32.Parse(timeRange[2]) : 1;
                    }

                    for (Int32 i = iniTime; i <= endTime; i += modTime)
                    {
                        ret.Add(i);
                    }
                }
                return ret;
            }
            catch (Exception)
            {
                LogWriter.WriteLogEntry(String.Format("Invalid crontab value \"{0}\" on job \"{1}\"", timeData, _name), _loggedError ? LogLevel.Warning : LogLevel.Admin);
                _loggedError = true;
                // An empty list makes Contains false for this field, so the job never matches
                // until the field is valid.
                return new List<Int32>();
            }
        }
    }
}
