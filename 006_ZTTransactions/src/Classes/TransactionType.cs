/*
 * Two transaction kinds, attendance and canteen, with Attendance as the zero default.
 */
using ZTTransactions.HRPortal;

namespace ZTTransactions.Classes
{
    public enum TransactionType
    {
        Attendance,
        Canteen
    }
}
