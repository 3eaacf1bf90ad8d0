/*
 * GTL search choices; Disabled is zero, then Numeric and Alphanumeric.
 */
namespace BravoNor
{
    public enum GTLSearchMode
    {
        Disabled = 0,
        Numeric = 1,
        Alphanumeric = 2
    }
}
