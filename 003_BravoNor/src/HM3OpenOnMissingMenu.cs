/*
 * Implicit values: Canteens is zero and Dates is one.
 */
namespace BravoNor
{
    public enum HM3OpenOnMissingMenu
    {
        Canteens,
        Dates,
    }
}
