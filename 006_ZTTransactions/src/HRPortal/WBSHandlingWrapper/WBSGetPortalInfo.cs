/*
 * Asks the portal for its settings through the ERM call with no extra parameters, and turns the
 * returned rows into an HRPortalInfo.
 */
using System.Collections.Generic;
using BravoNor;
using ZTTransactions.Classes;
using ZTTransactions.HRPortal.WBSHRClient;
using ZTUtilities.Logging;
using ZTUtilities.WebServiceHandling;

namespace ZTTransactions.HRPortal.WBSHandlingWrapper
{
    /// <summary>
    /// Clase que se ocupará de comunicar a HRPortal Web una serie de métodos necesarios para la aplicación HRPortal Totem.
    /// </summary>
    internal class WBSGetPortalInfo : WBSClientERMTotem
    {
        public WBSGetPortalInfo()
            : base("usws_fwbgetportalinfo")
        {
        }

        public ZTWBSResponse<HRPortalInfo> RunGetPortalInfo()
        {
            ZTWBSResponse<List<string>> result = this.RunERMWbs();

            // A positive status is passed on with its code and message but no data.
            if (result.Status > 0)
            {
                return new ZTWBSResponse<HRPortalInfo>(result.Status, result.ErrorCode, result.Message);
            }

            try
            {
                HRPortalInfo info = new HRPortalInfo();
                info.FillFromHRPortalRow(result.DataContent);

                return new ZTWBSResponse<HRPortalInfo>(0, 0, string.Empty, info);
            }
            catch (WBSRowParseException ex)
            {
                ZTUtilities.Logging.LogWriter.WriteLogEntryUnexpectedException(ex);
                return new ZTWBSResponse<HRPortalInfo>(StatusValues.RowParseError, ex);
            }
        }
    }
}
