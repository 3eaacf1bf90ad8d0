/*
 * Carries the data lists from one asynchronous receive to event handlers, along with a flag saying
 * whether the delivery is incremental. The internal constructor stores a list only when it is
 * non-null and either has items or forceZeroCount is set. Otherwise the matching property stays
 * null. So handlers can tell "nothing received" from "received empty" only when forcing is on.
 * Each property returns the stored list instance itself, typed as IEnumerable.
 */
using System;
using System.Collections.Generic;
using ZTTransactions.Classes;

namespace ZTTransactions
{
    public class AsyncDataReceivedEventArgs : EventArgs
    {
        List<Reason> _reasons;
        List<Alarm> _alarms;
        List<Subject> _subjects;
        List<Badge> _badges;
        List<WhiteListedBadge> _whiteListedBadges;
        List<Holiday> _holidays;
        private bool _isIncremental;

        public IEnumerable<Reason> Reasons { get { return _reasons; } }
        public IEnumerable<Alarm> Alarms { get { return _alarms; } }
        public IEnumerable<Subject> Subjects { get { return _subjects; } }
        public IEnumerable<Badge> Badges { get { return _badges; } }
        public IEnumerable<WhiteListedBadge> WhiteListedBadges { get { return _whiteListedBadges; } }
        public IEnumerable<Holiday> Holidays { get { return _holidays; } }
        public bool IsIncremental { get { return _isIncremental; } }

        /// <summary>
        /// With forceZeroCount false, badges holding 0 items leaves Badges null, while badges
        /// holding 3 items stores that same list. With forceZeroCount true, the empty list is kept
        /// and Badges enumerates nothing.
        /// </summary>
        internal AsyncDataReceivedEventArgs(List<Reason> reasons, List<Alarm> alarms, List<Subject> subjects, List<Badge> badges, List<Holiday> holidays, List<WhiteListedBadge> whiteListedBadges, bool isIncremental, bool forceZeroCount)
        {
            _isIncremental = isIncremental;
            if (reasons != null)
                if (reasons.Count > 0  || forceZeroCount)
                    _reasons = reasons;
            if (alarms != null)
                if (alarms.Count > 0 || forceZeroCount)
                    _alarms = alarms;
            if (subjects != null)
                if (subjects.Count > 0 || forceZeroCount)
                    _subjects = subjects;
            if (badges != null)
                if (badges.Count > 0 || forceZeroCount)
                    _badges = badges;
            if (whiteListedBadges != null)
                if (whiteListedBadges.Count > 0 || forceZeroCount)
                    _whiteListedBadges = whiteListedBadges;
            if (holidays != null)
                if (holidays.Count > 0 || forceZeroCount)
                    _holidays = holidays;
        }
        /// <summary>
        /// Drops empty lists, because forceZeroCount is passed as false.
        /// </summary>
        internal AsyncDataReceivedEventArgs(List<Reason> reasons, List<Alarm> alarms, List<Subject> subjects, List<Badge> badges, List<Holiday> holidays, List<WhiteListedBadge> whiteListedBadges, bool isIncremental)
            : this(reasons, alarms, subjects, badges, holidays, whiteListedBadges, isIncremental, false)
        {
            
        }
    }
}
