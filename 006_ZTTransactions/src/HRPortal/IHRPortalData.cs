/*
 * Contract for types that fill themselves from one HR portal data row.
 */
namespace ZTTransactions.HRPortal
{
    interface IHRPortalData
    {
        void FillFromHRPortalRow(string row);
    }
}
