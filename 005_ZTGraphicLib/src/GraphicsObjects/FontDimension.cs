/*
 * Ordered text size steps, smallest first, that controls pick for their fonts.
 */
namespace ZTGraphicLib.GraphicsObjects
{
    public enum FontDimension
    {
        XXXXXSmall,
        XXXXSmall,
        XXXSmall, 
        XXSmall,
        XSmall,
        Small,
        Medium,
        Large,
        XLarge,
        XXLarge,
        XXXLarge,
    }
}
