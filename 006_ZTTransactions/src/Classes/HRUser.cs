/*
 * Groups the badge, subject, employee, login data, PIN and module list of one HR portal user,
 * mostly built by FillFromHRPortalRow from a list of reply rows. Row 0 holds the subject fields,
 * then employee fields when the type is "employee", then optional login fields. Row 1, when
 * present, lists modules separated by '|'. Row 2, when present, holds the badge usage flags. Every
 * HRUser starts with an empty, unchecked PIN. print renders each part and leaves missing parts
 * blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZTTransactions.Messages;
using ZTUtilities;
using CommonUtilities;

namespace ZTTransactions.Classes
{
    public class HRUser
    {
        private Badge _badge;
        private Subject _subject;
        private Employee _employee;
        private Login _loginData;
        private string _extAppFormattedBadge;
		private HRUserPIN _pin;
        private List<string> _modules;

        public Badge Badge { get { return _badge; } }
        public Subject Subject { get { return _subject; } }
        public Employee Employee { get { return _employee; } }
        internal Login LoginData { get { return _loginData; } }
        public string ExtAppFormattedBadge
        {
            get { return _extAppFormattedBadge; }
            set { _extAppFormattedBadge = value; }
        }
		public HRUserPIN Pin
        {
			get { return _pin; }
			set { _pin = value; }
        }
        public List<string> Modules
        {
            get { return _modules; }
            set { _modules = value; }
        }

        public HRUser()
        {
            _pin = new HRUserPIN();
        }
        public HRUser(Badge badge, Subject subject, Employee employee)
            : this()
        {
            _badge = badge;
            _subject = subject;
            _employee = employee;
        }

        /// <summary>
        /// Force to VELTALIX card
        /// </summary>
        public void SetVELTALIX(String RawData, bool OkVELTALIX)
        {
            // A badge is created on demand, so VELTALIX data can be attached to a user that has
            // none yet.
            if (_badge == null)
            {
                _badge = new Badge();
            }
            _badge.SetVELTALIX(RawData, OkVELTALIX);
        }

        public string print()
        {
            return String.Format("\n\tBadge = [{0}\n\t]\n\tLogin = [{1}\n\t]\n\tSubject = [{2}\n\t]\n\tEmployee = [{3}\n\t]\n\tModules = [ {4} ]",
                Badge == null ? string.Empty : Badge.print(),
                LoginData == null ? string.Empty : LoginData.print(),
                Subject == null ? string.Empty : Subject.print(),
                Employee == null ? string.Empty : Employee.print(),
                Modules == null ? string.Empty : string.Join(", ", Modules.ToArray()));
        }

        internal void FillFromHRPortalRow(List<string> rows, string type, string badge)
        {
            // The comparison is exact and case-sensitive, so any other text, including "Employee",
            // selects the 8-field layout.
            bool IsAnEmployee = String.Equals(type, "employee");

            string large = rows[0];
            // The field counts are 4 subject fields, plus 4 employee fields for employees, plus 4
            // login fields.
            string[] detail = Global.SplitWBSRow(large, IsAnEmployee ? 12 : 8);

            int cur = 0;

            _subject = new Subject();
            _subject.IdSubcomp = detail[cur++];
            _subject.IdSubject = detail[cur++];
            _subject.Surname = detail[cur++];
            _subject.Name = detail[cur++];
            if (IsAnEmployee)
            {
                _employee = new Employee();
                _employee.IdCompany = detail[cur++];
                _employee.IdEmploy = detail[cur++];
                // DateTime.MinValue is passed as the fallback for the hiring date, and
                // DateTime.MaxValue for the lay-off date.
                _employee.DateAssumption = DataParser.ParseExactDateTime(detail[cur++], "dd/MM/yyyy", DateTime.MinValue);
                _employee.DateLayOff = DataParser.ParseExactDateTime(detail[cur++], "dd/MM/yyyy", DateTime.MaxValue);
            }

            // The check looks one field past cur, at the username, not the language. For a
            // non-employee cur is 4, so detail[5] decides whether the four login fields are read.
            bool loginPresent = detail[cur + 1] != String.Empty;
            if (loginPresent)
            {
                _loginData = new Login();
                _loginData.Language = detail[cur++];
                _loginData.Username = detail[cur++];
                // int.Parse throws on non-numeric text, and the resulting number is cast to
                // PinStatus with no range check.
                _loginData.PinStatus = (PinStatus)int.Parse(detail[cur++]);
                _loginData.AuthenticationToken = detail[cur++];
            }

            if (rows.Count > 1)
            {
                // Without a second row, Modules keeps its earlier value, which is null on a new
                // user.
                _modules = rows[1].Split('|').ToList();
            }

            // The badge is rebuilt from the subject ids and the given ticket, replacing any badge
            // set earlier, including the VELTALIX data.
            _badge = new Badge();
            _badge.IdSubcomp = _subject.IdSubcomp;
            _badge.IdSubject = _subject.IdSubject;
            _badge.IdTicket = badge;

            // Without a flags row, the badge is enabled for every usage through ForceUsageEnabled.
            if (rows.Count > 2)
            {
                _badge.FillFromHRPortalRow_CheckBadge(rows[2]);
            }
            else
            {
                _badge.ForceUsageEnabled();
            }
        }
    }

    /// <summary>
    /// Holds the PIN text a user entered and whether it has been checked.
    /// </summary>
    public class HRUserPIN
    {
        private string pinValue;
        private bool pinChecked;
        public string Value
        {
            get { return pinValue; }
            set { pinValue = value; }
        }
		public bool Checked
        {
			get { return pinChecked; }
			set { pinChecked = value; }
        }
		public HRUserPIN()
        {
            pinValue = string.Empty;
			pinChecked = false;
        }
    }
}
