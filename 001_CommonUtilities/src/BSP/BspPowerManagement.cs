/*
 * Sets screen brightness through native UxCore without updating the registry, first clamping the
 * value to 0..11 (15 becomes 11, -3 becomes 0).
 */
using System;
using System.Linq;

namespace CommonUtilities.BSP
{
    internal class BspPowerManagement
    {
        [System.Runtime.InteropServices.DllImport("UxCore.dll")]
        private static extern void SetBrightnessEx(byte level, bool updateRegistry);

        public static void SetCurrentPowerOnBrightness(int value)
        {
            value = Math.Min(value, 11);     //nuovo range 0-11 (BSP 5.1)
            value = Math.Max(0, value);
            SetBrightnessEx((byte)value, false);
        }
    }    
}
