/*
 * Operating modes; Disabled is zero, then Online, Offline and SemiOnline.
 */
namespace BravoNor
{
    internal enum Mode
    {
        Disabled = 0,
        Online = 1,
        Offline = 2,
        SemiOnline = 3,
    }
}
