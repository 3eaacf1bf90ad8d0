/*
 * Checks a badge against the HR portal through one WBSCheckBadge client, created on the first call
 * and reused by every later call.
 */
using ZTTransactions.Classes;
using ZTTransactions.HRPortal.WBSHandlingWrapper;
using ZTUtilities.WebServiceHandling;

namespace ZTTransactions.HRPortal
{
    internal class CheckBadge 
    {
        private static WBSCheckBadge client;

        public static ZTWBSResponse<HRUser> CheckHRPortalBadge(string badge)
        {
            if (client == null)
            {
                client = new WBSCheckBadge();
            }

            return client.RunCheckBadge(badge);
        }
    }
}
