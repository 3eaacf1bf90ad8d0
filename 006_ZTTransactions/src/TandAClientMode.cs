/*
 * Client mode choosing GalnoVo, HRPortal, both of them, or neither.
 */
namespace ZTTransactions
{
    internal enum TandAClientMode
    {
        GalnoVo,
        HRPortal,
        Both,
        None
    }
}
