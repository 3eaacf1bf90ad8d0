/*
 * GalnoVo connection modes; None is -1, outside the 0 to 2 range.
 */
namespace BravoNor
{
    internal enum GalnoVoMode
    {
        Online = 0,
        Offline = 1,
        Semionline = 2,
        None = -1
    }
}
