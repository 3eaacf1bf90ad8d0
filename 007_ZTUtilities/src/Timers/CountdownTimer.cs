using System;
using System.Threading;
using System.Windows.Forms;

using BravoNor;
using ZTUtilities.Logging;

using Keys = System.Windows.Forms.Keys;

namespace ZTUtilities.Timers
{
    /// <summary>
    /// Fires CountdownFinish once per run. After it fires, Start does nothing until Retrigger is
    /// called.
    /// </summary>
    class CountdownTimer
	{		
        public event EventHandler CountdownFinish;
		System.Windows.Forms.Timer _tmr;
		bool _triggered;
		int _duration;
					
        /// <summary>
        /// Initializes a new instance of the CountdownTimer class
        /// </summary>
        /// <param name="msecDuration">Timer count in milliseconds</param>
		/// <param name="startRightNow">A value indicating if the timer will start at instantiation</param>
		public CountdownTimer(int msecDuration, bool startRightNow)
		{			
			_triggered = false;
			_duration = msecDuration;
			_tmr = new System.Windows.Forms.Timer();
			_tmr.Interval = _duration;
			_tmr.Enabled = startRightNow;
			_tmr.Tick += new EventHandler(tmr_Tick);
		}
			
		/// <summary>
		/// Initializes a new instance of the CountdownTimer class
		/// </summary>
		/// <param name="msecDuration">Timer count in milliseconds</param>
		public CountdownTimer(int msecDuration):this(msecDuration,false)
		{}
				
		/// <summary>
		/// Start count
		/// </summary>
		public void Start()
		{
			// Has no effect after the countdown has finished, so a finished timer cannot restart
			// by accident.
			_tmr.Enabled = !_triggered;
		}
				
		/// <summary>
		/// Stops timer on any moment
		/// </summary>
		public void ForceStop()
		{
			_tmr.Enabled = false;
		}
				
		/// <summary>
		/// Reinitializes counter to the last valid value
		/// </summary>
		public void Retrigger()
		{
			Retrigger(_duration);
		}
				
		/// <summary>
		/// Recounts with a new specified time in miliseconds.
		/// </summary>
		/// <param name="msecDuration">New count value in miliseconds</param>
		public void Retrigger(int msecDuration)
		{
			ForceStop();
			_triggered = false;
			// A zero or negative value falls back to the duration given at construction, which is
			// not changed.
			_tmr.Interval = (msecDuration>0)?msecDuration:_duration;
			Start();
		}
				
		/// <summary>
		/// Returns a value indicating if the timer is running
		/// </summary>		
		public bool IsRunning()
		{
			return _tmr.Enabled;
		}
				
		private void tmr_Tick(object sender, EventArgs e)
		{
			// Stops the timer before raising the event, so the event fires once per run instead of
			// every interval.
			ForceStop();
			_triggered = true;
			if (CountdownFinish != null)
			{
				CountdownFinish(this,e);
			}
		}
	}    
}
