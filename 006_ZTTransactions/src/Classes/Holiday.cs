using System;
using ZTUtilities.WebServiceHandling;
using ZTUtilities.Utility;
using ZTTransactions.HRPortal;
using BravoNor;

namespace ZTTransactions.Classes
{
    public class Holiday : IHRPortalData
    {
        private string _dayOfYear = string.Empty;
        private int _year = 0;
        private bool _halfHoliday = false;
        private bool _previousHalfHoliday = false;
        private bool _companyClosure = false;

        /// <summary>
        /// Calendar file name used for rows read with FillFromGalnoVoRow.
        /// </summary>
        internal static string GalnoVoServerFileName
        {
            get { return "CALENDAR.TXT"; }
        }

        /// <summary>
        /// Día en formato MMDD
        /// </summary>
        public string DayOfYear
        {
            get { return _dayOfYear; }
            internal set { _dayOfYear = value; }
        }
        public int Year
        {
            get { return _year; }
            internal set { _year = value; }
        }
        public bool HalfHoliday
        {
            get { return _halfHoliday; }
            internal set { _halfHoliday = value; }
        }
        public bool PreviousHalfHoliday
        {
            get { return _previousHalfHoliday; }
            internal set { _previousHalfHoliday = value; }
        }
        public bool CompanyClosure
        {
            get { return _companyClosure; }
            internal set { _companyClosure = value; }
        }
        /// <summary>
        /// En el caso de que el día sea válido, devuelve un objeto de tipo DateTime con el día, el mes y el año del calendario
        /// </summary>
        public DateTime Date
        {
            get
            {
                // The first two characters are read as the day and the last two as the month. Left
                // padding makes "512" into "0512", which gives 5 December. An impossible day or
                // month throws ArgumentOutOfRangeException.
                return new DateTime(_year, int.Parse(_dayOfYear.PadLeft(4, '0').Substring(2, 2)), int.Parse(_dayOfYear.PadLeft(4, '0').Substring(0, 2)));
            }
        }

        public Holiday()
        {
        }

        /// <summary>
        /// Copies the day and flags into another year. Date can throw for the new year if that day
        /// does not exist there, e.g. "2902" in a non-leap year.
        /// </summary>
        public Holiday(Holiday fromHoliday, int newYear)
        {
            this.DayOfYear = fromHoliday.DayOfYear;
            this.Year = newYear;
            this.CompanyClosure = fromHoliday.CompanyClosure;
            this.PreviousHalfHoliday = fromHoliday.PreviousHalfHoliday;
            this.HalfHoliday = fromHoliday.HalfHoliday;
        }

        internal void FillFromGalnoVoRow(string row)
        {
            /*
                44SSSSMMAA1111111111111111111111111111111111111111111111111111111111111111111111111111111111111111
                ^
                |Tipo de registro
                  ^^^
                  MMDD
                    ^^
                    AA
                       ^^^^...
                      Átomos flexibles = 1, pero sólo pondré el A1 que es el que se usa para determinar el día cerrado
            */
            _dayOfYear = row.Substring(0, 4);
            // The two-digit year is taken as 20xx: "24" becomes 2024.
            _year = int.Parse("20" + row.Substring(4, 2));
            _halfHoliday = false;
            _previousHalfHoliday = false;
            // Rows from the calendar file always mean a full closure, never a half holiday.
            _companyClosure = true;
        }

        public void FillFromHRPortalRow(string row)
        {
            // Only "S" sets a flag; any other value, including lowercase "s", leaves it false.
            string[] p = Global.SplitWBSRow(row, 5);
            _dayOfYear = p[0];
            _year = int.Parse(p[1]);
            _halfHoliday = p[2] == "S";
            _previousHalfHoliday = p[3] == "S";
            _companyClosure = p[4] == "S";
        }
    }
}
