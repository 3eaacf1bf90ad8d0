/*
 * Wraps the Windows Forms timer with Start and Stop that set Enabled, and Restart, which disables
 * then re-enables it so the interval counts again from zero.
 */
using System.Threading;
using System.Windows.Forms;

using BravoNor;
using ZTUtilities.Logging;

using Keys = System.Windows.Forms.Keys;

namespace ZTUtilities.Timers
{
    class Timer : System.Windows.Forms.Timer
    {
        public Timer(int msecInterval)
        {
            Interval = msecInterval;
        }
        public void Start()
        {
            Enabled = true;
        }
        public void Stop()
        {
            Enabled = false;
        }
        public void Restart()
        {
            Stop();
            Start();
        }
    }
}
