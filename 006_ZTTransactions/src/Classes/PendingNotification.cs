/*
 * Holds the count of pending notifications for one subcompany and subject, filled by
 * FillFromHRPortalRow from a row split into four fields.
 */
using ZTTransactions.HRPortal;

namespace ZTTransactions.Classes
{
    public class PendingNotification : IHRPortalData
    {
        private string _idSubcomp = string.Empty;
        private string _idSubject = string.Empty;
        private int _number = 0;

        public string IdSubcomp
        {
            get { return _idSubcomp; }
            internal set { _idSubcomp = value; }
        }
        public string IdSubject
        {
            get { return _idSubject; }
            internal set { _idSubject = value; }
        }
        public int Number
        {
            get { return _number; }
            internal set { _number = value; }
        }

        public void FillFromHRPortalRow(string row)
        {
            string[] p = Global.SplitWBSRow(row, 4);
            _idSubcomp = p[0];
            _idSubject = p[1];
            // The count comes from the fourth field; int.Parse throws if it is not an integer,
            // after the two identifiers are already set.
            _number = int.Parse(p[3]);
        }
    }
}
