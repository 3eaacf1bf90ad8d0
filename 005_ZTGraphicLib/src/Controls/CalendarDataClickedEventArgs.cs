/*
 * Carries a clicked calendar day to event handlers: the constructor captures the date and its
 * marked flag once, and the two properties only read them back.
 */
using System;

namespace ZTGraphicLib.Controls
{

    public class CalendarDataClickedEventArgs
    {
        #region Public Properties

        /// <summary>
        /// The Data relative to the Object the user selected
        /// </summary>
        public DateTime SelectedDate
        {
            get { return _selectedDay; }
        }

        /// <summary>
        /// Returns the flag given to the constructor; nothing here works out whether the day is
        /// marked.
        /// </summary>
        public bool IsMarked
        {
            get { return _isMarked; }
        }
        #endregion

        #region Private Variables

        private DateTime _selectedDay;
        private bool _isMarked;
        #endregion

        #region Constructors

        public CalendarDataClickedEventArgs(DateTime selectedDay, bool isMarked)
        {
            _selectedDay = selectedDay;
            _isMarked = isMarked;
        }

        #endregion
    }
}
