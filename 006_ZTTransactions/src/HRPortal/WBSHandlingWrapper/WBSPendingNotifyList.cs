/*
 * Calls the pending-notification web service through the WBSClientERMTotem base and turns each
 * returned row into a PendingNotification. A NoDataReceived reply is reported as OK with an empty
 * list, and a status above OK is passed back with its error code and message but no list. A row
 * that fails to parse turns the whole call into WrongFileFormat.
 */
using System.Collections.Generic;
using CommonUtilities;

using ZTUtilities;
using ZTUtilities.WebServiceHandling;
using ZTUtilities.Logging;

using ZTTransactions.HRPortal.WBSHRClient;
using ZTTransactions.Classes;

namespace ZTTransactions.HRPortal.WBSHandlingWrapper
{
    class WBSPendingNotifyList : WBSClientERMTotem
    {
        public WBSPendingNotifyList() : base("usws_fwbpendingnotifylist")
        {
        }

        public ZTWBSResponse<List<PendingNotification>> RunPendingNotifyList()
        {
            var response = this.RunERMWbs();
            // An empty reply is not an error here: callers get OK with an empty list rather than a
            // missing one.
            if (response.Status == StatusValues.NoDataReceived)
            {
                return new ZTWBSResponse<List<PendingNotification>>(StatusValues.OK, 0, string.Empty, new List<PendingNotification>());
            }
            else if (response.Status > StatusValues.OK)
            {
                return new ZTWBSResponse<List<PendingNotification>>(response.Status, response.ErrorCode, response.Message);
            }
            // Only WBSRowParseException is caught; any other exception thrown while filling a row
            // reaches the caller.
            try
            {
                var dataList = new List<PendingNotification>();
                foreach (var row in response.DataContent)
                {
                    var item = new PendingNotification();
                    item.FillFromHRPortalRow(row);
                    dataList.Add(item);
                }
                return new ZTWBSResponse<List<PendingNotification>>(StatusValues.OK, 0, response.Message, dataList);
            }
            catch (WBSRowParseException ex)
            {
                LogWriter.WriteLogEntryUnexpectedException(ex);
                return new ZTWBSResponse<List<PendingNotification>>(StatusValues.WrongFileFormat, ex);
            }
        }
    }
}
