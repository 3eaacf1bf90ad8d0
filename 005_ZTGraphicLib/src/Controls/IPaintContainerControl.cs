/*
 * Declares one call that paints a container's background into a supplied Graphics for a control's
 * size and position.
 */
using System.Drawing;

namespace ZTGraphicLib.Controls
{
    public interface IPaintContainerControl
    {
        void InvokedPaintBackground(Graphics gfxOffBuffer, Size ctrlSize, Point ctrlLocationOnParent);
    }
}
