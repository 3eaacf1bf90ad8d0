/*
 * Plays a system beep by passing the BeepType value, cast to uint and then narrowed to 16 bits, to
 * MessageBeep.
 */
using System;
using System.Runtime.InteropServices;

namespace CommonUtilities.OS
{
    internal class Sounds
    {
        [DllImport("coredll.dll")]
        static extern bool MessageBeep(UInt16 sound);

        public static void SystemBeep(BeepType type)
        {
            MessageBeep((UInt16)(uint)type);
        }
    }
}
