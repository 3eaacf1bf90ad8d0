/*
 * Reader technology choices; Disabled is zero, ClockData one, SerialTTL two.
 */
namespace BravoNor
{
    public enum Technology
    {
        Disabled = 0,
        ClockData = 1,
        SerialTTL = 2
    }
}
