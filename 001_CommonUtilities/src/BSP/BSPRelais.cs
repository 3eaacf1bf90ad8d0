/*
 * Pulses one of three relays with a single native call, passing the duration in 125 ms ticks and
 * zero for the other two.
 */
using System;
using System.Runtime.InteropServices;

namespace CommonUtilities.BSP
{
    internal class BspRelais
    {
        #region imports UxCore.dll
        [DllImport("UxCore.dll", EntryPoint = "ActRele", SetLastError = true)]
        static extern bool ActivateRelay(int msecRelay1, int msecRelay2, int msecRelay3);
        #endregion

        public static bool CloseRelay(int idRelay, int msecActivation)
        {
            int[] msecRelays;
            int[] value = { 0, 0, 0 };

            msecRelays = value;

            // Integer division rounds down, so 1000 ms gives 8 ticks. Anything under 125 ms gives
            // 0, which becomes 255, and the 254 cap keeps long durations off that value.
            int ticksActivation = (msecActivation * 8) / 1000; // Convert millisecond in "ticks 125 ms"
            ticksActivation = Math.Min(ticksActivation, 254);
            if (ticksActivation == 0) ticksActivation = 255; //Always close.

            // Ids are 1-based, so anything outside 1 to 3 returns false before the native call.
            if (idRelay <= 0 || idRelay > msecRelays.Length) return false;
            msecRelays[idRelay - 1] = ticksActivation;
            return ActivateRelay(msecRelays[0], msecRelays[1], msecRelays[2]);
        }
    }
}
