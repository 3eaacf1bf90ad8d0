/*
 * Holds portal settings read from key/value rows sent by the HR portal, and exposes them read-only
 * once FillFromHRPortalRow has run. Each row is split into a key and a value, and the key is
 * matched case-sensitively against six fixed keys. The matching field is overwritten, so a
 * repeated key keeps its last value. Fields whose key never appears keep their empty-string or
 * zero defaults.
 */
using System.Collections.Generic;
using ZTUtilities.WebServiceHandling;

namespace ZTTransactions.Classes
{
    internal class HRPortalInfo
    {
        private string _idStation = string.Empty;
        private string _colorDevice = string.Empty;
        private string _urlLogoPublic = string.Empty;
        private string _companyName = string.Empty;

        private int _qtaChrBadge = 0;
        private int _qtaChrSystem = 0;

        public string IdStation
        {
            get { return _idStation; }
        }
        public string ColorDevice
        {
            get { return _colorDevice; }
        }
        public string UrlLogoPublic
        {
            get { return _urlLogoPublic; }
        }
        public string CompanyName
        {
            get { return _companyName; }
        }
        public int QtaChrBadge
        {
            get { return _qtaChrBadge; }
        }
        public int QtaChrSystem
        {
            get { return _qtaChrSystem; }
        }

        public void FillFromHRPortalRow(List<string> rows)
        {
            foreach (string row in rows)
            {
                string[] p = Global.SplitWBSRow(row, 2);
                // Rows with any other key are ignored.
                switch (p[0])
                {
                    case "IDSTATION":
                        _idStation = p[1];
                        break;
                    case "colordevice":
                        _colorDevice = p[1];
                        break;
                    case "urllogopublic":
                        _urlLogoPublic = p[1];
                        break;
                    case "namecompany":
                        _companyName = p[1];
                        break;
                    case "QTCHRBADGE":
                        // int.Parse throws a FormatException on a non-numeric value, which stops
                        // the loop and leaves later rows unread.
                        _qtaChrBadge = int.Parse(p[1]);
                        break;
                    case "QTACHRSYST":
                        _qtaChrSystem = int.Parse(p[1]);
                        break;
                }
            }
        }
    }
}
