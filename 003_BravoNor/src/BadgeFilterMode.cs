/*
 * Badge filtering choices, with Any as the zero value and default.
 */
namespace BravoNor
{
    public enum BadgeFilterMode
    {
        Any = 0,
        Subject = 1,
        Whitelist = 2
    }
}
