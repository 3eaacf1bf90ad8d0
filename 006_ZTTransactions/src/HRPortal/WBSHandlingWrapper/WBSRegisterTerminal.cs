/*
 * Registers the terminal with the portal using register info and a device type, skipping the
 * online requirement.
 */
using BravoNor;
using ZTTransactions.HRPortal.WBSHRClient;
using ZTUtilities.WebServiceHandling;

namespace ZTTransactions.HRPortal.WBSHandlingWrapper
{
    internal class WBSRegisterTerminal : WBSClientERMTotem
    {
        public WBSRegisterTerminal() : base("usws_fwbregisterterminal")
        {
            _skipOnlineRequirement = true;
        }

        public ZTWBSResponse<object> RunRegisterTerminal(string registerInfo, string deviceType)
        {
            ZTWBSResponse<System.Collections.Generic.List<string>> result = this.RunERMWbs(registerInfo, deviceType);

            // Only the status, error code and message are returned; any rows in the reply are
            // dropped.
            return new ZTWBSResponse<object>(result.Status, result.ErrorCode, result.Message);
        }
    }
}
