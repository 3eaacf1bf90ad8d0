/*
 * PIN state, with NotPresent as the zero default, followed by Valid and Expired.
 */
using CommonUtilities;
using CommonUtilities.ExtensionMethods;
using ZTTransactions;
using ZTTransactions.HRPortal;


namespace ZTTransactions.Classes
{
    public enum PinStatus
    {
        NotPresent = 0,
        Valid,
        Expired
    }
}
