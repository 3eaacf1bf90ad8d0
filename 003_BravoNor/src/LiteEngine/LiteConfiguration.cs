using System;
using CommonUtilities;

namespace BravoNor.LiteEngine
{
    /// <summary>
    /// Lite Configuration
    /// </summary>
    internal class LiteConfiguration : IniFile
    {
        /// <summary>
        /// Firmware version
        /// </summary>
        protected string FirmwareVersion { get { return GetValue("System", "Firmware"); } }

        /// <summary>
        /// Firmware version
        /// </summary>
        public string Version
        {
            get
            {
                String ret = FirmwareVersion;
                // IndexOf returns -1 when there is no underscore, so the whole firmware value is
                // returned as the version.
                int i = ret.IndexOf("_");
                // Only text after the first underscore is kept, so "ABC_1.2" gives "1.2" and
                // "A_B_C" gives "B_C"; an underscore at position 0 leaves the value unchanged
                // because the test is i > 0, not i >= 0.
                if (i > 0)
                {
                    ret = ret.Substring(i + 1);
                }
                // DisplayNameVersion uses this trimmed value, not the raw firmware string.
                return ret;
            }
        }

        /// <summary>
        /// Display version
        /// </summary>
        public String DisplayNameVersion { get { return String.Format("Lite {0}{1}", Version, isEngine ? " (engine)" : String.Empty); } }

        /// <summary>
        /// Test if the internal reader is bidirectional
        /// </summary>
        public bool isInternalReaderBidirectional { get { return GetValue("Reader1", "Direction") == "2"; } }

        /// <summary>
        /// Can the internal reader support Valnotia cards ?
        /// </summary>
        public bool canInternalReaderValnotiaCards { get { string value = GetValue("Reader1", "CardDecode"); return value == "42" || value == "43"; } }

        /// <summary>
        /// Is biometric reader enabled ?
        /// </summary>
        public bool isBiometricEnabled { get { return GetValue("Biometric", "Enabled") == "1"; } }

        /// <summary>
        /// Is service
        /// </summary>
        public bool isEngine { get { return GetValue("System", "RunAsService") != "0"; } }
    }
}
