using System;
using System.Linq;

namespace ZTTransactions.Classes
{
    /// <summary>
    /// Two subjects are equal when both IdSubcomp and IdSubject match; the names are not compared.
    /// </summary>
    public class Subject : HRPortal.IHRPortalData, IEquatable<Subject>
    {
        internal const string IDSUBCOMP_GALNOVO = "XXXXXX";
        internal static string GalnoVoServerFileName { get { return "USERS.TXT"; } }

        public string IdSubcomp { get { return _idSubcomp; } internal set { _idSubcomp = value; } }
        public string IdSubject { get { return _idSubject; } internal set { _idSubject = value; } }
        public string Surname { get { return _surname; } internal set { _surname = value; } }
        public string Name { get { return _name; } internal set { _name = value; } }
        /// <summary>
        /// Trim drops the space when a part is empty; GalnoVo rows leave the surname empty, so both
        /// names then equal Name.
        /// </summary>
        public string FormalName { get { return (_surname + " " + _name).Trim(); } }
        public string FriendlyName { get { return (_name + " " + _surname).Trim(); } }

        /// <summary>
        /// Fills the subject from a row received from the GalnoVo server
        /// </summary>
        internal void FillFromGalnoVoRow(string receivedStringData)
        {
            // Only rows of exactly 73 characters are read; any other length leaves the subject
            // unchanged and raises no error.
            if (receivedStringData.Length == 73)
            {
                _idSubcomp = IDSUBCOMP_GALNOVO;
                // The GalnoVo row holds the id in characters 0 to 9 and the name in characters 16 to
                // 35, padded on the right with spaces.
                _idSubject = receivedStringData.Substring(0, 10);
                _surname = String.Empty;
                _name = receivedStringData.Substring(16, 20).TrimEnd();
            }
        }

        public void FillFromHRPortalRow(string row)
        {
            // The row is split into exactly four fields in the order idSubcomp, idSubject,
            // surname, name.
            string[] splittedRow = Global.SplitWBSRow(row, 4);
            _idSubcomp = splittedRow[0];
            _idSubject = splittedRow[1];
            _surname = splittedRow[2];
            _name = splittedRow[3];
        }

        #region Overrides

        private string _idSubcomp = String.Empty;
        private string _idSubject = String.Empty;
        private string _surname = String.Empty;
        private string _name = String.Empty;

        public override string ToString()
        {
            return IdSubcomp + '/' + IdSubject + ' ' + Surname + '/' + Name;
        }

        public string print()
        {
            return String.Format("\n\t\tIDSUBCOMP = {0}\n\t\tIDSUBJECT = {1}\n\t\tANSURNAME = {2}\n\t\tANNAME = {3}",
                _idSubcomp, _idSubject, _surname, _name);
        }
        #endregion

        public bool Equals(Subject other)
        {
            // Throws NullReferenceException when other is null.
            return (_idSubcomp == other.IdSubcomp && _idSubject == other.IdSubject);
        }
    }
}
