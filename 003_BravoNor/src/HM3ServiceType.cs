/*
 * HM3 service choices, from Disabled at zero to UniqueMenu at five.
 */
namespace BravoNor
{
    public enum HM3ServiceType
    {
        Disabled = 0,
        Reservation = 1,
        Consumption = 2,
        Consumption_BookedOnly = 3,
        Consumption_BookedAndWhiteListed = 4,
        UniqueMenu = 5
    }
}
