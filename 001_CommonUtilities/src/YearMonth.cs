/*
 * Represents a calendar month as a year and month pair compared by value. Equality, hashing and
 * the ordering operators all compare year first and month second, so instances can serve as
 * dictionary keys and as range bounds. FirstDay and LastDay convert a month to DateTime bounds,
 * AddMonths does month arithmetic with a year carry, and ToString replaces year and month tokens
 * in a format string. No member changes an instance after construction; AddMonths returns a new
 * object.
 */
using System;
using CommonUtilities.Localization;

namespace CommonUtilities
{
    public class YearMonth
    {
        #region predefined values

        /// <summary>
        /// Bounds of the allowed range, 0001-01 and 9999-12.
        /// </summary>
        static public readonly YearMonth MinValue = new YearMonth(1,1);
        static public readonly YearMonth MaxValue = new YearMonth(9999,12);

        #endregion

        #region properties

        public int Month
        {
            get { return _month; }
        }

        public int Year
        {
            get { return _year; }
        }

        /// <summary>
        /// The first day of the month: i.e. DateTime(2008,4,1) for 2008-04
        /// </summary>
        public DateTime FirstDay
        {
            get { return new DateTime(_year, _month, 1); }
        }

        /// <summary>
        /// The last day of the month: i.e. DateTime(2008,4,30) for 2008-04
        /// </summary>
        public DateTime LastDay
        {
            get 
            {
                // 9999-12 is handled apart because adding a month to its first day would pass the
                // DateTime range; DateTime.MaxValue is the last tick of 9999-12-31, not its
                // midnight.
                if (this == MaxValue)
                {
                    return DateTime.MaxValue;
                }
                else
                {
                    // First day plus one month minus one day: for 2008-02, 2008-03-01 minus a day
                    // gives 2008-02-29.
                    DateTime firstDayNextMonth = FirstDay;
                    firstDayNextMonth = firstDayNextMonth.AddMonths(+1);
                    firstDayNextMonth = firstDayNextMonth.AddDays(-1);
                    return firstDayNextMonth;
                }
            }
        }

        static public YearMonth Current
        {
            get
            {
                // Built from the local date that DateTime.Today returns.
                DateTime today = DateTime.Today;
                return new YearMonth(today.Year, today.Month);
            }
        }

        #endregion

        #region constructors

        public YearMonth():this(1,1)
        {
        }

        /// <summary>
        /// These starting values are always overwritten, since both constructors end in the
        /// two-argument one.
        /// </summary>
        int _month = 1, _year = 1;

        /// <summary>
        /// Constructs a year-month object
        /// </summary>
        /// <param name="year">The complete year, i.e. 2007, 2008, etc. valid range: 0001 - 9999</param>
        /// <param name="month">The month of the year 1-12</param>
        public YearMonth(int year, int month)
        {
            // Years outside 1 to 9999, the DateTime year range, throw ArgumentException.
            if (year > 9999 || year < 1)
            {
                throw new ArgumentException();
            }
            _year = year;
            _month = month;
        }

        #endregion Constructors

        #region Operators

        #region Eq

        public override bool Equals(object obj)
        {
            // Compares by value, as == and GetHashCode do.
            YearMonth ym = obj as YearMonth;
            // The cast makes this a reference check; the overloaded != would read fields of a null
            // ym and throw.
            return ((object)ym != null) && (this == ym);
        }


        static public bool operator == ( YearMonth ym1, YearMonth ym2)
        {
            return ((ym1._year == ym2._year) && (ym1._month == ym2._month));
        }

        static public bool operator != ( YearMonth ym1, YearMonth ym2)
        {
            return ((ym1._year != ym2._year) || (ym1._month != ym2._month));
        }

        #endregion

        #region Greater/Less

        /// <summary>
        /// Years decide first and months only break a tie, so 2007-12 is less than 2008-01.
        /// </summary>
        static public bool operator > ( YearMonth ym1, YearMonth ym2)
        {
            if (ym1._year > ym2._year)
            {
                return true;
            }
            else if (ym1._year == ym2._year)
            {
                if (ym1._month > ym2._month)
                {
                    return true;
                }
            }

            return false;
        }

        static public bool operator >= ( YearMonth ym1, YearMonth ym2)
        {
            if (ym1._year > ym2._year)
            {
                return true;
            }
            else if (ym1._year == ym2._year)
            {
                if (ym1._month >= ym2._month)
                {
                    return true;
                }
            }

            return false;
        }

        static public bool operator < ( YearMonth ym1, YearMonth ym2)
        {
            if (ym1._year < ym2._year)
            {
                return true;
            }
            else if (ym1._year == ym2._year)
            {
                if (ym1._month < ym2._month)
                {
                    return true;
                }
            }

            return false;
        }

        static public bool operator <= (YearMonth ym1, YearMonth ym2)
        {
            if (ym1._year < ym2._year)
            {
                return true;
            }
            else if (ym1._year == ym2._year)
            {
                if (ym1._month <= ym2._month)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion 

        #endregion

        #region AddMonths

        /// <summary>
        /// Create a new YearMonth object by adding (or subtracting) the required number of month to the current object.
        /// </summary>
        /// <param name="months">Number of months to add (or subtract)</param>
        /// <returns>The new YearMonth object</returns>
        public YearMonth AddMonths(int months)
        {
            // The C# remainder keeps the sign, so whole years go to newYear and the rest, between
            // -11 and 11, to newMonth, fixed by one year below: 2008-11 plus 3 gives month 14,
            // then 2009-02; 2008-02 minus 3 gives month -1, then 2007-11.
            int newMonth = this._month + (months % 12);
            int newYear = this.Year + (months / 12);

            if (newMonth > 12)
            {
                newMonth = newMonth - 12;
                newYear++;
            }

            if (newMonth < 1)
            {
                newMonth = 12 + newMonth;
                newYear--;
            }

            // The result passes through the constructor, so a year outside 1 to 9999 throws
            // ArgumentException.
            YearMonth ym = new YearMonth(newYear, newMonth);

            return ym;
        }

        #endregion

        public override int GetHashCode()
        {
            // With months 1 to 12 this packs year and month without collisions, for example
            // 2008-04 gives 200804, and equal values give equal codes as Equals requires.
            return (_year * 100) + _month;
        }


        #region override ToString

        public override string ToString()
        {
            // The default form is year-dash-month, for example 2008-04.
            return this.ToString("YYYY-MM");
        }

        public string ToString(string format)
        {
        
            // The format is upper-cased first, so yyyy-mm works too and other letters come out
            // upper-case; MMMM is replaced before MMM and MM, since the shorter token would
            // otherwise eat part of the longer one.
            return format.ToUpper().Replace("YYYY", _year.ToString("0000"))
                                   .Replace("MMMM", Localize.GetFormattedDateTime(FirstDay, "MMMM"))
                                   .Replace("MMM", Localize.GetFormattedDateTime(FirstDay, "MMM"))
                                   .Replace("MM", _month.ToString("00"));
        }
        #endregion
    }
}
