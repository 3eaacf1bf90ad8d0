/*
 * Sends a keep-alive carrying status text and acknowledgement messages, without the online
 * requirement.
 */
using System.Collections.Generic;
using BravoNor;
using ZTTransactions.HRPortal.WBSHRClient;
using ZTUtilities.WebServiceHandling;

namespace ZTTransactions.HRPortal.WBSHandlingWrapper
{
    internal class WBSKeepAlive : WBSClientERMTotem
    {
        public WBSKeepAlive() : base("usws_fwbkeepalive")
        {
            _skipOnlineRequirement = true;
        }

        public ZTWBSResponse<List<string>> RunKeepAlive(string statusInfo, string ackMessages)
        {
            ZTWBSResponse<List<string>> result = this.RunERMWbs(statusInfo, ackMessages);

            // Static flag shared by all clients: set after a failed keep-alive, cleared after a
            // successful one.
            WBSClient.logErrorAsWarning = result.Status > 0;

            return result;
        }
    }
}
