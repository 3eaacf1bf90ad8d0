/*
 * Holds one badge's identifiers and usage flags. They are filled either from a fixed-width GalnoVo
 * row or from delimited HR portal rows. The global flag gates every usage check: IsEnabledForUsage
 * ANDs it with the flag for the requested usage, so a badge disabled globally is disabled for
 * every usage. ToWhiteListed copies only the three identifiers. SetVELTALIX stores raw card data
 * and its own flag apart from the usage flags, and IsEnabledForUsage does not read them.
 */
using System;
using ZTUtilities;
using BravoNor;
using ZTUtilities.Utility;
using CommonUtilities;
using ZTTransactions.HRPortal;

namespace ZTTransactions.Classes
{
    public class Badge : IHRPortalData
    {
        private string _idSubcomp = string.Empty;
        private string _idSubject = string.Empty;
        private string _idTicket = string.Empty;
        private bool _ok_glob = false, _ok_Pres = false, _ok_Mens = false, _ok_Prod = false, _ok_Acce = false;

        private bool _VELTALIX = false;
        private string _RawData = string.Empty;

        internal static String GalnoVoServerFileName { get { return "CARDS.TXT"; } }

        public String IdTicket
        {
            get { return _idTicket; }
            internal set { _idTicket = value; }
        }
        public String IdSubcomp
        {
            get { return _idSubcomp; }
            internal set { _idSubcomp = value; }
        }
        public String IdSubject
        {
            get { return _idSubject; }
            internal set { _idSubject = value; }
        }
        internal bool Ok
        {
            get { return _ok_glob; }
            set { _ok_glob = value; }
        }
        internal bool OkPres
        {
            get { return _ok_Pres; }
            set { _ok_Pres = value; }
        }
        internal bool OkMens
        {
            get { return _ok_Mens; }
            set { _ok_Mens = value; }
        }
        internal bool OkProd
        {
            get { return _ok_Prod; }
            set { _ok_Prod = value; }
        }
        internal bool OkAcce
        {
            get { return _ok_Acce; }
            set { _ok_Acce = value; }
        }
		public bool OkVELTALIX
        {
			get { return _VELTALIX; }
        }
		public string RawData
        {
			get { return _RawData; }
        }

        internal void FillFromGalnoVoRow(String receivedStringData)
        {
            // A row of any other length is ignored, leaving every field as it was.
            if (receivedStringData.Length == 67)
            {
                // The subcompany id comes from a constant, not from the row.
                _idSubcomp = "XXXXXX";
                // Characters 30 to 39 give the subject id. Characters 2 to 17 give the ticket,
                // with leading zeros removed before FillData pads it to the configured HR badge
                // length. For example, "0000000000001234" becomes "1234" before filling.
                _idSubject = receivedStringData.Substring(30, 10);
                _idTicket = ZTUtilities.Utility.ZTStringFiller.FillData(receivedStringData.Substring(2, 16).TrimStart('0'), Configuration.GetValueAsInt(SectionDef.HRMASTERDB, ParamDef.QTCHRBADGE), false);
            }
        }
        public void FillFromHRPortalRow(String row)
        {
            // The row is split into 9 fields and field 2 is not read. The three ids are assigned
            // before any bool.Parse. So a flag field other than true/false throws FormatException
            // after the ids have already been overwritten.
            string[] detail = Global.SplitWBSRow(row, 9);

            _idSubcomp = detail[0];
            _idSubject = detail[1];
            _idTicket = detail[3];
            _ok_glob = bool.Parse(detail[4]);
            
            _ok_Pres = bool.Parse(detail[5]);
            _ok_Mens = bool.Parse(detail[6]);
            _ok_Prod = bool.Parse(detail[7]);
            _ok_Acce = bool.Parse(detail[8]);
        }
        public void FillFromHRPortalRow_CheckBadge(String row)
        {
            // Only the five flags are read, in the same order as fields 4 to 8 of the full row.
            // The ids are left unchanged.
            string[] detail = Global.SplitWBSRow(row, 5);

            _ok_glob = bool.Parse(detail[0]);

            _ok_Pres = bool.Parse(detail[1]);
            _ok_Mens = bool.Parse(detail[2]);
            _ok_Prod = bool.Parse(detail[3]);
            _ok_Acce = bool.Parse(detail[4]);
        }
        internal WhiteListedBadge ToWhiteListed()
        {
            WhiteListedBadge retVal = new WhiteListedBadge();
            retVal.IdSubcomp = _idSubcomp;
            retVal.IdSubject = _idSubject; 
            retVal.IdTicket = _idTicket;
            return retVal;
        }
        /// <summary>
        /// Force to VeltaLix card
        /// </summary>
        public void SetVELTALIX(String RawData, bool OkVELTALIX)
        {
            _VELTALIX = OkVELTALIX;
            _RawData = RawData;
        }

        public string print()
        {
            return String.Format("\n\t\tIDTICKET = {0}\n\t\tok = {1}\n\t\tokPres = {2}\n\t\tokMens = {3}\n\t\tokProd = {4}\n\t\tokAcce = {5}",
                _idTicket, _ok_glob, _ok_Pres, _ok_Mens, _ok_Prod, _ok_Acce);
        }

        public void ForceUsageEnabled()
        {
            // Setting all five flags makes IsEnabledForUsage return true for every usage.
            _ok_glob = _ok_Pres = _ok_Mens = _ok_Prod = _ok_Acce = true;
        }
        public bool IsEnabledForUsage(BadgeUsage usage)
        {
            // Example: global true and canteen false give false for CANTEEN, while ATTENDANCE then
            // depends only on the presence flag. A usage not listed in the switch returns the
            // global flag alone.
            bool retVal = _ok_glob;

            switch (usage)
            {
                case BadgeUsage.ATTENDANCE:
                    retVal &= _ok_Pres;
                    break;
                case BadgeUsage.PRODUCTION:
                    retVal &= _ok_Prod;
                    break;
                case BadgeUsage.CANTEEN:
                    retVal &= _ok_Mens;
                    break;
                case BadgeUsage.ACCESS:
                    retVal &= _ok_Acce;
                    break;
                default:
                    break;
            }
            return retVal;
        }
    }
}
