using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using BravoNor;
using ZTUtilities.Logging;
using ZTUtilities.Utility;

namespace ZTUtilities.ThreadManager
{
	/// <summary>
	/// Thread abstraction class.
	/// </summary>
	/// <remarks>
	/// Objects of this class are able to launch a passive sleeping task inside a dedicated 
	/// thread that, according to a delay and a priority level, manages its tasks, doing them in a periodical or crontab style.
	/// </remarks>
	class ZTThread : IEquatable<ZTThread>
	{
		// Running threads
		private static List<ZTThread> _runningThreads = new List<ZTThread>();

		// Static threads state
		private static ZTThreadState _ThreadState = new ZTThreadState();

		// The thread instance
		private Thread _ztThread;

		// Thread wait handle
		private AutoResetEvent _waitTaskHandle;

		// Indicates a crontab style is used, set on contructor
		private bool _isCrontabStyle;

		// Running thread
		public static List<ZTThread> RunningThreads
		{
			get
			{
				lock (_runningThreads)
				{
					// The lock covers only the read of the reference; callers then touch the list
					// without it, while DoWork changes it under this lock.
					return _runningThreads;
				}
			}
		}

		// Indicates the globally shared thread state: suspended or not
		public static bool Suspended
		{
			get
			{
				lock (_ThreadState)
				{
					return _ThreadState.Suspended;
				}
			}
			set
			{
				lock (_ThreadState)
				{
					_ThreadState.Suspended = value;
				}
			}
		}

		// Thread sleeping time
		private int _sleepingTime = 60000;

		// Thread Sleeping time
		public int SleepingTime
		{
			get
			{
				return _sleepingTime;
			}
			set
			{
				_sleepingTime = value;
			}
		}

		// Thread Priority (default Normal)
		private ThreadPriority _priority = ThreadPriority.Normal;
		public ThreadPriority Priority
		{
			get
			{
				return _priority;
			}
			set
			{
				_priority = value;
			}
		}

		// Thread name (default empty)
		private string _threadName = string.Empty;
		public string ThreadName
		{
			get
			{
				return _threadName;
			}
			set
			{
				_threadName = value;
			}
		}

		// Delegate to the operation the thread executes periodically
		private Action _taskExecutor;

		// Delay after the thread will start
		private int _startupDelay;

		// Overloaded constructor
		public ZTThread(Action taskExecutor, int sleepingTime, ThreadPriority priority, string threadName, int startupDelay)
		{
			this._taskExecutor = taskExecutor;
			this._sleepingTime = sleepingTime;
			this._startupDelay = startupDelay;
			// Defaults
			this._priority = priority;
			this._threadName = threadName;
		}

		public ZTThread(Action taskExecutor, ThreadPriority priority, string threadName) : this(taskExecutor, 0, priority, threadName, 0)
		{
			// Crontab mode: the task runs at most once per calendar minute, and the sleep time is
			// overridden in DoWork.
			this._isCrontabStyle = true;
		}

		// Starter
		public void Start()
		{
			// Start thread
			if (_ztThread == null)
			{
				ThreadStart start = new ThreadStart(this.DoWork);
				_ztThread = new Thread(start)
				{
					// Define Thread attributes
					IsBackground = false,
					Priority = _priority,
					Name = _threadName
				};
			}

			if (_waitTaskHandle == null)
			{
				_waitTaskHandle = new AutoResetEvent(false);
			}

			// Thread.Start throws if called a second time, so each instance can be started only
			// once.
			_ztThread.Start();

			// Log action after process start-up
			LogWriter.WriteLogEntry(_threadName + " has started correctly", LogLevel.Info);
		}

		// Stopper
		public void Stop()
		{
			// Trigger stop event
			_waitTaskHandle.Set();
			// Blocks until the loop ends, which can take up to one sleep interval plus any task
			// still running.
			_ztThread.Join();
		}

		// TASK ------------------

		private void DoWork()
		{
			try
			{

				try
				{

					// Initial delay - if any
					if (_startupDelay > 0)
					{
						Thread.Sleep(_startupDelay);
					}

					// Add to running threads
					lock (_runningThreads)
					{
						_runningThreads.Add(this);
					}

					// Execute indefinitely
					bool exec = true;

					// Starting at now means a crontab thread first runs at the next change of
					// minute, while a periodic thread runs at once.
					DateTime lastExecutionTime = DateTime.Now;

					do
					{

						// Crontab specific
						if (this._isCrontabStyle)
						{
							// Set exec to true if hour minutes was changed
							exec = DateTime.Now.Year != lastExecutionTime.Year
									|| DateTime.Now.Month != lastExecutionTime.Month
									|| DateTime.Now.Day != lastExecutionTime.Day
									|| DateTime.Now.Hour != lastExecutionTime.Hour
									|| DateTime.Now.Minute != lastExecutionTime.Minute;

							// Force sleeping time to minimum value in order to attempt future exec
							this._sleepingTime = 101;
						}

						// Execute the task
						if (exec)
						{
							if (Suspended)
							{
								LogWriter.WriteLogEntry(this.ThreadName + " is suspended", LogLevel.Debug);
							}
							else
							{
								LogWriter.WriteLogEntry(this.ThreadName + " starts executing tasks", LogLevel.Debug);

								// Invoke the delegate
								_taskExecutor.Invoke();
							}

							// Updated even while suspended, so a suspended minute is skipped and
							// not caught up later.
							lastExecutionTime = DateTime.Now;
						}

					}
					while (!_waitTaskHandle.WaitOne(_sleepingTime, false));

					LogWriter.WriteLogEntry("Thread " + _threadName + " stopped correctly", LogLevel.Info);
				}
				catch (Exception ex)
				{
					LogWriter.WriteLogEntryUnexpectedException(ex, "Thread " + _threadName + ": Unrecoverable error occured");
					// Any exception from a task ends the whole application, not only this thread.
					WinCE.UnrecoverableExceptionExit(ex);
				}
			}
			finally
			{
				// Remove from running threads
				lock (_runningThreads)
				{
					_runningThreads.Remove(this);
				}
			}
		}

		// Defines equality comparer for ZTThread
		public bool Equals(ZTThread other)
		{
			// Agreed equality rules:
			// - only if thread names are equal
			return this.ThreadName == other.ThreadName;
		}


		/// <summary>
		/// Inner class for global thread state object, in order to privide a touch point for globally shared thread suspension API
		/// </summary>
		private class ZTThreadState
		{
			public bool Suspended;
		}
	};


}
