/*
 * Maps a volume step from 0 to 9 onto a precomputed waveOutSetVolume value. The static constructor
 * builds an eleven-entry table that runs from silence upward, and SetVolume clamps its argument
 * before sending entry 0 to 9 for device handle zero.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace CommonUtilities.OS
{
    internal static class Volume
    {
        [DllImport("coredll.dll", EntryPoint = "waveOutSetVolume")]
        private static extern int SetVolume(System.IntPtr hwo, uint dwVolume);

        private const ushort MAX_VALUE = 65535;
        public const ushort STEPS = 9;
        private const ushort STEP_VALUE = 2184;

        private static List<UInt32> levels;

        static Volume()
        {
            levels = new List<UInt32>();
            for (ushort i = 0; i < STEPS; i++)
            {
                // Step i lowers the level by 2184 from the maximum. For example, i = 0 gives 65535
                // and i = 8 gives 48063.
                UInt32 valueLeftRight = (UInt32)(MAX_VALUE - (i * STEP_VALUE));
                valueLeftRight = valueLeftRight & 0xFFFF;//to avoid overflow
                // The same 16-bit value goes into both the high and the low word, so the left and
                // right channels are equal; 65535 becomes 0xFFFFFFFF.
                UInt32 value = (UInt32)((valueLeftRight << 16) | valueLeftRight);
                // Inserting at the front reverses the order. After the loop and the final insert
                // of 0, index 0 is silence, index 1 is 48063 and index 9 is 65535.
                levels.Insert(0, value);
            }
            levels.Insert(0, 0);
        }

        /// <summary>
        /// Set the volume from 0 to 9.
        /// </summary>
        /// <param name="value">0-9</param>
        public static void SetVolume(int value)
        {
            value = Math.Min(value, 9);
            value = Math.Max(0, value);
            SetVolume(IntPtr.Zero, levels[value]);
        }
    }
}
