/*
 * Five categories a badge can be used for; GENERIC is zero, the default.
 */
using CommonUtilities;
using ZTTransactions.HRPortal;

namespace ZTTransactions.Classes
{
    public enum BadgeUsage
    {
        GENERIC,
        ATTENDANCE,
        PRODUCTION,
        CANTEEN,
        ACCESS
    }
}
